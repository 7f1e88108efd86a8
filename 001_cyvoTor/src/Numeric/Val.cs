/*
 * Keeps a number as trimmed text and converts it only when it is read. The constructors and
 * setText store the text, and blank input becomes "0". setText and the two-argument constructor
 * also delete every separator character. The getters parse the stored text, fall back to zero when
 * parsing fails, and then format the result.
 */
using System;

namespace welvaRen.Numeric
{
    public class Val
    {
        string cNum;

        //----------------------
        public Val(string cData)
        {
            cNum = cData.Trim();
            if (cNum.Equals("")) { cNum = "0"; }
        }

        //----------------------
        public Val(string cData, string cSplit)
        {
            setText(cData, cSplit.ToCharArray());
        }
        //----------------------
        public void setText(string cData)
        {
            setText(cData,",".ToCharArray());
        }
        //----------------------
        public void setText(string cData,char[]cSplit)
        {
            cNum = cData.Trim();
            if (cNum.Equals("")) { cNum = "0"; }
            // Splitting on the separators and joining the pieces drops them. For example, "
            // 1,234.50 " with a comma separator becomes "1234.50".
            string[] vNum = cNum.Split(cSplit);
            cNum = "";
            for (int i = 0; i < vNum.Length; i++)
            {
                cNum += vNum[i];
            }
        }
        //--
        public double getDouble()
        {
            double nNumData;
            try
            {
                // Parsing uses the current culture, and any text it rejects yields 0.0.
                nNumData = double.Parse(cNum);
            }
            catch
            {
                nNumData = 0.0;
            }
            return nNumData;
        }
        //--
        public int getInt()
        {
            int nNumData;
            // Only the part before the first '.' is parsed, so "12.9" gives 12 with no rounding,
            // and a failure gives 0.
            string[] cSpSt = cNum.Split('.');
            try
            {
                nNumData = int.Parse(cSpSt[0]);
            }
            catch
            {
                nNumData = 0;
            }
            return nNumData;
        }
        //--
        public string getDoubleString()
        {
            // The pattern groups thousands and keeps two decimals with the current culture's
            // symbols: 1234.5 becomes "1,234.50" and 0 becomes "0.00".
            return getDouble().ToString("#,###,###,##0.00").Trim();
        }
        //--
        public string getDoubleString(string cFormat)
        {
            return getDouble().ToString(cFormat).Trim();
        }
        //--
        public string getDoubleText()
        {
            return getDouble().ToString("0.00").Trim();
        }
        //--
        public string getIntString()
        {
            return getDouble().ToString().Trim();
        }
        //--
        public string getIntString(string cFormat)
        {
            return getDouble().ToString(cFormat).Trim();
        }
    }
}
