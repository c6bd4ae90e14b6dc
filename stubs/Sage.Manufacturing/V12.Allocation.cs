// Stand-in for the Sage 200 SDK (Sage.Manufacturing): the bill of materials rows that the v12 export of
// stock levels joins to, each a row of its table in the company store.
using Sage.ObjectStore;

namespace Sage.Manufacturing.BusinessObjects.BillOfMaterials
{
	/// <summary>The stock item a bill of materials builds.</summary>
	public partial class BomBuildProduct : PersistentObject
	{
		public string StockCode { get => Get<string>("StockCode"); set => Set("StockCode", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	/// <summary>A build package of a bill of materials.</summary>
	public partial class BomBuildPackage : PersistentObject
	{
		public long BomBuildPackageID => KeyValue;
	}

	public partial class BomRecord
	{
		public long BomRecordID => KeyValue;
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	public partial class BomComponentLine
	{
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}
}
