using System;
using Word;
using System.Reflection;

namespace welvaRen.msOffice
{
    public class WordReplace
    {
        public void Replace(global::Word.Document oOcject, string cFText, string cRText)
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
                    cSub = cRText.Substring(ii, nLenLi).Trim();
                }
                oRep.Replace(ref oOcject, cFText, cSub);
            }
            else
            {
                oRep.Replace(ref oOcject, cFText, cRText);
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
            try
            {
                object[] param = { FindText, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                             Type.Missing, Type.Missing, Type.Missing, ReplaceText, Type.Missing, Type.Missing, 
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
