using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Quaberia.SAAS.CalviTro.SalesLedger
{
	/// <summary>
	/// A summary containing the details of a sales transaction header.
	/// </summary>
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[DataContractAttribute(Name = "SalesTransactionSummary", Namespace = "http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
	[SerializableAttribute()]
	public class SalesTransactionSummary : object, IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerializedAttribute()]
		private ExtensionDataObject extensionDataField;

		[OptionalFieldAttribute()]
		private SalesAllocationSummary[] AllocationHistoryField;

		[OptionalFieldAttribute()]
		private int AuditNoField;

		[OptionalFieldAttribute()]
		private bool BatchedField;

		[OptionalFieldAttribute()]
		private decimal CurrencyGrossField;

		[OptionalFieldAttribute()]
		private decimal CurrencyNetField;

		[OptionalFieldAttribute()]
		private decimal CurrencyOutstandingField;

		[OptionalFieldAttribute()]
		private string CurrencySymbolField;

		[OptionalFieldAttribute()]
		private decimal CurrencyTaxField;

		[OptionalFieldAttribute()]
		private string CustomerCodeField;

		[OptionalFieldAttribute()]
		private string DescriptionField;

		[OptionalFieldAttribute()]
		private NominalDoubleEntrySummary[] DoubleEntryField;

		[OptionalFieldAttribute()]
		private System.DateTime DueDateField;

		[OptionalFieldAttribute()]
		private string HeaderKeyField;

		[OptionalFieldAttribute()]
		private decimal HomeGrossField;

		[OptionalFieldAttribute()]
		private decimal HomeNetField;

		[OptionalFieldAttribute()]
		private decimal HomeOutstandingField;

		[OptionalFieldAttribute()]
		private decimal HomeTaxField;

		[OptionalFieldAttribute()]
		private SalesTransactionDetailSummary[] LineDetailField;

		[OptionalFieldAttribute()]
		private bool PartialDataField;

		[OptionalFieldAttribute()]
		private modEnumsPeriodType PeriodField;

		[OptionalFieldAttribute()]
		private string ReferenceField;

		[OptionalFieldAttribute()]
		private decimal SettlementDiscountField;

		[OptionalFieldAttribute()]
		private System.DateTime TransactionDateField;

		[OptionalFieldAttribute()]
		private modEnumsSalesTransactionType TransactionTypeField;

		[OptionalFieldAttribute()]
		private modEnumsYearType YearField;

		[OptionalFieldAttribute()]
		private string YearLabelField;
		public event PropertyChangedEventHandler PropertyChanged;
		[Browsable(false)]
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}
		[DataMemberAttribute(EmitDefaultValue = false)]
		public SalesAllocationSummary[] AllocationHistory
		{
			get
			{
				return this.AllocationHistoryField;
			}
			set
			{
				if ((ReferenceEquals(this.AllocationHistoryField, value) != true))
				{
					this.AllocationHistoryField = value;
					this.RaisePropertyChanged("AllocationHistory");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public int AuditNo
		{
			get
			{
				return this.AuditNoField;
			}
			set
			{
				if ((this.AuditNoField.Equals(value) != true))
				{
					this.AuditNoField = value;
					this.RaisePropertyChanged("AuditNo");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public bool Batched
		{
			get
			{
				return this.BatchedField;
			}
			set
			{
				if ((this.BatchedField.Equals(value) != true))
				{
					this.BatchedField = value;
					this.RaisePropertyChanged("Batched");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public decimal CurrencyGross
		{
			get
			{
				return this.CurrencyGrossField;
			}
			set
			{
				if ((this.CurrencyGrossField.Equals(value) != true))
				{
					this.CurrencyGrossField = value;
					this.RaisePropertyChanged("CurrencyGross");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public decimal CurrencyNet
		{
			get
			{
				return this.CurrencyNetField;
			}
			set
			{
				if ((this.CurrencyNetField.Equals(value) != true))
				{
					this.CurrencyNetField = value;
					this.RaisePropertyChanged("CurrencyNet");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public decimal CurrencyOutstanding
		{
			get
			{
				return this.CurrencyOutstandingField;
			}
			set
			{
				if ((this.CurrencyOutstandingField.Equals(value) != true))
				{
					this.CurrencyOutstandingField = value;
					this.RaisePropertyChanged("CurrencyOutstanding");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public string CurrencySymbol
		{
			get
			{
				return this.CurrencySymbolField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CurrencySymbolField, value) != true))
				{
					this.CurrencySymbolField = value;
					this.RaisePropertyChanged("CurrencySymbol");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public decimal CurrencyTax
		{
			get
			{
				return this.CurrencyTaxField;
			}
			set
			{
				if ((this.CurrencyTaxField.Equals(value) != true))
				{
					this.CurrencyTaxField = value;
					this.RaisePropertyChanged("CurrencyTax");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public string CustomerCode
		{
			get
			{
				return this.CustomerCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CustomerCodeField, value) != true))
				{
					this.CustomerCodeField = value;
					this.RaisePropertyChanged("CustomerCode");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public string Description
		{
			get
			{
				return this.DescriptionField;
			}
			set
			{
				if ((object.ReferenceEquals(this.DescriptionField, value) != true))
				{
					this.DescriptionField = value;
					this.RaisePropertyChanged("Description");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public NominalDoubleEntrySummary[] DoubleEntry
		{
			get
			{
				return this.DoubleEntryField;
			}
			set
			{
				if ((ReferenceEquals(this.DoubleEntryField, value) != true))
				{
					this.DoubleEntryField = value;
					this.RaisePropertyChanged("DoubleEntry");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public System.DateTime DueDate
		{
			get
			{
				return this.DueDateField;
			}
			set
			{
				if ((this.DueDateField.Equals(value) != true))
				{
					this.DueDateField = value;
					this.RaisePropertyChanged("DueDate");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public string HeaderKey
		{
			get
			{
				return this.HeaderKeyField;
			}
			set
			{
				if ((object.ReferenceEquals(this.HeaderKeyField, value) != true))
				{
					this.HeaderKeyField = value;
					this.RaisePropertyChanged("HeaderKey");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public decimal HomeGross
		{
			get
			{
				return this.HomeGrossField;
			}
			set
			{
				if ((this.HomeGrossField.Equals(value) != true))
				{
					this.HomeGrossField = value;
					this.RaisePropertyChanged("HomeGross");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public decimal HomeNet
		{
			get
			{
				return this.HomeNetField;
			}
			set
			{
				if ((this.HomeNetField.Equals(value) != true))
				{
					this.HomeNetField = value;
					this.RaisePropertyChanged("HomeNet");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public decimal HomeOutstanding
		{
			get
			{
				return this.HomeOutstandingField;
			}
			set
			{
				if ((this.HomeOutstandingField.Equals(value) != true))
				{
					this.HomeOutstandingField = value;
					this.RaisePropertyChanged("HomeOutstanding");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public decimal HomeTax
		{
			get
			{
				return this.HomeTaxField;
			}
			set
			{
				if ((this.HomeTaxField.Equals(value) != true))
				{
					this.HomeTaxField = value;
					this.RaisePropertyChanged("HomeTax");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public SalesTransactionDetailSummary[] LineDetail
		{
			get
			{
				return this.LineDetailField;
			}
			set
			{
				if ((ReferenceEquals(this.LineDetailField, value) != true))
				{
					this.LineDetailField = value;
					this.RaisePropertyChanged("LineDetail");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public bool PartialData
		{
			get
			{
				return this.PartialDataField;
			}
			set
			{
				if ((this.PartialDataField.Equals(value) != true))
				{
					this.PartialDataField = value;
					this.RaisePropertyChanged("PartialData");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public modEnumsPeriodType Period
		{
			get
			{
				return this.PeriodField;
			}
			set
			{
				if ((this.PeriodField.Equals(value) != true))
				{
					this.PeriodField = value;
					this.RaisePropertyChanged("Period");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public string Reference
		{
			get
			{
				return this.ReferenceField;
			}
			set
			{
				if ((object.ReferenceEquals(this.ReferenceField, value) != true))
				{
					this.ReferenceField = value;
					this.RaisePropertyChanged("Reference");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public decimal SettlementDiscount
		{
			get
			{
				return this.SettlementDiscountField;
			}
			set
			{
				if ((this.SettlementDiscountField.Equals(value) != true))
				{
					this.SettlementDiscountField = value;
					this.RaisePropertyChanged("SettlementDiscount");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public System.DateTime TransactionDate
		{
			get
			{
				return this.TransactionDateField;
			}
			set
			{
				if ((this.TransactionDateField.Equals(value) != true))
				{
					this.TransactionDateField = value;
					this.RaisePropertyChanged("TransactionDate");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public modEnumsSalesTransactionType TransactionType
		{
			get
			{
				return this.TransactionTypeField;
			}
			set
			{
				if ((this.TransactionTypeField.Equals(value) != true))
				{
					this.TransactionTypeField = value;
					this.RaisePropertyChanged("TransactionType");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public modEnumsYearType Year
		{
			get
			{
				return this.YearField;
			}
			set
			{
				if ((this.YearField.Equals(value) != true))
				{
					this.YearField = value;
					this.RaisePropertyChanged("Year");
				}
			}
		}

		[DataMemberAttribute(EmitDefaultValue = false)]
		public string YearLabel
		{
			get
			{
				return this.YearLabelField;
			}
			set
			{
				if ((object.ReferenceEquals(this.YearLabelField, value) != true))
				{
					this.YearLabelField = value;
					this.RaisePropertyChanged("YearLabel");
				}
			}
		}

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null))
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
