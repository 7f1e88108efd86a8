/*
 * Drives one Word application through COM interop to fill, format, print and export a single
 * current document. The constructor starts Word with alerts off. Open or OpenReadOnly must then
 * load a file into wdc, because nearly every other method works on that document and fails until
 * one is loaded. Text tags are filled through the WordReplace helper in pieces of at most 200
 * characters. Tables, images, fonts and clipboard copies use Word's object model, often by
 * selecting a range and then acting on the application's Selection. Many methods swallow errors
 * and report success as a bool or not at all.
 */
using System;
using System.IO;
using Word = Microsoft.Office.Interop.Word;
using welvaRen.msOffice;

namespace IxlaNor.msOffice {
    public class msWord {
        /// <summary>
        /// Passed by ref for every optional COM parameter that is left at Word's default, so one
        /// shared Missing value serves all calls.
        /// </summary>
        private Object oMissing;
        /// <summary>
        /// Held as Object because Documents.Open takes the path by ref; it keeps the path given to
        /// the last Open or OpenReadOnly call.
        /// </summary>
        private Object cFileName;
        private WordReplace wrp;
        /// <summary>
        /// The Word application shared by every method; Quit ends it, and later calls through it
        /// fail.
        /// </summary>
        private Word.Application awd;
        /// <summary>
        /// The current document, null until an Open call succeeds; a failed Open leaves the
        /// previous value in place.
        /// </summary>
        private Word.Document wdc;

        /// <summary>
        /// Starts a new Word instance at once, so each msWord object owns its own application until
        /// Quit is called.
        /// </summary>
        public msWord() {
            oMissing = System.Reflection.Missing.Value;
            cFileName = "";
            wrp = new WordReplace();
            awd = new Word.Application();
            // Suppresses Word's dialog prompts so automated calls are not blocked waiting for a
            // user; SetDisplayAlerts can turn them back on.
            awd.DisplayAlerts = Word.WdAlertLevel.wdAlertsNone;
            awd.Visible = true;
        }
        /// <summary>
        /// Sets visibility before opening, so a hidden window stays hidden while the file loads.
        /// </summary>
        public Boolean Open(string cFile, bool visible) {
            awd.Visible = visible;
            return Open(cFile);
        }

        public void SetVisible(bool visible) {
            awd.Visible = visible;
        }

        public void SetDisplayAlerts(bool dAlert) {
            if (dAlert) { awd.DisplayAlerts = Word.WdAlertLevel.wdAlertsAll; } else { awd.DisplayAlerts = Word.WdAlertLevel.wdAlertsNone; };
        }

        /// <summary>
        /// Walks every command bar by index from 0 up to Count inclusive, keeps the one named
        /// "Standard" enabled and disables the others. Any index that has no bar, or a bar that
        /// refuses the change, throws into the empty catch, and the loop moves on.
        /// </summary>
        public void HideAllToolbars() {
            int i = 0;
            while (i <= awd.CommandBars.Count) {
                try {
                    if (awd.CommandBars[i].Name.Equals("Standard")) {
                        awd.CommandBars[i].Enabled = true;
                    }
                    else {
                        awd.CommandBars[i].Enabled = false;
                    }
                }
                catch { }
                i++;
            }
        }
        /// <summary>
        /// Uses the same inclusive index walk as HideAllToolbars, re-enabling every bar that
        /// accepts the change.
        /// </summary>
        public void ShowAllToolbars() {
            int i = 0;
            while (i <= awd.CommandBars.Count) {
                try {
                    awd.CommandBars[i].Enabled = true;
                }
                catch { }
                i++;
            }
        }

        /// <summary>
        /// Looks the bar up by name; if no bar has that name, the error is ignored and nothing
        /// changes.
        /// </summary>
        public void EnableMenuBar(bool lVal) {
            try {
                awd.CommandBars["Menu Bar"].Enabled = lVal;
            }
            catch { }
        }

        public void EnableStandardToolbar(bool lVal) {
            try {
                awd.CommandBars["Standard"].Enabled = lVal;
            }
            catch { }
        }

        public void ResetMenuBar() {
            try {
                awd.CommandBars["Menu Bar"].Reset();
            }
            catch { }
        }

        /// <summary>
        /// Brings Word to the front, shows it even if SetVisible(false) hid it, and maximizes the
        /// window.
        /// </summary>
        public void Activate() {
            awd.Activate();
            awd.Visible = true;
            awd.WindowState = Word.WdWindowState.wdWindowStateMaximize;
        }

        /// <summary>
        /// True protects the current document so it only allows reading, with no password. False
        /// removes protection. Failures, for example unprotecting a document that needs a password,
        /// are ignored.
        /// </summary>
        public void SetReadOnly(bool lRead) {
            try {
                if (lRead) {
                    wdc.Protect(Word.WdProtectionType.wdAllowOnlyReading, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                }
                else {
                    wdc.Unprotect(ref oMissing);
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens the file read-only and makes it the current document. It returns false on any
        /// failure, such as a missing file, leaving wdc unchanged.
        /// </summary>
        public bool OpenReadOnly(string cFile) {
            Boolean lReturn = true;
            Object oReadOnly = true;
            cFileName = cFile;
            try {
                wdc = awd.Documents.Open(ref cFileName, ref oMissing, ref oReadOnly, ref oMissing, ref oMissing, ref oMissing,
                      ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                      ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            }
            catch { lReturn = false; }
            return lReturn;
        }

        /// <summary>
        /// Same as OpenReadOnly but editable; the returned bool is the only sign of failure.
        /// </summary>
        public bool Open(string cFile) {
            Boolean lReturn = true;
            cFileName = cFile;
            try {
                wdc = awd.Documents.Open(ref cFileName, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                      ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                      ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            }
            catch { lReturn = false; }
            return lReturn;
        }

        /// <summary>
        /// Fills a tag with text in pieces of at most 200 characters. Each piece except the last is
        /// passed with the tag appended, so if the helper puts that text where the tag was, the tag
        /// stays behind it for the next piece. Example with 450 characters: pieces 0–199 and
        /// 200–399 go with the tag, and 400–449 goes last on its own. With 400 characters, the
        /// second piece is chars 200–399 and is sent last. Null data throws inside the try and
        /// returns false.
        /// </summary>
        public Boolean Replace(string cTag, string cData) {
            Boolean lReturn = true;
            try {
                // Texts of up to 200 characters skip the loop and go in one call.
                int maxsize = 200;
                if (cData.Length > maxsize) {
                    int nPos = 0;
                    string cHold = cData.Substring(0, maxsize);
                    while (cHold.Length >= maxsize) {
                        wrp.Replace(wdc, cTag, cHold + cTag);
                        nPos = nPos + maxsize;
                        // When the rest fits in one piece, it becomes the final piece and the loop
                        // stops, so the last call carries no trailing tag.
                        if ((cData.Length - nPos) <= maxsize) {
                            cHold = cData.Substring(nPos);
                            break;
                        }
                        else {
                            cHold = cData.Substring(nPos, maxsize);
                        }
                    }
                    wrp.Replace(wdc, cTag, cHold);
                }
                else {
                    wrp.Replace(wdc, cTag, cData);
                }
            }
            catch { lReturn = false; };
            return lReturn;
        }

        /// <summary>
        /// Same chunking as Replace, but each piece goes through the helper's ReplaceAll; the
        /// 450-character example splits the same way.
        /// </summary>
        public Boolean ReplaceAll(string cTag, string cData) {
            Boolean lReturn = true;
            try {
                int maxsize = 200;
                if (cData.Length > maxsize) {
                    int nPos = 0;
                    string cHold = cData.Substring(0, maxsize);
                    while (cHold.Length >= maxsize) {
                        wrp.ReplaceAll(wdc, cTag, cHold + cTag);
                        nPos = nPos + maxsize;
                        if ((cData.Length - nPos) <= maxsize) {
                            cHold = cData.Substring(nPos);
                            break;
                        }
                        else {
                            cHold = cData.Substring(nPos, maxsize);
                        }
                    }
                    wrp.ReplaceAll(wdc, cTag, cHold);
                }
                else {
                    wrp.ReplaceAll(wdc, cTag, cData);
                }
            }
            catch { lReturn = false; };
            return lReturn;
        }

        /// <summary>
        /// Hands the current document and the XML string straight to the helper, with no error
        /// handling here.
        /// </summary>
        public void ReplaceXML(string cXml) {
            wrp.ReplaceXML(wdc, cXml);
        }

        /// <summary>
        /// Pastes the clipboard over a word that matches the tag after trimming, ignoring case
        /// under the current culture. The tag has to match one whole entry of the document's Words
        /// collection. If lOneTime is true it stops after the first match; otherwise it pastes at
        /// every match. Errors end the pass silently.
        /// </summary>
        public void TagPaste(string cTag, bool lOneTime) {
            try {
                foreach (Word.Range range in wdc.Words) {
                    if (range.Text.Trim().Equals(cTag, StringComparison.CurrentCultureIgnoreCase)) {
                        range.Select();
                        awd.Selection.Paste();
                        if (lOneTime)
                            break;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Adds the picture, sizes it in points from nW and nH, and then converts it to a floating
        /// shape placed by position. nT and nL are in inches and turned into points, so nT = 1
        /// gives a Top of 72 points. A missing file or any error does nothing.
        /// </summary>
        public void InsertImageDoc(string cImageFile, int nT, int nL, float nW, float nH) {
            if (File.Exists(cImageFile)) {
                try {
                    Word.InlineShape pic = wdc.InlineShapes.AddPicture(cImageFile, ref oMissing, ref oMissing, ref oMissing);
                    pic.Width = nW;
                    pic.Height = nH;
                    // Set the image to a floating image 
                    Word.Shape shape = pic.ConvertToShape();
                    shape.WrapFormat.Type = (Word.WdWrapType)6;
                    shape.Top = awd.InchesToPoints(nT);
                    shape.Left = awd.InchesToPoints(nL);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// For each word matching the tag (trimmed, case-insensitive), selects it and adds the
        /// picture at the selection, sized nW by nH points. lOneTime stops after the first match.
        /// Nothing happens when the file does not exist.
        /// </summary>
        public void InsertImageTag(string cImageFile, string cTag, int nW, int nH, bool lOneTime) {

            if (File.Exists(cImageFile)) {
                try {
                    foreach (Word.Range range in wdc.Words) {
                        if (range.Text.Trim().Equals(cTag, StringComparison.CurrentCultureIgnoreCase)) {
                            range.Select();
                            Word.InlineShape pic = awd.Selection.InlineShapes.AddPicture(cImageFile, ref oMissing, ref oMissing, ref oMissing);
                            pic.Width = nW;
                            pic.Height = nH;
                            if (lOneTime)
                                break;
                        }
                    }
                }
                catch (Exception) { }
            }

        }

        /// <summary>
        /// Table, row and column numbers follow Word's collections, starting at 1. The cell is
        /// selected and the picture goes into the selection.
        /// </summary>
        public void InsertImageTableCell(int nTable, int nRow, int nCol, string cImageFile, string cTag, int nW, int nH) {
            if (File.Exists(cImageFile)) {
                try {
                    wdc.Tables[nTable].Cell(nRow, nCol).Select();
                    Word.InlineShape pic = awd.Selection.InlineShapes.AddPicture(cImageFile, ref oMissing, ref oMissing, ref oMissing);
                    pic.Width = nW;
                    pic.Height = nH;
                }
                catch { }
            }
        }

        /// <summary>
        /// Reaches a table nested in a cell of an outer table. The second triple indexes within
        /// that cell's own Tables collection.
        /// </summary>
        public void InsertImageSubTableCell(int nTable1, int nRow1, int nCol1, int nTable2, int nRow2, int nCol2, string cImageFile, string cTag, int nW, int nH) {
            if (File.Exists(cImageFile)) {
                try {
                    wdc.Tables[nTable1].Cell(nRow1, nCol1).Tables[nTable2].Cell(nRow2, nCol2).Select();
                    Word.InlineShape pic = awd.Selection.InlineShapes.AddPicture(cImageFile, ref oMissing, ref oMissing, ref oMissing);
                    pic.Width = nW;
                    pic.Height = nH;
                }
                catch { }
            }
        }

        /// <summary>
        /// Three levels of nesting: each triple picks a table inside the cell chosen by the one
        /// before it.
        /// </summary>
        public void InsertImageSubTableCell(int nTable1, int nRow1, int nCol1, int nTable2, int nRow2, int nCol2, int nTable3, int nRow3, int nCol3, string cImageFile, string cTag, int nW, int nH) {
            if (File.Exists(cImageFile)) {
                try {
                    wdc.Tables[nTable1].Cell(nRow1, nCol1).Tables[nTable2].Cell(nRow2, nCol2).Tables[nTable3].Cell(nRow3, nCol3).Select();
                    Word.InlineShape pic = awd.Selection.InlineShapes.AddPicture(cImageFile, ref oMissing, ref oMissing, ref oMissing);
                    pic.Width = nW;
                    pic.Height = nH;
                }
                catch { }
            }
        }

        /// <summary>
        /// Makes the document's last paragraph start on a new page.
        /// </summary>
        public void setPageBreak() {
            wdc.Paragraphs.Last.PageBreakBefore = 1;
        }

        /// <summary>
        /// Forces A4 paper and sets the margins, which Word measures in points.
        /// </summary>
        public void PageSetup(float nTopMg, float nLeftMg, float nBottomMg, float nRightMg) {
            wdc.PageSetup.PaperSize = Word.WdPaperSize.wdPaperA4;
            wdc.PageSetup.TopMargin = nTopMg;
            wdc.PageSetup.LeftMargin = nLeftMg;
            wdc.PageSetup.BottomMargin = nBottomMg;
            wdc.PageSetup.RightMargin = nRightMg;
        }

        public void PageSetup(Word.WdPaperSize nPaper, float nTopMg, float nLeftMg, float nBottomMg, float nRightMg) {
            wdc.PageSetup.PaperSize = nPaper;
            wdc.PageSetup.TopMargin = nTopMg;
            wdc.PageSetup.LeftMargin = nLeftMg;
            wdc.PageSetup.BottomMargin = nBottomMg;
            wdc.PageSetup.RightMargin = nRightMg;
        }

        /// <summary>
        /// Sets the page size directly in points instead of choosing a named paper size.
        /// </summary>
        public void PageSetup(float nWidth, float nHeight, float nTopMg, float nLeftMg, float nBottomMg, float nRightMg) {
            wdc.PageSetup.PageWidth = nWidth;
            wdc.PageSetup.PageHeight = nHeight;
            wdc.PageSetup.TopMargin = nTopMg;
            wdc.PageSetup.LeftMargin = nLeftMg;
            wdc.PageSetup.BottomMargin = nBottomMg;
            wdc.PageSetup.RightMargin = nRightMg;
        }

        /// <summary>
        /// Selects the given cell and inserts nRows rows below the selection.
        /// </summary>
        public void TableInsertRowsBelow(int nTable, int nRow, int nCol, int nRows) {
            object oRows = nRows;
            wdc.Tables[nTable].Cell(nRow, nCol).Select();
            awd.Selection.InsertRowsBelow(ref oRows);
        }

        public void TableInsertRowsBelow(int nTable, int nRow, int nCol, int nTable2, int nRow2, int nCol2, int nRows) {
            object oRows = nRows;
            wdc.Tables[nTable].Cell(nRow, nCol).Tables[nTable2].Cell(nRow2, nCol2).Select();
            awd.Selection.InsertRowsBelow(ref oRows);
        }

        public void TableInsertRowsBelow(int nTable, int nRow, int nCol, int nTable2, int nRow2, int nCol2, int nTable3, int nRow3, int nCol3, int nRows) {
            object oRows = nRows;
            wdc.Tables[nTable].Cell(nRow, nCol).Tables[nTable2].Cell(nRow2, nCol2).Tables[nTable3].Cell(nRow3, nCol3).Select();
            awd.Selection.InsertRowsBelow(ref oRows);
        }

        /// <summary>
        /// Adds nRows rows, each before the same row of the given cell, so the new rows stack above
        /// it. Example: nRow = 3 and nRows = 2 gives new rows 3 and 4, and the old row 3 moves to
        /// 5.
        /// </summary>
        public void InsertTableRows(int nTable, int nRow, int nCol, int nRows) {
            object beforeRow = wdc.Tables[nTable].Cell(nRow, nCol).Row;
            for (int i = 0; i < nRows; i++) {
                wdc.Tables[nTable].Rows.Add(ref beforeRow);
            }
        }
        /// <summary>
        /// Deletes row nRow once per count; each delete shifts the rows below up, so rows nRow to
        /// nRow + nRows − 1 go. Example: nRow = 2 and nRows = 3 removes the original rows 2, 3 and
        /// 4. The first lookup throws if the cell does not exist.
        /// </summary>
        public void DeleteTableRows(int nTable, int nRow, int nCol, int nRows) {
            object beforeRow = wdc.Tables[nTable].Cell(nRow, nCol);
            for (int i = 0; i < nRows; i++) {
                wdc.Tables[nTable].Rows[nRow].Delete();
            }
        }

        /// <summary>
        /// Overwrites the whole text of the cell; an invalid index throws to the caller.
        /// </summary>
        public void SetTableCell(int nTable, int nRow, int nCol, String cData) {
            wdc.Tables[nTable].Cell(nRow, nCol).Range.Text = cData;
        }

        /// <summary>
        /// Returns the cell text as Word gives it, which includes the cell's end marker characters.
        /// Any failure gives an empty string.
        /// </summary>
        public String GetTextTableCell(int nTable, int nRow, int nCol) {
            try {
                return wdc.Tables[nTable].Cell(nRow, nCol).Range.Text;
            }
            catch { return ""; }
        }

        /// <summary>
        /// Copies the cell, pastes it as single-cell text at a range beginning at the table's end,
        /// and then copies that range to the clipboard. The pasted text stays in the document. The
        /// range is built outside the try, so a bad table number throws instead of returning false.
        /// </summary>
        public Boolean CopyRTFTableCell(int nTable, int nRow, int nCol) {
            Boolean lReturn = false;
            Object oStart = wdc.Tables[nTable].Range.End;
            Word.Range rng = wdc.Range(ref oStart, ref oMissing);
            try {
                wdc.Tables[nTable].Cell(nRow, nCol).Range.Copy();
                rng.PasteAndFormat(Word.WdRecoveryType.wdSingleCellText);
                rng.Copy();
                lReturn = true;
            }
            catch { }
            return lReturn;
        }

        /// <summary>
        /// Selects the whole cell range and copies it to the clipboard with its formatting; true
        /// only if both steps succeed.
        /// </summary>
        public Boolean CopyRTFTableCell2(int nTable, int nRow, int nCol) {
            Boolean lReturn = false;
            try {
                wdc.Tables[nTable].Cell(nRow, nCol).Range.Select();
                awd.Selection.Copy();
                lReturn = true;
            }
            catch { }
            return lReturn;
        }

        /// <summary>
        /// Copies one cell and pastes it into another. With lNest it goes in as a nested table;
        /// otherwise it is a plain paste into the target cell. The clipboard keeps the copied cell
        /// afterwards.
        /// </summary>
        public Boolean CopyTableCell(int nTable, int nRow, int nCol, int nTable2, int nRow2, int nCol2, Boolean lNest) {
            Boolean lReturn = false;
            try {
                wdc.Tables[nTable].Cell(nRow, nCol).Range.Select();
                awd.Selection.Copy();
                if (lNest) {
                    wdc.Tables[nTable2].Cell(nRow2, nCol2).Range.Select();
                    awd.Selection.PasteAsNestedTable();
                }
                else {
                    wdc.Tables[nTable2].Cell(nRow2, nCol2).Range.Select();
                    awd.Selection.Paste();
                }
                lReturn = true;
            }
            catch { }
            return lReturn;
        }

        /// <summary>
        /// Selects the whole document and sets its font several times in a row; the last assignment
        /// leaves cFont in place. HomeKey then collapses the selection so the document is not left
        /// fully selected. The result is true only if no step threw.
        /// </summary>
        public Boolean ChangeThaiFont(string cFont) {
            Boolean lReturn = false;
            try {
                wdc.Activate();
                wdc.Select();
                awd.Selection.FormattedText.Font.Name = cFont;
                awd.Selection.FormattedText.Font.Name = "Tahoma";
                awd.Selection.FormattedText.Font.Name = "TH SarabunPSK";
                awd.Selection.FormattedText.Font.Name = cFont;
                awd.Selection.HomeKey(ref oMissing, ref oMissing);
                lReturn = true;
            }
            catch { }
            return lReturn;
        }
        /// <summary>
        /// Same as ChangeThaiFont with one fewer intermediate font name; cFont is the font left in
        /// place.
        /// </summary>
        public Boolean ChangeFont(string cFont) {
            Boolean lReturn = false;
            try {
                wdc.Activate();
                wdc.Select();
                awd.Selection.FormattedText.Font.Name = cFont;
                awd.Selection.FormattedText.Font.Name = "Tahoma";
                awd.Selection.FormattedText.Font.Name = cFont;
                awd.Selection.HomeKey(ref oMissing, ref oMissing);
                lReturn = true;
            }
            catch { }
            return lReturn;

        }

        /// <summary>
        /// Cell-level form of ChangeThaiFont: only the given cell's range is selected and changed.
        /// </summary>
        public Boolean ChangeTFontCell(int nTable, int nRow, int nCol, string cFont) {

            Boolean lReturn = false;
            try {
                wdc.Tables[nTable].Cell(nRow, nCol).Range.Select();
                awd.Selection.FormattedText.Font.Name = cFont;
                awd.Selection.FormattedText.Font.Name = "Tahoma";
                awd.Selection.FormattedText.Font.Name = "TH SarabunPSK";
                awd.Selection.FormattedText.Font.Name = cFont;
                awd.Selection.HomeKey(ref oMissing, ref oMissing);
                lReturn = true;
            }
            catch { }
            return lReturn;
        }

        /// <summary>
        /// Cell-level form of ChangeFont, applied to the given cell's range.
        /// </summary>
        public Boolean ChangeFontCell(int nTable, int nRow, int nCol, string cFont) {

            Boolean lReturn = false;
            try {
                wdc.Tables[nTable].Cell(nRow, nCol).Range.Select();
                awd.Selection.FormattedText.Font.Name = cFont;
                awd.Selection.FormattedText.Font.Name = "Tahoma";
                awd.Selection.FormattedText.Font.Name = cFont;
                awd.Selection.HomeKey(ref oMissing, ref oMissing);
                lReturn = true;
            }
            catch { }
            return lReturn;
        }

        /// <summary>
        /// Paragraphs are numbered from 1 in Word, so array slot i reads paragraph i + 1. If a read
        /// fails partway, the remaining slots stay null and the partly filled array is still
        /// returned.
        /// </summary>
        public String[] GetTextParagraphs() {
            String[] lines = new String[wdc.Paragraphs.Count];
            try {
                for (int i = 0; i < wdc.Paragraphs.Count; i++) {
                    lines[i] = wdc.Paragraphs[i + 1].Range.Text;
                }
            }
            catch { }
            return lines;
        }

        /// <summary>
        /// Writes into a cell of a table nested in an outer cell; errors reach the caller.
        /// </summary>
        public void SetSubTableCell(int nTable1, int nRow1, int nCol1, int nTable2, int nRow2, int nCol2, String cData) {
            wdc.Tables[nTable1].Cell(nRow1, nCol1).Tables[nTable2].Cell(nRow2, nCol2).Range.Text = cData;
        }
        public void SetSubTableCell(int nTable1, int nRow1, int nCol1, int nTable2, int nRow2, int nCol2, int nTable3, int nRow3, int nCol3, String cData) {
            wdc.Tables[nTable1].Cell(nRow1, nCol1).Tables[nTable2].Cell(nRow2, nCol2).Tables[nTable3].Cell(nRow3, nCol3).Range.Text = cData;
        }

        /// <summary>
        /// Puts the table on the clipboard; PasteAsNestedTable pastes whatever the clipboard holds,
        /// so call this first to move a table into a cell.
        /// </summary>
        public void CopyTable(int nTable) {
            wdc.Tables[nTable].Select();
            awd.Selection.Copy();
        }
        public void PasteAsNestedTable(int nTable, int nRow, int nCol) {
            wdc.Tables[nTable].Cell(nRow, nCol).Select();
            wdc.Tables[nTable].Cell(nRow, nCol).Range.PasteAsNestedTable();
        }
        /// <summary>
        /// Removes the whole table; later tables shift down one index, so an index saved earlier
        /// may now point at the next table.
        /// </summary>
        public void DeleteTable(int nTable) {
            wdc.Tables[nTable].Delete();
        }

        /// <summary>
        /// Exports the current document as PDF to the given path. The return is true only when
        /// SaveAs does not throw.
        /// </summary>
        public Boolean SaveAsPdf(string cFilePdf) {
            Boolean lReturn = false;
            try {
                Object oFile = cFilePdf;
                Object oFormat = Word.WdSaveFormat.wdFormatPDF;
                wdc.SaveAs(ref oFile, ref oFormat, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                      ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                lReturn = true;
            }
            catch { }
            return lReturn;
        }

        /// <summary>
        /// Closes the current document, saving only if save is true. wdc still refers to the closed
        /// document, so other calls fail until Open succeeds again.
        /// </summary>
        public void Close(Boolean save) {
            Object saveChanges = save;
            wdc.Close(ref saveChanges, ref oMissing, ref oMissing);
        }

        public void PrintPreview() {
            wdc.PrintPreview();
        }

        /// <summary>
        /// Opens print preview and then blocks the calling thread, checking once a second until
        /// Word leaves preview mode.
        /// </summary>
        public void PrintPreview2() {
            wdc.PrintPreview();
            while (PrintPreviewState()) {
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
            }
        }

        public Boolean PrintPreviewState() {
            return awd.PrintPreview;
        }

        /// <summary>
        /// Switches Word's active printer, prints the whole document and then restores the printer
        /// that was active before.
        /// </summary>
        public void Print(string prnName) {
            string old = awd.ActivePrinter;
            awd.ActivePrinter = prnName;
            Print(false);
            awd.ActivePrinter = old;
        }

        public void Print(bool lClose, string prnName) {
            string old = awd.ActivePrinter;
            awd.ActivePrinter = prnName;
            Print(lClose);
            awd.ActivePrinter = old;
        }

        public void Print() {
            Print(false);
        }

        /// <summary>
        /// Prints the whole document with Word's defaults; lClose then closes it without saving.
        /// </summary>
        public void Print(bool lClose) {
            wdc.PrintOut(ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                  ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            if (lClose) {
                Close(false);
            }
        }

        /// <summary>
        /// Prints only the pages described by cPage (a page range string such as "2-3"), passed as
        /// PrintOut's Pages argument together with the page-range mode. An empty printer name keeps
        /// the current printer, and the old printer is restored only when it was changed.
        /// </summary>
        public void PrintPage(string cPage, string prnName, bool lClose) {
            Object nPageNum = cPage;
            Object nRange = Word.WdPrintOutRange.wdPrintRangeOfPages;
            string cOld = awd.ActivePrinter;
            if (prnName.Length > 0)
                awd.ActivePrinter = prnName;
            wdc.PrintOut(ref oMissing, ref oMissing, ref nRange, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                  ref nPageNum, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            if (prnName.Length > 0)
                awd.ActivePrinter = cOld;
            if (lClose) {
                Close(false);
            }
        }

        /// <summary>
        /// Saves to the document's current path and format.
        /// </summary>
        public void Save() {
            wdc.Save();
        }

        /// <summary>
        /// Ends the Word application; this object cannot be reused after this call.
        /// </summary>
        public void Quit() {
            awd.Quit(ref oMissing, ref oMissing, ref oMissing);
        }

    }
}
