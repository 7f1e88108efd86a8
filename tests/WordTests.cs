/*
 * Checks welvaRen's msWord, WordReplace2 and WordReplace by opening an HTML template through the
 * Word interop types, editing it and reading the saved file back as XML. NewDoc writes a fresh
 * copy of cTemplate for each test, Saved loads a file into an XmlDocument, and Printed captures
 * Console output during a call. The template has two paragraphs holding the [NAME], [LONG] and
 * [IMG] tags, and two tables; the first table nests a table in cell (2,2), which the cell and row
 * checks rely on.
 */
using System;
using System.IO;
using System.Xml;
using welvaRen.msOffice;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace welvaRen.Tests
{
    /// <summary>welvaRen's msWord and WordReplace on the Word stand-in, read back from the saved file</summary>
    public class WordTests
    {
        public const string cTemplate = "<html><head><title>t</title></head><body><p>เรียน [NAME] ที่ [NAME]</p>"
            + "<table><tr><td>a</td><td>b</td></tr><tr><td>c</td><td><table><tr><td>n1</td><td>n2</td></tr></table></td></tr></table>"
            + "<p>[LONG] [IMG] end</p><table><tr><td>x</td></tr></table></body></html>";

        public static string NewDoc()
        {
            // A Guid in N format is 32 hex digits with no dashes, so each call gets its own file.
            string cFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
            File.WriteAllText(cFile, cTemplate);
            return cFile;
        }

        public static XmlDocument Saved(string cFile)
        {
            XmlDocument oXml = new XmlDocument();
            oXml.Load(cFile);
            return oXml;
        }

        public static string Printed(Action oPrint)
        {
            // The previous writer is restored in finally, so a throwing oPrint does not leave
            // Console redirected for later tests.
            TextWriter oOut = Console.Out;
            StringWriter oPrinted = new StringWriter();
            Console.SetOut(oPrinted);
            try { oPrint(); }
            finally { Console.SetOut(oOut); }
            return oPrinted.ToString();
        }

        [Fact]
        public void OpenReplaceAndSave()
        {
            string cFile = NewDoc();
            msWord oWord = new msWord();
            // Open answers false for a missing file instead of throwing.
            Assert.False(oWord.Open(cFile + ".none"));
            Assert.True(oWord.Open(cFile, false));
            oWord.SetVisible(false);
            // Replace changes only the first [NAME]; ReplaceXML then uses each column name of the
            // XML row, without brackets, as search text, so the second tag becomes [บ้าน], and "0"
            // changes nothing.
            Assert.True(oWord.Replace("[NAME]", "สมชาย"));
            string cLong = "";
            // Builds 45 pieces of 10 characters, 450 in all, more than the 255 characters Word's
            // Find accepts as replacement text; the saved paragraph must still hold it whole.
            for (int i = 0; i < 45; i++) cLong += " ข้อความ" + (i % 10) + "a";
            Assert.True(oWord.Replace("[LONG]", cLong));
            oWord.ReplaceXML("<NewDataSet><Table><NAME>บ้าน</NAME></Table></NewDataSet>");
            oWord.ReplaceXML("0");
            // The page break shows in the saved file as page-break-before:always on the second
            // paragraph, with no style on the first.
            oWord.setPageBreak();
            // Close(true) saves; Close(false) below discards the [IMG] change, so the file still
            // holds the tag.
            oWord.Close(true);

            XmlDocument oXml = Saved(cFile);
            XmlNodeList aPara = oXml.SelectNodes("//body/p");
            Assert.Equal("เรียน สมชาย ที่ [บ้าน]", aPara[0].InnerText);
            Assert.Equal(cLong + " [IMG] end", aPara[1].InnerText);
            Assert.Equal("", ((XmlElement)aPara[0]).GetAttribute("style"));
            Assert.Contains("page-break-before:always", ((XmlElement)aPara[1]).GetAttribute("style"));

            Assert.True(oWord.Open(cFile));
            oWord.Replace("[IMG]", "x");
            oWord.Close(false);
            Assert.Contains("[IMG]", File.ReadAllText(cFile));
            oWord.Quit();
        }

        [Fact]
        public void WordReplace2ReplacesATag()
        {
            string cFile = NewDoc();
            Word.Application oApp = new Word.ApplicationClass();
            object oFile = cFile;
            object oMissing = Type.Missing;
            // Documents.Open takes 16 ref object arguments; all but the file name are passed as
            // Type.Missing.
            Word.Document oDoc = oApp.Documents.Open(ref oFile, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            WordReplace2 oRep = new WordReplace2();
            // ReplaceOld and then Replace each change one [NAME], in order, giving 1 and 2;
            // ReplaceAll changes every n, in end and in the nested cell.
            oRep.ReplaceOld(ref oDoc, "[NAME]", "1");
            oRep.Replace(ref oDoc, "[NAME]", "2");
            oRep.Replace2(oApp, "[LONG]", "3");
            new WordReplace().ReplaceAll(oDoc, "n", "N");
            Assert.Equal("เรียน 1 ที่ 2", oDoc.Paragraphs[1].Range.Text.TrimEnd('\r'));
            Assert.Equal("3 [IMG] eNd", oDoc.Paragraphs[2].Range.Text.TrimEnd('\r'));
            // Word cell text ends with the end-of-cell mark \r\a; Cell(2,2).Tables[1] reaches the
            // nested table, with 1-based indexes.
            Assert.Equal("N1\r\a", oDoc.Tables[1].Cell(2, 2).Tables[1].Cell(1, 1).Range.Text);
        }

        [Fact]
        public void TableCellsAndRows()
        {
            string cFile = NewDoc();
            msWord oWord = new msWord();
            Assert.True(oWord.Open(cFile));
            // Sets row 1, column 2 of table 1, then adds two empty rows below row 1, so the table
            // grows from 2 to 4 rows and c moves to the last row.
            oWord.SetTableCell(1, 1, 2, "บี");
            oWord.TableInsertRowsBelow(1, 1, 1, 2);
            oWord.Close(true);
            XmlNode oTable = Saved(cFile).SelectSingleNode("//body/table");
            Assert.Equal(4, oTable.SelectNodes("tr").Count);
            Assert.Equal(new string[] { "a", "บี", "", "", "", "", "c", "n1n2" }, CellTexts(oTable));

            Assert.True(oWord.Open(cFile));
            // Adds one empty row above row 4, before the c row, giving 5 rows.
            oWord.InsertTableRows(1, 4, 1, 1);
            oWord.Close(true);
            Assert.Equal(new string[] { "a", "บี", "", "", "", "", "", "", "c", "n1n2" }, CellTexts(Saved(cFile).SelectSingleNode("//body/table")));

            Assert.True(oWord.Open(cFile));
            // Removes two rows, leaving 3.
            oWord.DeleteTableRows(1, 2, 1, 3);
            // Print writes to Console, which Printed captures; the output holds the cell text.
            string cPrinted = Printed(() => oWord.Print());
            Assert.Contains("Printing on", cPrinted);
            Assert.Contains("บี", cPrinted);
            oWord.Close(true);
            Assert.Equal(3, Saved(cFile).SelectNodes("//body/table/tr").Count);
        }

        static string[] CellTexts(XmlNode oTable)
        {
            // tr/td takes only the direct rows and cells of the given table, so the nested table
            // counts as one cell whose InnerText joins its cells, as n1n2.
            XmlNodeList aCells = oTable.SelectNodes("tr/td");
            string[] aTexts = new string[aCells.Count];
            for (int i = 0; i < aTexts.Length; i++) aTexts[i] = aCells[i].InnerText;
            return aTexts;
        }
    }
}
