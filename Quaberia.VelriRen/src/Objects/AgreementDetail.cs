/*
 * Bundles an Agreement with its lists of additions, adjustments, child agreement strings, work
 * roles, work types and sites. The constructor gives every member an empty instance, so a new
 * detail can be read or added to without null checks.
 */
using DorteRen;
using System;
using System.Collections.Generic;

namespace Quaberia.VelriRen.Objects
{
    [Serializable]
    public class AgreementDetail
    {
        //EmployeeCompensation Store relationship not supported
        //EmployeeCompensationByDeptType relationship is not supported

        public Agreement AgreementInfo { get; set; }
        /// <summary>
        /// The setters are public, so a caller or serializer can later replace any list, including
        /// with null.
        /// </summary>
        public List<AgreementAddition> Additions { get; set; }
        public List<AgreementAdjustment> Adjustments { get; set; }
        public List<string> ChildAgreements { get; set; }
        public List<AgreementWorkRole> WorkRoles { get; set; }
        public List<AgreementWorkType> WorkTypes { get; set; }
        public List<AgreementSite> Sites { get; set; }

        public AgreementDetail() : base()
        {
            AgreementInfo = new Agreement();
            Additions = new List<AgreementAddition>();
            Adjustments = new List<AgreementAdjustment>();
            ChildAgreements = new List<string>();
            WorkRoles = new List<AgreementWorkRole>();
            WorkTypes = new List<AgreementWorkType>();
            Sites = new List<AgreementSite>();
        }
    }
}
