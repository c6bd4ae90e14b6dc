/*
 * Holds a lookup's resolved value or its error text. Success holds only when Error is null or
 * empty.
 */
namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2
{
      internal class LookupResult
      {
            public string Value { get; set; }

            public string Error { get; set; }

            public bool Success { get { return string.IsNullOrEmpty(this.Error); } }
      }
}
