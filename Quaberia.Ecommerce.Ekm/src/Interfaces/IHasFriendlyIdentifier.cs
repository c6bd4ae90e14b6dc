namespace Quaberia.Ecommerce.Ekm.Interfaces
{
	/// <summary>
	/// A record that can name itself in log messages; null lets the caller fall back to its type
	/// and ids.
	/// </summary>
	public interface IHasFriendlyIdentifier
	{
		string GetFriendlyRecordIdentifier();
	}
}
