/*
 * Runs an ODBC query against the company's open database connection and returns the rows as a
 * DataTable, with an optional filter and sort applied. Subclasses set Query. ExecuteQuery passes
 * Filter and Sort to DatabaseHelper.GetDataTable as separate arguments. BuildQuery instead folds
 * them into the SQL text itself. Neither method changes Query.
 */
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Sage.Sage50;
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.ExceptionServices;

namespace WeltaFen.Sage50
{
  /// <summary>
  /// Base class used to export data using ODBC.
  /// 
  /// Technically not a Sage 50 object, but far simpler to implement it as such 
  /// so as to handel connection reuse.
  /// </summary>
  [Serializable]
  public abstract class BaseOdbcSage50Task : Sage50Base
  {
    [Category("Filters")]
    [DisplayName("Filter")]
    [Description("When exporting data you can specify a filter such as ELECTRONIC_TRANS=true")]
    public QuaberiaObject Filter { get; set; }

    [Category("Filters")]
    [DisplayName("Sort")]
    [Description("Specify in what field to sort the data and in what order e.g. BALANCE DESC")]
    public QuaberiaObject Sort { get; set; }

    /// <summary>
    /// The query that ExecuteQuery runs.
    /// </summary>
    [Browsable(false)]
    [System.Xml.Serialization.XmlIgnore]
    public string Query { get; set; }

    public BaseOdbcSage50Task()
      : base()
    {
      // Both start as static values, so a new task runs its query unfiltered and unsorted until a
      // user supplies text.
      Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
      Sort = new QuaberiaObject(QuaberiaObjectType.StaticValue);
    }

    /// <summary>
    /// Executes the query and returns the results
    /// </summary>
    public DataTable ExecuteQuery(IProgress progress, ILog log)
    {
      return ExecuteQuery(progress, log, true);
    }

    /// <summary>
    /// In .NET Framework this attribute lets the AccessViolationException handler below catch an
    /// access violation that the runtime would otherwise not deliver to managed catch blocks.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public DataTable ExecuteQuery(IProgress progress, ILog log, bool applyFilterAndSort)
    {
      string filter = string.Empty;
      string sort = string.Empty;

      if (applyFilterAndSort)
      {
        // Each QuaberiaObject is converted to plain text here, so the caller can skip filtering by
        // passing false.
        filter = (string)Filter;
        sort = (string)Sort;
      }

      DataTable ret = new DataTable();

      try
      {
        //Filter and Sort are handled in the GetDataTable() method
        ret = DatabaseHelper.GetDataTable(Company.DbConnection, Query, string.Empty, string.Empty, filter, sort);
      }
      catch (AccessViolationException e)
      {
        // On any failure the error is logged, LastResult becomes Fail and the caller receives the
        // empty table created above rather than an exception.
        log.Error(e);
        LastResult = ResultCode.Fail;
      }
      catch (Exception e)
      {
        log.Error(e);
        LastResult = ResultCode.Fail;
      }

      return ret;
    }

    /// <summary>
    /// Builds one SQL string from Query, Filter and Sort. For example, "SELECT * FROM SALES_LEDGER"
    /// with filter "ELECTRONIC_TRANS=true" and sort "BALANCE DESC" becomes "SELECT * FROM
    /// SALES_LEDGER WHERE ELECTRONIC_TRANS=true ORDER BY BALANCE DESC".
    /// </summary>
    public string BuildQuery()
    {
      string query = Query;

      string filter = (string)Filter;
      if (!string.IsNullOrEmpty(filter))
      {
        // The match ignores case and needs spaces on both sides of the word. A query that already
        // contains " where " gets the filter joined with AND instead of a second WHERE.
        if (query.ToLower().Contains(" where "))
        {
          query = string.Format("{0} AND {1}", query, filter);
        }
        else
        {
          query = string.Format("{0} WHERE {1}", query, filter);
        }
      }

      string orderby = (string)Sort;
      if (!string.IsNullOrEmpty(orderby))
      {
        query = string.Format("{0} ORDER BY {1}", query, orderby);
      }

      return query;
    }
  }
}
