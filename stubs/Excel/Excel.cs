// Stand-in for Microsoft Excel behind Microsoft.Office.Interop.Excel, a host program that can't be had here:
// only what welvaRen's msExcel calls. The workbook is kept in memory in Excel's own XML Spreadsheet 2003 format,
// opened from and saved to its file, so that a run can see what msExcel did; PrintOut writes the cells to standard output.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Workbooks.Open loads the file and gives every row and cell an Index, which Worksheet.Cell
    /// uses to find a cell or insert it in order. Sheets finds a sheet by name, and Range reads and
    /// writes Data elements, per-cell border styles and row breaks in that one document.
    /// </summary>
    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135 }
    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10 }
    public enum XlPageBreak { xlPageBreakManual = -4135 }
    public enum XlRangeValueDataType { xlRangeValueDefault = 10 }

    public class Application
    {
        public bool Visible { get; set; }
        public XlCalculation Calculation { get; set; }
        public bool ScreenUpdating { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// Only hides the application here, whereas Excel's Quit ends the Excel process.
        /// </summary>
        public void Quit()
        {
            Visible = false;
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        /// <summary>
        /// Every argument but Filename is ignored here, so ReadOnly, Password and the rest have no
        /// effect, unlike in Excel.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            return new Workbook(Filename);
        }
    }

    public class Workbook
    {
        internal const string SS = "urn:schemas-microsoft-com:office:spreadsheet";
        private string cFile;
        internal XmlDocument oXml = new XmlDocument();

        internal Workbook(string cFileName)
        {
            cFile = cFileName;
            oXml.Load(cFileName);
            // every row and cell gets its index, so that cells can be found and added
            foreach (XmlElement oTable in oXml.GetElementsByTagName("Table", SS))
            {
                oTable.RemoveAttribute("ExpandedRowCount", SS);
                oTable.RemoveAttribute("ExpandedColumnCount", SS);
                int nRow = 0;
                foreach (XmlElement oRow in oTable.GetElementsByTagName("Row", SS))
                {
                    nRow = oRow.HasAttribute("Index", SS) ? int.Parse(oRow.GetAttribute("Index", SS)) : nRow + 1;
                    oRow.SetAttribute("Index", SS, nRow.ToString());
                    int nCol = 0;
                    foreach (XmlElement oCell in oRow.GetElementsByTagName("Cell", SS))
                    {
                        nCol = oCell.HasAttribute("Index", SS) ? int.Parse(oCell.GetAttribute("Index", SS)) : nCol + 1;
                        oCell.SetAttribute("Index", SS, nCol.ToString());
                    }
                }
            }
        }

        /// <summary>Sheets[name]; an unknown sheet throws, as Excel does</summary>
        public Sheets Sheets
        {
            get { return new Sheets(this); }
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
                oXml.Save(Filename as string ?? cFile);
        }

        public void PrintOut(object From, object To, object Copies, object Preview, object ActivePrinter, object PrintToFile, object Collate, object PrToFileName)
        {
            foreach (XmlElement oSheet in oXml.GetElementsByTagName("Worksheet", SS))
            {
                Console.WriteLine("Printing sheet " + oSheet.GetAttribute("Name", SS));
                foreach (XmlElement oRow in oSheet.GetElementsByTagName("Row", SS))
                {
                    string cLine = "";
                    foreach (XmlElement oCell in oRow.GetElementsByTagName("Cell", SS))
                        cLine += (cLine.Length > 0 ? "\t" : "") + oCell.InnerText;
                    Console.WriteLine(cLine);
                }
            }
        }
    }

    public class Sheets
    {
        private Workbook oBook;

        internal Sheets(Workbook oWorkbook)
        {
            oBook = oWorkbook;
        }

        public object this[object Index]
        {
            get
            {
                foreach (XmlElement oSheet in oBook.oXml.GetElementsByTagName("Worksheet", Workbook.SS))
                {
                    // Only a sheet name matches here; Excel also takes a 1-based sheet number,
                    // which throws in this stub.
                    if (oSheet.GetAttribute("Name", Workbook.SS).Equals(Index))
                        return new Worksheet(oBook, oSheet);
                }
                throw new COMException("Invalid index.", unchecked((int)0x8002000B));
            }
        }
    }

    public class Worksheet
    {
        internal Workbook oBook;
        internal XmlElement oSheet;

        internal Worksheet(Workbook oWorkbook, XmlElement oSheetXml)
        {
            oBook = oWorkbook;
            oSheet = oSheetXml;
        }

        /// <summary>all cells; Cells[row, col] is one</summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, 1048576, 16384); }
        }

        /// <summary>"A1", "A1:C3", or two cell names</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            string[] aName = ((string)Cell1).Split(':');
            int[] aFirst = CellIndex(aName[0]);
            int[] aLast = CellIndex(Cell2 as string ?? aName[aName.Length - 1]);
            return new Range(this, aFirst[0], aFirst[1], aLast[0], aLast[1]);
        }

        /// <summary>"AB12" to { 12, 28 }</summary>
        private static int[] CellIndex(string cName)
        {
            int nCol = 0;
            int i = 0;
            for (; i < cName.Length && char.IsLetter(cName[i]); i++)
                nCol = nCol * 26 + char.ToUpperInvariant(cName[i]) - 'A' + 1;
            int nRow;
            if (nCol == 0 || !int.TryParse(cName.Substring(i), out nRow) || nRow < 1)
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            return new int[] { nRow, nCol };
        }

        /// <summary>the element of the cell, made when lMake</summary>
        internal XmlElement Cell(int nRow, int nCol, bool lMake)
        {
            XmlElement oTable = (XmlElement)oSheet.GetElementsByTagName("Table", Workbook.SS)[0];
            if (oTable == null && lMake)
                oTable = (XmlElement)oSheet.PrependChild(oBook.oXml.CreateElement("Table", Workbook.SS));
            XmlElement oRow = oTable == null ? null : Child(oTable, "Row", nRow, lMake);
            return oRow == null ? null : Child(oRow, "Cell", nCol, lMake);
        }

        private XmlElement Child(XmlElement oParent, string cName, int nIndex, bool lMake)
        {
            XmlNode oBefore = null;
            foreach (XmlNode oNode in oParent.ChildNodes)
            {
                XmlElement oChild = oNode as XmlElement;
                if (oChild == null || oChild.LocalName != cName) continue;
                int nChild = int.Parse(oChild.GetAttribute("Index", Workbook.SS));
                if (nChild == nIndex) return oChild;
                if (nChild > nIndex) { oBefore = oChild; break; }
            }
            if (!lMake) return null;
            XmlElement oNew = oBook.oXml.CreateElement(cName, Workbook.SS);
            oNew.SetAttribute("Index", Workbook.SS, nIndex.ToString());
            return (XmlElement)oParent.InsertBefore(oNew, oBefore);
        }
    }

    public class Range
    {
        private Worksheet oSheet;
        private int nRow1, nCol1, nRow2, nCol2;

        internal Range(Worksheet oWorksheet, int nRowFirst, int nColFirst, int nRowLast, int nColLast)
        {
            oSheet = oWorksheet;
            nRow1 = nRowFirst;
            nCol1 = nColFirst;
            nRow2 = nRowLast;
            nCol2 = nColLast;
        }

        /// <summary>Cells[row, col]: get gives the cell's Range, set puts a value into it</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            // Both indexes are cast to int, so a column letter such as "A", which Excel accepts,
            // throws InvalidCastException here.
            get { return new Range(oSheet, nRow1 + (int)RowIndex - 1, nCol1 + (int)ColumnIndex - 1, nRow1 + (int)RowIndex - 1, nCol1 + (int)ColumnIndex - 1); }
            set { ((Range)this[RowIndex, ColumnIndex]).Value2 = value; }
        }

        /// <summary>a value into every cell, or an object[] across the cells</summary>
        public object Value2
        {
            // There is no getter, unlike Excel; a bool or DateTime is stored as String and a text
            // starting with = stays text, where Excel keeps a Boolean, a date serial number or a
            // formula.
            set
            {
                object[] aValues = value as object[];
                int n = 0;
                for (int nRow = nRow1; nRow <= nRow2; nRow++)
                {
                    for (int nCol = nCol1; nCol <= nCol2; nCol++)
                    {
                        XmlElement oCell = oSheet.Cell(nRow, nCol, true);
                        XmlNode oData = oCell.GetElementsByTagName("Data", Workbook.SS)[0];
                        if (oData != null) oCell.RemoveChild(oData);
                        // A one-dimensional array runs across the cells row by row and leaves
                        // cells past its end empty, whereas Excel repeats the array in every row
                        // of the range.
                        object oValue = aValues == null ? value : (n < aValues.Length ? aValues[n++] : null);
                        if (oValue == null) continue;
                        XmlElement oNew = (XmlElement)oCell.AppendChild(oCell.OwnerDocument.CreateElement("Data", Workbook.SS));
                        oNew.SetAttribute("Type", Workbook.SS, oValue is string || oValue is bool || oValue is DateTime ? "String" : "Number");
                        oNew.InnerText = Convert.ToString(oValue, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        /// <summary>the cells' values, object[row, col] from 1 as Excel gives them</summary>
        public object get_Value(object RangeValueDataType)
        {
            // An object[,] comes back even for one cell, where Excel gives the bare value.
            object[,] aValues = (object[,])Array.CreateInstance(typeof(object), new int[] { nRow2 - nRow1 + 1, nCol2 - nCol1 + 1 }, new int[] { 1, 1 });
            for (int nRow = nRow1; nRow <= nRow2; nRow++)
            {
                for (int nCol = nCol1; nCol <= nCol2; nCol++)
                {
                    XmlElement oCell = oSheet.Cell(nRow, nCol, false);
                    XmlElement oData = oCell == null ? null : (XmlElement)oCell.GetElementsByTagName("Data", Workbook.SS)[0];
                    if (oData != null)
                        aValues[nRow - nRow1 + 1, nCol - nCol1 + 1] = oData.GetAttribute("Type", Workbook.SS) == "Number"
                            ? (object)double.Parse(oData.InnerText, System.Globalization.CultureInfo.InvariantCulture) : oData.InnerText;
                }
            }
            return aValues;
        }

        /// <summary>the first cell's text</summary>
        public object Text
        {
            get
            {
                XmlElement oCell = oSheet.Cell(nRow1, nCol1, false);
                return oCell == null ? "" : oCell.InnerText;
            }
        }

        public Borders Borders
        {
            get { return new Borders(this); }
        }

        /// <summary>a manual page break above the range's first row, kept in the sheet's options</summary>
        public int PageBreak
        {
            // The assigned value is ignored and a break is always added, so xlPageBreakNone cannot
            // remove one as it does in Excel.
            set
            {
                XmlDocument oXml = oSheet.oSheet.OwnerDocument;
                const string X = "urn:schemas-microsoft-com:office:excel";
                XmlElement oBreak = oXml.CreateElement("RowBreak", X);
                oBreak.AppendChild(oXml.CreateElement("Row", X)).InnerText = (nRow1 - 1).ToString();
                XmlElement oOptions = (XmlElement)oSheet.oSheet.GetElementsByTagName("WorksheetOptions", X)[0]
                    ?? (XmlElement)oSheet.oSheet.AppendChild(oXml.CreateElement("WorksheetOptions", X));
                XmlElement oBreaks = (XmlElement)oOptions.GetElementsByTagName("RowBreaks", X)[0]
                    ?? (XmlElement)oOptions.AppendChild(oXml.CreateElement("PageBreaks", X)).AppendChild(oXml.CreateElement("RowBreaks", X));
                oBreaks.AppendChild(oBreak);
            }
        }

        internal void SetBorder(XlBordersIndex nIndex, object oLineStyle)
        {
            string cPosition = nIndex.ToString().Substring(6);
            // An edge is set on every cell of the range, whereas Excel draws it only along the
            // range's outer edge.
            for (int nRow = nRow1; nRow <= nRow2; nRow++)
            {
                for (int nCol = nCol1; nCol <= nCol2; nCol++)
                {
                    // each cell keeps its borders in a style of its own
                    XmlElement oCell = oSheet.Cell(nRow, nCol, true);
                    XmlDocument oXml = oCell.OwnerDocument;
                    string cStyle = oCell.GetAttribute("StyleID", Workbook.SS);
                    XmlElement oStyle = null;
                    foreach (XmlElement oOne in oXml.GetElementsByTagName("Style", Workbook.SS))
                        if (cStyle.Length > 0 && oOne.GetAttribute("ID", Workbook.SS) == cStyle) oStyle = oOne;
                    if (oStyle == null)
                    {
                        XmlElement oStyles = (XmlElement)oXml.DocumentElement.GetElementsByTagName("Styles", Workbook.SS)[0]
                            ?? (XmlElement)oXml.DocumentElement.PrependChild(oXml.CreateElement("Styles", Workbook.SS));
                        oStyle = (XmlElement)oStyles.AppendChild(oXml.CreateElement("Style", Workbook.SS));
                        cStyle = "wr" + oXml.GetElementsByTagName("Style", Workbook.SS).Count;
                        oStyle.SetAttribute("ID", Workbook.SS, cStyle);
                        oCell.SetAttribute("StyleID", Workbook.SS, cStyle);
                    }
                    XmlElement oBorders = (XmlElement)oStyle.GetElementsByTagName("Borders", Workbook.SS)[0]
                        ?? (XmlElement)oStyle.AppendChild(oXml.CreateElement("Borders", Workbook.SS));
                    XmlElement oOld = null;
                    foreach (XmlElement oOne in oBorders.GetElementsByTagName("Border", Workbook.SS))
                        if (oOne.GetAttribute("Position", Workbook.SS) == cPosition) oOld = oOne;
                    if (oOld != null) oBorders.RemoveChild(oOld);
                    // Any positive style becomes a thin continuous line, so Excel's dashed, dotted
                    // or double lines are not reproduced.
                    if (Convert.ToInt32(oLineStyle) <= 0) continue;
                    XmlElement oBorder = (XmlElement)oBorders.AppendChild(oXml.CreateElement("Border", Workbook.SS));
                    oBorder.SetAttribute("Position", Workbook.SS, cPosition);
                    oBorder.SetAttribute("LineStyle", Workbook.SS, "Continuous");
                    oBorder.SetAttribute("Weight", Workbook.SS, "1");
                }
            }
        }
    }

    public class Borders
    {
        private Range oRange;

        internal Borders(Range oRangeOf)
        {
            oRange = oRangeOf;
        }

        public Border this[XlBordersIndex Index]
        {
            get { return new Border(oRange, Index); }
        }
    }

    public class Border
    {
        private Range oRange;
        private XlBordersIndex nIndex;

        internal Border(Range oRangeOf, XlBordersIndex nIndexOf)
        {
            oRange = oRangeOf;
            nIndex = nIndexOf;
        }

        /// <summary>1 (xlContinuous) and up draws the edge; 0 or less (xlLineStyleNone) clears it</summary>
        public object LineStyle
        {
            set { oRange.SetBorder(nIndex, value); }
        }
    }
}
