/*
 * Resolves a payment method id. A supplied id is returned as is. Otherwise the displayed name is
 * matched exactly against payment methods fetched once and held for the instance. An empty string
 * means no displayed name was given or nothing matched.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaFen.SageOne.Api.Objects.Transaction;

namespace WeltaFen.SageOne.Api.Lookup
{
    public class PaymentMethodLookup : BaseLookup<PaymentMethod>
    {
        private List<PaymentMethod> _cache;

        public PaymentMethodLookup(SageOneApiClient client) : base(client)
        {
            _cache = new List<PaymentMethod>();
        }

        protected override string GetResource()
        {
            return "payment_methods";
        }

        public string GetPaymentMethodId(PaymentMethod paymentMethod)
        {
            if (!string.IsNullOrEmpty(paymentMethod.id))
            {
                return paymentMethod.id;
            }

            PaymentMethod existing = null;
            if (!string.IsNullOrEmpty(paymentMethod.displayed_as))
            {
                existing = GetPaymentMethodByDisplayName(paymentMethod.displayed_as);
            }

            if (existing != null)
            {
                return existing.id;
            }

            return string.Empty;
        }

        public PaymentMethod GetPaymentMethodByDisplayName(string displayName)
        {
            BuildCache();

            return _cache.FirstOrDefault(b => b.displayed_as == displayName);
        }

        private void BuildCache()
        {
            // An empty result keeps the count at zero, so the next lookup fetches again.
            if (_cache.Count == 0)
            {
                // An empty parameter set means no attributes or filters are passed to GetRecords.
                _cache = GetRecords(new System.Collections.Specialized.NameValueCollection());
            }
        }
    }
}
