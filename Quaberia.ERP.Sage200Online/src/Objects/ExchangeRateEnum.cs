using System;

namespace Quaberia.ERP.Sage200Online.Objects
{
	/// <summary>
	/// Defines ExchangeRateEnum
	/// </summary>
	public enum ExchangeRateEnum
	{
		/// <summary>
		/// Enum ExchangeRateSingle for value: ExchangeRateSingle
		/// </summary>
		ExchangeRateSingle = 0,

		/// <summary>
		/// Enum ExchangeRatePeriod for value: ExchangeRatePeriod
		/// </summary>
		ExchangeRatePeriod = 1,

		/// <summary>
		/// Enum ExchangeRateBoth for value: ExchangeRateBoth
		/// </summary>
		ExchangeRateBoth = 2
	}
}
