/*
 * Pairs a stored agreement work-type entry with its search-result form. The result lacks RateType
 * and BillTime, so copying a result into AgreementWorkType leaves both null.
 */
using System;

namespace DorteRen
{
    public class AgreementWorkType
    {
        public Int32           Id {get;set;}
        public Int32?           WorkTypeId {get;set;}
        public Int32?           AgreementId {get;set;}
        public Int32?           LocationId {get;set;}
        public RateType?        RateType { get; set; }
        public Decimal?          Rate {get;set;}
        public DateTime?       EffectiveDate {get;set;}
        public DateTime?       EndingDate {get;set;}
        public BillableOptions? BillTime { get; set; }
        /// <summary>
        /// HoursMin and HoursMax are independent Decimal? members. A comparison such as HoursMin
        /// &lt;= HoursMax yields false when either is null, because lifted relational operators
        /// return false on null.
        /// </summary>
        public Decimal?          HoursMin { get; set; }
        public Decimal?          HoursMax { get; set; }
        public Int32?           AddressId { get; set; }
        /// <summary>
        /// LastUpdate is a plain DateTime with default DateTime.MinValue, while the nullable dates
        /// above default to null.
        /// </summary>
        public DateTime       LastUpdate {get;set;}
        public String      UpdatedBy{get;set;}
    }

    public class AgreementWorkTypeFindResult
    {
        public Int32            Id {get;set;}
        public Int32?            WorkTypeId { get; set; }
        public Int32?            AgreementId { get; set; }
        public Int32?            LocationId {get;set;}
        public Decimal?         Rate {get;set;}
        public DateTime?       EffectiveDate {get;set;}
        public DateTime?       EndingDate {get;set;}
        public Decimal?          HoursMin { get; set; }
        public Decimal?          HoursMax { get; set; }
        public Int32?           AddressId { get; set; }
        public DateTime        LastUpdate {get;set;}
        public String       UpdatedBy{get;set;}
    }
}
