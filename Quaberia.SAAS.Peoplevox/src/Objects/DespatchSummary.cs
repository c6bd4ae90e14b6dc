/*
 * XML-serializable list of Despatch records, typed as "DespatchSummary", with no members of its
 * own.
 */
using System;
using System.Collections.Generic;
using FileHelpers;
using Quaberia.SAAS.Peoplevox.Converters;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    [System.Xml.Serialization.XmlType("DespatchSummary")]
    public class DespatchSummary : List<Despatch>
    {

    }
}
