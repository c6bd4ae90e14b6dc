/*
 * Supplies lists of default area names. Each call builds a fresh list, so a caller such as
 * UserManager can append to it without changing what later calls return.
 */
using System.Collections.Generic;

namespace Quaberia.Authentication.Core
{
    internal class DefaultAccessRights
    {
        public static List<string> GetWorkflowAccessRights()
        {
            return new List<string>() { "Connections", "Dashboards", "Encrypted Data", "Settings", "Truth Records", "Workflow History", "Workflows" };
        }

        public static List<string> GetInsightsAccessRights()
        {
            return new List<string>() { "Dance", "Walk", "Run", "Swim" };
        }
    }
}
