/*
 * Sales channels with explicit values 0 to 20, so reordering members never changes their numbers;
 * All is 0 and also the default.
 */
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
	public enum ChannelEnum
	{
		All = 0,
		Website = 1,
		Amazon = 2,
		eBay = 3,
		Play = 4,
		Mobile = 5,
		AmazonFulfilment = 6,
		AmazonMerchantFulfilled = 7,
		POQStudio = 8,
		Intu = 9,
		Debenhams = 10,
		Rakuten = 11,
		Spartoo = 12,
		App = 13,
		Volo_eBayAUS = 14,
		Volo_eBayUSA = 15,
		Volo_AmazonUK = 16,
		RetailDirect_eBay = 17,
		Tesco = 18,
		Fruugo = 19,
		JDWilliams = 20,
	}
}
