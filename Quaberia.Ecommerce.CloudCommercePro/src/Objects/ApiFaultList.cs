/*
 * Gathers the fault arrays returned by the five CloudCommercePro service proxies into one common
 * list type, so entity wrappers can expose a single ApiFaultList whichever service produced the
 * faults. Assigning a service's ApiFault[] to an ApiFaultList runs the matching implicit operator
 * here. That operator walks the array and converts each element through the per-service implicit
 * operator on ApiFault. A null or empty array yields an empty list rather than null, so callers
 * can test Count without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;


namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// In order to retain any faults that were associated to the Cloudcommercepro
    /// entities returned, I've created the ApiFaultList class for implicit constrction
    /// from the Entity.ApiFault[] ApiFaults array on each service object.
    /// </summary>
    public class ApiFaultList : List<ApiFault>
    {
        /// <summary>
        /// The parameter type is fully qualified because each of the five imported service
        /// namespaces declares its own ApiFault; the five operators differ only in this source
        /// type.
        /// </summary>
        public static implicit operator
            ApiFaultList(CloudCommerceProApiCustomerService.ApiFault[] apiFaults)
        {
            var retVal = new ApiFaultList();

            // Null is tested first, so Count() never runs on a null reference; an empty array
            // skips the loop and leaves the list empty.
            if (apiFaults != null && apiFaults.Count() > 0)
            {
                foreach (var apiFault in apiFaults)
                {
                    // The explicit cast selects the customer-service overload of ApiFault's
                    // implicit operator, which copies the fields and turns the enum error code
                    // type and fault type into strings.
                    retVal.Add((ApiFault)apiFault);
                }
            }

            return retVal;
        }

        public static implicit operator
            ApiFaultList(CloudCommerceProApiOrderService.ApiFault[] apiFaults)
        {
            var retVal = new ApiFaultList();

            if (apiFaults != null && apiFaults.Count() > 0)
            {
                foreach (var apiFault in apiFaults)
                {
                    retVal.Add((ApiFault)apiFault);
                }
            }

            return retVal;
        }

        public static implicit operator
            ApiFaultList(CloudCommerceProApiProductService.ApiFault[] apiFaults)
        {
            var retVal = new ApiFaultList();

            if (apiFaults != null && apiFaults.Count() > 0)
            {
                foreach (var apiFault in apiFaults)
                {
                    retVal.Add((ApiFault)apiFault);
                }
            }

            return retVal;
        }

        public static implicit operator
            ApiFaultList(CloudCommerceProApiProductRangeService.ApiFault[] apiFaults)
        {
            var retVal = new ApiFaultList();

            if (apiFaults != null && apiFaults.Count() > 0)
            {
                foreach (var apiFault in apiFaults)
                {
                    retVal.Add((ApiFault)apiFault);
                }
            }

            return retVal;
        }

        public static implicit operator
            ApiFaultList(CloudCommerceProApiTransactionService.ApiFault[] apiFaults)
        {
            var retVal = new ApiFaultList();

            if (apiFaults != null && apiFaults.Count() > 0)
            {
                foreach (var apiFault in apiFaults)
                {
                    retVal.Add((ApiFault)apiFault);
                }
            }

            return retVal;
        }
    }
}
