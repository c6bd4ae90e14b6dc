/*
 * Supplies the Amazon Seller Central connection type. It inherits its settings from
 * AmazonSpApiConnection and overrides only the logo and the per-region OAuth base address.
 */
using System;
using System.Drawing;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Api;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    [Serializable]
    [ConnectionTypeName("Amazon Seller Central")]
    [HelpLink("amazon-seller-central/connection.html")]
    public class AmazonSellerCentralConnection : AmazonSpApiConnection
    {
        public override Bitmap Logo => Properties.Resources.AmazonLogo;

        public override string GetOAuthUrl(RegionEnum region)
        {
            switch (region)
            {
                case RegionEnum.Europe:
                    return "https://sellercentral-europe.amazon.com";
                case RegionEnum.NorthAmerica:
                    return "https://sellercentral.amazon.com";
                case RegionEnum.FarEast:
                    return "https://sellercentral.amazon.com.au";
                // Regions other than Europe, North America and Far East get null, so callers must
                // cope with having no address.
                default:
                    return null;
            }
        }
    }
}
