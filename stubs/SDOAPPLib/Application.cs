// Stands in for the Sage 50 (UK) application COM library (SDOAPPLib): the launch services that tell
// whether the accounts program runs, and the screens it shows. No accounts program runs on this
// machine, so ApplicationRunning looks for its process and the screens open nothing.
using System.Collections.Generic;
using System.Diagnostics;

namespace SDOAPPLib
{
    public class LaunchServices15
    {
        /// <summary>Whether the accounts program (Sage.exe) is running.</summary>
        public bool ApplicationRunning
        {
            get { return Process.GetProcessesByName("Sage").Length > 0; }
        }
    }

    public class Control
    {
        public string Text { get; set; }
    }

    public class Controls
    {
        private readonly Dictionary<int, Control> _items = new Dictionary<int, Control>();

        public Control Item(int id)
        {
            Control control;
            if (!_items.TryGetValue(id, out control))
            {
                _items[id] = control = new Control();
            }
            return control;
        }
    }

    public class Dialog
    {
        public Controls Controls { get; } = new Controls();
    }

    /// <summary>The purchase order screen of the accounts program.</summary>
    public class Pop10
    {
        public object Record { get; set; }

        public Dialog Show(object record)
        {
            return new Dialog();
        }

        public void ShowApplication(int windowState)
        {
        }
    }
}
