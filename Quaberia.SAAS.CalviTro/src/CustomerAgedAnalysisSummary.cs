using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Quaberia.SAAS.CalviTro.SalesLedger
{
	/// <summary>
	/// A list of details for a customer's aged analysis.
	/// </summary>
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[DataContractAttribute(Name = "CustomerAgedAnalysisSummary", Namespace = "http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
	[SerializableAttribute()]
	public class CustomerAgedAnalysisSummary : object, IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerializedAttribute()]
		private ExtensionDataObject extensionDataField;

		[OptionalFieldAttribute()]
		private double BalanceField;

		[OptionalFieldAttribute()]
		private string ContactNameField;

		[OptionalFieldAttribute()]
		private string CountyField;

		[OptionalFieldAttribute()]
		private string CreditControllerField;

		[OptionalFieldAttribute()]
		private double CreditLimitField;

		[OptionalFieldAttribute()]
		private string CurrencyField;

		[OptionalFieldAttribute()]
		private string CustomerCodeField;

		[OptionalFieldAttribute()]
		private double DueDateBetween121And180DaysField;

		[OptionalFieldAttribute()]
		private double DueDateBetween31And60DaysField;

		[OptionalFieldAttribute()]
		private double DueDateBetween61And90DaysField;

		[OptionalFieldAttribute()]
		private double DueDateBetween91And120DaysField;

		[OptionalFieldAttribute()]
		private double DueDateOver180DaysField;

		[OptionalFieldAttribute()]
		private double DueDateUpto30DaysField;

		[OptionalFieldAttribute()]
		private string NameField;

		[OptionalFieldAttribute()]
		private bool OnStopField;

		[OptionalFieldAttribute()]
		private bool PartialDataField;

		[OptionalFieldAttribute()]
		private string PhoneField;

		[OptionalFieldAttribute()]
		private string PostCodeField;

		[OptionalFieldAttribute()]
		private string SortKeyField;

		[OptionalFieldAttribute()]
		private string TownField;

		[OptionalFieldAttribute()]
		private double TransactionDateBetween121And180DaysField;

		[OptionalFieldAttribute()]
		private double TransactionDateBetween31And60DaysField;

		[OptionalFieldAttribute()]
		private double TransactionDateBetween61And90DaysField;

		[OptionalFieldAttribute()]
		private double TransactionDateBetween91And120DaysField;

		[OptionalFieldAttribute()]
		private double TransactionDateOver180DaysField;

		[OptionalFieldAttribute()]
		private double TransactionDateUpto30DaysField;

		[OptionalFieldAttribute()]
		private string UserKey1Field;

		[OptionalFieldAttribute()]
		private string UserKey2Field;

		[OptionalFieldAttribute()]
		private string UserKey3Field;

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
		[DataMemberAttribute()]
		public double Balance
		{
			get
			{
				return this.BalanceField;
			}
			set
			{
				if ((this.BalanceField.Equals(value) != true))
				{
					this.BalanceField = value;
					this.RaisePropertyChanged("Balance");
				}
			}
		}

		[DataMemberAttribute()]
		public string ContactName
		{
			get
			{
				return this.ContactNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.ContactNameField, value) != true))
				{
					this.ContactNameField = value;
					this.RaisePropertyChanged("ContactName");
				}
			}
		}

		[DataMemberAttribute()]
		public string County
		{
			get
			{
				return this.CountyField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CountyField, value) != true))
				{
					this.CountyField = value;
					this.RaisePropertyChanged("County");
				}
			}
		}

		[DataMemberAttribute()]
		public string CreditController
		{
			get
			{
				return this.CreditControllerField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CreditControllerField, value) != true))
				{
					this.CreditControllerField = value;
					this.RaisePropertyChanged("CreditController");
				}
			}
		}

		[DataMemberAttribute()]
		public double CreditLimit
		{
			get
			{
				return this.CreditLimitField;
			}
			set
			{
				if ((this.CreditLimitField.Equals(value) != true))
				{
					this.CreditLimitField = value;
					this.RaisePropertyChanged("CreditLimit");
				}
			}
		}

		[DataMemberAttribute()]
		public string Currency
		{
			get
			{
				return this.CurrencyField;
			}
			set
			{
				if ((object.ReferenceEquals(this.CurrencyField, value) != true))
				{
					this.CurrencyField = value;
					this.RaisePropertyChanged("Currency");
				}
			}
		}

		[DataMemberAttribute()]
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

		[DataMemberAttribute()]
		public double DueDateBetween121And180Days
		{
			get
			{
				return this.DueDateBetween121And180DaysField;
			}
			set
			{
				if ((this.DueDateBetween121And180DaysField.Equals(value) != true))
				{
					this.DueDateBetween121And180DaysField = value;
					this.RaisePropertyChanged("DueDateBetween121And180Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double DueDateBetween31And60Days
		{
			get
			{
				return this.DueDateBetween31And60DaysField;
			}
			set
			{
				if ((this.DueDateBetween31And60DaysField.Equals(value) != true))
				{
					this.DueDateBetween31And60DaysField = value;
					this.RaisePropertyChanged("DueDateBetween31And60Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double DueDateBetween61And90Days
		{
			get
			{
				return this.DueDateBetween61And90DaysField;
			}
			set
			{
				if ((this.DueDateBetween61And90DaysField.Equals(value) != true))
				{
					this.DueDateBetween61And90DaysField = value;
					this.RaisePropertyChanged("DueDateBetween61And90Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double DueDateBetween91And120Days
		{
			get
			{
				return this.DueDateBetween91And120DaysField;
			}
			set
			{
				if ((this.DueDateBetween91And120DaysField.Equals(value) != true))
				{
					this.DueDateBetween91And120DaysField = value;
					this.RaisePropertyChanged("DueDateBetween91And120Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double DueDateOver180Days
		{
			get
			{
				return this.DueDateOver180DaysField;
			}
			set
			{
				if ((this.DueDateOver180DaysField.Equals(value) != true))
				{
					this.DueDateOver180DaysField = value;
					this.RaisePropertyChanged("DueDateOver180Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double DueDateUpto30Days
		{
			get
			{
				return this.DueDateUpto30DaysField;
			}
			set
			{
				if ((this.DueDateUpto30DaysField.Equals(value) != true))
				{
					this.DueDateUpto30DaysField = value;
					this.RaisePropertyChanged("DueDateUpto30Days");
				}
			}
		}

		[DataMemberAttribute()]
		public string Name
		{
			get
			{
				return this.NameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.NameField, value) != true))
				{
					this.NameField = value;
					this.RaisePropertyChanged("Name");
				}
			}
		}

		[DataMemberAttribute()]
		public bool OnStop
		{
			get
			{
				return this.OnStopField;
			}
			set
			{
				if ((this.OnStopField.Equals(value) != true))
				{
					this.OnStopField = value;
					this.RaisePropertyChanged("OnStop");
				}
			}
		}

		[DataMemberAttribute()]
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

		[DataMemberAttribute()]
		public string Phone
		{
			get
			{
				return this.PhoneField;
			}
			set
			{
				if ((object.ReferenceEquals(this.PhoneField, value) != true))
				{
					this.PhoneField = value;
					this.RaisePropertyChanged("Phone");
				}
			}
		}

		[DataMemberAttribute()]
		public string PostCode
		{
			get
			{
				return this.PostCodeField;
			}
			set
			{
				if ((object.ReferenceEquals(this.PostCodeField, value) != true))
				{
					this.PostCodeField = value;
					this.RaisePropertyChanged("PostCode");
				}
			}
		}

		[DataMemberAttribute()]
		public string SortKey
		{
			get
			{
				return this.SortKeyField;
			}
			set
			{
				if ((object.ReferenceEquals(this.SortKeyField, value) != true))
				{
					this.SortKeyField = value;
					this.RaisePropertyChanged("SortKey");
				}
			}
		}

		[DataMemberAttribute()]
		public string Town
		{
			get
			{
				return this.TownField;
			}
			set
			{
				if ((object.ReferenceEquals(this.TownField, value) != true))
				{
					this.TownField = value;
					this.RaisePropertyChanged("Town");
				}
			}
		}

		[DataMemberAttribute()]
		public double TransactionDateBetween121And180Days
		{
			get
			{
				return this.TransactionDateBetween121And180DaysField;
			}
			set
			{
				if ((this.TransactionDateBetween121And180DaysField.Equals(value) != true))
				{
					this.TransactionDateBetween121And180DaysField = value;
					this.RaisePropertyChanged("TransactionDateBetween121And180Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double TransactionDateBetween31And60Days
		{
			get
			{
				return this.TransactionDateBetween31And60DaysField;
			}
			set
			{
				if ((this.TransactionDateBetween31And60DaysField.Equals(value) != true))
				{
					this.TransactionDateBetween31And60DaysField = value;
					this.RaisePropertyChanged("TransactionDateBetween31And60Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double TransactionDateBetween61And90Days
		{
			get
			{
				return this.TransactionDateBetween61And90DaysField;
			}
			set
			{
				if ((this.TransactionDateBetween61And90DaysField.Equals(value) != true))
				{
					this.TransactionDateBetween61And90DaysField = value;
					this.RaisePropertyChanged("TransactionDateBetween61And90Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double TransactionDateBetween91And120Days
		{
			get
			{
				return this.TransactionDateBetween91And120DaysField;
			}
			set
			{
				if ((this.TransactionDateBetween91And120DaysField.Equals(value) != true))
				{
					this.TransactionDateBetween91And120DaysField = value;
					this.RaisePropertyChanged("TransactionDateBetween91And120Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double TransactionDateOver180Days
		{
			get
			{
				return this.TransactionDateOver180DaysField;
			}
			set
			{
				if ((this.TransactionDateOver180DaysField.Equals(value) != true))
				{
					this.TransactionDateOver180DaysField = value;
					this.RaisePropertyChanged("TransactionDateOver180Days");
				}
			}
		}

		[DataMemberAttribute()]
		public double TransactionDateUpto30Days
		{
			get
			{
				return this.TransactionDateUpto30DaysField;
			}
			set
			{
				if ((this.TransactionDateUpto30DaysField.Equals(value) != true))
				{
					this.TransactionDateUpto30DaysField = value;
					this.RaisePropertyChanged("TransactionDateUpto30Days");
				}
			}
		}

		[DataMemberAttribute()]
		public string UserKey1
		{
			get
			{
				return this.UserKey1Field;
			}
			set
			{
				if ((object.ReferenceEquals(this.UserKey1Field, value) != true))
				{
					this.UserKey1Field = value;
					this.RaisePropertyChanged("UserKey1");
				}
			}
		}

		[DataMemberAttribute()]
		public string UserKey2
		{
			get
			{
				return this.UserKey2Field;
			}
			set
			{
				if ((object.ReferenceEquals(this.UserKey2Field, value) != true))
				{
					this.UserKey2Field = value;
					this.RaisePropertyChanged("UserKey2");
				}
			}
		}

		[DataMemberAttribute()]
		public string UserKey3
		{
			get
			{
				return this.UserKey3Field;
			}
			set
			{
				if ((object.ReferenceEquals(this.UserKey3Field, value) != true))
				{
					this.UserKey3Field = value;
					this.RaisePropertyChanged("UserKey3");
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
