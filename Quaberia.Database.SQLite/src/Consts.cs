/*
 * Holds the names used by the SQLite attributes. SystemName groups the tasks and the HelpLink
 * paths feed the HelpLink attributes. Each Task name serves as both the registered task name and
 * that task's default Name, so changing one changes both.
 */
namespace Quaberia.Database.SQLite
{
	internal static class Consts
	{
		internal const string SystemName = "SQLite";

		internal static class HelpLink
		{
			internal const string Connection = "database/sqlite-connection.html";
			internal const string SQLiteExecute = "database/sqlite-execute.html";
			internal const string SQLitelExecuteScalar = "database/sqlite-execute-scalar.html";
			internal const string SQLiteRepeater = "database/sqlite-repeater.html";
			internal const string SQLiteSelect = "database/sqlite-select.html";
		}

		internal static class Task
		{
			internal const string SQLiteExecute = "SQLite Execute";
			internal const string SQLitelExecuteScalar = "SQLite Execute Scalar";
			internal const string SQLiteRepeater = "SQLite Repeater";
			internal const string SQLiteSelect = "SQLite Select";
		}
	}
}
