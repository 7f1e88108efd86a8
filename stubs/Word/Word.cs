// Stand-in for Microsoft Word behind Microsoft.Office.Interop.Word, a host program that can't be had here:
// only what welvaRen's msWord and WordReplace and feerpt's msWord call. The document is kept in memory as XHTML
// (an XmlDocument without namespace: <p> paragraphs, <table>/<tr>/<td> tables, nested tables inside a <td>, <img> pictures),
// opened from and saved to its file, so that a run can see what the code did. Printing writes the text to standard output,
// a print preview ends at once, and SaveAs writes the same XHTML whatever the format: no printer or PDF renderer is here.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;

namespace Microsoft.Office.Interop.Word
{
    public enum WdAlertLevel { wdAlertsNone = 0, wdAlertsMessageBox = -2, wdAlertsAll = -1 }
    public enum WdWindowState { wdWindowStateNormal = 0, wdWindowStateMaximize = 1, wdWindowStateMinimize = 2 }
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyRevisions = 0, wdAllowOnlyComments = 1, wdAllowOnlyFormFields = 2, wdAllowOnlyReading = 3 }
    public enum WdWrapType { wdWrapSquare = 0, wdWrapTight = 1, wdWrapThrough = 2, wdWrapNone = 3, wdWrapTopBottom = 4, wdWrapBehind = 5, wdWrapFront = 6, wdWrapInline = 7 }
    public enum WdPaperSize { wdPaperLetter = 2, wdPaperA3 = 6, wdPaperA4 = 7, wdPaperA5 = 9 }
    public enum WdRecoveryType { wdPasteDefault = 0, wdSingleCellText = 5 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdFindWrap { wdFindContinue = 1 }
    public enum WdPrintOutRange { wdPrintAllDocument = 0, wdPrintRangeOfPages = 4 }
    public enum WdSaveFormat { wdFormatPDF = 17 }

    public class Application
    {
        internal Document oActive;
        internal XmlNode[] aClipboard = new XmlNode[0];

        public Application()
        {
            Documents = new Documents(this);
            Selection = new Selection(this);
        }

        public bool Visible { get; set; }
        public WdAlertLevel DisplayAlerts { get; set; } = WdAlertLevel.wdAlertsAll;
        public WdWindowState WindowState { get; set; }
        /// <summary>
        /// Starts as a fixed name here and takes any text; Word starts with the system's default
        /// printer.
        /// </summary>
        public string ActivePrinter { get; set; } = "Default Printer";
        public bool PrintPreview { get; set; }
        public CommandBars CommandBars { get; } = new CommandBars();
        public Documents Documents { get; private set; }
        public Selection Selection { get; private set; }

        public void Activate()
        {
        }

        public float InchesToPoints(float Inches)
        {
            return Inches * 72;
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Visible = false;
            // All three arguments are ignored, and open documents are neither saved nor closed,
            // where Word saves them when SaveChanges asks for it.
            oActive = null;
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class CommandBars
    {
        /// <summary>
        /// Only these four bars exist here; Word has many more, so other names throw.
        /// </summary>
        private CommandBar[] aBars = { new CommandBar("Menu Bar"), new CommandBar("Standard"), new CommandBar("Formatting"), new CommandBar("Tables and Borders") };

        public int Count
        {
            get { return aBars.Length; }
        }

        /// <summary>by index from 1 or by name; any other throws, as Word does</summary>
        public CommandBar this[object Index]
        {
            get
            {
                foreach (CommandBar oBar in aBars)
                    if (oBar.Name.Equals(Index)) return oBar;
                if (Index is int && (int)Index >= 1 && (int)Index <= aBars.Length) return aBars[(int)Index - 1];
                throw new COMException("Invalid index.", unchecked((int)0x8002000B));
            }
        }
    }

    public class CommandBar
    {
        internal CommandBar(string cName)
        {
            Name = cName;
        }

        public string Name { get; private set; }
        public bool Enabled { get; set; } = true;

        public void Reset()
        {
            Enabled = true;
        }
    }

    public class Documents
    {
        private Application oApp;

        internal Documents(Application oApplication)
        {
            oApp = oApplication;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Only FileName and ReadOnly are used; the file must be XML, so a real Word file
            // throws XmlException where Word would open it.
            Document oDoc = new Document(oApp, (string)FileName, ReadOnly is bool && (bool)ReadOnly);
            oApp.oActive = oDoc;
            return oDoc;
        }
    }

    public class Document
    {
        internal Application oApp;
        internal XmlDocument oXml = new XmlDocument();
        internal XmlElement oBody;
        private string cFile;
        private bool lReadOnly;
        private WdProtectionType nProtection = WdProtectionType.wdNoProtection;

        internal Document(Application oApplication, string cFileName, bool lOpenReadOnly)
        {
            oApp = oApplication;
            cFile = cFileName;
            lReadOnly = lOpenReadOnly;
            oXml.PreserveWhitespace = true;
            oXml.Load(cFileName);
            oBody = (XmlElement)oXml.SelectSingleNode("//body") ?? oXml.DocumentElement;
        }

        /// <summary>a member of a collection from 1; any other throws, as Word does</summary>
        internal static XmlNode Member(XmlNodeList aNodes, int nIndex)
        {
            XmlNode oNode = nIndex >= 1 ? aNodes[nIndex - 1] : null;
            if (oNode == null)
                throw new COMException("The requested member of the collection does not exist.");
            return oNode;
        }

        /// <summary>a protected document refuses edits</summary>
        internal void Edit()
        {
            // Any protection refuses every edit here, though Word still lets form fields or
            // tracked revisions be changed under those kinds.
            if (nProtection != WdProtectionType.wdNoProtection)
                throw new COMException("This method or property is not available because the document is locked for editing.");
        }

        /// <summary>sets one property of an element's style attribute; null removes it</summary>
        internal void SetStyle(XmlElement oElement, string cName, string cValue)
        {
            Edit();
            string cStyle = "";
            foreach (string cPart in oElement.GetAttribute("style").Split(';'))
                if (cPart.Trim().Length > 0 && cPart.Split(':')[0].Trim() != cName) cStyle += cPart.Trim() + ";";
            if (cValue != null) cStyle += cName + ":" + cValue + ";";
            oElement.SetAttribute("style", cStyle);
        }

        public Range Content
        {
            get { return new Range(this, oBody); }
        }

        public Tables Tables
        {
            get { return new Tables(this, oBody); }
        }

        public Paragraphs Paragraphs
        {
            get { return new Paragraphs(this); }
        }

        /// <summary>each word a Range, with the spaces after it</summary>
        public IEnumerable Words
        {
            get
            {
                // Words split only at white space here, where Word makes punctuation a word of its
                // own; the result can only be enumerated, not indexed or counted.
                XmlNode oText = oBody.SelectSingleNode(".//text()");
                int nPos = 0;
                while (oText != null)
                {
                    Match oWord = nPos < oText.Value.Length ? Regex.Match(oText.Value.Substring(nPos), @"\S+\s*") : Match.Empty;
                    if (oWord.Success)
                    {
                        yield return new Range(this, oText, nPos + oWord.Index, oWord.Length);
                        nPos += oWord.Index + oWord.Length;
                    }
                    else
                    {
                        oText = oText.SelectSingleNode("following::text()");
                        nPos = 0;
                    }
                }
            }
        }

        /// <summary>pictures added here go to the start of the document</summary>
        public InlineShapes InlineShapes
        {
            get
            {
                // Unlike Word, this collection does not list the document's pictures; it only adds
                // one at the start.
                XmlNode oFirst = oBody.SelectSingleNode(".//text()") ?? oBody.PrependChild(oXml.CreateTextNode(""));
                return new InlineShapes(new Range(this, oFirst, 0, 0));
            }
        }

        public PageSetup PageSetup
        {
            get { return new PageSetup(this); }
        }

        /// <summary>a collapsed range at character position Start, the end of a part of the body (a table):
        /// the start of the paragraph after it, made when there is none</summary>
        public Range Range(ref object Start, ref object End)
        {
            // End is ignored, so the range is always collapsed, unlike Word's range from Start to
            // End; positions count no paragraph or cell marks.
            int nStart = Start is int ? (int)Start : 0;
            int nPos = 0;
            XmlNode oPart = oBody.LastChild;
            foreach (XmlNode oChild in oBody.ChildNodes)
            {
                nPos += oChild.InnerText.Length;
                if (nPos >= nStart) { oPart = oChild; break; }
            }
            XmlNode oPara = oPart.NextSibling != null && oPart.NextSibling.Name == "p" ? oPart.NextSibling : oBody.InsertAfter(oXml.CreateElement("p"), oPart);
            XmlNode oText = oPara.FirstChild as XmlText ?? oPara.PrependChild(oXml.CreateTextNode(""));
            return new Range(this, oText, 0, 0);
        }

        /// <summary>a protected document can't be protected again, as in Word: Unprotect first</summary>
        public void Protect(WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock)
        {
            if (nProtection != WdProtectionType.wdNoProtection)
                throw new COMException("This method or property is not available because the document is already protected.");
            nProtection = Type;
        }

        public void Unprotect(ref object Password)
        {
            // The password is not checked here; Word refuses a wrong one.
            nProtection = WdProtectionType.wdNoProtection;
        }

        public void Activate()
        {
            oApp.oActive = this;
        }

        public void Select()
        {
            oApp.Selection.oRange = Content;
        }

        public void Save()
        {
            if (lReadOnly)
                throw new COMException("This file is read-only.");
            oXml.Save(cFile);
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
            ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks)
        {
            cFile = (string)FileName;
            lReadOnly = false;
            Save();
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // Only a bool true saves; a WdSaveOptions value such as wdSaveChanges does not save
            // here.
            if (SaveChanges is bool && (bool)SaveChanges)
                Save();
            if (oApp.oActive == this)
                oApp.oActive = null;
        }

        public void PrintPreview()
        {
            oApp.PrintPreview = false;
        }

        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName, ref object From, ref object To,
            ref object Item, ref object Copies, ref object Pages, ref object PageType, ref object PrintToFile, ref object Collate,
            ref object ActivePrinterMacGX, ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            bool lPages = Range is WdPrintOutRange && (WdPrintOutRange)Range == WdPrintOutRange.wdPrintRangeOfPages;
            // Copies, From and To are ignored, and a page range is only named: all of the
            // document's text is written once.
            Console.WriteLine("Printing on " + oApp.ActivePrinter + (lPages ? ", pages " + Pages : ""));
            foreach (XmlNode oText in oBody.SelectNodes(".//text()"))
                if (oText.Value.Trim().Length > 0) Console.WriteLine(oText.Value.Trim());
        }
    }

    public class Range
    {
        internal Document oDoc;
        internal XmlNode oNode;
        private int nStart;
        private int nLength;

        /// <summary>the whole of an element, or part of a text node</summary>
        internal Range(Document oDocument, XmlNode oNodeOf, int nStartAt = 0, int nLengthOf = -1)
        {
            oDoc = oDocument;
            oNode = oNodeOf;
            nStart = nStartAt;
            nLength = nLengthOf;
        }

        /// <summary>Word's text: a cell ends with "\r\a", a paragraph with "\r"</summary>
        public string Text
        {
            get
            {
                if (oNode is XmlText) return oNode.Value.Substring(nStart, nLength);
                // Only the element's own end mark is added; paragraphs and cells inside a larger
                // range run together with no marks between them, unlike Word.
                return oNode.InnerText + (oNode.Name == "td" ? "\r\a" : oNode.Name == "p" ? "\r" : "");
            }
            set { Replace(new XmlNode[] { oDoc.oXml.CreateTextNode(value) }); }
        }

        /// <summary>character position after the range</summary>
        public int End
        {
            get
            {
                // Counts text characters only, so positions fall behind Word's, which also counts
                // paragraph and cell marks.
                int nEnd = oNode is XmlText ? nStart + nLength : oNode.InnerText.Length;
                foreach (XmlNode oText in oNode.SelectNodes("preceding::text()"))
                    nEnd += oText.Value.Length;
                return nEnd;
            }
        }

        public Find Find
        {
            get { return new Find(this); }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        internal XmlElement Element
        {
            get { return (XmlElement)(oNode is XmlText ? oNode.ParentNode : oNode); }
        }

        /// <summary>puts the nodes in place of what the range holds; a text keeps to the text node, and the range holds it</summary>
        internal void Replace(XmlNode[] aNodes)
        {
            oDoc.Edit();
            if (oNode is XmlText)
            {
                string cAfter = oNode.Value.Substring(nStart + nLength);
                oNode.Value = oNode.Value.Substring(0, nStart);
                if (aNodes.Length == 1 && aNodes[0] is XmlText)
                {
                    nLength = aNodes[0].Value.Length;
                    oNode.Value += aNodes[0].Value + cAfter;
                    return;
                }
                XmlNode oAt = oNode;
                foreach (XmlNode oNew in aNodes)
                    oAt = oNode.ParentNode.InsertAfter(oNew, oAt);
                oNode.ParentNode.InsertAfter(oDoc.oXml.CreateTextNode(cAfter), oAt);
                nLength = 0;
                return;
            }
            while (oNode.FirstChild != null)
                oNode.RemoveChild(oNode.FirstChild);
            foreach (XmlNode oNew in aNodes)
                oNode.AppendChild(oNew);
        }

        public void Select()
        {
            oDoc.oApp.Selection.oRange = this;
        }

        /// <summary>to the application's clipboard: a table itself, else what the range holds</summary>
        public void Copy()
        {
            // The clipboard belongs to the Application object, not the system, so nothing crosses
            // to another Application or program.
            ArrayList aCopy = new ArrayList();
            if (oNode is XmlText)
                aCopy.Add(oDoc.oXml.CreateTextNode(Text));
            else if (oNode.Name == "table")
                aCopy.Add(oNode.CloneNode(true));
            else
                foreach (XmlNode oChild in oNode.ChildNodes) aCopy.Add(oChild.CloneNode(true));
            oDoc.oApp.aClipboard = (XmlNode[])aCopy.ToArray(typeof(XmlNode));
        }

        internal XmlNode[] Clipboard()
        {
            XmlNode[] aNodes = new XmlNode[oDoc.oApp.aClipboard.Length];
            for (int i = 0; i < aNodes.Length; i++)
                aNodes[i] = oDoc.oXml.ImportNode(oDoc.oApp.aClipboard[i], true);
            return aNodes;
        }

        public void Paste()
        {
            Replace(Clipboard());
        }

        /// <summary>wdSingleCellText: the clipboard's text alone</summary>
        public void PasteAndFormat(WdRecoveryType Type)
        {
            // Type is ignored: wdPasteDefault also pastes plain text here, where Word keeps
            // formatting.
            string cText = "";
            foreach (XmlNode oCopied in oDoc.oApp.aClipboard)
                cText += oCopied.InnerText;
            Replace(new XmlNode[] { oDoc.oXml.CreateTextNode(cText) });
        }

        /// <summary>the clipboard's tables into the cell; what is no table becomes a table of one cell</summary>
        public void PasteAsNestedTable()
        {
            oDoc.Edit();
            foreach (XmlNode oNew in Clipboard())
            {
                if (oNew.Name == "table")
                    Element.AppendChild(oNew);
                else
                    Element.AppendChild(oDoc.oXml.CreateElement("table")).AppendChild(oDoc.oXml.CreateElement("tr"))
                        .AppendChild(oDoc.oXml.CreateElement("td")).AppendChild(oNew);
            }
        }
    }

    public class Find
    {
        private Range oRange;

        internal Find(Range oRangeOf)
        {
            oRange = oRangeOf;
        }

        /// <summary>finds FindText in the range; replaces it by ReplaceWith once (wdReplaceOne, or Replace missing) or everywhere (wdReplaceAll)</summary>
        public bool Execute([Optional] ref object FindText, [Optional] ref object MatchCase, [Optional] ref object MatchWholeWord,
            [Optional] ref object MatchWildcards, [Optional] ref object MatchSoundsLike, [Optional] ref object MatchAllWordForms,
            [Optional] ref object Forward, [Optional] ref object Wrap, [Optional] ref object Format, [Optional] ref object ReplaceWith,
            [Optional] ref object Replace, [Optional] ref object MatchKashida, [Optional] ref object MatchDiacritics,
            [Optional] ref object MatchAlefHamza, [Optional] ref object MatchControl)
        {
            // Only FindText, MatchCase, ReplaceWith and Replace are used; a match must lie in one
            // text node, and unlike Word the range does not move to what was found.
            string cFind = (string)FindText;
            string cWith = ReplaceWith as string;
            StringComparison nCompare = MatchCase is bool && (bool)MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int nReplace = Replace == null || Replace is System.Reflection.Missing ? (cWith == null ? 0 : 1) : Convert.ToInt32(Replace);
            if (cWith != null && cWith.Length > 255)
                throw new COMException("String parameter too long.");
            bool lFound = false;
            foreach (XmlNode oText in oRange.oNode.SelectNodes("descendant-or-self::text()"))
            {
                int nAt = oText.Value.IndexOf(cFind, nCompare);
                while (nAt >= 0)
                {
                    lFound = true;
                    if (nReplace == 0) return true;
                    oRange.oDoc.Edit();
                    oText.Value = oText.Value.Substring(0, nAt) + cWith + oText.Value.Substring(nAt + cFind.Length);
                    if (nReplace == 1) return true;
                    nAt = oText.Value.IndexOf(cFind, nAt + cWith.Length, nCompare);
                }
            }
            return lFound;
        }
    }

    public class Font
    {
        private Range oRange;

        internal Font(Range oRangeOf)
        {
            oRange = oRangeOf;
        }

        public string Name
        {
            // The font goes on the whole element holding the range, not only on the range's
            // characters as in Word.
            set { oRange.oDoc.SetStyle(oRange.Element, "font-family", value); }
        }
    }

    public class Selection
    {
        private Application oApp;
        internal Range oRange;

        internal Selection(Application oApplication)
        {
            oApp = oApplication;
        }

        /// <summary>searches the whole document</summary>
        public Find Find
        {
            get { return oApp.oActive.Content.Find; }
        }

        public Range FormattedText
        {
            get { return oRange; }
        }

        public InlineShapes InlineShapes
        {
            get { return new InlineShapes(oRange); }
        }

        public void Copy()
        {
            oRange.Copy();
        }

        public void Paste()
        {
            oRange.Paste();
        }

        public void PasteAsNestedTable()
        {
            oRange.PasteAsNestedTable();
        }

        /// <summary>NumRows empty rows below the selected cell's row</summary>
        public void InsertRowsBelow(ref object NumRows)
        {
            XmlNode oRow = oRange.Element.SelectSingleNode("ancestor-or-self::tr[1]");
            for (int i = 0; i < (int)NumRows; i++)
                Rows.AddRow(oRange.oDoc, oRow, oRow.NextSibling);
        }

        public int HomeKey(ref object Unit, ref object Extend)
        {
            // Does nothing and returns 0, where Word moves the selection and returns how far it
            // moved.
            return 0;
        }
    }

    public class InlineShapes
    {
        private Range oRange;

        internal InlineShapes(Range oRangeAt)
        {
            oRange = oRangeAt;
        }

        /// <summary>an &lt;img&gt; in place of the range; a missing file throws, as Word does</summary>
        public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
        {
            // LinkToFile, SaveWithDocument and the Range argument are ignored; the picture always
            // replaces the range the collection was made with.
            if (!File.Exists(FileName))
                throw new FileNotFoundException("The file could not be found.", FileName);
            XmlElement oImg = oRange.oDoc.oXml.CreateElement("img");
            oImg.SetAttribute("src", FileName);
            oRange.Replace(new XmlNode[] { oImg });
            return new InlineShape(new Range(oRange.oDoc, oImg));
        }
    }

    public class InlineShape
    {
        private Range oRange;

        internal InlineShape(Range oRangeOf)
        {
            oRange = oRangeOf;
        }

        /// <summary>gone once converted to a shape, as in Word</summary>
        public Range Range
        {
            get
            {
                if (oRange == null)
                    throw new COMException("Object has been deleted.");
                return oRange;
            }
        }

        public float Width
        {
            set { Range.oDoc.SetStyle(Range.Element, "width", value + "pt"); }
        }

        public float Height
        {
            set { Range.oDoc.SetStyle(Range.Element, "height", value + "pt"); }
        }

        /// <summary>a floating shape</summary>
        public Shape ConvertToShape()
        {
            Range.oDoc.SetStyle(Range.Element, "position", "absolute");
            Shape oShape = new Shape(Range);
            oRange = null;
            return oShape;
        }
    }

    public class Shape
    {
        private Range oRange;

        internal Shape(Range oRangeOf)
        {
            oRange = oRangeOf;
            WrapFormat = new WrapFormat(oRangeOf);
        }

        public WrapFormat WrapFormat { get; private set; }

        public float Top
        {
            set { oRange.oDoc.SetStyle(oRange.Element, "top", value + "pt"); }
        }

        public float Left
        {
            set { oRange.oDoc.SetStyle(oRange.Element, "left", value + "pt"); }
        }
    }

    public class WrapFormat
    {
        private Range oRange;

        internal WrapFormat(Range oRangeOf)
        {
            oRange = oRangeOf;
        }

        public WdWrapType Type
        {
            set { oRange.oDoc.SetStyle(oRange.Element, "mso-wrap-style", value.ToString()); }
        }
    }

    /// <summary>the page, kept in the body's style</summary>
    public class PageSetup
    {
        private Document oDoc;

        internal PageSetup(Document oDocument)
        {
            oDoc = oDocument;
        }

        /// <summary>
        /// Setting a paper size here changes no page width or height, unlike Word.
        /// </summary>
        public WdPaperSize PaperSize { set { oDoc.SetStyle(oDoc.oBody, "mso-paper-size", value.ToString()); } }
        public float TopMargin { set { oDoc.SetStyle(oDoc.oBody, "margin-top", value + "pt"); } }
        public float LeftMargin { set { oDoc.SetStyle(oDoc.oBody, "margin-left", value + "pt"); } }
        public float BottomMargin { set { oDoc.SetStyle(oDoc.oBody, "margin-bottom", value + "pt"); } }
        public float RightMargin { set { oDoc.SetStyle(oDoc.oBody, "margin-right", value + "pt"); } }
        public float PageWidth { set { oDoc.SetStyle(oDoc.oBody, "width", value + "pt"); } }
        public float PageHeight { set { oDoc.SetStyle(oDoc.oBody, "height", value + "pt"); } }
    }

    public class Paragraphs
    {
        private Document oDoc;

        internal Paragraphs(Document oDocument)
        {
            oDoc = oDocument;
        }

        public int Count
        {
            get { return oDoc.oBody.SelectNodes(".//p").Count; }
        }

        public Paragraph this[int Index]
        {
            get { return new Paragraph(new Range(oDoc, Document.Member(oDoc.oBody.SelectNodes(".//p"), Index))); }
        }

        public Paragraph Last
        {
            get { return this[Count]; }
        }
    }

    public class Paragraph
    {
        internal Paragraph(Range oRangeOf)
        {
            Range = oRangeOf;
        }

        public Range Range { get; private set; }

        /// <summary>non-zero: the paragraph starts a page</summary>
        public int PageBreakBefore
        {
            set { Range.oDoc.SetStyle(Range.Element, "page-break-before", value != 0 ? "always" : null); }
        }
    }

    public class Tables
    {
        private Document oDoc;
        private XmlNode oIn;

        internal Tables(Document oDocument, XmlNode oInside)
        {
            oDoc = oDocument;
            oIn = oInside;
        }

        /// <summary>the tables directly inside, from 1</summary>
        public Table this[int Index]
        {
            get
            {
                return new Table(oDoc, (XmlElement)Document.Member(oIn.SelectNodes("table"), Index));
            }
        }
    }

    public class Table
    {
        private Document oDoc;
        private XmlElement oTable;

        internal Table(Document oDocument, XmlElement oTableOf)
        {
            oDoc = oDocument;
            oTable = oTableOf;
        }

        public Range Range
        {
            get { return new Range(oDoc, oTable); }
        }

        public Rows Rows
        {
            get { return new Rows(oDoc, oTable); }
        }

        public Cell Cell(int Row, int Column)
        {
            return new Cell(new Range(oDoc, Document.Member(Rows[Row].oRow.SelectNodes("td|th"), Column)));
        }

        public void Select()
        {
            Range.Select();
        }

        public void Delete()
        {
            oDoc.Edit();
            oTable.ParentNode.RemoveChild(oTable);
        }
    }

    public class Rows
    {
        private Document oDoc;
        private XmlElement oTable;

        internal Rows(Document oDocument, XmlElement oTableOf)
        {
            oDoc = oDocument;
            oTable = oTableOf;
        }

        public Row this[int Index]
        {
            get
            {
                return new Row(oDoc, Document.Member(oTable.SelectNodes("tr|tbody/tr"), Index));
            }
        }

        /// <summary>an empty row before BeforeRow, at the end when it is missing; anything but a Row is a type mismatch, as in Word</summary>
        public Row Add(ref object BeforeRow)
        {
            XmlNodeList aRows = oTable.SelectNodes("tr|tbody/tr");
            if (BeforeRow != null && !(BeforeRow is Row) && !(BeforeRow is System.Reflection.Missing))
                throw new COMException("Type mismatch.", unchecked((int)0x80020005));
            XmlNode oBefore = BeforeRow is Row ? ((Row)BeforeRow).oRow : null;
            return new Row(oDoc, AddRow(oDoc, oBefore ?? aRows[aRows.Count - 1], oBefore));
        }

        /// <summary>an empty copy of oLike, put before oBefore (at the end when null)</summary>
        internal static XmlNode AddRow(Document oDoc, XmlNode oLike, XmlNode oBefore)
        {
            oDoc.Edit();
            XmlNode oNew = oLike.CloneNode(true);
            foreach (XmlElement oCell in oNew.SelectNodes("td|th"))
                oCell.InnerXml = "";
            return oLike.ParentNode.InsertBefore(oNew, oBefore);
        }
    }

    public class Row
    {
        private Document oDoc;
        internal XmlNode oRow;

        internal Row(Document oDocument, XmlNode oRowOf)
        {
            oDoc = oDocument;
            oRow = oRowOf;
        }

        public void Delete()
        {
            oDoc.Edit();
            oRow.ParentNode.RemoveChild(oRow);
        }
    }

    public class Cell
    {
        internal Cell(Range oRangeOf)
        {
            Range = oRangeOf;
        }

        public Range Range { get; private set; }

        public Row Row
        {
            get { return new Row(Range.oDoc, Range.oNode.SelectSingleNode("ancestor::tr[1]")); }
        }

        /// <summary>the tables nested in the cell</summary>
        public Tables Tables
        {
            get { return new Tables(Range.oDoc, Range.oNode); }
        }

        public void Select()
        {
            Range.Select();
        }
    }
}
