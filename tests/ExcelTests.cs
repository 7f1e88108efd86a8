/*
 * Each test writes a fresh SpreadsheetML workbook to the temp folder and drives msExcel against
 * it. It then checks the Excel.Application taken by reflection from msExcel's private field ea, or
 * the saved XML that Saved loads.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using welvaRen.msOffice;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace welvaRen.Tests
{
    /// <summary>msExcel on the Excel stand-in, read back from the object and the saved file</summary>
    public class ExcelTests
    {
        /// <summary>
        /// Serves both as the default namespace and as the ss prefix, so elements and ss:
        /// attributes are looked up with the same URI.
        /// </summary>
        const string SS = "urn:schemas-microsoft-com:office:spreadsheet";

        static string NewBook()
        {
            string cFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // One row: "หัว" in A1 and, through ss:Index="3", the number 7 in C1, with B1 left
            // empty.
            File.WriteAllText(cFile, "<?xml version=\"1.0\"?><Workbook xmlns=\"" + SS + "\" xmlns:ss=\"" + SS + "\"><Worksheet ss:Name=\"Sheet1\">"
                + "<Table ss:ExpandedRowCount=\"1\"><Row><Cell><Data ss:Type=\"String\">หัว</Data></Cell><Cell ss:Index=\"3\"><Data ss:Type=\"Number\">7</Data></Cell></Row></Table></Worksheet></Workbook>");
            return cFile;
        }

        static XmlDocument Saved(string cFile)
        {
            XmlDocument oXml = new XmlDocument();
            oXml.Load(cFile);
            return oXml;
        }

        [Fact]
        public void OpenWriteSaveAndReopen()
        {
            string cFile = NewBook();
            msExcel oExcel = new msExcel();
            Assert.False(oExcel.Open(cFile + ".none", "Sheet1"));
            Assert.False(oExcel.Open(cFile, "Sheet9"));
            Assert.True(oExcel.Open(cFile, "Sheet1", false));
            // Reads msExcel's private field ea by name, so renaming that field breaks these
            // checks.
            Excel.Application oApp = (Excel.Application)typeof(msExcel).GetField("ea", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oExcel);
            Assert.False(oApp.Visible);
            oExcel.SetVisible(false);
            // SetVisible(false) is expected to switch calculation to manual; SetVisible(true)
            // turns visibility, screen updating and alerts back on.
            Assert.Equal(Excel.XlCalculation.xlCalculationManual, oApp.Calculation);
            oExcel.SetVisible(true);
            Assert.True(oApp.Visible && oApp.ScreenUpdating && oApp.DisplayAlerts);

            Assert.Equal("หัว", oExcel.CellsText(1, 1));
            Assert.Equal(7, oExcel.CellsInt(1, 3));
            oExcel.Cells(2, 2, "12.5");
            Assert.Equal(12.5, oExcel.CellsDouble(2, 2));
            Assert.Equal(0, oExcel.CellsInt(1, 1));
            Assert.Equal(0.0, oExcel.CellsDouble(1, 1));
            Assert.True(oExcel.Ranges("A3", "C3", new object[] { "ก", 1, 2.5 }));
            Assert.False(oExcel.Ranges("A3", "3C", new object[] { "x" }));
            // Bounds are expected to start at 1; A2:C3 gives 2 rows by 3 columns, B2 keeps the
            // text "12.5", A2 and C2 are null, and the integer 1 comes back as 1.0.
            object[,] aBlock = oExcel.RangeArray("A2", "C3");
            Assert.Equal(1, aBlock.GetLowerBound(0));
            Assert.Equal(new object[] { null, "12.5", null, "ก", 1.0, 2.5 }, new object[] { aBlock[1, 1], aBlock[1, 2], aBlock[1, 3], aBlock[2, 1], aBlock[2, 2], aBlock[2, 3] });
            oExcel.setPageBreak(3);
            oExcel.Close(true);

            // A page break set at row 3 is expected in the saved file as RowBreak 2.
            Assert.Equal("2", Saved(cFile).GetElementsByTagName("RowBreak", "urn:schemas-microsoft-com:office:excel")[0].InnerText);
            Assert.True(oExcel.Open(cFile, "Sheet1"));
            Assert.Equal("12.5", oExcel.CellsText(2, 2));
            Assert.Equal(2.5, oExcel.CellsDouble(3, 3));
            oExcel.Cells(1, 1, "เปลี่ยน");
            // Closing with false discards the edit to A1, so the file still holds "หัว".
            oExcel.Close(false);
            Assert.Contains("หัว", File.ReadAllText(cFile));
            oExcel.Quit();
            Assert.False(oApp.Visible);
        }

        [Fact]
        public void BordersAreDrawnAndCleared()
        {
            string cFile = NewBook();
            msExcel oExcel = new msExcel();
            Assert.True(oExcel.Open(cFile, "Sheet1"));
            oExcel.CellsBorders(2, 1);
            oExcel.CellsBordersH(2, 2);
            oExcel.CellsBordersV(2, 3);
            oExcel.CellsBorders(2, 4);
            oExcel.ClearCellsBorders(2, 4);
            oExcel.Close(true);
            XmlDocument oXml = Saved(cFile);
            string[] aBorders = new string[4];
            foreach (XmlElement oCell in oXml.GetElementsByTagName("Cell", SS))
            {
                // Keeps the cells of row 2; this needs every saved Row to carry ss:Index, since
                // Attributes[...] gives null otherwise.
                if (oCell.ParentNode.Attributes["ss:Index"].Value != "2") continue;
                foreach (XmlElement oStyle in oXml.GetElementsByTagName("Style", SS))
                    if (oStyle.GetAttribute("ID", SS) == oCell.GetAttribute("StyleID", SS))
                        foreach (XmlElement oBorder in oStyle.GetElementsByTagName("Border", SS))
                            aBorders[int.Parse(oCell.GetAttribute("Index", SS)) - 1] += oBorder.GetAttribute("Position", SS);
            }
            Assert.Equal(new string[] { "TopBottomLeftRight", "LeftRight", "TopBottom", null }, aBorders);
        }

        [Fact]
        public void ColumnCellAndRangeNames()
        {
            msExcel oExcel = new msExcel();
            // Base-26 names with no zero digit: 27 gives AA, 52 gives AZ, 53 gives BA, and 702 =
            // 26 × 27 gives ZZ.
            Assert.Equal(new string[] { "A", "Z", "AA", "AZ", "BA", "ZZ" },
                Array.ConvertAll(new int[] { 1, 26, 27, 52, 53, 702 }, nCol => oExcel.getColumnName(nCol)));
            // Row comes before column: row 12, column 28 gives AB12; the four-argument range takes
            // the top-left cell, then the bottom-right one.
            Assert.Equal("AB12", oExcel.getCellName(12, 28));
            Assert.Equal("C4:C4", oExcel.getRangeName(4, 3));
            Assert.Equal("A1:ZZ9", oExcel.getRangeName(1, 1, 9, 702));
        }

        [Fact]
        public void PrintWritesTheCells()
        {
            string cFile = NewBook();
            msExcel oExcel = new msExcel();
            TextWriter oOut = Console.Out;
            StringWriter oPrinted = new StringWriter();
            // Print writes to Console.Out; the original writer is put back in finally, so a
            // failing call can't leave later tests writing into this StringWriter.
            Console.SetOut(oPrinted);
            try
            {
                Assert.True(oExcel.Open(cFile, "Sheet1"));
                oExcel.Cells(1, 1, "พิมพ์");
                oExcel.Print();
                oExcel.Print(true);
            }
            finally
            {
                Console.SetOut(oOut);
            }
            // Splitting on the printed row and subtracting one counts its occurrences: one per
            // Print call, so 2.
            Assert.Equal(2, oPrinted.ToString().Split(new string[] { "พิมพ์\t7" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("หัว", File.ReadAllText(cFile));
        }
    }
}
