/*
 * Runs wr_SQL against a live MariaDB whose connection settings come from DatabaseTests through the
 * alias D. NewTable drops and recreates a named two-column table, so each test starts empty
 * whatever an earlier run left. The tests check wr_SQL's text answers: counts for writes, XML or
 * tilde- and pipe-joined rows for reads, "0" for no rows and a fixed error string for a failed
 * read. Statement batches are packed with the Serialization of wr_ArrayParameter or
 * wr_GenSQLStatement.
 */
using System.IO;
using welvaRen.Database;
using Xunit;
using D = welvaRen.Tests.DatabaseTests;

namespace welvaRen.Tests
{
    /// <summary>wr_SQL on this machine's MariaDB</summary>
    public class SqlServiceTests
    {
        static wr_SQL NewService()
        {
            wr_SQL oSql = new wr_SQL();
            // Both connections are set to the same database, so whichever one a call uses reaches
            // the same tables.
            oSql.setConnection1(D.cServer, D.cDatabase, D.cUser, D.cPassword);
            oSql.setConnection2(D.cServer, D.cDatabase, D.cUser, D.cPassword);
            return oSql;
        }

        static wr_SQL NewTable(string cTable)
        {
            wr_SQL oSql = NewService();
            oSql.SQLExecute("drop table if exists " + cTable);
            oSql.SQLExecute("create table " + cTable + " (code varchar(10) primary key, name varchar(40))");
            return oSql;
        }

        [Fact]
        public void SelectsAnswerInText()
        {
            wr_SQL oSql = NewTable("ws_select");
            // Execute answers the affected row count as text: one insert of two rows gives "2".
            Assert.Equal("2", oSql.SQLExecute("insert into ws_select values ('1', 'ก'), ('2', 'ข')"));
            welvaRen.Datas.DataSet oSet = new welvaRen.Datas.DataSet();
            Assert.True(oSet.ReadTextXml(oSql.SQLSelect("select * from ws_select order by code")));
            Assert.Equal("ข", oSet.Rows(1, "name"));
            // No rows gives "0", and a failing query gives the error text instead of throwing.
            Assert.Equal("0", oSql.SQLSelect("select * from ws_select where code = 'x'"));
            Assert.Equal("Error: Can't Read Database.", oSql.SQLSelect("select * from no_such_table"));

            Assert.Equal("Error: Can't Read Database.", oSql.SQLSelectRow("select * from no_such_table"));
            // SQLSelectRow gives the first row with fields joined by ~; the 2 variants take a
            // comma list of column names that picks the fields and their order, so name,code gives
            // ก~1; the Set forms join rows with |.
            Assert.Equal("1~ก", oSql.SQLSelectRow("select * from ws_select order by code"));
            Assert.Equal("ก~1", oSql.SQLSelectRow2("select * from ws_select order by code", "name,code"));
            Assert.Equal("1~ก|2~ข", oSql.SQLSelectRowSet("select * from ws_select order by code"));
            Assert.Equal("ก|ข", oSql.SQLSelectRowSet2("select * from ws_select order by code", "name"));
        }

        [Fact]
        public void SelectsWithSchemaReadBack()
        {
            wr_SQL oSql = NewTable("ws_schema");
            oSql.SQLExecute("insert into ws_schema values ('1', 'ก')");
            wr_ArrayParameter oStmt = new wr_ArrayParameter();
            oStmt.Add("select * from ws_schema");
            oStmt.Add("select count(*) as n from ws_schema");
            // Both answers unpack to a schema at index 0 and data XML at index 1; reading the
            // schema first keeps code typed as string when ReadXml loads the rows.
            foreach (string cAnswer in new string[] { oSql.SQLSelectSchema("select * from ws_schema"), oSql.SQLSelectSchemaSet(oStmt.Serialization()) })
            {
                wr_ArrayParameter oParam = new wr_ArrayParameter().Deserialization(cAnswer);
                System.Data.DataSet oSet = new System.Data.DataSet();
                oSet.ReadXmlSchema(new StringReader((string)oParam.getObject()[0]));
                oSet.ReadXml(new StringReader((string)oParam.getObject()[1]));
                Assert.Equal(typeof(string), oSet.Tables[0].Columns["code"].DataType);
                Assert.Equal("ก", oSet.Tables[0].Rows[0]["name"]);
            }
            wr_ArrayParameter oSetAnswer = new wr_ArrayParameter().Deserialization(oSql.SQLSelectSchemaSet(oStmt.Serialization()));
            // In the set answer, the data XML also carries the count statement's row, n being 1
            // for the one inserted row.
            Assert.Contains("<n>1</n>", (string)oSetAnswer.getObject()[1]);
        }

        [Fact]
        public void ExecuteSetIsOneTransaction()
        {
            wr_SQL oSql = NewTable("ws_set");
            wr_ArrayParameter oStmt = new wr_ArrayParameter();
            // The set runs as one transaction: two good inserts answer 2; in the next batch the
            // duplicate key on '1' fails, so the insert of '3' is undone too, the answer is 0 and
            // only codes 1 and 2 remain.
            oStmt.Add("insert into ws_set values ('1', 'a')");
            oStmt.Add("insert into ws_set values ('2', 'b')");
            Assert.Equal("2", oSql.SQLExecuteSet(oStmt.Serialization()));
            oStmt.Clear();
            oStmt.Add("insert into ws_set values ('3', 'c')");
            oStmt.Add("insert into ws_set values ('1', 'duplicate')");
            Assert.Equal("0", oSql.SQLExecuteSet(oStmt.Serialization()));
            Assert.Equal("1|2", oSql.SQLSelectRowSet2("select * from ws_set order by code", "code"));
        }

        [Fact]
        public void ExecuteRunGivesConsecutiveNumbers()
        {
            wr_SQL oSql = NewTable("ws_run");
            oSql.SQLExecute("drop table if exists ws_runno");
            oSql.SQLExecute("create table ws_runno (id int, n int)");
            oSql.SQLExecute("insert into ws_runno values (1, 41)");
            // With a key other than the master key, Deserialization of the same statement gives
            // null, as the last check shows.
            wr_GenSQLStatement oRun = new wr_GenSQLStatement(ToolkitTests.cMasterKey);
            // cRunSelect reads the counter row and nFieldRun picks its field 1, n = 41; the number
            // used is that value plus one, padded to 5 digits and put into $0 of cHeadRun, giving
            // INV00042, which then fills $0 in each statement. cRunUpdate raises the stored
            // counter, so the second call gives INV00043, and each call answers 2.
            oRun.cRunSelect = "select id, n from ws_runno";
            oRun.nFieldRun = 1;
            oRun.nPadRun = 5;
            oRun.cHeadRun = "INV$0";
            oRun.cRunUpdate = "update ws_runno set n = n + 1";
            oRun.Add("insert into ws_run values ('$0', 'x')");
            Assert.Equal("2", oSql.SQLExecuteRun(oRun.Serialization()));
            Assert.Equal("2", oSql.SQLExecuteRun(oRun.Serialization()));
            Assert.Equal("INV00042|INV00043", oSql.SQLSelectRowSet2("select code from ws_run order by code", "code"));
            Assert.Null(new wr_GenSQLStatement("wrong").Deserialization(oRun.Serialization()));
        }
    }
}
