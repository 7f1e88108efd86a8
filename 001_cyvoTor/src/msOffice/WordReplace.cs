/*
 * Replaces placeholder text in a Word document through the Find object's Execute method, called
 * either typed or by reflection. WordReplace.Replace feeds long replacement text in 200-character
 * chunks. Each pass puts a chunk in front of the placeholder, so the placeholder survives for the
 * next pass. ReplaceXML applies that chunked replace once per column name.
 */
using System;
using Word = Microsoft.Office.Interop.Word;
using System.Reflection;

namespace welvaRen.msOffice
{
    public class WordReplace
    {
        public void Replace(Word.Document oDocument, string cFText, string cRText)
        {
            WordReplace2 oRep = new WordReplace2();
            int nLenLi = 200;
            if (cRText.Length > nLenLi)
            {
                int nPos = 0;
                string cSub = cRText.Substring(0, nLenLi);
                // For 450 characters: first chars 0-199 plus the tag, then 200-399 plus the tag,
                // then the last 50 replace the tag itself. Text of exactly 400 ends after one pass
                // with a final 200-character chunk.
                while (cSub.Length >= nLenLi)
                {
                    oRep.Replace(ref oDocument, cFText, cSub + cFText);
                    nPos += nLenLi;
                    if (cRText.Length - nPos <= nLenLi)
                    {
                        cSub = cRText.Substring(nPos);
                        break;
                    }
                    cSub = cRText.Substring(nPos, nLenLi);
                }
                // The final chunk replaces the tag without re-adding it, which ends the sequence.
                oRep.Replace(ref oDocument, cFText, cSub);
            }
            else
            {
                oRep.Replace(ref oDocument, cFText, cRText);
            }
        }

        /// <summary>
        /// Replace every cFText by cRText (not over 255 chars)
        /// </summary>
        public void ReplaceAll(Word.Document oDocument, string cFText, string cRText)
        {
            new WordReplace2().Replace(ref oDocument, cFText, cRText, Word.WdReplace.wdReplaceAll);
        }

        /// <summary>
        /// Replace tags by the first row of DataSet XML : column name = tag
        /// </summary>
        public void ReplaceXML(Word.Document oDocument, string cXml)
        {
            welvaRen.Datas.DataSet oData = new welvaRen.Datas.DataSet();
            if (oData.ReadTextXml(cXml))
            {
                // Each column name is the search text, and the value oData.Rows returns for that
                // column is the replacement.
                foreach (System.Data.DataColumn oCol in oData.Tables[0].Columns)
                    Replace(oDocument, oCol.ColumnName, oData.Rows(oCol.ColumnName));
            }
        }
    }

    public class WordReplace2
    {
        public void ReplaceOld(ref Word.Document oDocument, string cFText, string cRText)
        {
            object oFText = cFText;
            object oRText = cRText;
            object oMissing = Type.Missing;
            // The find text is the first of the 15 positional arguments and the replacement text
            // the tenth; all others are left missing.
            oDocument.Content.Find.Execute(ref oFText, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oRText, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing);                            
        }
        public void Replace(ref Word.Document oDocument, string FindText, string ReplaceText)
        {
            Replace(ref oDocument, FindText, ReplaceText, Type.Missing);
        }

        /// <summary>
        /// Replace word, oReplace = Word.WdReplace (Type.Missing = once)
        /// </summary>
        public void Replace(ref Word.Document oDocument, string FindText, string ReplaceText, object oReplace)
        {
            try
            {
                // Same positional order as ReplaceOld, plus the replace mode in the eleventh slot.
                // InvokeMember calls Execute late-bound, and any exception is dropped.
                object[] param = { FindText, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                             Type.Missing, Type.Missing, Type.Missing, ReplaceText, oReplace, Type.Missing, 
                             Type.Missing, Type.Missing, Type.Missing };
                oDocument.Content.Find.GetType().InvokeMember("Execute", 
                               BindingFlags.InvokeMethod, null, oDocument.Content.Find, param);
            }
            catch
            {
                
            }
             
        }
        public void Replace2(Word.Application WordApp, string FindText, string ReplaceText)
        {
                // Works on the application's current selection: it wraps the search around and
                // replaces all matches with every option flag false. Unlike Replace, errors
                // propagate to the caller.
                object[] param = { FindText, false, false, false, false, false, 
                             false, Word.WdFindWrap.wdFindContinue, false, ReplaceText, Word.WdReplace.wdReplaceAll, false, 
                             false, false, false };                
                WordApp.Selection.Find.GetType().InvokeMember("Execute",
                               BindingFlags.InvokeMethod, null, WordApp.Selection.Find, param);            
        }
    }
}
