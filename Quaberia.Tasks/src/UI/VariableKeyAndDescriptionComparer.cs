/*
 * Treats two described variables as equal when their keys and descriptions match, ignoring every
 * other member.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Filesystem;
using Quaberia.Filesystem.Objects;
using Quaberia.Tasks.Objects;

namespace Quaberia.Tasks.UI
{
    internal class VariableKeyAndDescriptionComparer : IEqualityComparer<VariableWithDescription>
    {
        public bool Equals(VariableWithDescription v1, VariableWithDescription v2)
        {
            return (v1.Key == v2.Key && v1.Description == v2.Description);
        }

        public int GetHashCode(VariableWithDescription v1)
        {
            unchecked
            {
                int keyHash = v1.Key == null ? 0 : v1.Key.GetHashCode();
                int descriptionHash = v1.Description == null ? 0 : v1.Description.GetHashCode();
                // Multiplying the key hash by 397 before the XOR means swapping key and
                // description usually changes the hash. The unchecked block lets the product wrap
                // on overflow instead of throwing.
                return (keyHash * 397) ^ descriptionHash;
            }
        }
    }
}
