/*
 * Carries a version string and an IsCloud flag, with no logic.
 */
using System;

namespace DorteRen
{
    public class VelriRenVersionInfo
    {
        public String Version { get; set; }
        public Boolean IsCloud { get; set; }
    }
}
