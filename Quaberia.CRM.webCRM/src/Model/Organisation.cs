/*
 * Maps a webCRM organisation record to and from JSON through Newtonsoft.Json, binding each
 * property to an "Organisation"-prefixed key with JsonProperty. Plain string properties have no
 * guard, so under default serializer settings they are written even when null. Nullable numbers,
 * dates and flags are paired with ShouldSerialize methods, which Json.NET calls before writing and
 * which drop the key when no value is set. The webCRMField slots are dropped unless both the
 * wrapper and its Value are set, so a partly filled object sends only the fields that were given.
 * The guards affect only writing: on reading, an absent key leaves its property null.
 */
using Newtonsoft.Json;
using System;

namespace Quaberia.CRM.webCRM.Model
{
    /// <summary>
    /// Derives from webCRMRecord and overrides CreatedAt, Id and UpdatedAt from it, so that the
    /// shared members carry organisation-specific JSON names.
    /// </summary>
    [Serializable()]
    public class Organisation : webCRMRecord
    {
        /// <summary>
        /// JsonProperty sets the wire name, so the C# name can change freely, but the string must
        /// keep matching the key the API uses or the value is silently lost on both read and write.
        /// </summary>
        [JsonProperty("OrganisationAddress")]
        public string Address { get; set; }


        [JsonProperty("OrganisationAlert")]
        public string Alert { get; set; }


        /// <summary>
        /// Nullable so that "not set" can be told apart from 0. With null the key is left out of
        /// the output; with 0 the output has "OrganisationApprovalStatus": 0.
        /// </summary>
        [JsonProperty("OrganisationApprovalStatus")]
        public int? ApprovalStatus { get; set; }
        /// <summary>
        /// Json.NET finds this method only by its name, ShouldSerialize plus the property name. If
        /// the property is renamed without renaming this method, the guard stops applying and null
        /// values are written again.
        /// </summary>
        public bool ShouldSerializeApprovalStatus()
        {
            return ApprovalStatus.HasValue;
        }


        [JsonProperty("OrganisationCity")]
        public string City { get; set; }


        [JsonProperty("OrganisationComment")]
        public string Comment { get; set; }


        /// <summary>
        /// No ShouldSerialize method, so a null CompareName is written as a JSON null under default
        /// settings rather than left out.
        /// </summary>
        [JsonProperty("OrganisationCompareName")]
        public string CompareName { get; set; }


        [JsonProperty("OrganisationCountry")]
        public string Country { get; set; }


        /// <summary>
        /// The override keeps the base member's type. The attribute here decides the key, so
        /// records of other kinds can share CreatedAt under their own prefixed names.
        /// </summary>
        [JsonProperty("OrganisationCreatedAt")]
        override public DateTime? CreatedAt { get; set; }


        [JsonProperty("OrganisationCreatedBy")]
        public string CreatedBy { get; set; }


        [JsonProperty("OrganisationDivisionName")]
        public string DivisionName { get; set; }


        [JsonProperty("OrganisationDomain")]
        public string Domain { get; set; }


        /// <summary>
        /// Holds the value inside a webCRMField wrapper rather than as a raw string or number. Its
        /// guard below looks at both the wrapper and the wrapper's Value.
        /// </summary>
        [JsonProperty("OrganisationExtraCustom1")]
        public webCRMField ExtraCustom1 { get; set; }
        /// <summary>
        /// Returns false unless a wrapper exists and its Value is set. For example, ExtraCustom1 =
        /// null gives false, a wrapper with Value null gives false, and a wrapper with a Value
        /// gives true and the key is written.
        /// </summary>
        public bool ShouldSerializeExtraCustom1()
        {
            // The && short-circuits, so Value is only read once ExtraCustom1 is known to be
            // non-null. Without that order, an unset slot would throw NullReferenceException
            // during serialization.
            return (ExtraCustom1 != null) && (ExtraCustom1.Value != null);
        }


        [JsonProperty("OrganisationExtraCustom2")]
        public webCRMField ExtraCustom2 { get; set; }
        public bool ShouldSerializeExtraCustom2()
        {
            return (ExtraCustom2 != null) && (ExtraCustom2.Value != null);
        }


        [JsonProperty("OrganisationExtraCustom3")]
        public webCRMField ExtraCustom3 { get; set; }
        public bool ShouldSerializeExtraCustom3()
        {
            return (ExtraCustom3 != null) && (ExtraCustom3.Value != null);
        }


        [JsonProperty("OrganisationExtraCustom4")]
        public webCRMField ExtraCustom4 { get; set; }
        public bool ShouldSerializeExtraCustom4()
        {
            return (ExtraCustom4 != null) && (ExtraCustom4.Value != null);
        }


        [JsonProperty("OrganisationExtraCustom5")]
        public webCRMField ExtraCustom5 { get; set; }
        public bool ShouldSerializeExtraCustom5()
        {
            return (ExtraCustom5 != null) && (ExtraCustom5.Value != null);
        }


        [JsonProperty("OrganisationExtraCustom6")]
        public webCRMField ExtraCustom6 { get; set; }
        public bool ShouldSerializeExtraCustom6()
        {
            return (ExtraCustom6 != null) && (ExtraCustom6.Value != null);
        }


        [JsonProperty("OrganisationExtraCustom7")]
        public webCRMField ExtraCustom7 { get; set; }
        public bool ShouldSerializeExtraCustom7()
        {
            return (ExtraCustom7 != null) && (ExtraCustom7.Value != null);
        }


        [JsonProperty("OrganisationExtraCustom8")]
        public webCRMField ExtraCustom8 { get; set; }
        public bool ShouldSerializeExtraCustom8()
        {
            return (ExtraCustom8 != null) && (ExtraCustom8.Value != null);
        }


        [JsonProperty("OrganisationFax")]
        public string Fax { get; set; }


        [JsonProperty("OrganisationGps")]
        public string Gps { get; set; }


        /// <summary>
        /// Overrides the base identifier. This class declares no ShouldSerializeId, so whether a
        /// null Id reaches the output depends on the serializer settings and the base type.
        /// </summary>
        [JsonProperty("OrganisationId")]
        override public int? Id { get; set; }


        [JsonProperty("OrganisationImageFileExtension")]
        public string ImageFileExtension { get; set; }


        [JsonProperty("OrganisationIndustry")]
        public string Industry { get; set; }


        /// <summary>
        /// A nullable DateTime, so an unset timestamp is left out instead of being written as
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("OrganisationLastDisplayedAt")]
        public DateTime? LastDisplayedAt { get; set; }
        public bool ShouldSerializeLastDisplayedAt()
        {
            return LastDisplayedAt.HasValue;
        }


        [JsonProperty("OrganisationLastItemType")]
        public string LastItemType { get; set; }


        /// <summary>
        /// Written only when it has a value, the same way as LastDisplayedAt. LastItemType above is
        /// a plain string and is written even when null.
        /// </summary>
        [JsonProperty("OrganisationLastItemUpdatedAt")]
        public DateTime? LastItemUpdatedAt { get; set; }
        public bool ShouldSerializeLastItemUpdatedAt()
        {
            return LastItemUpdatedAt.HasValue;
        }


        /// <summary>
        /// JsonIgnore removes MainPerson from JSON in both directions. A Person set here is never
        /// sent, and reading a response never fills it, so any code that needs it must set it
        /// separately.
        /// </summary>
        [JsonIgnore()]
        public Person MainPerson { get; set; }

        public bool ShouldSerializeMainPerson()
        { 
            return (MainPerson != null); 
        }


        [JsonProperty("OrganisationMarketDataId")]
        public string MarketDataId { get; set; }


        [JsonProperty("OrganisationName")]
        public string Name { get; set; }


        /// <summary>
        /// A nullable bool, so all three states are distinct. Null leaves the key out, while false
        /// is written as false and does not count as "unset".
        /// </summary>
        [JsonProperty("OrganisationNoAds")]
        public bool? NoAds { get; set; }

        public bool ShouldSerializeNoAds()
        {
            return NoAds.HasValue;
        }


        /// <summary>
        /// The order of declaration does not affect which keys exist. Json.NET writes each property
        /// under its own JsonProperty name wherever it appears in the class.
        /// </summary>
        [JsonProperty("OrganisationHistory")]
        public string History { get; set; }


        [JsonProperty("OrganisationOutlookSync")]
        public int? OutlookSync { get; set; }
        public bool ShouldSerializeOutlookSync()
        {
            return OutlookSync.HasValue;
        }


        [JsonProperty("OrganisationOverlayUrl")]
        public string OverlayUrl { get; set; }


        /// <summary>
        /// Owner and Owner2 map to separate keys with separate guards. Setting only Owner writes
        /// "OrganisationOwner" and leaves "OrganisationOwner2" out.
        /// </summary>
        [JsonProperty("OrganisationOwner")]
        public int? Owner { get; set; }

        public bool ShouldSerializeOwner()
        {
            return Owner.HasValue;
        }


        [JsonProperty("OrganisationOwner2")]
        public int? Owner2 { get; set; }

        public bool ShouldSerializeOwner2()
        {
            return Owner2.HasValue;
        }


        [JsonProperty("OrganisationPostCode")]
        public string PostCode { get; set; }


        /// <summary>
        /// Like the other nullable ints here, ReportTemp and Sla are written only when set.
        /// </summary>
        [JsonProperty("OrganisationReportTemp")]
        public int? ReportTemp { get; set; }
        public bool ShouldSerializeReportTemp()
        {
            return ReportTemp.HasValue;
        }


        [JsonProperty("OrganisationSla")]
        public int? Sla { get; set; }
        public bool ShouldSerializeSla()
        {
            return Sla.HasValue;
        }


        [JsonProperty("OrganisationState")]
        public string State { get; set; }


        [JsonProperty("OrganisationStatus")]
        public string Status { get; set; }


        [JsonProperty("OrganisationTelephone")]
        public string Telephone { get; set; }


        [JsonProperty("OrganisationTelephoneSearch")]
        public string TelephoneSearch { get; set; }


        /// <summary>
        /// TerritoryId is a nullable int with a guard, unlike the string fields around it, so an
        /// unset territory is left out rather than sent as null.
        /// </summary>
        [JsonProperty("OrganisationTerritoryId")]
        public int? TerritoryId { get; set; }
        public bool ShouldSerializeTerritoryId()
        {
            return TerritoryId.HasValue;
        }


        [JsonProperty("OrganisationType")]
        public string Type { get; set; }


        /// <summary>
        /// The same kind of override as CreatedAt. It has no guard declared in this class, so it is
        /// written under whatever null handling the serializer is set to use.
        /// </summary>
        [JsonProperty("OrganisationUpdatedAt")]
        override public DateTime? UpdatedAt { get; set; }


        [JsonProperty("OrganisationUpdatedBy")]
        public string UpdatedBy { get; set; }


        [JsonProperty("OrganisationVatCountry")]
        public string VatCountry { get; set; }


        [JsonProperty("OrganisationVatGroup")]
        public string VatGroup { get; set; }


        /// <summary>
        /// The Vat string fields have no guards and are written as null when unset. Only
        /// VatVerifiedAt below is left out when empty.
        /// </summary>
        [JsonProperty("OrganisationVatNumber")]
        public string VatNumber { get; set; }


        [JsonProperty("OrganisationVatStatus")]
        public string VatStatus { get; set; }


        [JsonProperty("OrganisationVatVerifiedAt")]
        public DateTime? VatVerifiedAt { get; set; }
        public bool ShouldSerializeVatVerifiedAt()
        {
            return VatVerifiedAt.HasValue;
        }


        [JsonProperty("OrganisationWww")]
        public string Www { get; set; }


        /// <summary>
        /// A date held in a webCRMField wrapper, not a DateTime, so this class does no date parsing
        /// for it. It follows the same wrapper-and-Value rule as the other webCRMField slots.
        /// </summary>
        [JsonProperty("OrganisationXDate1")]
        public webCRMField XDate1 { get; set; }
        public bool ShouldSerializeXDate1()
        {
            return (XDate1 != null) && (XDate1.Value != null);
        }


        [JsonProperty("OrganisationXDate2")]
        public webCRMField XDate2 { get; set; }
        public bool ShouldSerializeXDate2()
        {
            return (XDate2 != null) && (XDate2.Value != null);
        }


        /// <summary>
        /// XInt1 to XInt8 are numbered slots of the same shape. Each has its own key and its own
        /// guard, so they are written one by one, never as a group.
        /// </summary>
        [JsonProperty("OrganisationXInt1")]
        public webCRMField XInt1 { get; set; }
        public bool ShouldSerializeXInt1()
        {
            return (XInt1 != null) && (XInt1.Value != null);
        }


        [JsonProperty("OrganisationXInt2")]
        public webCRMField XInt2 { get; set; }
        public bool ShouldSerializeXInt2()
        {
            return (XInt2 != null) && (XInt2.Value != null);
        }


        [JsonProperty("OrganisationXInt3")]
        public webCRMField XInt3 { get; set; }
        public bool ShouldSerializeXInt3()
        {
            return (XInt3 != null) && (XInt3.Value != null);
        }


        [JsonProperty("OrganisationXInt4")]
        public webCRMField XInt4 { get; set; }
        public bool ShouldSerializeXInt4()
        {
            return (XInt4 != null) && (XInt4.Value != null);
        }


        [JsonProperty("OrganisationXInt5")]
        public webCRMField XInt5 { get; set; }
        public bool ShouldSerializeXInt5()
        {
            return (XInt5 != null) && (XInt5.Value != null);
        }


        [JsonProperty("OrganisationXInt6")]
        public webCRMField XInt6 { get; set; }
        public bool ShouldSerializeXInt6()
        {
            return (XInt6 != null) && (XInt6.Value != null);
        }


        [JsonProperty("OrganisationXInt7")]
        public webCRMField XInt7 { get; set; }
        public bool ShouldSerializeXInt7()
        {
            return (XInt7 != null) && (XInt7.Value != null);
        }


        [JsonProperty("OrganisationXInt8")]
        public webCRMField XInt8 { get; set; }
        public bool ShouldSerializeXInt8()
        {
            return (XInt8 != null) && (XInt8.Value != null);
        }


        /// <summary>
        /// Memo-style values in the same wrapper. Unlike the plain Memo string at the end of the
        /// class, these are left out when their wrapper or its Value is null.
        /// </summary>
        [JsonProperty("OrganisationXMemo1")]
        public webCRMField XMemo1 { get; set; }
        public bool ShouldSerializeXMemo1()
        {
            return (XMemo1 != null) && (XMemo1.Value != null);
        }


        [JsonProperty("OrganisationXMemo2")]
        public webCRMField XMemo2 { get; set; }
        public bool ShouldSerializeXMemo2()
        {
            return (XMemo2 != null) && (XMemo2.Value != null);
        }


        /// <summary>
        /// XText1 to XText8 repeat the wrapper pattern. Each key is built from the prefix plus the
        /// property name, so key and property must change together.
        /// </summary>
        [JsonProperty("OrganisationXText1")]
        public webCRMField XText1 { get; set; }
        public bool ShouldSerializeXText1()
        {
            return (XText1 != null) && (XText1.Value != null);
        }


        [JsonProperty("OrganisationXText2")]
        public webCRMField XText2 { get; set; }
        public bool ShouldSerializeXText2()
        {
            return (XText2 != null) && (XText2.Value != null);
        }


        [JsonProperty("OrganisationXText3")]
        public webCRMField XText3 { get; set; }
        public bool ShouldSerializeXText3()
        {
            return (XText3 != null) && (XText3.Value != null);
        }


        [JsonProperty("OrganisationXText4")]
        public webCRMField XText4 { get; set; }
        public bool ShouldSerializeXText4()
        {
            return (XText4 != null) && (XText4.Value != null);
        }


        [JsonProperty("OrganisationXText5")]
        public webCRMField XText5 { get; set; }
        public bool ShouldSerializeXText5()
        {
            return (XText5 != null) && (XText5.Value != null);
        }


        [JsonProperty("OrganisationXText6")]
        public webCRMField XText6 { get; set; }
        public bool ShouldSerializeXText6()
        {
            return (XText6 != null) && (XText6.Value != null);
        }


        [JsonProperty("OrganisationXText7")]
        public webCRMField XText7 { get; set; }
        public bool ShouldSerializeXText7()
        {
            return (XText7 != null) && (XText7.Value != null);
        }


        [JsonProperty("OrganisationXText8")]
        public webCRMField XText8 { get; set; }
        public bool ShouldSerializeXText8()
        {
            return (XText8 != null) && (XText8.Value != null);
        }


        /// <summary>
        /// Plus1 to Plus20 form the largest group of wrapper slots. Adding a slot takes three
        /// matching parts: the property, its prefixed JsonProperty key, and a ShouldSerialize
        /// method named after the property.
        /// </summary>
        [JsonProperty("OrganisationPlus1")]
        public webCRMField Plus1 { get; set; }
        public bool ShouldSerializePlus1()
        {
            return (Plus1 != null) && (Plus1.Value != null);
        }


        [JsonProperty("OrganisationPlus2")]
        public webCRMField Plus2 { get; set; }
        public bool ShouldSerializePlus2()
        {
            return (Plus2 != null) && (Plus2.Value != null);
        }


        [JsonProperty("OrganisationPlus3")]
        public webCRMField Plus3 { get; set; }
        public bool ShouldSerializePlus3()
        {
            return (Plus3 != null) && (Plus3.Value != null);
        }


        [JsonProperty("OrganisationPlus4")]
        public webCRMField Plus4 { get; set; }
        public bool ShouldSerializePlus4()
        {
            return (Plus4 != null) && (Plus4.Value != null);
        }


        [JsonProperty("OrganisationPlus5")]
        public webCRMField Plus5 { get; set; }
        public bool ShouldSerializePlus5()
        {
            return (Plus5 != null) && (Plus5.Value != null);
        }


        [JsonProperty("OrganisationPlus6")]
        public webCRMField Plus6 { get; set; }
        public bool ShouldSerializePlus6()
        {
            return (Plus6 != null) && (Plus6.Value != null);
        }


        [JsonProperty("OrganisationPlus7")]
        public webCRMField Plus7 { get; set; }
        public bool ShouldSerializePlus7()
        {
            return (Plus7 != null) && (Plus7.Value != null);
        }


        [JsonProperty("OrganisationPlus8")]
        public webCRMField Plus8 { get; set; }
        public bool ShouldSerializePlus8()
        {
            return (Plus8 != null) && (Plus8.Value != null);
        }


        [JsonProperty("OrganisationPlus9")]
        public webCRMField Plus9 { get; set; }
        public bool ShouldSerializePlus9()
        {
            return (Plus9 != null) && (Plus9.Value != null);
        }


        [JsonProperty("OrganisationPlus10")]
        public webCRMField Plus10 { get; set; }
        public bool ShouldSerializePlus10()
        {
            return (Plus10 != null) && (Plus10.Value != null);
        }


        [JsonProperty("OrganisationPlus11")]
        public webCRMField Plus11 { get; set; }
        public bool ShouldSerializePlus11()
        {
            return (Plus11 != null) && (Plus11.Value != null);
        }


        [JsonProperty("OrganisationPlus12")]
        public webCRMField Plus12 { get; set; }
        public bool ShouldSerializePlus12()
        {
            return (Plus12 != null) && (Plus12.Value != null);
        }


        [JsonProperty("OrganisationPlus13")]
        public webCRMField Plus13 { get; set; }
        public bool ShouldSerializePlus13()
        {
            return (Plus13 != null) && (Plus13.Value != null);
        }


        [JsonProperty("OrganisationPlus14")]
        public webCRMField Plus14 { get; set; }
        public bool ShouldSerializePlus14()
        {
            return (Plus14 != null) && (Plus14.Value != null);
        }


        [JsonProperty("OrganisationPlus15")]
        public webCRMField Plus15 { get; set; }
        public bool ShouldSerializePlus15()
        {
            return (Plus15 != null) && (Plus15.Value != null);
        }


        [JsonProperty("OrganisationPlus16")]
        public webCRMField Plus16 { get; set; }
        public bool ShouldSerializePlus16()
        {
            return (Plus16 != null) && (Plus16.Value != null);
        }

        /// <summary>
        /// Declared like the other Plus slots. A null Plus17 or a null Plus17.Value leaves
        /// "OrganisationPlus17" out of the output.
        /// </summary>
        [JsonProperty("OrganisationPlus17")]
        public webCRMField Plus17 { get; set; }
        public bool ShouldSerializePlus17()
        {
            return (Plus17 != null) && (Plus17.Value != null);
        }


        [JsonProperty("OrganisationPlus18")]
        public webCRMField Plus18 { get; set; }
        public bool ShouldSerializePlus18()
        {
            return (Plus18 != null) && (Plus18.Value != null);
        }


        [JsonProperty("OrganisationPlus19")]
        public webCRMField Plus19 { get; set; }
        public bool ShouldSerializePlus19()
        {
            return (Plus19 != null) && (Plus19.Value != null);
        }


        [JsonProperty("OrganisationPlus20")]
        public webCRMField Plus20 { get; set; }
        public bool ShouldSerializePlus20()
        {
            return (Plus20 != null) && (Plus20.Value != null);
        }


        /// <summary>
        /// Custom1 to Custom15 are a separate numbered group from ExtraCustom1 to ExtraCustom8,
        /// with their own keys, though they use the same wrapper and the same null rule.
        /// </summary>
        [JsonProperty("OrganisationCustom1")]
        public webCRMField Custom1 { get; set; }
        public bool ShouldSerializeCustom1()
        {
            return (Custom1 != null) && (Custom1.Value != null);
        }


        [JsonProperty("OrganisationCustom2")]
        public webCRMField Custom2 { get; set; }
        public bool ShouldSerializeCustom2()
        {
            return (Custom2 != null) && (Custom2.Value != null);
        }


        [JsonProperty("OrganisationCustom3")]
        public webCRMField Custom3 { get; set; }
        public bool ShouldSerializeCustom3()
        {
            return (Custom3 != null) && (Custom3.Value != null);
        }


        [JsonProperty("OrganisationCustom4")]
        public webCRMField Custom4 { get; set; }
        public bool ShouldSerializeCustom4()
        {
            return (Custom4 != null) && (Custom4.Value != null);
        }


        [JsonProperty("OrganisationCustom5")]
        public webCRMField Custom5 { get; set; }
        public bool ShouldSerializeCustom5()
        {
            return (Custom5 != null) && (Custom5.Value != null);
        }


        [JsonProperty("OrganisationCustom6")]
        public webCRMField Custom6 { get; set; }
        public bool ShouldSerializeCustom6()
        {
            return (Custom6 != null) && (Custom6.Value != null);
        }


        [JsonProperty("OrganisationCustom7")]
        public webCRMField Custom7 { get; set; }
        public bool ShouldSerializeCustom7()
        {
            return (Custom7 != null) && (Custom7.Value != null);
        }


        [JsonProperty("OrganisationCustom8")]
        public webCRMField Custom8 { get; set; }
        public bool ShouldSerializeCustom8()
        {
            return (Custom8 != null) && (Custom8.Value != null);
        }


        [JsonProperty("OrganisationCustom9")]
        public webCRMField Custom9 { get; set; }
        public bool ShouldSerializeCustom9()
        {
            return (Custom9 != null) && (Custom9.Value != null);
        }


        /// <summary>
        /// Custom10 needs two digits in both the key and the method name. ShouldSerializeCustom10
        /// must match the property name exactly for Json.NET to find it.
        /// </summary>
        [JsonProperty("OrganisationCustom10")]
        public webCRMField Custom10 { get; set; }
        public bool ShouldSerializeCustom10()
        {
            return (Custom10 != null) && (Custom10.Value != null);
        }


        [JsonProperty("OrganisationCustom11")]
        public webCRMField Custom11 { get; set; }
        public bool ShouldSerializeCustom11()
        {
            return (Custom11 != null) && (Custom11.Value != null);
        }


        [JsonProperty("OrganisationCustom12")]
        public webCRMField Custom12 { get; set; }
        public bool ShouldSerializeCustom12()
        {
            return (Custom12 != null) && (Custom12.Value != null);
        }


        [JsonProperty("OrganisationCustom13")]
        public webCRMField Custom13 { get; set; }
        public bool ShouldSerializeCustom13()
        {
            return (Custom13 != null) && (Custom13.Value != null);
        }


        [JsonProperty("OrganisationCustom14")]
        public webCRMField Custom14 { get; set; }
        public bool ShouldSerializeCustom14()
        {
            return (Custom14 != null) && (Custom14.Value != null);
        }


        [JsonProperty("OrganisationCustom15")]
        public webCRMField Custom15 { get; set; }
        public bool ShouldSerializeCustom15()
        {
            return (Custom15 != null) && (Custom15.Value != null);
        }


        /// <summary>
        /// A plain string with no guard, so it is written even when null. Compare XMemo1 and
        /// XMemo2, which are left out when empty.
        /// </summary>
        [JsonProperty("OrganisationMemo")]
        public string Memo { get; set; }
        
    }
}
