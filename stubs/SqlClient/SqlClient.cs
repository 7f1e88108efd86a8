// Stand-in replacement for SQL Server behind System.Data.SqlClient, which can't be had here:
// only the members that eldaFen and wr_SQL call, handing the work on to MySqlConnector and a MariaDB server.
// These types shadow System.Data's own, so they compile into the welvaRen assembly.
using System.Data;
using MySqlConnector;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Each type wraps its MySqlConnector counterpart: the connection string is translated on Open,
    /// and each command run copies its parameters onto a new MySqlCommand.
    /// </summary>
    public class SqlConnection
    {
        internal MySqlConnection oConn = new MySqlConnection();

        /// <summary>
        /// SQL Server's connection string, translated for MariaDB on Open:
        /// data source ("host" or "host,port"), initial catalog, user id and password; the rest is dropped
        /// </summary>
        public string ConnectionString { get; set; }

        public void Open()
        {
            MySqlConnectionStringBuilder oBuild = new MySqlConnectionStringBuilder();
            foreach (string cPart in (ConnectionString ?? "").Split(';'))
            {
                string[] aPart = cPart.Split(new char[] { '=' }, 2);
                string cValue = aPart.Length > 1 ? aPart[1].Trim() : "";
                switch (aPart[0].Trim().ToLowerInvariant())
                {
                    case "data source":
                        string[] aServer = cValue.Split(',');
                        oBuild.Server = aServer[0];
                        if (aServer.Length > 1) oBuild.Port = uint.Parse(aServer[1]);
                        break;
                    case "initial catalog": oBuild.Database = cValue; break;
                    case "user id": oBuild.UserID = cValue; break;
                    case "password": oBuild.Password = cValue; break;
                }
            }
            // SQL Server lets a command run beside a committed transaction
            oBuild.IgnoreCommandTransaction = true;
            oConn.ConnectionString = oBuild.ConnectionString;
            oConn.Open();
        }

        public void Close()
        {
            oConn.Close();
        }

        public SqlTransaction BeginTransaction()
        {
            return new SqlTransaction(oConn.BeginTransaction());
        }
    }

    public class SqlTransaction
    {
        internal MySqlTransaction oTrans;

        internal SqlTransaction(MySqlTransaction oMyTrans)
        {
            oTrans = oMyTrans;
        }

        public void Commit()
        {
            oTrans.Commit();
        }

        public void Rollback()
        {
            oTrans.Rollback();
        }
    }

    public class SqlParameter
    {
        internal MySqlParameter oParam;

        public object Value
        {
            get { return oParam.Value; }
            set { oParam.Value = value; }
        }
    }

    public class SqlParameterCollection
    {
        internal System.Collections.ArrayList aParams = new System.Collections.ArrayList();

        public SqlParameter Add(string cName, SqlDbType nType)
        {
            MySqlDbType nMyType = MySqlDbType.VarChar;
            switch (nType)
            {
                case SqlDbType.Char: case SqlDbType.NChar: nMyType = MySqlDbType.String; break;
                case SqlDbType.Int: nMyType = MySqlDbType.Int32; break;
                case SqlDbType.BigInt: nMyType = MySqlDbType.Int64; break;
                case SqlDbType.Float: nMyType = MySqlDbType.Double; break;
                case SqlDbType.Decimal: case SqlDbType.Money: nMyType = MySqlDbType.Decimal; break;
                case SqlDbType.DateTime: case SqlDbType.SmallDateTime: nMyType = MySqlDbType.DateTime; break;
                case SqlDbType.Bit: nMyType = MySqlDbType.Bool; break;
            }
            SqlParameter oParam = new SqlParameter();
            oParam.oParam = new MySqlParameter(cName, nMyType);
            aParams.Add(oParam);
            return oParam;
        }

        public void Clear()
        {
            aParams.Clear();
        }
    }

    public class SqlCommand
    {
        public SqlConnection Connection { get; set; }
        public SqlTransaction Transaction { get; set; }
        public string CommandText { get; set; }
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public int ExecuteNonQuery()
        {
            // CommandText reaches MariaDB unchanged, so SQL Server-only syntax is not translated.
            MySqlCommand oCommand = new MySqlCommand(CommandText, Connection.oConn);
            if (Transaction != null) oCommand.Transaction = Transaction.oTrans;
            foreach (SqlParameter oParam in Parameters.aParams)
                oCommand.Parameters.Add(oParam.oParam.Clone());
            return oCommand.ExecuteNonQuery();
        }
    }

    public class SqlDataAdapter
    {
        private MySqlDataAdapter oAdapter;

        public SqlDataAdapter(string cStatement, SqlConnection oConnection)
        {
            oAdapter = new MySqlDataAdapter(cStatement, oConnection.oConn);
        }

        public int Fill(DataSet oDataSet)
        {
            return oAdapter.Fill(oDataSet);
        }

        public int Fill(DataSet oDataSet, string cTable)
        {
            return oAdapter.Fill(oDataSet, cTable);
        }
    }
}
