/*
 * Holds the picture and thumbnail values of a photo, as one string each.
 */
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.SalesForce.Objects
{
    public class Photos
    {
        public string picture { get; set; }

        public string thumbnail { get; set; }
    }
}
