namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesTransactionCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesTransactionCollectionRequest : baseCollectionRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludeAllocationHistoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludeDetailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludeDoubleEntryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.searchSalesTransactionList SearchField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeAllocationHistory
        {
            get
            {
                return this.IncludeAllocationHistoryField;
            }
            set
            {
                if ((this.IncludeAllocationHistoryField.Equals(value) != true))
                {
                    this.IncludeAllocationHistoryField = value;
                    this.RaisePropertyChanged("IncludeAllocationHistory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeDetail
        {
            get
            {
                return this.IncludeDetailField;
            }
            set
            {
                if ((this.IncludeDetailField.Equals(value) != true))
                {
                    this.IncludeDetailField = value;
                    this.RaisePropertyChanged("IncludeDetail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeDoubleEntry
        {
            get
            {
                return this.IncludeDoubleEntryField;
            }
            set
            {
                if ((this.IncludeDoubleEntryField.Equals(value) != true))
                {
                    this.IncludeDoubleEntryField = value;
                    this.RaisePropertyChanged("IncludeDoubleEntry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.searchSalesTransactionList Search
        {
            get
            {
                return this.SearchField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SearchField, value) != true))
                {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesTransactionDetailCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesTransactionDetailCollectionRequest : baseCollectionRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludeDoubleEntryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.searchSalesTransactionDetailList SearchField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeDoubleEntry
        {
            get
            {
                return this.IncludeDoubleEntryField;
            }
            set
            {
                if ((this.IncludeDoubleEntryField.Equals(value) != true))
                {
                    this.IncludeDoubleEntryField = value;
                    this.RaisePropertyChanged("IncludeDoubleEntry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.searchSalesTransactionDetailList Search
        {
            get
            {
                return this.SearchField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SearchField, value) != true))
                {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesDoubleEntryCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesDoubleEntryCollectionRequest : baseCollectionRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.searchNominalDoubleEntryList SearchField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.searchNominalDoubleEntryList Search
        {
            get
            {
                return this.SearchField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SearchField, value) != true))
                {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesAllocationCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesAllocationCollectionRequest : baseCollectionRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.searchAllocationList SearchField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.searchAllocationList Search
        {
            get
            {
                return this.SearchField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SearchField, value) != true))
                {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreditControlNoteCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class CreditControlNoteCollectionRequest : baseCollectionRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.searchCreditControlList SearchField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.searchCreditControlList Search
        {
            get
            {
                return this.SearchField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SearchField, value) != true))
                {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesTransactionCollectionAdvRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesTransactionCollectionAdvRequest : baseCollectionRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludeAllocationHistoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludeDetailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludeDoubleEntryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.searchSalesTransactionAdvList SearchField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeAllocationHistory
        {
            get
            {
                return this.IncludeAllocationHistoryField;
            }
            set
            {
                if ((this.IncludeAllocationHistoryField.Equals(value) != true))
                {
                    this.IncludeAllocationHistoryField = value;
                    this.RaisePropertyChanged("IncludeAllocationHistory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeDetail
        {
            get
            {
                return this.IncludeDetailField;
            }
            set
            {
                if ((this.IncludeDetailField.Equals(value) != true))
                {
                    this.IncludeDetailField = value;
                    this.RaisePropertyChanged("IncludeDetail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeDoubleEntry
        {
            get
            {
                return this.IncludeDoubleEntryField;
            }
            set
            {
                if ((this.IncludeDoubleEntryField.Equals(value) != true))
                {
                    this.IncludeDoubleEntryField = value;
                    this.RaisePropertyChanged("IncludeDoubleEntry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.searchSalesTransactionAdvList Search
        {
            get
            {
                return this.SearchField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SearchField, value) != true))
                {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesTransactionDetailCollectionAdvRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesTransactionDetailCollectionAdvRequest : baseCollectionRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IncludeDoubleEntryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.searchSalesTransactionAdvList SearchField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeDoubleEntry
        {
            get
            {
                return this.IncludeDoubleEntryField;
            }
            set
            {
                if ((this.IncludeDoubleEntryField.Equals(value) != true))
                {
                    this.IncludeDoubleEntryField = value;
                    this.RaisePropertyChanged("IncludeDoubleEntry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.searchSalesTransactionAdvList Search
        {
            get
            {
                return this.SearchField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SearchField, value) != true))
                {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerRecordDeleteRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class CustomerRecordDeleteRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesAnalysisReturnRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesAnalysisReturnRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AnalysisCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AnalysisCode
        {
            get
            {
                return this.AnalysisCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AnalysisCodeField, value) != true))
                {
                    this.AnalysisCodeField = value;
                    this.RaisePropertyChanged("AnalysisCode");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesAnalysisUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesAnalysisUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesAnalysisRecord RecordField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesAnalysisRecord Record
        {
            get
            {
                return this.RecordField;
            }
            set
            {
                if ((object.ReferenceEquals(this.RecordField, value) != true))
                {
                    this.RecordField = value;
                    this.RaisePropertyChanged("Record");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesAnalysisDeleteRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesAnalysisDeleteRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AnalysisCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AnalysisCode
        {
            get
            {
                return this.AnalysisCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.AnalysisCodeField, value) != true))
                {
                    this.AnalysisCodeField = value;
                    this.RaisePropertyChanged("AnalysisCode");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TermsTemplateReturnRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class TermsTemplateReturnRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Code
        {
            get
            {
                return this.CodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CodeField, value) != true))
                {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TermsTemplateUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class TermsTemplateUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.TermsTemplateRecord RecordField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.TermsTemplateRecord Record
        {
            get
            {
                return this.RecordField;
            }
            set
            {
                if ((object.ReferenceEquals(this.RecordField, value) != true))
                {
                    this.RecordField = value;
                    this.RaisePropertyChanged("Record");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TermsTemplateRecordDeleteRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class TermsTemplateRecordDeleteRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TermsTemplateCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TermsTemplateCode
        {
            get
            {
                return this.TermsTemplateCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TermsTemplateCodeField, value) != true))
                {
                    this.TermsTemplateCodeField = value;
                    this.RaisePropertyChanged("TermsTemplateCode");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerAddressUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class CustomerAddressUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.CustomerAddress RecordField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.CustomerAddress Record
        {
            get
            {
                return this.RecordField;
            }
            set
            {
                if ((object.ReferenceEquals(this.RecordField, value) != true))
                {
                    this.RecordField = value;
                    this.RaisePropertyChanged("Record");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerAddressDeleteRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class CustomerAddressDeleteRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PrimaryKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PrimaryKey
        {
            get
            {
                return this.PrimaryKeyField;
            }
            set
            {
                if ((this.PrimaryKeyField.Equals(value) != true))
                {
                    this.PrimaryKeyField = value;
                    this.RaisePropertyChanged("PrimaryKey");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesTransactionUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesTransactionUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesTransaction TransactionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesTransaction Transaction
        {
            get
            {
                return this.TransactionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TransactionField, value) != true))
                {
                    this.TransactionField = value;
                    this.RaisePropertyChanged("Transaction");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesTransactionReturnRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesTransactionReturnRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AuditNoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesInvoiceUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesInvoiceUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesInvoice TransactionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesInvoice Transaction
        {
            get
            {
                return this.TransactionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TransactionField, value) != true))
                {
                    this.TransactionField = value;
                    this.RaisePropertyChanged("Transaction");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesCreditNoteUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesCreditNoteUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesCreditNote TransactionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesCreditNote Transaction
        {
            get
            {
                return this.TransactionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TransactionField, value) != true))
                {
                    this.TransactionField = value;
                    this.RaisePropertyChanged("Transaction");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesReceiptUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesReceiptUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesReceipt TransactionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesReceipt Transaction
        {
            get
            {
                return this.TransactionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TransactionField, value) != true))
                {
                    this.TransactionField = value;
                    this.RaisePropertyChanged("Transaction");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BulkReceiptUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class BulkReceiptUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.BulkReceipt TransactionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.BulkReceipt Transaction
        {
            get
            {
                return this.TransactionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TransactionField, value) != true))
                {
                    this.TransactionField = value;
                    this.RaisePropertyChanged("Transaction");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesDebitAdjustementUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesDebitAdjustementUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesDebitAdjustment TransactionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesDebitAdjustment Transaction
        {
            get
            {
                return this.TransactionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TransactionField, value) != true))
                {
                    this.TransactionField = value;
                    this.RaisePropertyChanged("Transaction");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesCreditAdjustementUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class SalesCreditAdjustementUpdateRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesCreditAdjustment TransactionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject
        {
            get
            {
                return this.DoNotReturnResponseObjectField;
            }
            set
            {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true))
                {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesCreditAdjustment Transaction
        {
            get
            {
                return this.TransactionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TransactionField, value) != true))
                {
                    this.TransactionField = value;
                    this.RaisePropertyChanged("Transaction");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreditControlNoteReturnRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    [System.SerializableAttribute()]
    public class CreditControlNoteReturnRequest : baseRequest
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NotePrimaryField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NotePrimary
        {
            get
            {
                return this.NotePrimaryField;
            }
            set
            {
                if ((this.NotePrimaryField.Equals(value) != true))
                {
                    this.NotePrimaryField = value;
                    this.RaisePropertyChanged("NotePrimary");
                }
            }
        }
    }
}
