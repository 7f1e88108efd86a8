/*
 * Runs SQL text against SQL Server and returns results as strings: DataSet XML, serialized
 * schema-and-data pairs, "~"/"|"-delimited rows, affected-row counts or fixed error messages.
 * Reads share sqlConnection1, which only setConnection1 updates and which each read opens and
 * closes within the call. Writes build a new connection from cConnect2 on every call, so
 * setConnection2 must run before any write. Multi-statement writes share one transaction and
 * report 0 after a rollback.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace welvaRen.Database
{

  public class wr_SQL
  {
    /// <summary>
    /// Each read opens and closes this within the call, so reads on one instance must not overlap.
    /// </summary>
    private SqlConnection  sqlConnection1;
    /// <summary>
    /// Assigning this directly does not reach sqlConnection1; only setConnection1 copies it across.
    /// </summary>
    public  string         cConnect1 = "";
    /// <summary>
    /// Each write method reads this when it creates its connection, so a new value applies from the
    /// next write.
    /// </summary>
    public  string         cConnect2 = "";
    
    
    public wr_SQL()
    {
      sqlConnection1                   = new SqlConnection();
      // Takes cConnect1 as it is at construction; reads need setConnection1 to replace it.
      sqlConnection1.ConnectionString  = cConnect1;
    }
    
    public void setConnection1(string cDataSource, string cDatabase, string cUser, string cPasswd)
    {
      cConnect1 =  "workstation id=WRS9;packet size=4096;user id="+cUser+";password="+cPasswd+";data source="+cDataSource+";persist security info=True;initial catalog="+cDatabase;
      sqlConnection1.ConnectionString  = cConnect1;
    }
    
    public void setConnection2(string cDataSource, string cDatabase, string cUser, string cPasswd)
    {
      cConnect2 =  "workstation id=WRS9;packet size=4096;user id="+cUser+";password="+cPasswd+";data source="+cDataSource+";persist security info=True;initial catalog="+cDatabase;
    }
    
    /// <summary>
    /// Returns the DataSet XML when the first table has rows and "0" when the query succeeds
    /// without rows. It returns the read error when Fill throws and the connect error when Open
    /// throws.
    /// </summary>
    private string SQLQuery(string cSmt)
    {
      string         ret = "0";
      bool           lRead = false;
      try
      {
        sqlConnection1.Open();
        DataSet dataSet1 = new DataSet();
        try
	      {
          SqlDataAdapter sqlAdapter1 = new SqlDataAdapter(cSmt,sqlConnection1);
          sqlAdapter1.Fill(dataSet1);
	        lRead = true;
	      }
	      catch
	      {
		      ret = "Error: Can't Read Database.";
	      }
        // Also reached after a failed Fill, because the inner catch absorbs it, so the connection
        // is not left open.
        sqlConnection1.Close();
        
        
        if(lRead)
        {
          // Only the first table decides: a batch whose first result set is empty returns "0" even
          // if later ones have rows.
          if(dataSet1.Tables.Count >0 && dataSet1.Tables[0].Rows.Count >0 )
          {
             return dataSet1.GetXml();
          }
        }
      }
      catch
      {
        ret = "Error: Can't Connect Database.";
      }
      return ret;
    }
    
    /// <summary>
    /// Fills one DataSet from each statement in order, naming the tables Table0, Table1 and so on;
    /// any failing statement aborts the call with the read error. With rows in Table0 it returns a
    /// serialized wr_ArrayParameter holding the schema and then the data XML, otherwise "0".
    /// </summary>
    private string SQLQuerySchema(System.Collections.ArrayList aStmt)
    {
      string         ret = "0";
      bool           lRead = false;
      DataSet                dataSet1 = new DataSet();
      SqlDataAdapter         sqlAdapter1;
      string cTables = "";
      try
      {
        sqlConnection1.Open();
        try
	      {
          for(int i=0;i<aStmt.Count;i++)
          {
            cTables = "Table"+i.ToString().Trim();
            sqlAdapter1 = new SqlDataAdapter(aStmt[i].ToString(),sqlConnection1);
            sqlAdapter1.Fill(dataSet1,cTables);
          }
	        lRead = true;
	      }
	      catch
	      {
		      ret = "Error: Can't Read Database.";
	      }

        sqlConnection1.Close();

        if(lRead)
        {
          if(dataSet1.Tables.Count >0 && dataSet1.Tables[0].Rows.Count >0 )
          {
            wr_ArrayParameter oParam = new wr_ArrayParameter();
            oParam.Add(dataSet1.GetXmlSchema());
            oParam.Add(dataSet1.GetXml());
            ret = oParam.Serialization();
          }
        }
      }
      catch
      {
        ret = "Error: Can't Connect Database.";
      }
      return ret;
    }
    /// <summary>
    /// Single-statement form that uses the same "0" and error strings as SQLQuery, but a hit
    /// returns the serialized schema/data pair.
    /// </summary>
    private string SQLQuerySchema(string cSmt)
    {
      string         ret = "0";
      bool           lRead = false;
      try
      {
        sqlConnection1.Open();
        DataSet                dataSet1 = new DataSet();
        try
	      {
          SqlDataAdapter         sqlAdapter1  = new SqlDataAdapter(cSmt,sqlConnection1);
          sqlAdapter1.Fill(dataSet1);
	        lRead = true;
	      }
	      catch
	      {
		      ret = "Error: Can't Read Database.";
	      }

        sqlConnection1.Close();

        if(lRead)
        {
          if(dataSet1.Tables.Count >0 && dataSet1.Tables[0].Rows.Count >0 )
          {
            wr_ArrayParameter oParam = new wr_ArrayParameter();
            oParam.Add(dataSet1.GetXmlSchema());
            oParam.Add(dataSet1.GetXml());
            ret = oParam.Serialization();
          }
        }
      }
      catch
      {
        ret = "Error: Can't Connect Database.";
      }
      return ret;
    }

    /// <summary>
    /// Reports no error text. Any failure closes the shared connection and returns the DataSet as
    /// far as it got, which callers treat as unreadable when it has no tables.
    /// </summary>
    private DataSet SQLQuerySet(string cSmt)
    {
        DataSet             dataSet1 = new DataSet();

      try
      {
        sqlConnection1.Open();
        SqlDataAdapter      sqlAdapter1  = new SqlDataAdapter(cSmt,sqlConnection1);
        sqlAdapter1.Fill(dataSet1);
        sqlConnection1.Close();
      }
      catch
      {
        sqlConnection1.Close();
      }
      return dataSet1;
    }
    
    /// <summary>
    /// Uses a connection the caller has already opened and leaves it open; errors show only as a
    /// DataSet without tables.
    /// </summary>
    private DataSet SQLQuerySet(string cSmt, SqlConnection oConn1)
    {
      DataSet dataSet1 = new DataSet();
      try
      {
        SqlDataAdapter sqlAdapter1 = new SqlDataAdapter(cSmt, oConn1);
        sqlAdapter1.Fill(dataSet1);
      }
      catch
      {
      }
      return dataSet1;
    }
    
    

    /// <summary>
    /// Returns ExecuteNonQuery's count as is, including -1 for statements that report no row count;
    /// any open or execute failure returns 0.
    /// </summary>
    private int SqlExecute(string cStmt)
    {
        SqlCommand      sqlCommand1;
        SqlConnection   oSqlConn  = new SqlConnection();
        oSqlConn.ConnectionString = cConnect2;
        int             nRows     = 0;


      try
      {
        oSqlConn.Open();
	      try
	      {
          sqlCommand1                 = new SqlCommand();
          sqlCommand1.Connection      = oSqlConn;
	        sqlCommand1.CommandText     = cStmt;
	        nRows                       = sqlCommand1.ExecuteNonQuery();
	      }
	      catch
	      {
	      }

        oSqlConn.Close();
      }
      catch
      {
      }
      return nRows;
    }

    /// <summary>
    /// Sums the counts of all statements, run in one transaction; a failing statement rolls back
    /// all of them and returns 0. Example: counts 3, -1 and 2 give 3 + 1 + 2 = 6.
    /// </summary>
    private int SqlExecute(System.Collections.ArrayList aStmt)
    {
      SqlCommand      sqlCommand1;
      SqlTransaction  sqlTrans1;
      SqlConnection   oSqlConn    = new SqlConnection();
      oSqlConn.ConnectionString = cConnect2;
      int             nRows       = 0;
      int             nRowsTrans  = 0;
      
      try
      {
        oSqlConn.Open();
        sqlCommand1                 = new SqlCommand();
        sqlTrans1                   = oSqlConn.BeginTransaction();
        sqlCommand1.Connection      = oSqlConn;
        sqlCommand1.Transaction     = sqlTrans1;
        try
        {
          for(int i=0; i<aStmt.Count ;i++)
          {
            sqlCommand1.CommandText = aStmt[i].ToString();
            nRowsTrans              = sqlCommand1.ExecuteNonQuery();
            // Counting -1 as 1 keeps a successful batch of such statements from looking like the 0
            // of a rollback.
            if(nRowsTrans == -1)
            {
              nRowsTrans            = 1;
            }
            nRows += nRowsTrans;
          }
          sqlTrans1.Commit();
        }
        catch
        {
          sqlTrans1.Rollback();
          nRows = 0;
        }
        oSqlConn.Close();
      }
      catch
      {
      }
      return nRows;
    }

    /// <summary>
    /// With a run select, it reads the stored number before the transaction, adds nStepRun,
    /// left-pads the result with zeros to nPadRun digits and puts it in place of "$0" in cHeadRun,
    /// then runs cRunUpdate inside the transaction. Each statement then runs in that transaction
    /// with every "$0" replaced by the header, and any failure rolls back and returns 0. Example:
    /// stored 41, step 1, pad 5 and head "A-$0" give "A-00042".
    /// </summary>
    private int SqlExecuteRun(wr_GenSQLStatement oDatas)
    {
        SqlCommand      sqlCommand1;
        SqlTransaction  sqlTrans1;
        SqlConnection   oSqlConn    = new SqlConnection();
        oSqlConn.ConnectionString   = cConnect2;
        int             nRows       = 0;
        int             nRowsTrans  = 0;
      try
      {
        oSqlConn.Open();
        int nRun = 0;
        try
        {
          // When SQLQuerySet returns no tables, as after a swallowed error, the Tables[0] access
          // throws into the catch below.
          DataSet oDataSet1  = this.SQLQuerySet(oDatas.cRunSelect,oSqlConn);
          if(oDataSet1.Tables[0].Rows.Count>0)
          {
            nRun             = int.Parse(oDataSet1.Tables[0].Rows[0][oDatas.nFieldRun].ToString().Trim());
          }
        }
        catch
        {
          // A failed lookup aborts only when a run select was given; without one, the batch runs
          // with every "$0" removed.
          if(oDatas.cRunSelect.Length>0)
          {
            oSqlConn.Close();
            return nRows;
          }
        }


        sqlCommand1                 = new SqlCommand();
        sqlTrans1                   = oSqlConn.BeginTransaction();
        sqlCommand1.Connection      = oSqlConn;
        sqlCommand1.Transaction     = sqlTrans1;

        string cRunHead             = oDatas.cHeadRun;
        string cRun                 = "";
        string cStmt;
        try
        {
          if(oDatas.cRunSelect.Length>0)
          {
            // If the select returned no rows, nRun is still 0, so the first number equals
            // nStepRun.
            nRun                       += oDatas.nStepRun;
            cRun                        = nRun.ToString().Trim().PadLeft(oDatas.nPadRun,'0');
            cRunHead                    = cRunHead.Replace("$0",cRun);
            sqlCommand1.CommandText     = oDatas.cRunUpdate;
            nRowsTrans                  = sqlCommand1.ExecuteNonQuery();
            nRows                      += nRowsTrans;
          }
          else
          {
            cRunHead                    = "";
          }

          System.Collections.ArrayList aStmt = oDatas.getStatement();
          for(int i=0;i<aStmt.Count;i++)
          {
            cStmt                       = aStmt[i].ToString();
            cStmt                       = cStmt.Replace("$0",cRunHead);
            sqlCommand1.CommandText     = cStmt;
            nRowsTrans                  = sqlCommand1.ExecuteNonQuery();
            if(nRowsTrans == -1)
            {
              nRowsTrans            = 1;
            }
            nRows += nRowsTrans;
          }
          sqlTrans1.Commit();
        }
        catch
        {
          sqlTrans1.Rollback();
          nRows = 0;
        }
        oSqlConn.Close();
      }
      catch
      {
      }
      return nRows;
    }

    public  string SQLSelect(string cSmt)
    {
      return SQLQuery(cSmt);
    }
    
    public string SQLSelectSchema(string cSmt)
    {
      return SQLQuerySchema(cSmt);
    }

    /// <summary>
    /// cSmt is a serialized wr_ArrayParameter; the static type of getObject's result picks the
    /// SQLQuerySchema overload.
    /// </summary>
    public string SQLSelectSchemaSet(string cSmt)
    {
      wr_ArrayParameter oParam = new wr_ArrayParameter();
      oParam=oParam.Deserialization(cSmt);
      return SQLQuerySchema(oParam.getObject());
    }

    /// <summary>
    /// Joins the trimmed fields of the first row with "~"; no rows give "" and no table gives the
    /// read error. Example: row ("A ", 5) gives "A~5".
    /// </summary>
    public string SQLSelectRow(string cSmt)
    {
      DataSet dSet  = this.SQLQuerySet(cSmt);
      if(dSet.Tables.Count==0) return "Error: Can't Read Database.";
      string ret    = "";
      if(dSet.Tables[0].Rows.Count>0)
      {
        
        for(int i=0;i<dSet.Tables[0].Columns.Count; i++)
        {
          ret  = ret + dSet.Tables[0].Rows[0][i].ToString().Trim();
          if(i<dSet.Tables[0].Columns.Count-1)
          {
            ret  = ret+"~";
          }
        }
      }
      return ret;
    }

    /// <summary>
    /// Names are split on ',' without trimming, so each must match a column exactly; an unknown
    /// name throws out of this method.
    /// </summary>
    public string SQLSelectRow2(string cSmt, string cField)
    {
      string        ret     = "";
      string[]      aFields; 

      aFields       = cField.Split(',');
      DataSet       dSet    = this.SQLQuerySet(cSmt);
      if(dSet.Tables.Count==0) return "Error: Can't Read Database.";
      if(dSet.Tables[0].Rows.Count>0)
      {
        
        for(int i=0;i<aFields.Length; i++)
        {
          ret  = ret + dSet.Tables[0].Rows[0][aFields[i]].ToString().Trim();
          if(i<aFields.Length-1)
          {
            ret  = ret+"~";
          }
        }
      }
      return ret;
    }

    /// <summary>
    /// Fields are joined with "~" and rows with "|": rows (1, "x") and (2, "y") give "1~x|2~y".
    /// </summary>
    public string SQLSelectRowSet(string cSmt)
    {
      string ret = "";

      DataSet dSet  = this.SQLQuerySet(cSmt);
      if(dSet.Tables.Count==0) return "Error: Can't Read Database.";
      for(int j=0;j<dSet.Tables[0].Rows.Count;j++)
      {
        for(int i=0;i<dSet.Tables[0].Columns.Count; i++)
        {
          ret  = ret + dSet.Tables[0].Rows[j][i].ToString().Trim();
          if(i<dSet.Tables[0].Columns.Count-1)
          {
            ret  = ret+"~";
          }
        }
        if(j<dSet.Tables[0].Rows.Count-1)
        {
          ret  = ret+"|";
        }
      }
      return ret;
    }

    public string SQLSelectRowSet2(string cSmt, string cField)
    {
      string ret    = "";

      string[] aFields = cField.Split(',');

      DataSet dSet  = this.SQLQuerySet(cSmt);
      if(dSet.Tables.Count==0) return "Error: Can't Read Database.";
      for(int j=0;j<dSet.Tables[0].Rows.Count;j++)
      {
        for(int i=0;i<aFields.Length; i++)
        {
          ret  = ret + dSet.Tables[0].Rows[j][aFields[i]].ToString().Trim();
          if(i<aFields.Length-1)
          {
            ret  = ret+"~";
          }
        }
        if(j<dSet.Tables[0].Rows.Count-1)
        {
          ret  = ret+"|";
        }
      }
      return ret;
    }

    public string SQLExecute(string cStmt)
    {
      return SqlExecute(cStmt).ToString();
    }
    
    public string SQLExecuteSet(string cSmt)
    {
      wr_ArrayParameter oParam = new wr_ArrayParameter();
      oParam=oParam.Deserialization(cSmt);
      return SqlExecute(oParam.getObject()).ToString();
    }
    
    public string SQLExecuteRun(string cSmt)
    {
      GalsalorCheck Na      = new GalsalorCheck();
      wr_GenSQLStatement oParam = new wr_GenSQLStatement(Na.getMasterKey());
      oParam=oParam.Deserialization(cSmt);
      return SqlExecuteRun(oParam).ToString();
    }
  }
}
