/*
 * Names the truth record fields, Id through Collection; marked Serializable.
 */
namespace Quaberia.Core.Objects
{
    using System;

    [Serializable]
    public enum TruthFieldsEnum
    {
        Id,

        Profile,

        Type,

        InternalId,

        ExternalId,

        Hash,

        Created,

        Modified,

        Collection
    }
}
