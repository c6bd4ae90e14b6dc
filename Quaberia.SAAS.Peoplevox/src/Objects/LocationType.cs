/*
 * Carries only a location type's name, as a serializable data holder.
 */
using System;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public class LocationType
    {
        public string Name { get; set; }
    }
}
