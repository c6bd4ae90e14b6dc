using System;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
	/// <summary>
	/// The QuickBooks Online environment a connection signs in to and calls.
	/// </summary>
	[Serializable]
	public enum EnvironmentEnum
	{
		Live,
		Sandbox
	}
}
