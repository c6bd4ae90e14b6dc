/*
 * Pairs an area name with a level. Clone returns a separate copy, so editing it leaves the source
 * right unchanged.
 */
namespace Quaberia.Authentication.Core
{
    public class AccessRight
    {
        public string Area { get; set; }

        public AccessLevel Access { get; set; }

        public AccessRight Clone()
        {
            return new AccessRight
            {
                Area = this.Area,
                Access = this.Access
            };
        }
    }
}
