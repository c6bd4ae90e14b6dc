using System.Data.Common;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Database
{
	/// <summary>
	/// The quaberia database factory.
	/// </summary>
	public class QuaberiaDatabaseFactory : IDatabaseFactory<QuaberiaDatabase>
	{
		/// <summary>
		/// The create.
		/// </summary>
		/// <returns>
		/// The <see cref="QuaberiaDatabase"/>.
		/// </returns>
		public QuaberiaDatabase Create()
		{
			return new QuaberiaDatabase();
		}

		/// <summary>
		/// The create.
		/// </summary>
		/// <returns>
		/// The <see cref="QuaberiaDatabase"/>.
		/// </returns>
		/// <param name="connection">
		/// The connection.
		/// </param>
		public QuaberiaDatabase Create(DbConnection connection)
		{
			return new QuaberiaDatabase(connection);
		}

		/// <summary>
		/// The create.
		/// </summary>
		/// <returns>
		/// The <see cref="QuaberiaDatabase"/>.
		/// </returns>
		/// <param name="connection">
		/// The connection.
		/// </param>
		/// <param name="allowIdentityInsert">
		/// The allow identity insert.
		/// </param>
		public QuaberiaDatabase Create(DbConnection connection, bool allowIdentityInsert)
		{
			return new QuaberiaDatabase(connection, allowIdentityInsert);
		}
	}
}
