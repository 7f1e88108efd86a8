using System;
using Word = Microsoft.Office.Interop.Word;
using System.Reflection;

namespace welvaRen.msOffice
{
    public class WordReplace
    {
        public void Replace(Word.Document oOcject, string cFText, string cRText)
        {
            WordReplace2 oRep = new WordReplace2();
            int nLenLi = 200;
            if (cRText.Length > nLenLi)
            {
                int ii = 0;
                string cSub = cRText.Substring(0, nLenLi);
                while (cSub.Length >= nLenLi)
                {
                    oRep.Replace(ref oOcject, cFText, cSub + cFText);
                    ii += nLenLi;
                    if (cRText.Length - ii <= nLenLi)
                    {
                        cSub = cRText.Substring(ii);
                        break;
                    }
                    cSub = cRText.Substring(ii, nLenLi);
                }
                oRep.Replace(ref oOcject, cFText, cSub);
            }
            else
            {
                oRep.Replace(ref oOcject, cFText, cRText);
            }
        }

        /// <summary>
        /// Replace every cFText by cRText (not over 255 chars)
        /// </summary>
        public void ReplaceAll(Word.Document oOcject, string cFText, string cRText)
        {
            new WordReplace2().Replace(ref oOcject, cFText, cRText, Word.WdReplace.wdReplaceAll);
        }

        /// <summary>
        /// Replace tags by the first row of DataSet XML : column name = tag
        /// </summary>
        public void ReplaceXML(Word.Document oOcject, string cXml)
        {
            welvaRen.Datas.DataSet oData = new welvaRen.Datas.DataSet();
            if (oData.ReadTextXml(cXml))
            {
                foreach (System.Data.DataColumn oCol in oData.Tables[0].Columns)
                    Replace(oOcject, oCol.ColumnName, oData.Rows(oCol.ColumnName));
            }
        }
    }

    public class WordReplace2
    {
        public void ReplaceOld(ref Word.Document oOcject, string cFText, string cRText)
        {
            object oFText = cFText;
            object oRText = cRText;
            object oTrue = Type.Missing;
            oOcject.Content.Find.Execute(ref oFText, ref oTrue, ref oTrue, ref oTrue, ref oTrue, ref oTrue, ref oTrue, ref oTrue, ref oTrue, ref oRText, ref oTrue,
                ref oTrue, ref oTrue, ref oTrue, ref oTrue);                            
            oFText = null;
            oRText = null;
            oTrue = null;
        }
        public void Replace(ref Word.Document oOcject, string FindText, string ReplaceText)
        {
            Replace(ref oOcject, FindText, ReplaceText, Type.Missing);
        }

        /// <summary>
        /// Replace word, oReplace = Word.WdReplace (Type.Missing = once)
        /// </summary>
        public void Replace(ref Word.Document oOcject, string FindText, string ReplaceText, object oReplace)
        {
            try
            {
                object[] param = { FindText, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                             Type.Missing, Type.Missing, Type.Missing, ReplaceText, oReplace, Type.Missing, 
                             Type.Missing, Type.Missing, Type.Missing };
                object returnValue = oOcject.Content.Find.GetType().InvokeMember("Execute", 
                               BindingFlags.InvokeMethod, null, oOcject.Content.Find, param);
            }
            catch
            {
                
            }
             
        }
        public void Replace2(Word.Application WordApp, string FindText, string ReplaceText)
        {
                object[] param = { FindText, false, false, false, false, false, 
                             false, 1, false, ReplaceText, 2, false, 
                             false, false, false };                
                object returnValue = WordApp.Selection.Find.GetType().InvokeMember("Execute",
                               BindingFlags.InvokeMethod, null, WordApp.Selection.Find, param);            
        }
    }
}
