// Stand-in for the Sage 200 SDK (Sage.Accounting): the sales order members that the v10 sales order update
// calls, written from its callers over the company store: an order's and its lines' analysis codes (kept as a
// trader's are), and the lines of an order that are ready to print on an invoice (despatched and not yet
// invoiced).
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.ObjectStore;

namespace Sage.Accounting.SOP
{
	public partial class SOPOrderReturn : Sage.Accounting.Common.IAnalysisCodedEntity
	{
		public List<Sage.Accounting.Common.AnalysisCodeMapping> AnalysisCodeMappings => Sage.Accounting.POP.AnalysisCoding.MappingsOf(this);
		public void SetAnalysisValueByPropertyName(object propertyName, object value) => Sage.Accounting.POP.AnalysisCoding.SetValue(this, propertyName, value);
	}

	public partial class SOPOrderReturnLine : Sage.Accounting.Common.IAnalysisCodedEntity
	{
		public List<Sage.Accounting.Common.AnalysisCodeMapping> AnalysisCodeMappings => Sage.Accounting.POP.AnalysisCoding.MappingsOf(this);
		public void SetAnalysisValueByPropertyName(object propertyName, object value) => Sage.Accounting.POP.AnalysisCoding.SetValue(this, propertyName, value);
	}
}

namespace Sage.Accounting.Details
{
	public partial class LinesReadyToPrint
	{
		/// <summary>The order or return whose lines these are.</summary>
		public PersistentObject Document { get; set; }

		/// <summary>The lines of the document with a quantity despatched (or received) that is not yet invoiced.</summary>
		public int Count
		{
			get
			{
				if (Document == null || Document.IsNew)
					return 0;
				Lines lines = new Lines { Owner = Document };
				return lines.Cast<PersistentObject>().Count(l => Convert.ToDecimal(l.GetValue("DespatchReceiptQuantity") ?? 0m) > Convert.ToDecimal(l.GetValue("InvoiceCreditQuantity") ?? 0m));
			}
		}
	}
}
