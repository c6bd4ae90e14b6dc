/*
 * Carries one person record and maps each property to a JSON key with a "Person" prefix through
 * JsonProperty, so the C# names stay short while the wire names keep the prefix. Every nullable
 * and webCRMField property has a ShouldSerialize method, which Json.NET finds by naming convention
 * and calls to decide whether to write that key at all. Id, CreatedAt and UpdatedAt override
 * abstract members of webCRMRecord, which supplies their checks along with the lookup and error
 * state shared by records. The numbered CheckMark, Plus and Custom slots all hold webCRMField
 * objects and are written only when both the object and its Value are non-null.
 */
using System;
using Newtonsoft.Json;
using RestSharp.Serializers;
using System.Xml.Serialization;

namespace Quaberia.CRM.webCRM.Model
{    
    /// <summary>
    /// Person derives from webCRMRecord, so each new instance starts with ExactMatch true and an
    /// empty Errors list from the base constructor; ExternalId, LookupField, ExactMatch and Errors
    /// all carry JsonIgnore and never reach the JSON body.
    /// </summary>
    [Serializable]
    public class Person : webCRMRecord
    {
        /// <summary>
        /// Nullable so that "not set" can be told apart from false; only a null value is dropped by
        /// the check below.
        /// </summary>
        [JsonProperty("PersonBlockMassEmail")]
        public bool? BlockMassEmail { get; set; }
        /// <summary>
        /// Json.NET pairs this method with the property by the name ShouldSerialize plus the
        /// property name, and false omits PersonBlockMassEmail. Example: BlockMassEmail = false
        /// returns true here and sends false, while null sends nothing. Renaming the property
        /// without renaming the method silently loses the check.
        /// </summary>
        public bool ShouldSerializeBlockMassEmail()
        {
            return BlockMassEmail.HasValue;
        }

        /// <summary>
        /// String properties such as this one have no ShouldSerialize method, so under Json.NET's
        /// default null handling a null value is written as an explicit null rather than left out.
        /// </summary>
        [JsonProperty("PersonCampaignPassword")]
        public string CampaignPassword { get; set; }

        [JsonProperty("PersonCampaignWrongPasswordCount")]
        public int? CampaignWrongPasswordCount { get; set; }
        public bool ShouldSerializeCampaignWrongPasswordCount()
        {
            return CampaignWrongPasswordCount.HasValue;
        }

        /// <summary>
        /// CheckMark1 to CheckMark10 are webCRMField values whose JSON form goes through
        /// webCRMFieldConverter; the key name on the person object still comes from this
        /// JsonProperty.
        /// </summary>
        [JsonProperty("PersonCheckMark1")]
        public webCRMField CheckMark1 { get; set; }
        /// <summary>
        /// Both the wrapper and its Value must be set. Example: new webCRMField { Name = "a" } has
        /// a null Value, so this returns false and PersonCheckMark1 is omitted, while an
        /// empty-string Value passes and is sent.
        /// </summary>
        public bool ShouldSerializeCheckMark1()
        {
            return CheckMark1 != null && CheckMark1.Value != null;
        }

        [JsonProperty("PersonCheckMark2")]
        public webCRMField CheckMark2 { get; set; }
        public bool ShouldSerializeCheckMark2()
        {
            return CheckMark2 != null && CheckMark2.Value != null;
        }

        [JsonProperty("PersonCheckMark3")]
        public webCRMField CheckMark3 { get; set; }
        public bool ShouldSerializeCheckMark3()
        {
            return CheckMark3 != null && CheckMark3.Value != null;
        }

        [JsonProperty("PersonCheckMark4")]
        public webCRMField CheckMark4 { get; set; }
        public bool ShouldSerializeCheckMark4()
        {
            return CheckMark4 != null && CheckMark4.Value != null;
        }

        [JsonProperty("PersonCheckMark5")]
        public webCRMField CheckMark5 { get; set; }
        public bool ShouldSerializeCheckMark5()
        {
            return CheckMark5 != null && CheckMark5.Value != null;
        }

        [JsonProperty("PersonCheckMark6")]
        public webCRMField CheckMark6 { get; set; }
        public bool ShouldSerializeCheckMark6()
        {
            return CheckMark6 != null && CheckMark6.Value != null;
        }

        [JsonProperty("PersonCheckMark7")]
        public webCRMField CheckMark7 { get; set; }
        public bool ShouldSerializeCheckMark7()
        {
            return CheckMark7 != null && CheckMark7.Value != null;
        }

        [JsonProperty("PersonCheckMark8")]
        public webCRMField CheckMark8 { get; set; }
        public bool ShouldSerializeCheckMark8()
        {
            return CheckMark8 != null && CheckMark8.Value != null;
        }

        [JsonProperty("PersonCheckMark9")]
        public webCRMField CheckMark9 { get; set; }
        public bool ShouldSerializeCheckMark9()
        {
            return CheckMark9 != null && CheckMark9.Value != null;
        }

        [JsonProperty("PersonCheckMark10")]
        public webCRMField CheckMark10 { get; set; }
        public bool ShouldSerializeCheckMark10()
        {
            return CheckMark10 != null && CheckMark10.Value != null;
        }

        [JsonProperty("PersonComment")]
        public string Comment { get; set; }

        /// <summary>
        /// Overrides the abstract CreatedAt only to attach the prefixed JSON name; the inherited
        /// ShouldSerializeCreatedAt applies, so a null timestamp is left out.
        /// </summary>
        [JsonProperty("PersonCreatedAt")]
        public override DateTime? CreatedAt { get; set; }

        [JsonProperty("PersonCreatedBy")]
        public string CreatedBy { get; set; }

        [JsonProperty("PersonDirectPhone")]
        public string DirectPhone { get; set; }

        [JsonProperty("PersonEmail")]
        public string Email { get; set; }

        [JsonProperty("PersonEmailBounces")]
        public bool? EmailBounces { get; set; }
        public bool ShouldSerializeEmailBounces()
        {
            return EmailBounces.HasValue;
        }

        [JsonProperty("PersonFirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Overridden for the same reason; webCRMRecord.ShouldSerializeId omits PersonId while it
        /// is null, so a record without an Id is sent with no id key.
        /// </summary>
        [JsonProperty("PersonId")]
        public override int? Id { get; set; }

        [JsonProperty("PersonImageFileExtension")]
        public string ImageFileExtension { get; set; }

        [JsonProperty("PersonLastLoginDateTime")]
        public DateTime? LastLoginDateTime { get; set; }
        public bool ShouldSerializeLastLoginDateTime()
        {
            return LastLoginDateTime.HasValue;
        }

        [JsonProperty("PersonLastName")]
        public string LastName { get; set; }

        [JsonProperty("PersonLoginLog")]
        public string LoginLog { get; set; }

        [JsonProperty("PersonMarketDateId")]
        public string MarketDateId { get; set; }

        /// <summary>
        /// MemberGroupId, MemberLanguageId, MemberStatusId, SupportLanguageId and OrganisationId
        /// share one rule: null is omitted, but 0 is still sent because HasValue is true for it.
        /// </summary>
        [JsonProperty("PersonMemberGroupId")]
        public int? MemberGroupId { get; set; }
        public bool ShouldSerializeMemberGroupId()
        {
            return MemberGroupId.HasValue;
        }

        [JsonProperty("PersonMemberLanguageId")]
        public int? MemberLanguageId { get; set; }
        public bool ShouldSerializeMemberLanguageId()
        {
            return MemberLanguageId.HasValue;
        }

        [JsonProperty("PersonMemberNumber")]
        public string MemberNumber { get; set; }

        [JsonProperty("PersonMemberPassword")]
        public string MemberPassword { get; set; }

        [JsonProperty("PersonMemberStartDate")]
        public DateTime? MemberStartDate { get; set; }
        public bool ShouldSerializeMemberStartDate()
        {
            return MemberStartDate.HasValue;
        }

        [JsonProperty("PersonMemberStatusId")]
        public int ? MemberStatusId { get; set; }
        public bool ShouldSerializeMemberStatusId()
        {
            return MemberStatusId.HasValue;
        }


        [JsonProperty("PersonMemberWrongPasswordCount")]
        public int ? MemberWrongPasswordCount { get; set; }
        public bool ShouldSerializeMemberWrongPasswordCount()
        {
            return MemberWrongPasswordCount.HasValue;
        }

        [JsonProperty("PersonMiddleName")]
        public string MiddleName { get; set; }

        [JsonProperty("PersonMobilePhone")]
        public string MobilePhone { get; set; }

        [JsonProperty("PersonName")]
        public string Name { get; set; }

        [JsonProperty("PersonHistory")]
        public string History { get; set; }

        /// <summary>
        /// JsonIgnore keeps Organisation out of JSON even when it is set, so only the
        /// OrganisationId number reaches the JSON body.
        /// </summary>
        [JsonIgnore]
        public Organisation Organisation { get; set; }
        /// <summary>
        /// Json.NET never acts on this check because JsonIgnore already excludes the property; it
        /// matters only to serializers that follow the ShouldSerialize convention without honouring
        /// JsonIgnore.
        /// </summary>
        public bool ShouldSerializeOrganisation()
        {
            return Organisation != null;
        }

        [JsonProperty("PersonOrganisationId")]
        public int? OrganisationId { get; set; }
        public bool ShouldSerializeOrganisationId()
        {
            return OrganisationId.HasValue;
        }

        [JsonProperty("PersonPassword")]
        public string Password { get; set; }

        [JsonProperty("PersonSalutation")]
        public string Salutation { get; set; }

        [JsonProperty("PersonSkype")]
        public string Skype { get; set; }

        [JsonProperty("PersonSortOrder")]
        public int? SortOrder { get; set; }
        public bool ShouldSerializeSortOrder()
        {
            return SortOrder.HasValue;
        }

        [JsonProperty("PersonStatus")]
        public string Status { get; set; }

        [JsonProperty("PersonSupportLanguageId")]
        public int? SupportLanguageId { get; set; }
        public bool ShouldSerializeSupportLanguageId()
        {
            return SupportLanguageId.HasValue;
        }

        [JsonProperty("PersonTelephoneSearch")]
        public string TelephoneSearch { get; set; }

        [JsonProperty("PersonTitle")]
        public string Title { get; set; }

        /// <summary>
        /// Overrides the base member to get the PersonUpdatedAt key;
        /// webCRMRecord.ShouldSerializeUpdatedAt drops it while null.
        /// </summary>
        [JsonProperty("PersonUpdatedAt")]
        public override DateTime? UpdatedAt { get; set; }

        [JsonProperty("PersonUpdatedBy")]
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Plus1 to Plus20 hold webCRMField values and are written under the same rule as the check
        /// marks: object and Value must both be non-null.
        /// </summary>
        [JsonProperty("PersonPlus1")]
        public webCRMField Plus1 { get; set; }
        public bool ShouldSerializePlus1()
        {
            return Plus1 != null && Plus1.Value != null;
        }

        [JsonProperty("PersonPlus2")]
        public webCRMField Plus2 { get; set; }
        public bool ShouldSerializePlus2()
        {
            return Plus2 != null && Plus2.Value != null;
        }

        [JsonProperty("PersonPlus3")]
        public webCRMField Plus3 { get; set; }
        public bool ShouldSerializePlus3()
        {
            return Plus3 != null && Plus3.Value != null;
        }

        [JsonProperty("PersonPlus4")]
        public webCRMField Plus4 { get; set; }
        public bool ShouldSerializePlus4()
        {
            return Plus4 != null && Plus4.Value != null;
        }

        [JsonProperty("PersonPlus5")]
        public webCRMField Plus5 { get; set; }
        public bool ShouldSerializePlus5()
        {
            return Plus5 != null && Plus5.Value != null;
        }

        [JsonProperty("PersonPlus6")]
        public webCRMField Plus6 { get; set; }
        public bool ShouldSerializePlus6()
        {
            return Plus6 != null && Plus6.Value != null;
        }

        [JsonProperty("PersonPlus7")]
        public webCRMField Plus7 { get; set; }
        public bool ShouldSerializePlus7()
        {
            return Plus7 != null && Plus7.Value != null;
        }

        [JsonProperty("PersonPlus8")]
        public webCRMField Plus8 { get; set; }
        public bool ShouldSerializePlus8()
        {
            return Plus8 != null && Plus8.Value != null;
        }

        [JsonProperty("PersonPlus9")]
        public webCRMField Plus9 { get; set; }
        public bool ShouldSerializePlus9()
        {
            return Plus9 != null && Plus9.Value != null;
        }

        [JsonProperty("PersonPlus10")]
        public webCRMField Plus10 { get; set; }
        public bool ShouldSerializePlus10()
        {
            return Plus10 != null && Plus10.Value != null;
        }

        [JsonProperty("PersonPlus11")]
        public webCRMField Plus11 { get; set; }
        public bool ShouldSerializePlus11()
        {
            return Plus11 != null && Plus11.Value != null;
        }

        [JsonProperty("PersonPlus12")]
        public webCRMField Plus12 { get; set; }
        public bool ShouldSerializePlus12()
        {
            return Plus12 != null && Plus12.Value != null;
        }

        [JsonProperty("PersonPlus13")]
        public webCRMField Plus13 { get; set; }
        public bool ShouldSerializePlus13()
        {
            return Plus13 != null && Plus13.Value != null;
        }

        [JsonProperty("PersonPlus14")]
        public webCRMField Plus14 { get; set; }
        public bool ShouldSerializePlus14()
        {
            return Plus14 != null && Plus14.Value != null;
        }

        [JsonProperty("PersonPlus15")]
        public webCRMField Plus15 { get; set; }
        public bool ShouldSerializePlus15()
        {
            return Plus15 != null && Plus15.Value != null;
        }

        [JsonProperty("PersonPlus16")]
        public webCRMField Plus16 { get; set; }
        public bool ShouldSerializePlus16()
        {
            return Plus16 != null && Plus16.Value != null;
        }

        [JsonProperty("PersonPlus17")]
        public webCRMField Plus17 { get; set; }
        public bool ShouldSerializePlus17()
        {
            return Plus17 != null && Plus17.Value != null;
        }

        [JsonProperty("PersonPlus18")]
        public webCRMField Plus18 { get; set; }
        public bool ShouldSerializePlus18()
        {
            return Plus18 != null && Plus18.Value != null;
        }

        [JsonProperty("PersonPlus19")]
        public webCRMField Plus19 { get; set; }
        public bool ShouldSerializePlus19()
        {
            return Plus19 != null && Plus19.Value != null;
        }

        [JsonProperty("PersonPlus20")]
        public webCRMField Plus20 { get; set; }
        public bool ShouldSerializePlus20()
        {
            return Plus20 != null && Plus20.Value != null;
        }

        /// <summary>
        /// Custom1 to Custom15 follow the same rule, so a slot that is null or holds a webCRMField
        /// without a Value sends no key; this class offers no way to send an explicit null for a
        /// slot.
        /// </summary>
        [JsonProperty("PersonCustom1")]
        public webCRMField Custom1 { get; set; }
        public bool ShouldSerializeCustom1()
        {
            return Custom1 != null && Custom1.Value != null;
        }

        [JsonProperty("PersonCustom2")]
        public webCRMField Custom2 { get; set; }
        public bool ShouldSerializeCustom2()
        {
            return Custom2 != null && Custom2.Value != null;
        }

        [JsonProperty("PersonCustom3")]
        public webCRMField Custom3 { get; set; }
        public bool ShouldSerializeCustom3()
        {
            return Custom3 != null && Custom3.Value != null;
        }

        [JsonProperty("PersonCustom4")]
        public webCRMField Custom4 { get; set; }
        public bool ShouldSerializeCustom4()
        {
            return Custom4 != null && Custom4.Value != null;
        }

        [JsonProperty("PersonCustom5")]
        public webCRMField Custom5 { get; set; }
        public bool ShouldSerializeCustom5()
        {
            return Custom5 != null && Custom5.Value != null;
        }

        [JsonProperty("PersonCustom6")]
        public webCRMField Custom6 { get; set; }
        public bool ShouldSerializeCustom6()
        {
            return Custom6 != null && Custom6.Value != null;
        }

        [JsonProperty("PersonCustom7")]
        public webCRMField Custom7 { get; set; }
        public bool ShouldSerializeCustom7()
        {
            return Custom7 != null && Custom7.Value != null;
        }

        [JsonProperty("PersonCustom8")]
        public webCRMField Custom8 { get; set; }
        public bool ShouldSerializeCustom8()
        {
            return Custom8 != null && Custom8.Value != null;
        }

        [JsonProperty("PersonCustom9")]
        public webCRMField Custom9 { get; set; }
        public bool ShouldSerializeCustom9()
        {
            return Custom9 != null && Custom9.Value != null;
        }

        [JsonProperty("PersonCustom10")]
        public webCRMField Custom10 { get; set; }
        public bool ShouldSerializeCustom10()
        {
            return Custom10 != null && Custom10.Value != null;
        }

        [JsonProperty("PersonCustom11")]
        public webCRMField Custom11 { get; set; }
        public bool ShouldSerializeCustom11()
        {
            return Custom11 != null && Custom11.Value != null;
        }

        [JsonProperty("PersonCustom12")]
        public webCRMField Custom12 { get; set; }
        public bool ShouldSerializeCustom12()
        {
            return Custom12 != null && Custom12.Value != null;
        }

        [JsonProperty("PersonCustom13")]
        public webCRMField Custom13 { get; set; }
        public bool ShouldSerializeCustom13()
        {
            return Custom13 != null && Custom13.Value != null;
        }

        [JsonProperty("PersonCustom14")]
        public webCRMField Custom14 { get; set; }
        public bool ShouldSerializeCustom14()
        {
            return Custom14 != null && Custom14.Value != null;
        }

        [JsonProperty("PersonCustom15")]
        public webCRMField Custom15 { get; set; }
        public bool ShouldSerializeCustom15()
        {
            return Custom15 != null && Custom15.Value != null;
        }

        [JsonProperty("PersonMemo")]
        public string Memo { get; set; }
    }
}
