namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesInvoiceDetail", Namespace="http://schemas.datacontract.org/2004/07/LorviTiaWebService.DimensionsWebSer" +
        "vice")]
    public class SalesInvoiceDetail : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string analysisCodeField;

        private System.Nullable<bool> archiveField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string costcentreCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> currencyGrossValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> currencyTaxValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customDetailChar1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customDetailChar2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customDetailChar3Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customDetailChar4Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> customDetailDate1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> customDetailDate2Field;

        private System.Nullable<bool> customDetailFlag1Field;

        private System.Nullable<bool> customDetailFlag2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> customDetailNumber1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> customDetailNumber2Field;

        private System.Nullable<bool> deleteThisLineField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> detailAuditNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string detailsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> homeGrossValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> homeNetValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> homeTaxValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string projectCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> secondBaseGrossValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> secondBaseTaxValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string taxCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string transactionUserKey1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string transactionUserKey2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string transactionUserKey3Field;

        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AnalysisCode
        {
            get
            {
                return this.analysisCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.analysisCodeField, value) != true))
                {
                    this.analysisCodeField = value;
                    this.RaisePropertyChanged("AnalysisCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> Archive
        {
            get
            {
                return this.archiveField;
            }
            set
            {
                if ((this.archiveField.Equals(value) != true))
                {
                    this.archiveField = value;
                    this.RaisePropertyChanged("Archive");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CostcentreCode
        {
            get
            {
                return this.costcentreCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.costcentreCodeField, value) != true))
                {
                    this.costcentreCodeField = value;
                    this.RaisePropertyChanged("CostcentreCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CurrencyGrossValue
        {
            get
            {
                return this.currencyGrossValueField;
            }
            set
            {
                if ((this.currencyGrossValueField.Equals(value) != true))
                {
                    this.currencyGrossValueField = value;
                    this.RaisePropertyChanged("CurrencyGrossValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CurrencyTaxValue
        {
            get
            {
                return this.currencyTaxValueField;
            }
            set
            {
                if ((this.currencyTaxValueField.Equals(value) != true))
                {
                    this.currencyTaxValueField = value;
                    this.RaisePropertyChanged("CurrencyTaxValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomDetailChar1
        {
            get
            {
                return this.customDetailChar1Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.customDetailChar1Field, value) != true))
                {
                    this.customDetailChar1Field = value;
                    this.RaisePropertyChanged("CustomDetailChar1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomDetailChar2
        {
            get
            {
                return this.customDetailChar2Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.customDetailChar2Field, value) != true))
                {
                    this.customDetailChar2Field = value;
                    this.RaisePropertyChanged("CustomDetailChar2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomDetailChar3
        {
            get
            {
                return this.customDetailChar3Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.customDetailChar3Field, value) != true))
                {
                    this.customDetailChar3Field = value;
                    this.RaisePropertyChanged("CustomDetailChar3");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomDetailChar4
        {
            get
            {
                return this.customDetailChar4Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.customDetailChar4Field, value) != true))
                {
                    this.customDetailChar4Field = value;
                    this.RaisePropertyChanged("CustomDetailChar4");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomDetailDate1
        {
            get
            {
                return this.customDetailDate1Field;
            }
            set
            {
                if ((this.customDetailDate1Field.Equals(value) != true))
                {
                    this.customDetailDate1Field = value;
                    this.RaisePropertyChanged("CustomDetailDate1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomDetailDate2
        {
            get
            {
                return this.customDetailDate2Field;
            }
            set
            {
                if ((this.customDetailDate2Field.Equals(value) != true))
                {
                    this.customDetailDate2Field = value;
                    this.RaisePropertyChanged("CustomDetailDate2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomDetailFlag1
        {
            get
            {
                return this.customDetailFlag1Field;
            }
            set
            {
                if ((this.customDetailFlag1Field.Equals(value) != true))
                {
                    this.customDetailFlag1Field = value;
                    this.RaisePropertyChanged("CustomDetailFlag1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomDetailFlag2
        {
            get
            {
                return this.customDetailFlag2Field;
            }
            set
            {
                if ((this.customDetailFlag2Field.Equals(value) != true))
                {
                    this.customDetailFlag2Field = value;
                    this.RaisePropertyChanged("CustomDetailFlag2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomDetailNumber1
        {
            get
            {
                return this.customDetailNumber1Field;
            }
            set
            {
                if ((this.customDetailNumber1Field.Equals(value) != true))
                {
                    this.customDetailNumber1Field = value;
                    this.RaisePropertyChanged("CustomDetailNumber1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomDetailNumber2
        {
            get
            {
                return this.customDetailNumber2Field;
            }
            set
            {
                if ((this.customDetailNumber2Field.Equals(value) != true))
                {
                    this.customDetailNumber2Field = value;
                    this.RaisePropertyChanged("CustomDetailNumber2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> DeleteThisLine
        {
            get
            {
                return this.deleteThisLineField;
            }
            set
            {
                if ((this.deleteThisLineField.Equals(value) != true))
                {
                    this.deleteThisLineField = value;
                    this.RaisePropertyChanged("DeleteThisLine");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> DetailAuditNo
        {
            get
            {
                return this.detailAuditNoField;
            }
            set
            {
                if ((this.detailAuditNoField.Equals(value) != true))
                {
                    this.detailAuditNoField = value;
                    this.RaisePropertyChanged("DetailAuditNo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Details
        {
            get
            {
                return this.detailsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.detailsField, value) != true))
                {
                    this.detailsField = value;
                    this.RaisePropertyChanged("Details");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> HomeGrossValue
        {
            get
            {
                return this.homeGrossValueField;
            }
            set
            {
                if ((this.homeGrossValueField.Equals(value) != true))
                {
                    this.homeGrossValueField = value;
                    this.RaisePropertyChanged("HomeGrossValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> HomeNetValue
        {
            get
            {
                return this.homeNetValueField;
            }
            set
            {
                if ((this.homeNetValueField.Equals(value) != true))
                {
                    this.homeNetValueField = value;
                    this.RaisePropertyChanged("HomeNetValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> HomeTaxValue
        {
            get
            {
                return this.homeTaxValueField;
            }
            set
            {
                if ((this.homeTaxValueField.Equals(value) != true))
                {
                    this.homeTaxValueField = value;
                    this.RaisePropertyChanged("HomeTaxValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ProjectCode
        {
            get
            {
                return this.projectCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.projectCodeField, value) != true))
                {
                    this.projectCodeField = value;
                    this.RaisePropertyChanged("ProjectCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> SecondBaseGrossValue
        {
            get
            {
                return this.secondBaseGrossValueField;
            }
            set
            {
                if ((this.secondBaseGrossValueField.Equals(value) != true))
                {
                    this.secondBaseGrossValueField = value;
                    this.RaisePropertyChanged("SecondBaseGrossValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> SecondBaseTaxValue
        {
            get
            {
                return this.secondBaseTaxValueField;
            }
            set
            {
                if ((this.secondBaseTaxValueField.Equals(value) != true))
                {
                    this.secondBaseTaxValueField = value;
                    this.RaisePropertyChanged("SecondBaseTaxValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TaxCode
        {
            get
            {
                return this.taxCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.taxCodeField, value) != true))
                {
                    this.taxCodeField = value;
                    this.RaisePropertyChanged("TaxCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TransactionUserKey1
        {
            get
            {
                return this.transactionUserKey1Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.transactionUserKey1Field, value) != true))
                {
                    this.transactionUserKey1Field = value;
                    this.RaisePropertyChanged("TransactionUserKey1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TransactionUserKey2
        {
            get
            {
                return this.transactionUserKey2Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.transactionUserKey2Field, value) != true))
                {
                    this.transactionUserKey2Field = value;
                    this.RaisePropertyChanged("TransactionUserKey2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TransactionUserKey3
        {
            get
            {
                return this.transactionUserKey3Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.transactionUserKey3Field, value) != true))
                {
                    this.transactionUserKey3Field = value;
                    this.RaisePropertyChanged("TransactionUserKey3");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
