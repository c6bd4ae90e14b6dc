/*
 * Stores ProductGroup items and finds one by comparing a string against each Reference as text;
 * the first match wins, and null or empty input returns null.
 */
namespace WeltaFen.Objects
{
	public class ProductGroupCollection : BaseCollection<ProductGroup>
	{
		public ProductGroup FindByReference(string reference)
		{
			var productGroup = default(ProductGroup);
			if (!string.IsNullOrEmpty(reference))
				for (int i = 0; productGroup == null && i < Count; i++)
				{
					if (this[i].Reference.ToString() == reference)
						productGroup = this[i];
				}
			return productGroup;
		}

		public ProductGroupCollection()
		{
		}
	}
}
