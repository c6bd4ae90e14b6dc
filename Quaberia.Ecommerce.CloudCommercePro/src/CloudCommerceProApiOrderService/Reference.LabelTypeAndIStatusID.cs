namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LabelType", Namespace="http://tempuri.org/")]
    public enum LabelType {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabelPerItem,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabelPerProduct,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AdditionalLabelsFromProduct,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IStatusID", Namespace="http://tempuri.org/")]
    public enum IStatusID {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreDelete,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archived,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartAdd,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartUpdate,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartCancel,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed,
    }
}
