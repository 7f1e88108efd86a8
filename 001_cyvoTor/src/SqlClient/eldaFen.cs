/*
 * Wraps one SqlConnection and one reusable SqlCommand for running SQL text against SQL Server. The
 * SQLSelect overloads fill a DataSet through a SqlDataAdapter. The XML, string-array, single-row
 * and ArrayList variants all reshape that DataSet's first table. Non-query work shares the single
 * command: SQLStatement sets its text and clears its parameters, optionally starting a
 * transaction. The Add*Parameter methods then attach @p-numbered values and Execute runs the
 * command, after which Commit or Rollback ends the transaction SQLStatement began. Most methods
 * signal failure by returning an empty result or 0 rather than throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace welvaRen.SqlClient
{
    public class eldaFen
    {
        /// <summary>
        /// This connection serves every overload that takes no SqlConnection argument, and all the
        /// statement, transaction and close methods. The SqlConnection constructor shares the
        /// caller's instance rather than creating a new one.
        /// </summary>
        SqlConnection oConn1;
        /// <summary>
        /// Set only when SQLStatement is called with beginTrans true; Commit and Rollback
        /// dereference it, so calling them before that throws NullReferenceException.
        /// </summary>
        SqlTransaction myTrans;
        /// <summary>
        /// A single command reused across calls: its text, parameters and transaction persist until
        /// SQLStatement, ClearParameter or AddParameter with clearParameter true changes them.
        /// </summary>
        SqlCommand sqlStatement;

        public eldaFen()
        {
            sqlStatement = new SqlCommand();
            oConn1 = new SqlConnection();
        }
        public eldaFen(SqlConnection oConn)
        {
            sqlStatement = new SqlCommand();
            oConn1 = oConn;
        }

        public void setConnection(SqlConnection oConn)
        {
            oConn1 = oConn;
        }

        public bool OpenConnection(string dataSource, string userName, string password, string databaseName)
        {
            bool lCon = false;
            string cStrcon;

            // Uses SQL Server login with the given user and password; the other settings are
            // fixed.
            cStrcon = "workstation id=PC;packet size=4096;user id=" + userName + ";password=" + password + ";data source=" + dataSource + ";persist security info=True;initial catalog=" + databaseName;

            // Assigning ConnectionString throws on an already open SqlConnection, and this
            // assignment is outside the try, so the connection must be closed when this method is
            // called.
            oConn1.ConnectionString = cStrcon;
            try
            {
                // Any failure to open is caught and reported only through the false return value.
                oConn1.Open();
                lCon = true;
            }
            catch
            {

            }

            return lCon;
        }
        //Retrieve Data
        //--------------------------------------
        public DataSet SQLSelect(string cStatement, SqlConnection oConn, bool closeConnection)
        {

            DataSet myDataSet = new DataSet();
            try
            {
                // Fill opens a closed connection itself and closes it again, so selects work
                // without OpenConnection. On any error the catch leaves myDataSet with no tables.
                SqlDataAdapter myAdap = new SqlDataAdapter(cStatement, oConn);
                myAdap.Fill(myDataSet);
            }
            catch
            {

            }

            // Runs whether or not Fill succeeded.
            if (closeConnection) { oConn.Close(); }
            return myDataSet;
        }
        //--------------------------------------
        public DataSet SQLSelect(string cStatement, SqlConnection oConn)
        {
            return SQLSelect(cStatement, oConn, false);
        }
        //--------------------------------------
        public DataSet SQLSelect(string cStatement)
        {
            return SQLSelect(cStatement, oConn1, false);
        }
        //--------------------------------------
        public DataSet SQLSelect(string cStatement, bool closeConnection)
        {
            return SQLSelect(cStatement, oConn1, closeConnection);
        }
        //----
        public string XmlSQLSelect(string cStatement, SqlConnection oConn, bool closeConnection)
        {
            DataSet myDataSet = SQLSelect(cStatement, oConn, closeConnection);

            // A failed select arrives here as a DataSet with no tables, so the error shows up as
            // XML with no rows rather than as an exception.
            return myDataSet.GetXml();
        }
        //--------------------------------------
        public string XmlSQLSelect(string cStatement, SqlConnection oConn)
        {
            return XmlSQLSelect(cStatement, oConn, false);
        }
        //--------------------------------------
        public string XmlSQLSelect(string cStatement)
        {
            return XmlSQLSelect(cStatement, oConn1, false);
        }
        //--------------------------------------
        public string XmlSQLSelect(string cStatement, bool closeConnection)
        {
            return XmlSQLSelect(cStatement, oConn1, closeConnection);
        }
        //=========
        //--------------------------------------
        public string[][] SQLSelectToStringArray(string cStatement, SqlConnection oConn, bool closeConnection)
        {
            string[][] Result = new string[0][];
            try
            {
                DataSet myDataSet = SQLSelect(cStatement, oConn, closeConnection);
                // Result stays a zero-length array when there are no rows. If the select failed,
                // Tables[0] throws and the catch returns that same empty array.
                if (myDataSet.Tables[0].Rows.Count > 0) { Result = new string[myDataSet.Tables[0].Rows.Count][]; }
                for (int i = 0; i < myDataSet.Tables[0].Rows.Count; i++)
                {
                    Result[i] = new string[myDataSet.Tables[0].Rows[i].ItemArray.Length];
                    for (int ii = 0; ii < myDataSet.Tables[0].Rows[i].ItemArray.Length; ii++)
                    {
                        // Each cell is converted with ToString, so DBNull values become empty
                        // strings and numbers and dates follow the current culture.
                        Result[i][ii] = myDataSet.Tables[0].Rows[i][ii].ToString();
                    }
                }
            }
            catch
            {
            }
            return Result;
        }
        //--------------------------------------
        public string[][] SQLSelectToStringArray(string cStatement, SqlConnection oConn)
        {
            return SQLSelectToStringArray(cStatement, oConn, false);
        }
        //--------------------------------------
        public string[][] SQLSelectToStringArray(string cStatement)
        {
            return SQLSelectToStringArray(cStatement, oConn1, false);
        }
        //--------------------------------------
        public string[][] SQLSelectToStringArray(string cStatement, bool closeConnection)
        {
            return SQLSelectToStringArray(cStatement, oConn1, closeConnection);
        }
        //--
        public string[] SQLSelectToArray(string cStatement, SqlConnection oConn, bool closeConnection)
        {
            string[] Result = new string[0];
            try
            {
                DataSet myDataSet = SQLSelect(cStatement, oConn, closeConnection);
                if (myDataSet.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is copied and extra rows are ignored; an empty result
                    // means either no row or a failed select.
                    Result = new string[myDataSet.Tables[0].Rows[0].ItemArray.Length];
                    for (int ii = 0; ii < myDataSet.Tables[0].Rows[0].ItemArray.Length; ii++)
                    {
                        Result[ii] = myDataSet.Tables[0].Rows[0][ii].ToString();
                    }
                }
            }
            catch
            {

            }
            return Result;
        }
        //--------------------------------------
        public string[] SQLSelectToArray(string cStatement, SqlConnection oConn)
        {
            return SQLSelectToArray(cStatement, oConn, false);
        }
        //--------------------------------------
        public string[] SQLSelectToArray(string cStatement)
        {
            return SQLSelectToArray(cStatement, oConn1, false);
        }
        //--------------------------------------
        public string[] SQLSelectToArray(string cStatement, bool closeConnection)
        {
            return SQLSelectToArray(cStatement, oConn1, closeConnection);
        }
        //--
        //--------------------------------------
        public ArrayList SQLSelectToArrayList(string cStatement, SqlConnection oConn, bool closeConnection)
        {

            ArrayList Result = new ArrayList();

            DataSet myDataSet = SQLSelect(cStatement, oConn, closeConnection);
            // The Tables.Count check covers a failed select, which yields a DataSet with no
            // tables, so the list comes back empty instead of throwing.
            for (int i = 0; myDataSet.Tables.Count > 0 && i < myDataSet.Tables[0].Rows.Count; i++)
            {
                // Stores each row's ItemArray as an object[] of raw typed values, DBNull included,
                // unlike the string-array variants.
                Result.Add(myDataSet.Tables[0].Rows[i].ItemArray);
            }
            return Result;
        }
        //--------------------------------------
        public ArrayList SQLSelectToArrayList(string cStatement, SqlConnection oConn)
        {
            return SQLSelectToArrayList(cStatement, oConn, false);
        }
        //--------------------------------------
        public ArrayList SQLSelectToArrayList(string cStatement)
        {
            return SQLSelectToArrayList(cStatement, oConn1, false);
        }
        //--------------------------------------
        public ArrayList SQLSelectToArrayList(string cStatement, bool closeConnection)
        {
            return SQLSelectToArrayList(cStatement, oConn1, closeConnection);
        }

        // SQL Command
        //-- at class layer
        //--------------------------------------
        public int SQLStatement(string cStatement)
        {
            return SQLStatement(cStatement, false, false, false);
        }
        //--------------------------------------
        public int SQLStatement(string cStatement, bool executeTrans)
        {
            return SQLStatement(cStatement, executeTrans, false, false);
        }
        //--------------------------------------
        public int SQLStatement(string cStatement, bool executeTrans, bool beginTrans)
        {
            return SQLStatement(cStatement, executeTrans, beginTrans, false);
        }
        //--------------------------------------
        public int SQLStatement(string cStatement, bool executeTrans, bool beginTrans, bool closeConnection)
        {
            int result = 0;

            // The new transaction is attached to the shared command, so later Execute calls on it
            // run inside the transaction; BeginTransaction needs oConn1 to be open already.
            if (beginTrans)
            {
                myTrans = oConn1.BeginTransaction();
                sqlStatement.Transaction = myTrans;
            }
            sqlStatement.Connection = oConn1;
            sqlStatement.CommandText = cStatement;
            // Because parameters are cleared here, they must be added after SQLStatement, not
            // before. A typical sequence is SQLStatement(text, false, true), then the
            // Add*Parameter calls, then Execute, then Commit or Rollback.
            sqlStatement.Parameters.Clear();

            // With executeTrans false the command is only prepared and 0 is returned. With true it
            // runs immediately, before any parameters can be added.
            if (executeTrans)
            {
                try
                {
                    // ExecuteNonQuery returns the affected-row count, so a result of 0 means
                    // either no rows changed or the statement failed.
                    result = sqlStatement.ExecuteNonQuery();
                }
                catch
                {
                    result = 0;
                }
            }

            if (closeConnection) { oConn1.Close(); }

            return result;
        }
        //-- add char parameter
        //--------------------------------------
        public void AddCharParameter(int nPara, object oValue)
        {
            // Parameter names are "@p" plus the number, e.g. 3 becomes "@p3", matching a
            // placeholder written as @p3 in the command text.
            string cPara = "@p" + nPara.ToString().Trim();
            AddParameter(cPara, SqlDbType.Char, oValue);
        }
        //--------------------------------------
        public void AddStringParameter(int nPara, object oValue)
        {
            string cPara = "@p" + nPara.ToString().Trim();
            AddParameter(cPara, SqlDbType.VarChar, oValue);
        }
        //--------------------------------------
        public void AddNumericParameter(int nPara, object oValue)
        {
            string cPara = "@p" + nPara.ToString().Trim();
            // Numeric values are sent as SqlDbType.Float.
            AddParameter(cPara, SqlDbType.Float, oValue);
        }
        //--------------------------------------
        public void AddDateTimeParameter(int nPara, object oValue)
        {
            string cPara = "@p" + nPara.ToString().Trim();
            AddParameter(cPara, SqlDbType.DateTime, oValue);
        }
        //-- add parameter of command
        //--------------------------------------
        public void AddParameter(string cPara, SqlDbType dataType, object oValue)
        {
            AddParameter(cPara, dataType, oValue, false);
        }
        //--------------------------------------
        public void AddParameter(string cPara, SqlDbType dataType, object oValue, bool clearParameter)
        {
            if (clearParameter) { sqlStatement.Parameters.Clear(); }
            // Parameters accumulate across calls on the shared command until SQLStatement,
            // ClearParameter or clearParameter true empties them.
            sqlStatement.Parameters.Add(cPara, dataType).Value = oValue;
        }
        //--------------------------------------
        public void AddParameter(int nPara, SqlDbType dataType, object oValue)
        {
            AddParameter(nPara, dataType, oValue, false);
        }
        //--------------------------------------
        public void AddParameter(int nPara, SqlDbType dataType, object oValue, bool clearParameter)
        {
            string cPara = "@p" + nPara.ToString().Trim();
            AddParameter(cPara, dataType, oValue, clearParameter);
        }

        //--------------------------------------
        public void ClearParameter()
        {
            sqlStatement.Parameters.Clear();
        }

        //-- execute sql 
        //--------------------------------------
        public int Execute()
        {
            int result = 0;
            try
            {
                // Runs whatever text, parameters and transaction the shared command currently
                // holds; a failure gives 0, as in SQLStatement.
                result = sqlStatement.ExecuteNonQuery();
            }
            catch
            {
                result = 0;
            }
            return result;
        }
        //--------------------------------------
        public int Execute(bool closeConnection)
        {
            int result = Execute();
            // The connection is closed even when Execute failed.
            if (closeConnection) { oConn1.Close(); }
            return result;
        }
        //-- commit transaction
        //--------------------------------------
        public void Commit()
        {
            myTrans.Commit();
        }
        //--------------------------------------
        public void Commit(bool closeConnection)
        {
            // Closing happens only after a successful commit; if Commit throws, the exception
            // propagates and the connection stays open.
            myTrans.Commit();
            if (closeConnection) { oConn1.Close(); }
        }
        //-- rollback transaction
        //--------------------------------------
        public void Rollback()
        {
            myTrans.Rollback();
        }
        //--------------------------------------
        public void Rollback(bool closeConnection)
        {
            myTrans.Rollback();
            if (closeConnection) { oConn1.Close(); }
        }
        //-- close database connection
        //--------------------------------------
        public void CloseConnection()
        {
            oConn1.Close();
        }
        //--------------------------------------

    }
}
