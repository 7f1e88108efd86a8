/*
 * Each test writes cTemplate as HTML to a fresh temp file and opens it with
 * IxlaNor.msOffice.msWord through Open. After making changes, it checks with XPath the body that
 * Saved saves and parses again. App reaches the Word.Application in msWord's private field awd to
 * check window and printer state. Tables are counted from 1 in document order. The calls here
 * address nested cells as table, row and column, then an inner-table number followed by a row and
 * column for each level down.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace welvaRen.Tests
{
    /// <summary>feerpt's msWord (IxlaNor.msOffice) on the Word stand-in, read back from the saved file</summary>
    public class FeeWordTests
    {
        /// <summary>
        /// Two paragraphs carry two [NAME] tags and "[IMG] [PASTE] end". Table 1 holds a and b,
        /// then c and a cell with an inner table, whose first cell nests "deep" and whose second
        /// holds n2. Table 2 holds x.
        /// </summary>
        const string cTemplate = "<html><body><p>เรียน [NAME] และ [NAME]</p><p>[IMG] [PASTE] end</p>"
            + "<table><tr><td>a</td><td>b</td></tr><tr><td>c</td><td><table><tr><td><table><tr><td>deep</td></tr></table></td><td>n2</td></tr></table></td></tr></table>"
            + "<table><tr><td>x</td></tr></table></body></html>";

        static IxlaNor.msOffice.msWord Open(out string cFile)
        {
            cFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
            File.WriteAllText(cFile, cTemplate);
            IxlaNor.msOffice.msWord oWord = new IxlaNor.msOffice.msWord();
            Assert.True(oWord.Open(cFile, false));
            return oWord;
        }

        static XmlNode Saved(IxlaNor.msOffice.msWord oWord, string cFile)
        {
            // Every call saves the open document again, so a test may call Saved repeatedly to
            // check successive states.
            oWord.Save();
            return WordTests.Saved(cFile).SelectSingleNode("//body");
        }

        static Word.Application App(IxlaNor.msOffice.msWord oWord)
        {
            return (Word.Application)typeof(IxlaNor.msOffice.msWord).GetField("awd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oWord);
        }

        [Fact]
        public void OpenReadOnlyAndProtected()
        {
            string cFile;
            IxlaNor.msOffice.msWord oWord = Open(out cFile);
            // A failed Open of a missing file is expected to leave the current document usable.
            Assert.False(oWord.Open(cFile + ".none"));
            oWord.SetReadOnly(true);
            // While read-only, this replace is expected to have no effect and a cell write to
            // throw COMException; the first [NAME] is later replaced by y instead.
            oWord.Replace("[NAME]", "x");
            Assert.Throws<COMException>(() => oWord.SetTableCell(1, 1, 1, "x"));
            oWord.SetReadOnly(false);
            Assert.True(oWord.Replace("[NAME]", "y"));
            Assert.Equal("เรียน y และ [NAME]", Saved(oWord, cFile).SelectSingleNode("p").InnerText);

            Assert.True(oWord.OpenReadOnly(cFile));
            // In a read-only copy, Replace still reports success, but Save throws and the file
            // gets no z.
            Assert.True(oWord.Replace("[NAME]", "z"));
            Assert.Throws<COMException>(() => oWord.Save());
            Assert.DoesNotContain("z", File.ReadAllText(cFile));
        }

        [Fact]
        public void WindowAndToolbars()
        {
            string cFile;
            IxlaNor.msOffice.msWord oWord = Open(out cFile);
            Word.Application oApp = App(oWord);
            Assert.Equal(Word.WdAlertLevel.wdAlertsNone, oApp.DisplayAlerts);
            oWord.SetDisplayAlerts(true);
            Assert.Equal(Word.WdAlertLevel.wdAlertsAll, oApp.DisplayAlerts);
            oWord.HideAllToolbars();
            // After HideAllToolbars, only the bar named Standard is expected to stay enabled.
            for (int i = 1; i <= oApp.CommandBars.Count; i++)
                Assert.Equal(oApp.CommandBars[i].Name == "Standard", oApp.CommandBars[i].Enabled);
            oWord.ShowAllToolbars();
            oWord.EnableStandardToolbar(false);
            Assert.False(oApp.CommandBars["Standard"].Enabled);
            oWord.EnableMenuBar(false);
            Assert.False(oApp.CommandBars["Menu Bar"].Enabled);
            oWord.ResetMenuBar();
            Assert.True(oApp.CommandBars["Menu Bar"].Enabled);
            Assert.True(oApp.CommandBars["Formatting"].Enabled);
            oWord.Activate();
            Assert.True(oApp.Visible);
            Assert.Equal(Word.WdWindowState.wdWindowStateMaximize, oApp.WindowState);
            oWord.SetVisible(false);
            Assert.False(oApp.Visible);
        }

        [Fact]
        public void ReplaceOnceAllAndFromXml()
        {
            string cFile;
            IxlaNor.msOffice.msWord oWord = Open(out cFile);
            string cLong = new string('ก', 230) + new string('ข', 230);
            Assert.True(oWord.Replace("[NAME]", cLong));
            // Replace changed only the first [NAME], and ReplaceAll takes the rest; the only
            // lowercase a in the template is table 1's first cell.
            Assert.True(oWord.ReplaceAll("[NAME]", "แดง"));
            Assert.True(oWord.ReplaceAll("a", "A"));
            // Each element in the DataSet row names a tag without its brackets, and only the name
            // is replaced, so [PASTE] becomes [วาง] and [IMG] becomes [รูป].
            oWord.ReplaceXML("<NewDataSet><Table><PASTE>วาง</PASTE><IMG>รูป</IMG></Table></NewDataSet>");
            XmlNode oBody = Saved(oWord, cFile);
            Assert.Equal("เรียน " + cLong + " และ แดง", oBody.SelectSingleNode("p").InnerText);
            Assert.Equal("[รูป] [วาง] end", oBody.SelectSingleNode("p[2]").InnerText);
            Assert.Equal("A", oBody.SelectSingleNode("table/tr/td").InnerText);

            oWord = Open(out cFile);
            Assert.True(oWord.ReplaceAll("[NAME]", cLong));
            Assert.Equal("เรียน " + cLong + " และ " + cLong, Saved(oWord, cFile).SelectSingleNode("p").InnerText);
        }

        [Fact]
        public void PicturesAndPaste()
        {
            string cFile;
            IxlaNor.msOffice.msWord oWord = Open(out cFile);
            string cPicture = cFile + ".png";
            // The picture file is not yet written, so nothing is expected to be inserted.
            oWord.InsertImageTag(cPicture, "[IMG]", 10, 20, true);
            Assert.Null(Saved(oWord, cFile).SelectSingleNode("//img"));
            File.WriteAllBytes(cPicture, new byte[] { 137, 80, 78, 71 });
            oWord.InsertImageTag(cPicture, "[IMG]", 10, 20, true);
            // Top 1 and left 2 come out as 72pt and 144pt, at 72 points per unit, with 30 and 40
            // as width and height; the image lands in the first paragraph.
            oWord.InsertImageDoc(cPicture, 1, 2, 30, 40);
            // Five pictures in all: at the tag, in the document, in table 2's cell, in the n2 cell
            // and in the deep cell.
            oWord.InsertImageTableCell(2, 1, 1, cPicture, "", 5, 5);
            oWord.InsertImageSubTableCell(1, 2, 2, 1, 1, 2, cPicture, "", 6, 6);
            oWord.InsertImageSubTableCell(1, 2, 2, 1, 1, 1, 1, 1, 1, cPicture, "", 7, 7);
            // Copies cell b, which TagPaste then puts at [PASTE]; the test expects that
            // paragraph's text to read "bend".
            Assert.True(oWord.CopyRTFTableCell2(1, 1, 2));
            oWord.TagPaste("[PASTE]", true);
            XmlNode oBody = Saved(oWord, cFile);
            Assert.Equal(5, oBody.SelectNodes("//img").Count);
            Assert.Equal("width:30pt;height:40pt;position:absolute;mso-wrap-style:wdWrapFront;top:72pt;left:144pt;", ((XmlElement)oBody.SelectSingleNode("p/img")).GetAttribute("style"));
            Assert.Equal("width:10pt;height:20pt;", ((XmlElement)oBody.SelectSingleNode("p[2]/img")).GetAttribute("style"));
            Assert.Equal("bend", oBody.SelectSingleNode("p[2]").InnerText);
            Assert.NotNull(oBody.SelectSingleNode("table[2]/tr/td/img"));
            Assert.NotNull(oBody.SelectSingleNode("table/tr[2]/td[2]/table/tr/td[2]/img"));
            Assert.NotNull(oBody.SelectSingleNode("table/tr[2]/td[2]/table/tr/td/table/tr/td/img"));
        }

        [Fact]
        public void PageBreakAndSetup()
        {
            string cFile;
            IxlaNor.msOffice.msWord oWord = Open(out cFile);
            // The break is expected before the second paragraph, leaving the first without a
            // style.
            oWord.setPageBreak();
            // Four numbers are the top, left, bottom and right margins in points, with A4 when no
            // size is given; the six-number form starts with width and height.
            oWord.PageSetup(10, 20, 30, 40);
            Assert.Equal("", ((XmlElement)Saved(oWord, cFile).SelectSingleNode("p")).GetAttribute("style"));
            Assert.Equal("page-break-before:always;", ((XmlElement)Saved(oWord, cFile).SelectSingleNode("p[2]")).GetAttribute("style"));
            Assert.Equal("mso-paper-size:wdPaperA4;margin-top:10pt;margin-left:20pt;margin-bottom:30pt;margin-right:40pt;",
                ((XmlElement)Saved(oWord, cFile)).GetAttribute("style"));
            oWord.PageSetup(Word.WdPaperSize.wdPaperA5, 1, 2, 3, 4);
            Assert.Contains("mso-paper-size:wdPaperA5;margin-top:1pt;", ((XmlElement)Saved(oWord, cFile)).GetAttribute("style"));
            oWord.PageSetup(500, 700, 1, 2, 3, 4);
            Assert.Contains("width:500pt;height:700pt;", ((XmlElement)Saved(oWord, cFile)).GetAttribute("style"));
        }

        [Fact]
        public void TablesCellsAndRows()
        {
            string cFile;
            IxlaNor.msOffice.msWord oWord = Open(out cFile);
            oWord.SetTableCell(1, 1, 1, "หนึ่ง");
            // A cell's text ends with Word's "\r\a" cell marker; a row that does not exist gives
            // an empty string.
            Assert.Equal("หนึ่ง\r\a", oWord.GetTextTableCell(1, 1, 1));
            Assert.Equal("", oWord.GetTextTableCell(1, 9, 1));
            oWord.SetSubTableCell(1, 2, 2, 1, 1, 2, "สอง");
            oWord.SetSubTableCell(1, 2, 2, 1, 1, 1, 1, 1, 1, "สาม");
            // Inserting below row 1 of table 1 moves the c row to row 3, so the nested calls that
            // follow address row 3.
            oWord.TableInsertRowsBelow(1, 1, 1, 1);
            // The last number counts new rows: 1 + 2 gives the inner table 3 rows, 1 + 3 gives the
            // deepest table 4, and table 2 ends with 1 + 2 - 1 = 2.
            oWord.TableInsertRowsBelow(1, 3, 2, 1, 1, 2, 2);
            oWord.TableInsertRowsBelow(1, 3, 2, 1, 1, 1, 1, 1, 1, 3);
            oWord.InsertTableRows(2, 1, 1, 2);
            oWord.DeleteTableRows(2, 1, 1, 1);
            XmlNode oBody = Saved(oWord, cFile);
            Assert.Equal(3, oBody.SelectNodes("table[1]/tr").Count);
            Assert.Equal("", oBody.SelectSingleNode("table/tr[2]/td").InnerText);
            XmlNode oSub = oBody.SelectSingleNode("table/tr[3]/td[2]/table");
            Assert.Equal(3, oSub.SelectNodes("tr").Count);
            Assert.Equal("สอง", oSub.SelectSingleNode("tr/td[2]").InnerText);
            Assert.Equal(4, oSub.SelectNodes("tr/td/table/tr").Count);
            Assert.Equal("สาม", oSub.SelectSingleNode("tr/td/table/tr/td").InnerText);
            Assert.Equal(2, oBody.SelectNodes("table[2]/tr").Count);
        }

        [Fact]
        public void CopyAndPasteTablesAndCells()
        {
            string cFile;
            IxlaNor.msOffice.msWord oWord = Open(out cFile);
            oWord.CopyTable(2);
            // Table 2 is pasted as an inner table into table 1's cell b.
            oWord.PasteAsNestedTable(1, 1, 2);
            // Source table, row and column come first, then the target; false is expected to
            // overwrite table 2's x with a, and true to append a to cell b.
            Assert.True(oWord.CopyTableCell(1, 1, 1, 2, 1, 1, false));
            Assert.True(oWord.CopyTableCell(1, 1, 1, 1, 1, 2, true));
            Assert.True(oWord.CopyRTFTableCell(1, 2, 1));
            oWord.TagPaste("[PASTE]", false);
            XmlNode oBody = Saved(oWord, cFile);
            Assert.Equal("bxa", oBody.SelectSingleNode("table/tr/td[2]").InnerText);
            Assert.Equal(2, oBody.SelectNodes("table/tr[1]/td[2]/table").Count);
            Assert.Equal("a", oBody.SelectSingleNode("table[2]/tr/td").InnerText);
            Assert.Equal("c", oBody.SelectSingleNode("p[3]").InnerText);
            Assert.Equal("[IMG] cend", oBody.SelectSingleNode("p[2]").InnerText);
            // Only direct body children are counted, so table 2 is expected to remain alone once
            // table 1 and its inner tables are gone.
            oWord.DeleteTable(1);
            Assert.Single(Saved(oWord, cFile).SelectNodes("table"));
        }

        [Fact]
        public void FontsAndParagraphs()
        {
            string cFile;
            IxlaNor.msOffice.msWord oWord = Open(out cFile);
            // The Thai font is expected on the body style and ChangeTFontCell's font on the cell;
            // ChangeFontCell with a missing table returns false.
            Assert.True(oWord.ChangeThaiFont("Angsana New"));
            Assert.True(oWord.ChangeTFontCell(1, 1, 1, "Cordia New"));
            Assert.True(oWord.ChangeFontCell(1, 1, 2, "Tahoma"));
            XmlNode oBody = Saved(oWord, cFile);
            Assert.Equal("font-family:Angsana New;", ((XmlElement)oBody).GetAttribute("style"));
            Assert.Equal("font-family:Cordia New;", ((XmlElement)oBody.SelectSingleNode("table/tr/td")).GetAttribute("style"));
            Assert.True(oWord.ChangeFont("Arial"));
            Assert.Equal("font-family:Arial;", ((XmlElement)Saved(oWord, cFile)).GetAttribute("style"));
            Assert.False(oWord.ChangeFontCell(9, 1, 1, "Arial"));
            // Only the two body paragraphs are expected, each ending in "\r", with no cell text.
            Assert.Equal(new string[] { "เรียน [NAME] และ [NAME]\r", "[IMG] [PASTE] end\r" }, oWord.GetTextParagraphs());
        }

        [Fact]
        public void SavePreviewPrintAndClose()
        {
            string cFile;
            IxlaNor.msOffice.msWord oWord = Open(out cFile);
            Word.Application oApp = App(oWord);
            string cDefault = oApp.ActivePrinter;
            oWord.PrintPreview();
            oWord.PrintPreview2();
            Assert.False(oWord.PrintPreviewState());
            // WordTests.Printed captures the output of the prints; each job starts with "Printing
            // on " and the printer, and the default printer shows as Default Printer.
            string cPrinted = WordTests.Printed(() =>
            {
                oWord.Print();
                oWord.Print("HP");
                oWord.PrintPage("2", "Epson", false);
                oWord.Print(false, "Canon");
            });
            Assert.Equal(new string[] { "Default Printer", "HP", "Epson, pages 2", "Canon" },
                Array.ConvertAll(cPrinted.Split(new string[] { "Printing on " }, StringSplitOptions.RemoveEmptyEntries), c => c.Split('\n')[0].TrimEnd('\r')));
            Assert.Contains("deep", cPrinted);
            // Printing to a named printer is expected to restore the active printer afterwards.
            Assert.Equal(cDefault, oApp.ActivePrinter);

            oWord.SetTableCell(2, 1, 1, "ใหม่");
            Assert.True(oWord.SaveAsPdf(cFile + ".pdf"));
            // SaveAsPdf is expected to write the unsaved change, while Close(false) leaves the
            // source file without it.
            Assert.Contains("ใหม่", File.ReadAllText(cFile + ".pdf"));
            oWord.Close(false);
            Assert.DoesNotContain("ใหม่", File.ReadAllText(cFile));
            Assert.True(oWord.Open(cFile));
            oWord.SetTableCell(2, 1, 1, "ปิด");
            WordTests.Printed(() => oWord.Print(true, "HP"));
            Assert.True(oWord.Open(cFile));
            oWord.SetTableCell(2, 1, 1, "ปิด");
            oWord.Close(true);
            Assert.Contains("ปิด", File.ReadAllText(cFile));
            // Quit is expected to hide the application that App captured earlier.
            oWord.Quit();
            Assert.False(oApp.Visible);
        }
    }
}
