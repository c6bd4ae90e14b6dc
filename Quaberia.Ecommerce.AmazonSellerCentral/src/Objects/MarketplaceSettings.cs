/*
 * Holds one on/off flag per marketplace and turns the set flags into MarketplaceEnum values,
 * marketplace id strings, regions and a summary string. GetEnabledMarketplaces() is the base of
 * every other query, and each query rebuilds the list from the flags on every call. Nothing is
 * cached, so results match the flags at call time. A new instance starts with only UK enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
	/// <summary>
	/// The nineteen bool flags are the type's only state.
	/// </summary>
	[Serializable]
	public class MarketplaceSettings
	{
		/// <summary>
		/// DisplayName and Description give the label and help text that
		/// System.ComponentModel-aware editors such as a PropertyGrid show for this flag. Every
		/// flag below follows the same pattern.
		/// </summary>
		[DisplayName("United Arab Emirates")]
		[Description("Enable the import/export of data from Amazon United Arab Emirates")]
		public bool AE { get; set; }

		[DisplayName("Australia")]
		[Description("Enable the import/export of data from Amazon Australia")]
		public bool AU { get; set; }

		[DisplayName("Brazil")]
		[Description("Enable the import/export of data from Amazon Brazil")]
		public bool BR { get; set; }

		[DisplayName("Canada")]
		[Description("Enable the import/export of data from Amazon Canada")]
		public bool CA { get; set; }

		[DisplayName("Germany")]
		[Description("Enable the import/export of data from Amazon Germany")]
		public bool DE { get; set; }

		[DisplayName("Egypt")]
		[Description("Enable the import/export of data from Amazon Egypt")]
		public bool EG { get; set; }

		[DisplayName("Spain")]
		[Description("Enable the import/export of data from Amazon Spain")]
		public bool ES { get; set; }

		[DisplayName("France")]
		[Description("Enable the import/export of data from Amazon France")]
		public bool FR { get; set; }

		[DisplayName("India")]
		[Description("Enable the import/export of data from Amazon India")]
		public bool IN { get; set; }

		[DisplayName("Italy")]
		[Description("Enable the import/export of data from Amazon Italy")]
		public bool IT { get; set; }

		[DisplayName("Japan")]
		[Description("Enable the import/export of data from Amazon Japan")]
		public bool JP { get; set; }

		[DisplayName("Mexico")]
		[Description("Enable the import/export of data from Amazon Mexico")]
		public bool MX { get; set; }

		[DisplayName("Netherlands")]
		[Description("Enable the import/export of data from Amazon Netherlands")]
		public bool NL { get; set; }

		[DisplayName("Poland")]
		[Description("Enable the import/export of data from Amazon Poland")]
		public bool PL { get; set; }

		[DisplayName("Sweden")]
		[Description("Enable the import/export of data from Amazon Sweden")]
		public bool SE { get; set; }

		[DisplayName("Singapore")]
		[Description("Enable the import/export of data from Amazon Singapore")]
		public bool SG { get; set; }

		[DisplayName("Turkey")]
		[Description("Enable the import/export of data from Amazon Turkey")]
		public bool TR { get; set; }

		[DisplayName("United Kingdom")]
		[Description("Enable the import/export of data from Amazon United Kingdom")]
		public bool UK { get; set; }

		[DisplayName("United States of America")]
		[Description("Enable the import/export of data from Amazon United States of America")]
		public bool US { get; set; }

		/// <summary>
		/// Builds the whole enabled list just to count it. Browsable(false) hides this computed
		/// value from property editors.
		/// </summary>
		[Browsable(false)]
		public bool IsAnyMarketplaceEnabled => GetEnabledMarketplaces().Count() > 0;

		/// <summary>
		/// Sets every flag explicitly, and UK is the only one set to true. A fresh instance
		/// therefore reports IsAnyMarketplaceEnabled as true, and ToString lists UK.
		/// </summary>
		public MarketplaceSettings()
		{
			this.AE = false;
			this.AU = false;
			this.BR = false;
			this.CA = false;
			this.DE = false;
			this.EG = false;
			this.ES = false;
			this.FR = false;
			this.IN = false;
			this.IT = false;
			this.JP = false;
			this.MX = false;
			this.NL = false;
			this.PL = false;
			this.SE = false;
			this.SG = false;
			this.TR = false;
			this.UK = true;
			this.US = false;
		}

		/// <summary>
		/// Checks the flags in the fixed order below and adds the matching MarketplaceEnum for each
		/// true flag. The result order never depends on when flags were set, each call returns a
		/// new List, and that List is empty when all flags are false.
		/// </summary>
		public IEnumerable<MarketplaceEnum> GetEnabledMarketplaces()
		{
			List<MarketplaceEnum> marketplaces = new List<MarketplaceEnum>();

			if (this.AE) marketplaces.Add(MarketplaceEnum.AE);
			if (this.AU) marketplaces.Add(MarketplaceEnum.AU);
			if (this.BR) marketplaces.Add(MarketplaceEnum.BR);
			if (this.CA) marketplaces.Add(MarketplaceEnum.CA);
			if (this.DE) marketplaces.Add(MarketplaceEnum.DE);
			if (this.EG) marketplaces.Add(MarketplaceEnum.EG);
			if (this.ES) marketplaces.Add(MarketplaceEnum.ES);
			if (this.FR) marketplaces.Add(MarketplaceEnum.FR);
			if (this.IN) marketplaces.Add(MarketplaceEnum.IN);
			if (this.IT) marketplaces.Add(MarketplaceEnum.IT);
			if (this.JP) marketplaces.Add(MarketplaceEnum.JP);
			if (this.MX) marketplaces.Add(MarketplaceEnum.MX);
			if (this.NL) marketplaces.Add(MarketplaceEnum.NL);
			if (this.PL) marketplaces.Add(MarketplaceEnum.PL);
			if (this.SE) marketplaces.Add(MarketplaceEnum.SE);
			if (this.SG) marketplaces.Add(MarketplaceEnum.SG);
			if (this.TR) marketplaces.Add(MarketplaceEnum.TR);
			if (this.UK) marketplaces.Add(MarketplaceEnum.UK);
			if (this.US) marketplaces.Add(MarketplaceEnum.US);

			return marketplaces;
		}

		/// <summary>
		/// Filters the enabled list by each marketplace's GetRegion() result. The list is built
		/// now, but the filter runs when the caller enumerates it.
		/// </summary>
		public IEnumerable<MarketplaceEnum> GetEnabledMarketplaces(RegionEnum region)
		{
			return GetEnabledMarketplaces().Where(m => m.GetRegion() == region);
		}

		/// <summary>
		/// Maps each enabled marketplace to its id string in flag order. For example, with only UK
		/// and DE set, DE's id comes first, then UK's.
		/// </summary>
		public List<string> GetEnabledMarketplaceIds()
		{
			return GetEnabledMarketplaces().Select(m => m.ToMarketplaceId()).ToList();
		}

		public List<string> GetEnabledMarketplaceIds(RegionEnum region)
		{
			return GetEnabledMarketplaces(region).Select(m => m.ToMarketplaceId()).ToList();
		}

		/// <summary>
		/// Rebuilds and scans the enabled list, so the answer is whether the matching flag is true.
		/// A marketplace without a flag here always gives false.
		/// </summary>
		public bool IsEnabled(MarketplaceEnum marketplace)
		{
			return this.GetEnabledMarketplaces().Any(m => m == marketplace);
		}

		public IEnumerable<RegionEnum> GetEnabledRegions()
		{
			// Walks every RegionEnum value from Enum.GetValues and keeps those with at least one
			// enabled marketplace. This rebuilds the enabled list once per region.
			return ((RegionEnum[])Enum.GetValues(typeof(RegionEnum))).Where(r => GetEnabledMarketplaces(r).Count() > 0);
		}

		/// <summary>
		/// string.Join prints each MarketplaceEnum by its name, so UK and US enabled gives
		/// "Connected to UK, US". With every flag false, the fallback text is returned instead.
		/// </summary>
		public override string ToString()
		{
			if (this.IsAnyMarketplaceEnabled)
			{
				var marketplaces = this.GetEnabledMarketplaces();
				var marketplaceString = string.Join(", ", marketplaces);
				return $"Connected to {marketplaceString}";
			}

			return $"No marketplaces enabled";
		}
	}
}
