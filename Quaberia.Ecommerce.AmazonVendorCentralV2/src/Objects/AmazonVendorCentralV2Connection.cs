/*
 * Describes the Vendor Central connection type on top of the shared SP-API connection, supplying
 * its logo and choosing the OAuth sign-in base address by region.
 */
using System;
using System.Drawing;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Objects
{
	[Serializable]
	[ConnectionTypeName( "Amazon Vendor Central" )]
	[HelpLink( "amazon-vendor-central-v2/connection.html" )]
	public class AmazonVendorCentralV2Connection : AmazonSpApiConnection
	{
		public override Bitmap Logo => Properties.Resources.AvcLogo;

		public override string GetOAuthUrl( RegionEnum region )
		{
			switch ( region )
			{
				case RegionEnum.Europe:
					return "https://vendorcentral.amazon.co.uk";

				case RegionEnum.NorthAmerica:
					return "https://vendorcentral.amazon.com";

				case RegionEnum.FarEast:
					return "https://vendorcentral.amazon.com.au";

				// Any region other than Europe, North America or Far East yields null, so no
				// sign-in address exists for it.
				default:
					return null;
			}
		}
	}
}
