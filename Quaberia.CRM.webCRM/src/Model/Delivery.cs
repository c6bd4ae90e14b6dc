/*
 * Maps one Delivery record between C# and JSON through Newtonsoft.Json, with every property bound
 * to a key that carries the "Delivery" prefix. Nullable number, date and boolean properties each
 * pair with a ShouldSerialize method that Json.NET calls while writing, so a null value drops its
 * key from the output instead of sending null. String and webCRMField properties have no such
 * method, so whether their nulls are written is left to the serializer settings. Lines and
 * Organisation are marked JsonIgnore and never travel in the JSON. The constructor starts Lines
 * empty, so it can be used straight after creation or deserialization.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.CRM.webCRM.Model
{
    /// <summary>
    /// Inherits from webCRMRecord and overrides its Id, CreatedAt and UpdatedAt. Code that handles
    /// records through the base type therefore gets the Delivery values, which are read and written
    /// under this class's own key names.
    /// </summary>
    [Serializable]
    public class Delivery : webCRMRecord
    {
        /// <summary>
        /// Nullable so that "not set" differs from 0; together with ShouldSerializeAssignedTo
        /// below, this decides whether the key is sent at all.
        /// </summary>
        [JsonProperty("DeliveryAssignedTo")]
        public int? AssignedTo { get; set; }
        /// <summary>
        /// Json.NET finds this method by the ShouldSerialize-plus-property-name pattern and calls
        /// it before writing, so renaming the property without renaming the method silently loses
        /// the check. Example: with AssignedTo = null it returns false and "DeliveryAssignedTo" is
        /// left out; with AssignedTo = 0 it returns true and the key is written as 0.
        /// </summary>
        public bool ShouldSerializeAssignedTo() { return AssignedTo.HasValue; }

        [JsonProperty("DeliveryAssignedTo2")]
        public int? AssignedTo2 { get; set; }
        public bool ShouldSerializeAssignedTo2() { return AssignedTo2.HasValue; }

        /// <summary>
        /// Strings have no ShouldSerialize partner, so a null Comment is handled by the
        /// serializer's null-value setting rather than by this class; an empty string is not null
        /// and is written.
        /// </summary>
        [JsonProperty("DeliveryComment")]
        public string Comment { get; set; }

        /// <summary>
        /// Overrides the base record's creation timestamp; unlike the nullable properties below, it
        /// has no ShouldSerialize method here, so this class does not drop it when null.
        /// </summary>
        [JsonProperty("DeliveryCreatedAt")]
        public override DateTime? CreatedAt { get; set; }

        [JsonProperty("DeliveryCreatedBy")]
        public string CreatedBy { get; set; }

        [JsonProperty("DeliveryCurrencyName")]
        public string CurrencyName { get; set; }

        [JsonProperty("DeliveryDescription")]
        public string Description { get; set; }

        /// <summary>
        /// A discount of 0 is still sent because HasValue is true; only null removes
        /// "DeliveryDiscount" from the JSON.
        /// </summary>
        [JsonProperty("DeliveryDiscount")]
        public double? Discount { get; set; }
        public bool ShouldSerializeDiscount() { return Discount.HasValue; }

        /// <summary>
        /// ErpId, ErpReadOnly and ErpStatus are plain strings, so their null handling follows the
        /// serializer settings, just as Comment's does.
        /// </summary>
        [JsonProperty("DeliveryErpId")]
        public string ErpId { get; set; }

        [JsonProperty("DeliveryErpReadOnly")]
        public string ErpReadOnly { get; set; }

        [JsonProperty("DeliveryErpStatus")]
        public string ErpStatus { get; set; }

        /// <summary>
        /// A null value leaves the key out, so writing the record does not send an empty timestamp.
        /// </summary>
        [JsonProperty("DeliveryErpSyncDateTime")]
        public DateTime? ErpSyncDateTime { get; set; }
        public bool ShouldSerializeErpSyncDateTime() { return ErpSyncDateTime.HasValue; }

        /// <summary>
        /// GmRevenue1 through GmRevenue12 are twelve numbered slots, each with its own
        /// ShouldSerialize method, so each slot is omitted or sent on its own. Example: with only
        /// GmRevenue3 = 1500 set, the JSON carries "DeliveryGmRevenue3": 1500 and none of the other
        /// eleven GmRevenue keys.
        /// </summary>
        [JsonProperty("DeliveryGmRevenue1")]
        public double? GmRevenue1 { get; set; }
        public bool ShouldSerializeGmRevenue1() { return GmRevenue1.HasValue; }

        [JsonProperty("DeliveryGmRevenue2")]
        public double? GmRevenue2 { get; set; }
        public bool ShouldSerializeGmRevenue2() { return GmRevenue2.HasValue; }

        [JsonProperty("DeliveryGmRevenue3")]
        public double? GmRevenue3 { get; set; }
        public bool ShouldSerializeGmRevenue3() { return GmRevenue3.HasValue; }

        [JsonProperty("DeliveryGmRevenue4")]
        public double? GmRevenue4 { get; set; }
        public bool ShouldSerializeGmRevenue4() { return GmRevenue4.HasValue; }

        [JsonProperty("DeliveryGmRevenue5")]
        public double? GmRevenue5 { get; set; }
        public bool ShouldSerializeGmRevenue5() { return GmRevenue5.HasValue; }

        [JsonProperty("DeliveryGmRevenue6")]
        public double? GmRevenue6 { get; set; }
        public bool ShouldSerializeGmRevenue6() { return GmRevenue6.HasValue; }

        [JsonProperty("DeliveryGmRevenue7")]
        public double? GmRevenue7 { get; set; }
        public bool ShouldSerializeGmRevenue7() { return GmRevenue7.HasValue; }

        [JsonProperty("DeliveryGmRevenue8")]
        public double? GmRevenue8 { get; set; }
        public bool ShouldSerializeGmRevenue8() { return GmRevenue8.HasValue; }

        [JsonProperty("DeliveryGmRevenue9")]
        public double? GmRevenue9 { get; set; }
        public bool ShouldSerializeGmRevenue9() { return GmRevenue9.HasValue; }

        [JsonProperty("DeliveryGmRevenue10")]
        public double? GmRevenue10 { get; set; }
        public bool ShouldSerializeGmRevenue10() { return GmRevenue10.HasValue; }

        [JsonProperty("DeliveryGmRevenue11")]
        public double? GmRevenue11 { get; set; }
        public bool ShouldSerializeGmRevenue11() { return GmRevenue11.HasValue; }

        [JsonProperty("DeliveryGmRevenue12")]
        public double? GmRevenue12 { get; set; }
        public bool ShouldSerializeGmRevenue12() { return GmRevenue12.HasValue; }

        [JsonProperty("DeliveryHistory")]
        public string History { get; set; }

        /// <summary>
        /// Overrides the base record's Id and maps it to "DeliveryId"; it has no ShouldSerialize
        /// method in this class, so a null Id is not dropped here.
        /// </summary>
        [JsonProperty("DeliveryId")]
        public override int? Id { get; set; }

        /// <summary>
        /// Follows the same pattern: null omits "DeliveryNextFollowUp", and any set date is
        /// written.
        /// </summary>
        [JsonProperty("DeliveryNextFollowUp")]
        public DateTime? NextFollowUp { get; set; }
        public bool ShouldSerializeNextFollowUp() { return NextFollowUp.HasValue; }

        [JsonProperty("DeliveryNote")]
        public string Note { get; set; }

        [JsonProperty("DeliveryNumber")]
        public string Number { get; set; }

        /// <summary>
        /// OpportunityCustom1 to OpportunityCustom15 hold webCRMField values under numbered keys.
        /// They have no ShouldSerialize methods, so a null slot is governed only by the serializer
        /// settings.
        /// </summary>
        [JsonProperty("DeliveryOpportunityCustom1")]
        public webCRMField OpportunityCustom1 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom2")]
        public webCRMField OpportunityCustom2 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom3")]
        public webCRMField OpportunityCustom3 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom4")]
        public webCRMField OpportunityCustom4 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom5")]
        public webCRMField OpportunityCustom5 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom6")]
        public webCRMField OpportunityCustom6 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom7")]
        public webCRMField OpportunityCustom7 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom8")]
        public webCRMField OpportunityCustom8 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom9")]
        public webCRMField OpportunityCustom9 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom10")]
        public webCRMField OpportunityCustom10 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom11")]
        public webCRMField OpportunityCustom11 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom12")]
        public webCRMField OpportunityCustom12 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom13")]
        public webCRMField OpportunityCustom13 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom14")]
        public webCRMField OpportunityCustom14 { get; set; }

        [JsonProperty("DeliveryOpportunityCustom15")]
        public webCRMField OpportunityCustom15 { get; set; }

        /// <summary>
        /// Sits between the two numbered webCRMField groups but is a plain string.
        /// </summary>
        [JsonProperty("DeliveryOpportunityMemo")]
        public string OpportunityMemo { get; set; }

        /// <summary>
        /// OpportunityPlus1 to OpportunityPlus20 form a second numbered group of twenty webCRMField
        /// slots, mapped one-to-one to "DeliveryOpportunityPlus1" through
        /// "DeliveryOpportunityPlus20"; adding a slot needs both the property and its matching key.
        /// </summary>
        [JsonProperty("DeliveryOpportunityPlus1")]
        public webCRMField OpportunityPlus1 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus2")]
        public webCRMField OpportunityPlus2 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus3")]
        public webCRMField OpportunityPlus3 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus4")]
        public webCRMField OpportunityPlus4 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus5")]
        public webCRMField OpportunityPlus5 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus6")]
        public webCRMField OpportunityPlus6 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus7")]
        public webCRMField OpportunityPlus7 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus8")]
        public webCRMField OpportunityPlus8 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus9")]
        public webCRMField OpportunityPlus9 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus10")]
        public webCRMField OpportunityPlus10 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus11")]
        public webCRMField OpportunityPlus11 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus12")]
        public webCRMField OpportunityPlus12 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus13")]
        public webCRMField OpportunityPlus13 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus14")]
        public webCRMField OpportunityPlus14 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus15")]
        public webCRMField OpportunityPlus15 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus16")]
        public webCRMField OpportunityPlus16 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus17")]
        public webCRMField OpportunityPlus17 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus18")]
        public webCRMField OpportunityPlus18 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus19")]
        public webCRMField OpportunityPlus19 { get; set; }

        [JsonProperty("DeliveryOpportunityPlus20")]
        public webCRMField OpportunityPlus20 { get; set; }

        /// <summary>
        /// OrderDate, OrderGmValue and OrderValue each carry their own ShouldSerialize check, so
        /// any one of them can be sent while the others are left out.
        /// </summary>
        [JsonProperty("DeliveryOrderDate")]
        public DateTime? OrderDate { get; set; }
        public bool ShouldSerializeOrderDate() { return OrderDate.HasValue; }

        [JsonProperty("DeliveryOrderGmValue")]
        public double? OrderGmValue { get; set; }
        public bool ShouldSerializeOrderGmValue() { return OrderGmValue.HasValue; }

        [JsonProperty("DeliveryOrderValue")]
        public double? OrderValue { get; set; }
        public bool ShouldSerializeOrderValue() { return OrderValue.HasValue; }

        /// <summary>
        /// Only this id reaches the JSON for the organisation; the Organisation object below is not
        /// written, and the id is omitted while null.
        /// </summary>
        [JsonProperty("DeliveryOrganisationId")]
        public int? OrganisationId { get; set; }
        public bool ShouldSerializeOrganisationId() { return OrganisationId.HasValue; }

        /// <summary>
        /// JsonIgnore keeps this object out of both serialization and deserialization, so it stays
        /// null after reading JSON unless other code assigns it. Setting it does not change
        /// OrganisationId.
        /// </summary>
        [JsonIgnore]
        public Organisation Organisation { get; set; }
        public bool ShouldSerializeOrganisation() { return Organisation != null; }

        /// <summary>
        /// Percent, PersonId, ProductId and the later int? properties follow the same rule: null
        /// omits the key, while 0 is written.
        /// </summary>
        [JsonProperty("DeliveryPercent")]
        public int? Percent { get; set; }
        public bool ShouldSerializePercent() { return Percent.HasValue; }

        [JsonProperty("DeliveryPersonId")]
        public int? PersonId { get; set; }
        public bool ShouldSerializePersonId() { return PersonId.HasValue; }

        [JsonProperty("DeliveryProduct")]
        public string Product { get; set; }

        /// <summary>
        /// ProductId and the Product string are separate properties with separate keys; nothing
        /// here keeps them in step.
        /// </summary>
        [JsonProperty("DeliveryProductId")]
        public int? ProductId { get; set; }
        public bool ShouldSerializeProductId() { return ProductId.HasValue; }

        [JsonProperty("DeliveryQuotationLanguageId")]
        public int? QuotationLanguageId { get; set; }
        public bool ShouldSerializeQuotationLanguageId() { return QuotationLanguageId.HasValue; }
        
        /// <summary>
        /// An int? like AssignedTo, and like it, left out of the JSON while null.
        /// </summary>
        [JsonProperty("DeliveryResponsible")]
        public int? Responsible { get; set; }
        public bool ShouldSerializeResponsible() { return Responsible.HasValue; }

        /// <summary>
        /// Revenue1 through Revenue12 mirror the GmRevenue group: twelve double? slots, each
        /// dropped on its own when null. A partial set such as only Revenue1 and Revenue2 sends
        /// just those two keys.
        /// </summary>
        [JsonProperty("DeliveryRevenue1")]
        public double? Revenue1 { get; set; }
        public bool ShouldSerializeRevenue1() { return Revenue1.HasValue; }

        [JsonProperty("DeliveryRevenue2")]
        public double? Revenue2 { get; set; }
        public bool ShouldSerializeRevenue2() { return Revenue2.HasValue; }

        [JsonProperty("DeliveryRevenue3")]
        public double? Revenue3 { get; set; }
        public bool ShouldSerializeRevenue3() { return Revenue3.HasValue; }

        [JsonProperty("DeliveryRevenue4")]
        public double? Revenue4 { get; set; }
        public bool ShouldSerializeRevenue4() { return Revenue4.HasValue; }

        [JsonProperty("DeliveryRevenue5")]
        public double? Revenue5 { get; set; }
        public bool ShouldSerializeRevenue5() { return Revenue5.HasValue; }

        [JsonProperty("DeliveryRevenue6")]
        public double? Revenue6 { get; set; }
        public bool ShouldSerializeRevenue6() { return Revenue6.HasValue; }

        [JsonProperty("DeliveryRevenue7")]
        public double? Revenue7 { get; set; }
        public bool ShouldSerializeRevenue7() { return Revenue7.HasValue; }

        [JsonProperty("DeliveryRevenue8")]
        public double? Revenue8 { get; set; }
        public bool ShouldSerializeRevenue8() { return Revenue8.HasValue; }

        [JsonProperty("DeliveryRevenue9")]
        public double? Revenue9 { get; set; }
        public bool ShouldSerializeRevenue9() { return Revenue9.HasValue; }

        [JsonProperty("DeliveryRevenue10")]
        public double? Revenue10 { get; set; }
        public bool ShouldSerializeRevenue10() { return Revenue10.HasValue; }

        [JsonProperty("DeliveryRevenue11")]
        public double? Revenue11 { get; set; }
        public bool ShouldSerializeRevenue11() { return Revenue11.HasValue; }

        [JsonProperty("DeliveryRevenue12")]
        public double? Revenue12 { get; set; }
        public bool ShouldSerializeRevenue12() { return Revenue12.HasValue; }

        /// <summary>
        /// Risk, Search1, Search2, SpentTime and Status are strings, so none of them has a
        /// conditional-serialization check; SpentTime is text here, not a number.
        /// </summary>
        [JsonProperty("DeliveryRisk")]
        public string Risk { get; set; }

        [JsonProperty("DeliverySearch1")]
        public string Search1 { get; set; }

        [JsonProperty("DeliverySearch2")]
        public string Search2 { get; set; }

        [JsonProperty("DeliverySpentTime")]
        public string SpentTime { get; set; }

        [JsonProperty("DeliveryStatus")]
        public string Status { get; set; }

        /// <summary>
        /// Held as an int?, so it is sent as a number and is omitted while null.
        /// </summary>
        [JsonProperty("DeliveryType")]
        public int? Type { get; set; }
        public bool ShouldSerializeType() { return Type.HasValue; }

        /// <summary>
        /// Overrides the base record's update timestamp under "DeliveryUpdatedAt"; like CreatedAt
        /// and Id, it has no ShouldSerialize method in this class.
        /// </summary>
        [JsonProperty("DeliveryUpdatedAt")]
        public override DateTime? UpdatedAt { get; set; }

        [JsonProperty("DeliveryUpdatedBy")]
        public string UpdatedBy { get; set; }

        [JsonProperty("DeliveryUserGroupId")]
        public int? UserGroupId { get; set; }
        public bool ShouldSerializeUserGroupId() { return UserGroupId.HasValue; }

        /// <summary>
        /// WinPercent and WinPercent2 are independent int? values with independent checks.
        /// </summary>
        [JsonProperty("DeliveryWinPercent")]
        public int? WinPercent { get; set; }
        public bool ShouldSerializeWinPercent() { return WinPercent.HasValue; }

        [JsonProperty("DeliveryWinPercent2")]
        public int? WinPercent2 { get; set; }
        public bool ShouldSerializeWinPercent2() { return WinPercent2.HasValue; }

        /// <summary>
        /// Has three states: null omits "DeliveryWinYesNo", while false is still written because
        /// HasValue is true, so a cleared flag and an unset one reach the JSON differently.
        /// </summary>
        [JsonProperty("DeliveryWinYesNo")]
        public bool? WinYesNo { get; set; }
        public bool ShouldSerializeWinYesNo() { return WinYesNo.HasValue; }

        /// <summary>
        /// Dropped from the output while null, like the other DateTime? properties.
        /// </summary>
        [JsonProperty("DeliveryWonDate")]
        public DateTime? WonDate { get; set; }
        public bool ShouldSerializeWonDate() { return WonDate.HasValue; }

        // Custom fields
        [JsonProperty("DeliveryPlus1")]
        public webCRMField Plus1 { get; set; }

        /// <summary>
        /// Plus1 through Plus20 are twenty webCRMField slots under "DeliveryPlus1" to
        /// "DeliveryPlus20". They have no ShouldSerialize methods, so Json.NET treats a null slot
        /// by its settings alone.
        /// </summary>
        [JsonProperty("DeliveryPlus2")]
        public webCRMField Plus2 { get; set; }

        [JsonProperty("DeliveryPlus3")]
        public webCRMField Plus3 { get; set; }

        [JsonProperty("DeliveryPlus4")]
        public webCRMField Plus4 { get; set; }

        [JsonProperty("DeliveryPlus5")]
        public webCRMField Plus5 { get; set; }

        [JsonProperty("DeliveryPlus6")]
        public webCRMField Plus6 { get; set; }

        [JsonProperty("DeliveryPlus7")]
        public webCRMField Plus7 { get; set; }

        [JsonProperty("DeliveryPlus8")]
        public webCRMField Plus8 { get; set; }

        [JsonProperty("DeliveryPlus9")]
        public webCRMField Plus9 { get; set; }

        [JsonProperty("DeliveryPlus10")]
        public webCRMField Plus10 { get; set; }

        [JsonProperty("DeliveryPlus11")]
        public webCRMField Plus11 { get; set; }

        [JsonProperty("DeliveryPlus12")]
        public webCRMField Plus12 { get; set; }

        [JsonProperty("DeliveryPlus13")]
        public webCRMField Plus13 { get; set; }

        [JsonProperty("DeliveryPlus14")]
        public webCRMField Plus14 { get; set; }

        [JsonProperty("DeliveryPlus15")]
        public webCRMField Plus15 { get; set; }

        [JsonProperty("DeliveryPlus16")]
        public webCRMField Plus16 { get; set; }

        [JsonProperty("DeliveryPlus17")]
        public webCRMField Plus17 { get; set; }

        [JsonProperty("DeliveryPlus18")]
        public webCRMField Plus18 { get; set; }

        [JsonProperty("DeliveryPlus19")]
        public webCRMField Plus19 { get; set; }

        [JsonProperty("DeliveryPlus20")]
        public webCRMField Plus20 { get; set; }

        // Custom fields
        [JsonProperty("DeliveryCustom1")]
        public webCRMField Custom1 { get; set; }

        /// <summary>
        /// Custom1 through Custom15 are fifteen webCRMField slots under "DeliveryCustom1" to
        /// "DeliveryCustom15", again without conditional serialization.
        /// </summary>
        [JsonProperty("DeliveryCustom2")]
        public webCRMField Custom2 { get; set; }

        [JsonProperty("DeliveryCustom3")]
        public webCRMField Custom3 { get; set; }

        [JsonProperty("DeliveryCustom4")]
        public webCRMField Custom4 { get; set; }

        [JsonProperty("DeliveryCustom5")]
        public webCRMField Custom5 { get; set; }

        [JsonProperty("DeliveryCustom6")]
        public webCRMField Custom6 { get; set; }

        [JsonProperty("DeliveryCustom7")]
        public webCRMField Custom7 { get; set; }

        [JsonProperty("DeliveryCustom8")]
        public webCRMField Custom8 { get; set; }

        [JsonProperty("DeliveryCustom9")]
        public webCRMField Custom9 { get; set; }

        [JsonProperty("DeliveryCustom10")]
        public webCRMField Custom10 { get; set; }

        [JsonProperty("DeliveryCustom11")]
        public webCRMField Custom11 { get; set; }

        [JsonProperty("DeliveryCustom12")]
        public webCRMField Custom12 { get; set; }

        [JsonProperty("DeliveryCustom13")]
        public webCRMField Custom13 { get; set; }

        [JsonProperty("DeliveryCustom14")]
        public webCRMField Custom14 { get; set; }

        [JsonProperty("DeliveryCustom15")]
        public webCRMField Custom15 { get; set; }

        // Memo
        [JsonProperty("DeliveryMemo")]
        public string Memo { get; set; }

        /// <summary>
        /// JsonIgnore keeps the quotation lines out of the Delivery JSON in both directions, so
        /// this list is filled and read only by C# code.
        /// </summary>
        [JsonIgnore]
        public List<QuotationLine> Lines { get; set; }

        /// <summary>
        /// Json.NET uses this public parameterless constructor when it deserializes a Delivery, so
        /// Lines is an empty list rather than null, both for new objects and for ones read from
        /// JSON.
        /// </summary>
        public Delivery()
        {
            Lines = new List<QuotationLine>();
        }
    }
}
