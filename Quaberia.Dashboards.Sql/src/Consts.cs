/*
 * Shared display-name and description text for the SQL dashboards' connection property attributes.
 */
namespace Quaberia.Dashboards.Sql
{
	public static class Consts
	{
		public static class Setting
		{
			public const string Connection = "Connection";

			public const string ConnectionDescription = "The connection to the database.";
		}
	}
}
