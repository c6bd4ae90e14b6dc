/*
 * Picks the customer field that GetAlphabeticCodeSegment uses to start generated codes. The
 * "Otherwise" members fall back when Description is empty.
 */
using System;

namespace Quaberia.ERP.SageEvolutionV7.Objects
{
    [Serializable]
    public enum CodeGenerationConventionEnum
    {
        DescriptionOtherwiseAddressee,
        DescriptionOtherwiseContactPerson,
        Addressee,
        ContactPerson
    }
}
