namespace DorteRen.AgreementApiService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class FindAgreementAdjustmentsRequestBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string conditions;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string orderBy;
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<int> limit;
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<int> skip;
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.Nullable<bool> isOpen;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public ArrayOfString returnFields;

        public FindAgreementAdjustmentsRequestBody()
        {
        }

        public FindAgreementAdjustmentsRequestBody(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields)
        {
            this.credentials = credentials;
            this.conditions = conditions;
            this.orderBy = orderBy;
            this.limit = limit;
            this.skip = skip;
            this.isOpen = isOpen;
            this.returnFields = returnFields;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class FindAgreementsRequestBody
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string conditions;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string orderBy;
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<int> limit;
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<int> skip;
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.Nullable<bool> isOpen;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public ArrayOfString returnFields;

        public FindAgreementsRequestBody()
        {
        }

        public FindAgreementsRequestBody(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields)
        {
            this.credentials = credentials;
            this.conditions = conditions;
            this.orderBy = orderBy;
            this.limit = limit;
            this.skip = skip;
            this.isOpen = isOpen;
            this.returnFields = returnFields;
        }
    }
}
