/*
 * Turns area names into access rights, one per name and in the same order, all at one level, which
 * defaults to None.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Authentication.Core.Extensions
{
    public static class ListExtensions
    {
        public static List<AccessRight> CreateAccesRights(this List<string> areas, AccessLevel @default = AccessLevel.None)
        {
            return areas.Select(a => new AccessRight { Area = a, Access = @default }).ToList();
        }
    }
}
