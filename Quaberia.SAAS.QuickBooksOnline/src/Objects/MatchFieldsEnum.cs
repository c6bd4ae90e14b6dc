using System;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
	/// <summary>
	/// The customer/vendor fields a record can be matched on; each name is the field's name in
	/// QuickBooks queries.
	/// </summary>
	[Serializable]
	public enum MatchFieldsEnum
	{
		DisplayName,
		CompanyName,
		GivenName,
		MiddleName,
		FamilyName,
		PrintOnCheckName
	}
}
