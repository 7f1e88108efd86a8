/*
 * Drives a Word instance through COM interop. The constructor starts Word visibly, Open loads one
 * document into wdc, and the replace, table, page break, print and close members all act on that
 * document, so Open must succeed before any of them is called. Optional COM parameters are passed
 * by ref as the shared oMissing value, and the file name is kept as an object because
 * Documents.Open takes it by reference. Text replacement is handed to a WordReplace helper created
 * with this object. Quit ends the Word application itself, which is separate from closing the
 * document.
 */
using System;
using System.Reflection;

using Word = Microsoft.Office.Interop.Word;

namespace welvaRen.msOffice
{
	/// <summary>
	/// Summary description for msWord.
	/// </summary>
	public class msWord
	{
		#region parameter

		object oMissing;
		object cFileName;

		private WordReplace wrp;

		private Word.Application awd;
		private Word.Document wdc;

		#endregion
		
		#region constructor

		public msWord()
		{
			oMissing = System.Type.Missing;
			cFileName = "";
			
			wrp = new WordReplace();
			awd = new Word.ApplicationClass();
			awd.Visible = true;
		}

		#endregion

		#region function

		/// <summary>
		/// open word file
		/// </summary>
		/// <param name="cFile">file path ,name</param>
		/// <param name="visible">visible word</param>
		public bool Open(string cFile,bool visible)
		{
			awd.Visible = visible;
			return Open(cFile);
		}
		
		public void SetVisible(bool visible)
		{
			awd.Visible = visible;
		}
		
		/// <summary>
		/// open word file
		/// </summary>
		/// <param name="cFile">file</param>
		public bool Open(string cFile)
		{
			bool lResult = true;
			cFileName = cFile;
			try
			{
				wdc = awd.Documents.Open(ref cFileName, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, 
					ref oMissing, ref oMissing, ref oMissing, ref oMissing);
			}
			catch
			{
				// On failure wdc keeps whatever it held before, so later calls may act on an older
				// document or on null.
				lResult = false;
			}
			return lResult;
		}
		
		/// <summary>
		/// Replace word
		/// </summary>
		/// <param name="cTag">Key word</param>
        /// <param name="cData">replace work</param>
		public bool Replace(string cTag,string cData)
		{
			bool lResult = true;
			try
			{
				wrp.Replace(wdc,cTag,cData);
			}
			catch
			{
				lResult = false;
			}

			return lResult;
		}

		public void ReplaceXML(string cXml)
		{
			// Unlike Replace, errors here are not caught and reach the caller.
			wrp.ReplaceXML(wdc,cXml);
		}

		public void SetTableCell(int nTable,int nRow,int nCol,string uValue)
		{
			// Word numbers tables, rows and columns from 1.
			wdc.Tables[nTable].Cell(nRow,nCol).Range.Text = uValue;
		}

		public void TableInsertRowsBelow(int nTable,int nRow,int nCol,int nRows)
		{
			object oRows = nRows;
			wdc.Tables[nTable].Cell(nRow,nCol).Select();
			awd.Selection.InsertRowsBelow(ref oRows);
		}

		public void InsertTableRows(int nTable,int nRow,int nCol,int nRows)
		{
			object oBeforeRow = wdc.Tables[nTable].Cell(nRow,nCol).Row;
			// Each added row goes before the same original row, so the nRows new rows pile up
			// directly above it.
			for (int nRow_i=0 ; nRow_i < nRows ; nRow_i++)
				wdc.Tables[nTable].Rows.Add(ref oBeforeRow);
		}

		public void DeleteTableRows(int nTable,int nRow,int nCol,int nRows)
		{
			object ObjMissing = wdc.Tables[nTable].Cell(nRow,nCol);
			// Deleting row nRow shifts the next row into its place, so repeating the delete at the
			// same index removes nRows consecutive rows starting at nRow.
			for (int nRow_i=0 ; nRow_i < nRows ; nRow_i++)
				wdc.Tables[nTable].Rows[nRow].Delete();
		}

		/// <summary>
		/// set page break : the last paragraph starts a new page
		/// </summary>
		public void setPageBreak()
		{
			wdc.Paragraphs.Last.PageBreakBefore = 1;
		}

		/// <summary>
		/// close word
		/// </summary>
		/// <param name="save">save file</param>
		public void Close(bool save)
		{						
			object IsSave = save;
			wdc.Close(ref IsSave,ref oMissing,ref oMissing);	
		}

		/// <summary>
		/// Print word
		/// </summary>
		public void Print()
		{
			Print(false);
		}
		
		/// <summary>
		/// Print word
		/// </summary>
        /// <param name="lClose">Close word file</param>
		public void Print(bool lClose)
		{
			wdc.PrintOut(ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,
				ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing);
			// Closing after print passes false, so the document is closed without saving.
			if (lClose)
				this.Close(false);
		}

		public void Quit()
		{
			awd.Quit(ref oMissing,ref oMissing,ref oMissing);
		}
	
		#endregion
	}
}
