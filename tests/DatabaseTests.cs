/*
 * Integration tests run eldaFen against a live database. NewTable drops and recreates each test's
 * own table, so runs can repeat. The wr extern alias names a separate assembly whose
 * System.Data.SqlClient.SqlConnection the eldaFen constructor accepts. Failing statements and
 * closed connections are expected to show as false, 0 or empty results rather than exceptions.
 */
extern alias wr;
using System;
using System.Collections;
using welvaRen.SqlClient;
using Xunit;

namespace welvaRen.Tests
{
    /// <summary>eldaFen on this machine's MariaDB, reached through the settings that the README names</summary>
    public class DatabaseTests
    {
        /// <summary>
        /// An environment variable that is set, even to the empty string, wins, since ?? falls back
        /// only on null.
        /// </summary>
        public static string Setting(string cName, string cDefault)
        {
            return Environment.GetEnvironmentVariable(cName) ?? cDefault;
        }

        /// <summary>
        /// Read once, when the class is first used, so changing the variables later in a run has no
        /// effect.
        /// </summary>
        public static readonly string cServer = Setting("WR_DB_SERVER", "127.0.0.1");
        public static readonly string cDatabase = Setting("WR_DB_NAME", "welvaren_test");
        public static readonly string cUser = Setting("WR_DB_USER", "welvaren");
        public static readonly string cPassword = Setting("WR_DB_PASSWORD", "welvaren");

        static eldaFen NewTable(string cTable)
        {
            eldaFen oDb = new eldaFen();
            Assert.True(oDb.OpenConnection(cServer, cUser, cPassword, cDatabase));
            // With true the statement runs at once; without it, as ParametersAreInserted shows, it
            // waits for parameters and Execute.
            oDb.SQLStatement("drop table if exists " + cTable, true);
            oDb.SQLStatement("create table " + cTable + " (code char(3), name varchar(40), amount double, made datetime)", true);
            return oDb;
        }

        [Fact]
        public void OpenConnectionChecksThePassword()
        {
            Assert.False(new eldaFen().OpenConnection(cServer, cUser, "wrong", cDatabase));
            eldaFen oDb = new eldaFen();
            Assert.True(oDb.OpenConnection(cServer, cUser, cPassword, cDatabase));
            oDb.CloseConnection();
            // After CloseConnection a statement is expected to return 0 rather than throw.
            Assert.Equal(0, oDb.SQLStatement("select 1", true));
        }

        [Fact]
        public void SelectsGiveTheRows()
        {
            eldaFen oDb = NewTable("ef_select");
            Assert.Equal(1, oDb.SQLStatement("insert into ef_select values ('001', 'ก', 1.5, '2024-01-02')", true));
            Assert.Equal(1, oDb.SQLStatement("insert into ef_select values ('002', 'ข', 2, '2024-01-03')", true));
            // The result is the count of rows changed: both rows match this update, while a
            // missing table gives 0.
            Assert.Equal(2, oDb.SQLStatement("update ef_select set amount = amount + 1", true));
            Assert.Equal(0, oDb.SQLStatement("update no_such_table set x = 1", true));

            const string cSelect = "select code, name from ef_select order by code";
            Assert.Equal("ข", oDb.SQLSelect(cSelect).Tables[0].Rows[1]["name"]);
            Assert.Contains("<code>002</code>", oDb.XmlSQLSelect(cSelect));
            Assert.Equal(new string[] { "002", "ข" }, oDb.SQLSelectToStringArray(cSelect)[1]);
            // SQLSelectToArray is expected to return only the first row, as strings.
            Assert.Equal(new string[] { "001", "ก" }, oDb.SQLSelectToArray(cSelect));
            ArrayList aRows = oDb.SQLSelectToArrayList("select amount from ef_select order by code");
            // 1.5 plus the update's 1 gives 2.5, read back as a double inside the row's object[].
            Assert.Equal(2.5, ((object[])aRows[0])[0]);
            Assert.Empty(oDb.SQLSelectToStringArray("select * from no_such_table"));
            Assert.Empty(oDb.SQLSelectToArrayList("select * from no_such_table"));

            wr::System.Data.SqlClient.SqlConnection oOther = new wr::System.Data.SqlClient.SqlConnection();
            eldaFen oOtherDb = new eldaFen(oOther);
            Assert.True(oOtherDb.OpenConnection(cServer, cUser, cPassword, cDatabase));
            // oOther is passed into oDb.SQLSelect with true; after that, the delete through
            // oOtherDb is expected to remove nothing, leaving both rows for oDb's own delete.
            Assert.Single(oDb.SQLSelect(cSelect, oOther, true).Tables);
            Assert.Equal(0, oOtherDb.SQLStatement("delete from ef_select", true));
            Assert.Equal(2, oDb.SQLStatement("delete from ef_select", true));
        }

        [Fact]
        public void ParametersAreInserted()
        {
            eldaFen oDb = NewTable("ef_param");
            // @p1 to @p4 are filled by position through the numbered Add methods; AddParameter
            // below binds by name instead.
            oDb.SQLStatement("insert into ef_param values (@p1, @p2, @p3, @p4)");
            oDb.AddCharParameter(1, "007");
            oDb.AddStringParameter(2, "สมศรี");
            oDb.AddNumericParameter(3, 12.25);
            oDb.AddDateTimeParameter(4, new DateTime(2024, 5, 6, 7, 8, 9));
            Assert.Equal(1, oDb.Execute());
            oDb.SQLStatement("insert into ef_param (code) values (@code)");
            oDb.AddParameter("@code", System.Data.SqlDbType.VarChar, "008");
            Assert.Equal(1, oDb.Execute());

            object[] aRow = (object[])oDb.SQLSelectToArrayList("select * from ef_param order by code")[0];
            Assert.Equal(new object[] { "007", "สมศรี", 12.25, new DateTime(2024, 5, 6, 7, 8, 9) }, aRow);
            Assert.Equal(2, oDb.SQLSelectToStringArray("select code from ef_param").Length);
        }

        [Fact]
        public void TransactionsCommitOrRollBack()
        {
            eldaFen oDb = NewTable("ef_trans");
            // With the third argument true, each insert is expected to wait for Commit or
            // Rollback, so only '001' remains.
            Assert.Equal(1, oDb.SQLStatement("insert into ef_trans (code) values ('001')", true, true));
            oDb.Commit();
            Assert.Equal(1, oDb.SQLStatement("insert into ef_trans (code) values ('002')", true, true));
            oDb.Rollback();
            Assert.Equal(new string[] { "001" }, oDb.SQLSelectToArray("select code from ef_trans"));
            Assert.Single(oDb.SQLSelectToStringArray("select code from ef_trans", true));
        }
    }
}
