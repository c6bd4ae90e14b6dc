// Stand-in for the Sage 200 SDK (Sage.Accounting): the stock item members that the v12 export of stock
// records reads beyond the rest of the stand-in (the item's twenty analysis code values), written from
// their callers over the company store.
namespace Sage.Accounting.Stock
{
	public partial class StockItem
	{
		public string AnalysisCode1 => Get<string>("AnalysisCode1");
		public string AnalysisCode2 => Get<string>("AnalysisCode2");
		public string AnalysisCode3 => Get<string>("AnalysisCode3");
		public string AnalysisCode4 => Get<string>("AnalysisCode4");
		public string AnalysisCode5 => Get<string>("AnalysisCode5");
		public string AnalysisCode6 => Get<string>("AnalysisCode6");
		public string AnalysisCode7 => Get<string>("AnalysisCode7");
		public string AnalysisCode8 => Get<string>("AnalysisCode8");
		public string AnalysisCode9 => Get<string>("AnalysisCode9");
		public string AnalysisCode10 => Get<string>("AnalysisCode10");
		public string AnalysisCode11 => Get<string>("AnalysisCode11");
		public string AnalysisCode12 => Get<string>("AnalysisCode12");
		public string AnalysisCode13 => Get<string>("AnalysisCode13");
		public string AnalysisCode14 => Get<string>("AnalysisCode14");
		public string AnalysisCode15 => Get<string>("AnalysisCode15");
		public string AnalysisCode16 => Get<string>("AnalysisCode16");
		public string AnalysisCode17 => Get<string>("AnalysisCode17");
		public string AnalysisCode18 => Get<string>("AnalysisCode18");
		public string AnalysisCode19 => Get<string>("AnalysisCode19");
		public string AnalysisCode20 => Get<string>("AnalysisCode20");
	}
}
