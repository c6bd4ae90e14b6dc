/*
 * Customer fields that MatchCustomer can compare, each joined with AND into one Sage customer List
 * criteria.
 */
using System;

namespace Quaberia.ERP.SageEvolutionV7.Objects
{
    [Serializable]
    public enum MatchFieldsEnum
    {
        Description,
        Telephone,
        CellPhone,
        Fax,
        EmailAddress,
        Webpage,
        PostalCode
    }
}
