using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace welvaRen.msOffice
{
	/// <summary>
	/// Summary description for msExcel.
	/// </summary>
	public class msExcel
	{
		#region variables
		/// <summary>
		/// ws is set only by Open. The cell, range and border methods use it directly, so they need
		/// a successful Open first.
		/// </summary>
		private string cFileName;
		private Excel.Application ea;
		private Excel.Workbook wb;
		private Excel.Worksheet ws;

		#endregion

		#region constructor & destructor
		public msExcel()
		{
			// Sets en-US on the calling thread before Excel starts. It stays in effect for later
			// work on that thread, including double.Parse in CellsDouble.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			ea = new Excel.ApplicationClass();
			ea.Visible = true;
		}

		#endregion

		#region function

		/// <summary>
		/// open excel file
		/// </summary>
		/// <param name="cFile">file path ,name</param>
		/// <param name="cSheet">Sheet name</param>
		/// <param name="visible">visible excel</param>
		public bool Open(string cFile, string cSheet, bool visible)
		{
			ea.Visible = visible;
			return Open(cFile, cSheet);
		}

		/// <summary>
		/// Hiding Excel also switches calculation to manual and turns off screen updating and
		/// alerts. Formulas are not recalculated until SetVisible(true) is called.
		/// </summary>
		public void SetVisible(bool visible)
		{
			ea.Visible = visible;
			if (visible)
			{
				ea.Calculation = Excel.XlCalculation.xlCalculationAutomatic;
				ea.ScreenUpdating=true ;
				ea.DisplayAlerts = true;
			}
			else
			{
				ea.Calculation = Excel.XlCalculation.xlCalculationManual;
				ea.ScreenUpdating=false;
				ea.DisplayAlerts = false;
			}
		}

		/// <summary>
		/// open excel file
		/// </summary>
		/// <param name="cFile">file path ,name</param>
		/// <param name="cSheet">Sheet name</param>
		public bool Open(string cFile, string cSheet)
		{
			bool lResult = true;
			
			cFileName = cFile;
			try
			{
				// If the workbook opens but the sheet name is not found, the method returns false.
				// wb stays open and ws keeps its previous value.
				wb = ea.Workbooks.Open(cFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing);
				ws = (Excel.Worksheet)wb.Sheets[cSheet];
			}
			catch
			{
				lResult = false;
			}
			return lResult;
		}

		/// <summary>
		/// Excel.Cells(nRow,nCol) = cValue
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		/// <param name="cValue">string value</param>
		public void Cells(int nRow,int nCol,string cValue)
		{
			// Row and column are 1-based, as in Excel.
			ws.Cells[nRow,nCol] = cValue;
		}

		/// <summary>
		/// Excel.Range(Cell1,Cell2).Value2 = var
		/// </summary>
		/// <param name="cCell1">cell name from "A1" ... "AA1" ...</param>
		/// <param name="cCell2">cell name from "A1" ... "AA1" ...</param>
		/// <param name="aRow">array off data from cell1 ... cell2</param>
		public bool Ranges(string cCell1,string cCell2,object[] aRow)
		{
			bool lResult = true;
			try
			{
                // A one-dimensional aRow fills a single row from cCell1 to cCell2.
                ws.get_Range(cCell1 + ":" + cCell2, Type.Missing).Value2 = aRow;
			}
			catch
			{
				lResult = false;
			}

			return lResult;
		}

		public object[,] RangeArray(string cell1,string cell2)
		{
			// Excel returns a 1-based two-dimensional array. A one-cell range gives a single value
			// instead, so the cast throws for it.
			return (object[,]) ws.get_Range(cell1, cell2).get_Value(Excel.XlRangeValueDataType.xlRangeValueDefault );
		}

		/// <summary>
		/// Return string
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		public string CellsText(int nRow,int nCol)
		{
			string cResult ="";
			try
			{
				Excel.Range oCell = (Excel.Range)ws.Cells[nRow, nCol];
				// Text is the cell's displayed text, so it follows the number format. Appending ""
				// turns a null into "".
				cResult = oCell.Text + "";
			}
			catch
			{
			}
			return cResult;
		}

		/// <summary>
		/// Return int
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		public int CellsInt(int nRow,int nCol)
		{
			int nResult=0;
			try
			{
				// Parses the displayed text, so a formatted value like "1,234" fails and 0 is
				// returned. A real 0 and an unreadable cell cannot be told apart.
				nResult = int.Parse(this.CellsText(nRow,nCol));
			}
			catch
			{
			}
			return nResult;
		}
		
		/// <summary>
		/// Return double
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		public double CellsDouble(int nRow,int nCol)
		{
			double nResult=0.0;
			try
			{
				// Parses with the thread culture, which is en-US after the constructor. An empty
				// or non-numeric cell gives 0.0.
				nResult = double.Parse(this.CellsText(nRow, nCol));
			}
			catch
			{
			}
			return nResult;
		}

		/// <summary>
		/// Set Cells Horizontal boarders
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		public void CellsBordersH(int nRow, int nCol)
		{
			// -1 leaves top and bottom unchanged. Left and right get line style 1.
			this.CellsBorders(nRow,nCol,-1,-1,1,1);
		}

		/// <summary>
		/// Set Cells top and bottom boarders
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		public void CellsBordersV(int nRow, int nCol)
		{
			// Top and bottom get line style 1. Left and right are left unchanged.
			this.CellsBorders(nRow,nCol,1,1,-1,-1);
		}

		/// <summary>
		/// Set Cell's border
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		public void CellsBorders(int nRow, int nCol)
		{
			this.CellsBorders(nRow,nCol,1,1,1,1);

		}

		/// <summary>
		/// Set Cell's border
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		public void CellsBorders(int nRow, int nCol, int nTopLineStyle, int nBottomLineStyle, 
			int nLeftLineStyle, int nRightLineStyle)
		{
			Excel.Range oRange = 
				ws.get_Range(this.getCellName(nRow,nCol),this.getCellName(nRow,nCol));
			// A negative style skips that edge. 0 and above are written as the LineStyle.
			if (nTopLineStyle >= 0)
				oRange.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = nTopLineStyle;

			if (nBottomLineStyle >= 0)
				oRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = nBottomLineStyle;
			
			if (nLeftLineStyle >= 0)
				oRange.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = nLeftLineStyle;
			
			if (nRightLineStyle >= 0)
				oRange.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = nRightLineStyle;
		}

		/// <summary>
		/// Return Column name from column index
		/// </summary>
		/// <param name="nCol">col index</param>
		public string getColumnName(int nCol)
		{
			// nCol is 1-based, and anything below 1 is treated as 1 ("A"). Examples: 26 -> 25 ->
			// "Z"; 27 -> 26 -> "AA"; 28 -> 27 -> "AB". Only one or two letters are produced.
			string strClo="";
			int nClo1=0;
			int nClo2=0;
			
			nCol = nCol-1;
			if (nCol < 0) nCol=0;
			
            // Calculate Column

			nClo2 = nCol % 26;
			nClo1 = (nCol - nClo2) / 26 ;
			// The first letter is capped at Z, so indices above 702 ("ZZ") do not get three-letter
			// names.
			if (nClo1 > 26)
				nClo1 = 26;
			
            // End 

			// nClo1 >= A  (bear 25)
			if (nClo1 > 0)
				strClo = Char.ToString((System.Char)(64 + nClo1));

			// nClo2 max = Z or b = 26
			if (nClo2 >= 0)
				strClo = strClo + Char.ToString((System.Char)(65 + nClo2));

			return strClo;
		}

		/// <summary>
		/// Return Cell name from (row,col)
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		public string getCellName(int nRow,int nCol)
		{
			string cCellName;
			cCellName = getColumnName(nCol);
			
			// Example: (3, 28) gives "AB3".
			cCellName = cCellName + nRow.ToString().Trim();
			return (cCellName);
		}

        /// <summary>
        /// Return Range name from (row,col)
        /// (string range = "A1:A1";)
        /// </summary>
        /// <param name="nRow">row index</param>
        /// <param name="nCol">col index</param>
        public string getRangeName(int nRow, int nCol)
        {
            string cCellName;
            cCellName = getColumnName(nCol);

            cCellName = cCellName + nRow.ToString().Trim();
            return (cCellName+ ":" + cCellName);
        }

        /// <summary>
        /// Return Range name from (row,col)
        /// (string range = "A1:B2";)
        /// </summary>
        /// <param name="nRow1">row1 index</param>
        /// <param name="nCol1">col1 index</param>
        /// <param name="nRow2">row2 index</param>
        /// <param name="nCol2">col2 index</param>
		public string getRangeName(int nRow1,int nCol1,int nRow2,int nCol2)
		{
			string cCell1;
			cCell1 = getColumnName(nCol1);
			cCell1 = cCell1 + nRow1.ToString().Trim();
			
			string cCell2;
			cCell2 = getColumnName(nCol2);
			cCell2 = cCell2 + nRow2.ToString().Trim();
			
			return (cCell1 + ":" + cCell2);
		}

		/// <summary>
		/// Clear cell border
		/// </summary>
		/// <param name="nRow">row index</param>
		/// <param name="nCol">col index</param>
		public void ClearCellsBorders(int nRow, int nCol)
		{
			this.CellsBorders(nRow,nCol,0,0,0,0);
		}

		/// <summary>
		/// set page break
		/// </summary>
		public void setPageBreak(int nRow)
		{
			// The "0" format writes the row as plain digits. The break is always taken from column
			// A.
			string cCell   = "A" + nRow.ToString("0");

			Excel.Range oRange = ws.get_Range(cCell,cCell);
            oRange.PageBreak = (int)Excel.XlPageBreak.xlPageBreakManual;

        }

		/// <summary>
		/// Close excel workbook
		/// </summary>
		/// <param name="save">save file</param>
		public void Close(bool save)
		{						
			// Closes only the workbook. Excel keeps running until Quit.
			wb.Close(save,Type.Missing,Type.Missing);	
		}
		
		/// <summary>
		/// Print excel workbook
		/// </summary>
		public void Print()
		{
			this.Print(false);
		}

		/// <summary>
		/// Print excel workbook
		/// <param name="lClose">close file after print</param>
		/// </summary>
		public void Print(bool lClose)
		{
			wb.PrintOut(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
				Type.Missing);
			// Closes without saving after printing.
			if (lClose)
				this.Close(false);
		}

		public void Quit()
		{
			ea.Quit();
		}

		#endregion
	}
}
