/*
 * Looks up customers and suppliers by account reference and sets their analysis heading values
 * from named codes. GetCustomer and GetSupplier each build a fresh collection, filter it on the
 * matching account-number field and return its first hit. SetAnalysisCodes matches each code to
 * one of the trader's headings by name and passes it to SetAnalysisCode. That method picks the
 * heading value whose name equals the code's value. Misses are logged as warnings when logging is
 * available.
 */
using System;
using Sage.Accounting.PurchaseLedger;
using Sage.Accounting.SalesLedger;
using Sage.Accounting.TradeLedger;
using Quaberia.Core;
using AnalysisCode = WeltaFen.Objects.AnalysisCode;
using AnalysisCodeCollection = WeltaFen.Objects.AnalysisCodeCollection;

namespace WeltaFen.Sage200V5.Helpers
{
  internal static class TraderHelper
  {
    public static Trader GetTrader(Traders traders, string accountReference)
    {
      // A Customers collection filters on the customer account number; any other collection
      // filters on the supplier account number.
      var field = traders is Customers ? "CustomerAccountNumber" : "SupplierAccountNumber";
      traders.Query.Filters.Add(new Sage.ObjectStore.Filter(field, Sage.Common.Data.FilterOperator.Equal, accountReference));
      traders.Find();

      return traders.First;
    }

    public static Customer GetCustomer(string accountReference)
    {
      using (var customers = Sage.Accounting.SalesLedger.CustomersFactory.Factory.CreateNew())
        return (Customer)GetTrader(customers, accountReference);
    }

    public static Supplier GetSupplier(string accountReference)
    {
      using (var suppliers = Sage.Accounting.PurchaseLedger.SuppliersFactory.Factory.CreateNew())
        return (Supplier)GetTrader(suppliers, accountReference);
    }

    public static void SetAnalysisCodes(this Trader trader, AnalysisCodeCollection analysisCodes)
    {
      var isCodeInvalid = false;
      foreach (AnalysisCode analysisCode in analysisCodes)
      {
        // A trader that is not a Customer is cast to Supplier to reach its heading values.
        ITraderAnalysisHeadingValues citavs = trader is Customer ? (ITraderAnalysisHeadingValues)((Customer)trader).AnalysisHeadingValues : ((Supplier)trader).AnalysisHeadingValues;
        foreach (ITraderAnalysisHeadingValue citav in citavs)
        {
          if (analysisCode.Name == citav.Heading.Name)
          {
            trader.SetAnalysisCode(analysisCode, citav);
            isCodeInvalid = true;
            break;
          }
        }

        // The flag marks that a heading matched. It is reset before the next code, so a later code
        // with no heading still reaches the warning.
        if (isCodeInvalid)
        {
          isCodeInvalid = false;
          continue;
        }

        if (RunTime.CanLog)
          RunTime.ActiveWorkflow.Log.Warning($"Analysis Code does not exist: {analysisCode.Name}");
      }
    }

    public static void SetAnalysisCode(this Trader trader, AnalysisCode analysisCode, ITraderAnalysisHeadingValue analysisHeadingValue)
    {
      var isCodeValid = false;
      try
      {
        foreach (TraderAnalysisValue item in analysisHeadingValue.Heading.Values)
        {
          if (item.Name == analysisCode.Value)
          {
            analysisHeadingValue.Value = item;
            isCodeValid = true;
            break;
          }
        }
      }
      catch (Exception ex)
      {
        if (RunTime.CanLog)
          RunTime.ActiveWorkflow.Log.Error(new Exception($"An unexpected error occurred while trying to set Analysis Code '{analysisCode.Name}' with value '{analysisCode.Value}'", ex));
      }

      // The flag stays false after a caught exception, so a failure logs both an error and this
      // warning.
      if (!isCodeValid && RunTime.CanLog)
        RunTime.ActiveWorkflow.Log.Warning($"Unable to set Analysis Code {analysisCode.Name}: {analysisCode.Value}");
    }
  }
}
