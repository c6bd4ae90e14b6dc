// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of Sage.Accounting.Common the Sage 200 parts call.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.Common
{
	public partial class TemporaryDocumentNumberManager
	{
	}

	public partial class LockingCoordinator
	{
		public bool AllEntriesAreLocked { get; set; }
		public List<ConcurrencyLock> LockedItems { get; } = new List<ConcurrencyLock>();
		public void Clear() { LockedItems.Clear(); }
		/// <summary>A lock on the record the key names; it is taken by Lock.</summary>
		public ConcurrencyLock CreateConcurrencyLock(ConcurrencyLockKey key) { ConcurrencyLock l = new ConcurrencyLock { Key = key }; _locks.Add(l); return l; }
		private readonly List<ConcurrencyLock> _locks = new List<ConcurrencyLock>();
		public void Lock() { LockedItems.Clear(); LockedItems.AddRange(_locks); AllEntriesAreLocked = true; }
	}

	public partial class PostingReference
	{
		public long URN { get; set; }
	}

	public partial interface IAnalysisCodedEntity
	{
		System.Collections.Generic.List<Sage.Accounting.Common.AnalysisCodeMapping> AnalysisCodeMappings { get; }
		void SetAnalysisValueByPropertyName(object arg0, object arg1);
	}

	public partial class AnalysisCodeMapping
	{
		public string FriendlyPropertyName { get => Get<string>("FriendlyPropertyName"); set => Set("FriendlyPropertyName", value); }
		public Sage.Accounting.Common.AnalysisCode AnalysisCode { get => GetRef<Sage.Accounting.Common.AnalysisCode>(TableOf(typeof(Sage.Accounting.Common.AnalysisCode)) + "ID"); set => SetRef(TableOf(typeof(Sage.Accounting.Common.AnalysisCode)) + "ID", value); }
		public bool IsMandatory { get => Get<bool>("IsMandatory"); set => Set("IsMandatory", value); }
		public string PropertyName { get => Get<string>("PropertyName"); set => Set("PropertyName", value); }
		public int SlotIndex { get => Get<int>("SlotIndex"); set => Set("SlotIndex", value); }
		public string Configured { get => Get<string>("Configured"); set => Set("Configured", value); }
	}

	public partial class AnalysisCode
	{
		public AnalysisCodeValues Values => Children<AnalysisCodeValues>();
		public bool AllowNewOnEntry { get => Get<bool>("AllowNewOnEntry"); set => Set("AllowNewOnEntry", value); }
	}

	public partial class AnalysisCodeValue
	{
		public string Value { get => Get<string>("Value"); set => Set("Value", value); }
	}

	public partial class ConcurrencyLock
	{
		public ConcurrencyLockKey Key { get; set; }
		public List<object> FieldValues { get; } = new List<object>();
		public void AddFieldValue(object arg0) { FieldValues.Add(arg0); }
	}

	public partial class ActiveLock
	{
		public void Dispose() { }
	}

	public partial class SalutationFactory
	{
		public Sage.Accounting.Common.Salutation FetchWithSalutationCode(object arg0) { return PersistentObject.FetchBy<Sage.Accounting.Common.Salutation>(arg0); }
		public Sage.Accounting.Common.Salutation Fetch(object arg0) { return PersistentObject.FetchBy<Sage.Accounting.Common.Salutation>(arg0); }
		public Sage.Accounting.Common.Salutation CreateNew() { return new Sage.Accounting.Common.Salutation(); }
	}

}

namespace Sage.Accounting.Common
{
	public partial class Salutation
	{
		public string Description { get => Get<string>("Description"); set => Set("Description", value); }
		public string Code { get => Get<string>("Code"); set => Set("Code", value); }
		public bool IsDefault { get => Get<bool>("IsDefault"); set => Set("IsDefault", value); }
	}

	public partial class AnalysisCode
	{
		public bool AllowOvertype { get => Get<bool>("AllowOvertype"); set => Set("AllowOvertype", value); }
	}

	public partial class LockingCoordinator
	{
		public void Unlock() { }
	}

}
