namespace Quaberia.Ecommerce.BigCommerce.Properties
{
	/// <summary>
	/// The resources of Resources.resx: the logo of the connection editor.
	/// </summary>
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new global::System.Resources.ResourceManager("Quaberia.Ecommerce.BigCommerce.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}
	}
}
