/*
 * Exposes a task's database connection and its named query parameter values.
 */
namespace Quaberia.Core.Interfaces
{
    using System.Collections.Generic;

    public interface IDatabaseQueryTask
    {
        IDatabaseConnection DatabaseConnection { get; }

        Dictionary<string, object> QueryParameters { get; }
    }
}
