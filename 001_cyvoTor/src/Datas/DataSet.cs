using System;
using System.Data;
using System.IO;

namespace welvaRen.Datas
{
	/// <summary>
	/// Summary description for DataSet.
	/// </summary>
	public class DataSet : System.Data.DataSet
	{
		public DataSet()
		{
			
		}

		public bool ReadTextXml(string cData)
		{
			bool lResult = true;

			// The exact string "0" means no data: it returns false and reads nothing. A null cData
			// throws here.
			if (cData.Equals("0"))
			{
				lResult = false;
				return lResult;
			}

			TextReader reader = new StringReader(cData);
			// Nothing clears earlier tables or rows first, so repeated calls add to what the set
			// already holds.
			this.ReadXml(reader);
			
			return lResult;
			
		}

		/// <summary>
		/// Get rows to array 
		/// </summary>
		/// <returns>Rows to array [row][col] = [0..n][0..n]</returns>
		public string[][] getAllRows()
		{
			// With no rows this stays a zero-length array, never null. If there is no table at
			// all, Tables[0] throws.
			string[][] aRows = new string[0][];
            if (this.Tables[0].Rows.Count > 0)
                    aRows = new string[this.Tables[0].Rows.Count][];

            for(int nRow=0 ; nRow < this.Tables[0].Rows.Count; nRow++)
			{
				aRows[nRow] = new string[this.Tables[0].Rows[nRow].ItemArray.Length];
				for(int nCol=0 ; nCol < this.Tables[0].Rows[nRow].ItemArray.Length; nCol++)
				     aRows[nRow][nCol] = this.Tables[0].Rows[nRow][nCol].ToString();
			}

			return aRows;
		}

		/// <summary>
		/// Get first row to array
		/// </summary>
		/// <returns>0 .. n</returns>
		public string[] getRows()
		{
			return this.getRows(0);
		}

		/// <summary>
		/// Get rows to array
		/// </summary>
		/// <returns>0 .. n</returns>
		public string[] getRows(int nRow)
		{
			string[] aRows = new string[0];

			// An out-of-range nRow gives an empty array instead of throwing. The other row
			// accessors throw.
			if (nRow >=0 && nRow < this.Tables[0].Rows.Count)
			{
				aRows = new string[this.Tables[0].Rows[nRow].ItemArray.Length];
				for(int nCol=0 ; nCol < this.Tables[0].Rows[nRow].ItemArray.Length; nCol++)
				     aRows[nCol] = this.Tables[0].Rows[nRow][nCol].ToString();
			}
			return aRows;
		}

		/// <summary>
		/// Get first row to array
		/// </summary>
		/// <returns>0 .. n</returns>
		public object getObjectRows()
		{
			return this.getObjectRows(0);
		}

		/// <summary>
		/// Get rows to array
		/// </summary>
		/// <returns>0 .. n</returns>
		public object getObjectRows(int nRow)
		{
			// Returns the row's object[] values without converting to strings. An out-of-range
			// nRow throws.
			return this.Tables[0].Rows[nRow].ItemArray;
		}

		/// <summary>
		/// Return string value of firstrow and field name
		/// </summary>
		/// <param name="cField">field name </param>
		public string Rows(string cField)
		{
			return this.Tables[0].Rows[0][cField].ToString();
		}
		
		/// <summary>
		/// Return string value of nRow and cField
		/// </summary>
		/// <param name="nRow">first row = 0</param>
		/// <param name="cField">field name</param>
		public string Rows(int nRow,string cField)
		{			
			return this.Tables[0].Rows[nRow][cField].ToString();
		}
		
		/// <summary>
		/// Return string value of nRow and nField
		/// </summary>
		/// <param name="nRow">first row = 0</param>
		/// <param name="nField">first field = 0 </param>
		public string Rows(int nRow,int nField)
		{
			return this.Tables[0].Rows[nRow][nField].ToString();
		}

		/// <summary>
		/// Count data rows
		/// </summary>
		public int RowsCount()
		{
			return this.Tables[0].Rows.Count;
		} 

		/// <summary>
		/// Count data fields
		/// </summary>
		public int FieldCount()
		{
			// With no rows this reports 0 even when the table has columns.
			if (this.Tables[0].Rows.Count > 0)
				return this.Tables[0].Rows[0].ItemArray.Length;
			else
				return 0;
		}
	}
}
