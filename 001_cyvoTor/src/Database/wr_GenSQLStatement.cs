using System.Collections;

namespace welvaRen.Database
{
    /// <summary>
    /// SQL statements with a running number, serialized as XML text
    /// <para>cHeadRun = head of running number, $0 = the number</para>
    /// <para>statements : $0 = the head with its number</para>
    /// </summary>
    public class wr_GenSQLStatement : wr_ArrayParameter
    {
        /// <summary>
        /// Number rule, e.g. read 41, nStepRun 1, nPadRun 5, cHeadRun "INV$0": 41+1 is padded to
        /// "00042", the head becomes "INV00042", and that replaces every $0 in the statements.
        /// </summary>
        public string cRunSelect = "";
        public int nFieldRun = 0;
        public int nStepRun = 1;
        public int nPadRun = 0;
        public string cHeadRun = "";
        public string cRunUpdate = "";
        private bool lAllow = false;

        /// <summary>
        /// An instance made this way keeps lAllow false.
        /// </summary>
        private wr_GenSQLStatement()
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cAllowKey"></param>
        public wr_GenSQLStatement(string cAllowKey)
        {
            // lAllow is fixed here. When the check fails, Deserialization returns null.
            lAllow = new GalsalorCheck().Check(cAllowKey);
        }

        public new wr_GenSQLStatement Deserialization(string cXml)
        {
            if (!lAllow)
            {
                return null;
            }
            // The returned object is new, and this constructor's check is not run on it.
            return (wr_GenSQLStatement)base.Deserialization(cXml);
        }

        /// <summary>
        /// Return statements
        /// </summary>
        public ArrayList getStatement()
        {
            return getObject();
        }
    }
}
