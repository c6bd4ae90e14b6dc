/*
 * Two classes with the same seven members, names and types, one for a stored adjustment and one
 * for a search result, so values copy across field by field.
 */
using System;

namespace DorteRen
{
    public class AgreementAdjustment
    {
        public Int32           Id {get;set;}
        public Int32?           AgreementId { get; set;}
        public Decimal?          AdjustmentAmount {get;set;}
        public DateTime?       EffectiveDate {get;set;}
        public String      Description {get;set;}
        /// <summary>
        /// Unlike the nullable dates, LastUpdate is a plain DateTime and reads DateTime.MinValue
        /// when never set.
        /// </summary>
        public DateTime       LastUpdate {get;set;}
        public String      UpdatedBy{get;set;}
    }

    public class AgreementAdjustmentFindResult
    {
        public Int32            Id {get;set;}
        public Int32?            AgreementId {get;set;}
        public Decimal?          AdjustmentAmount {get;set;}
        public DateTime?        EffectiveDate {get;set;}
        public String        Description {get;set;}
        public DateTime        LastUpdate {get;set;}
        public String       UpdatedBy{get;set;}
    }
}
