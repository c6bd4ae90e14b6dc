/*
 * Package-size records as the service lists them, plus the paged reply that wraps them. Each size
 * has nullable dimensions, an active flag and timestamps mapped from snake-case keys, and
 * PackageSizesResponse pairs one page of sizes with its pagination details.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quaberia.SAAS.Shiptheory.Model
{
	public class PackageSize : BaseShiptheoryObject
	{
		/// <summary>
		/// A null Id gives a null InternalId instead of throwing.
		/// </summary>
		public override string InternalId => Id?.ToString();

		[JsonProperty("id")]
		public int? Id { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("length")]
		public double? Length { get; set; }

		[JsonProperty("width")]
		public double? Width { get; set; }

		[JsonProperty("height")]
		public double? Height { get; set; }

		[JsonProperty("active")]
		public bool? Active { get; set; }

		[JsonProperty("created")]
		public DateTime? Created { get; set; }

		[JsonProperty("modified")]
		public DateTime? Modified { get; set; }
	}

	public class PackageSizesResponse
	{
		[JsonProperty("package_sizes")]
		public List<PackageSize> PackageSizes { get; set; }

		[JsonProperty("pagination")]
		public PaginationInfo Pagination { get; set; }
	}
}
