/*
 * Describes a package type by name, with nullable weight and dimensions so that an unset measure
 * stays null instead of zero.
 */
using System;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public class PackageType
    {
        public string Name { get; set; }
        public decimal? Weight { get; set; }
        public decimal? Height { get; set; }
        public decimal? Width { get; set; }
        public decimal? Depth { get; set; }
    }
}
