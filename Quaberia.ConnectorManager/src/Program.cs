using System;
using System.Windows.Forms;

namespace Quaberia.ConnectorManager
{
    internal static class Program
    {
        /// <summary>
        /// Shows the connector manager.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new ConnectorManager());
        }
    }
}
