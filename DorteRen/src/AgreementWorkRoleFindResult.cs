/*
 * Pairs a stored agreement work-role rate with its search-result form. The two match except that
 * only AgreementWorkRole has RateType, so a copy from a result leaves RateType null.
 */
using System;

namespace DorteRen
{
    public class AgreementWorkRole
    {
        public Int32           Id {get;set;}
        public Int32?           WorkRoleId {get;set;}
        public Int32?           AgreementId {get;set;}
        public Int32?           LocationId {get;set;}
        public RateType?        RateType {get;set;}
        /// <summary>
        /// Rate, LimitTo and the two dates are all nullable, and none is checked against another
        /// here, so these classes do not reject an EndingDate that falls before EffectiveDate.
        /// </summary>
        public Decimal?          Rate {get;set;}
        public Decimal?          LimitTo {get;set;}
        public DateTime?       EffectiveDate {get;set;}
        public DateTime?       EndingDate {get;set;}
        public DateTime       LastUpdate {get;set;}
        public String      UpdatedBy{get;set;}
    }

    public class AgreementWorkRoleFindResult
    {
        public Int32            Id {get;set;}
        public Int32?            WorkRoleId { get; set; }
        public Int32?            AgreementId { get; set; }
        public Int32?            LocationId {get;set;}
        public Decimal?          Rate {get;set;}
        public Decimal?          LimitTo {get;set;}
        public DateTime?        EffectiveDate {get;set;}
        public DateTime?        EndingDate {get;set;}
        public DateTime         LastUpdate {get;set;}
        public String       UpdatedBy{get;set;}
    }
}
