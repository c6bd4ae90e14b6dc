// Starts the designer as the program does after its login (databases opened, the user logged in),
// and answers the dialogs that its commands open, as a user would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaberia.Authentication.Core;
using Quaberia.Common.Encryption;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Log;
using Quaberia.Tests.Shared;

namespace Quaberia.UI.Tests
{
    public sealed class DesignerHost : IDisposable
    {
        private static bool _loggedIn;
        private readonly LogDatabase _logDatabase;

        public LogService Log { get; }
        public ReportingService Reporting { get; }
        public Designer Designer { get; private set; }

        /// <summary>Opens the databases and services as Quaberia.App does, logs in as admin, and shows the designer (with the file to open, if any).</summary>
        public DesignerHost(string openFile = "")
        {
            WorkflowHost.Init();
            // The designer runs from the program folder, where the catalogue's task assemblies are.
            AppDomain.CurrentDomain.AssemblyResolve -= FromProgramFolder;
            AppDomain.CurrentDomain.AssemblyResolve += FromProgramFolder;
            WorkflowHost.InitDatabases(truth: true);
            _logDatabase = new LogDatabase(DatabaseConnectionManager.Instance.OpenConnection(DatabaseConnectionHelper.GetLogDatabaseConnection()));
            Log = new LogService(new DatabaseLogRepository(_logDatabase), new DefaultTimeProvider());
            Reporting = new ReportingService(new DatabaseReportingRepository(_logDatabase));
            LogIn();
            Designer = new Designer(openFile, Log, Reporting);
            Designer.Show();
            Application.DoEvents();
        }

        private static Assembly FromProgramFolder(object sender, ResolveEventArgs args)
        {
            var file = Path.Combine(WorkflowHost.ProgramFolder, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }

        /// <summary>Logs in as the admin user of a users.dta written as UserManager.Save does; the previous file is put back.</summary>
        private static void LogIn()
        {
            if (_loggedIn) return;
            var folder = Path.GetDirectoryName(Path.GetDirectoryName(RunTime.SettingsDbFile));
            var file = Path.Combine(folder, "users.dta");
            var previous = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                var admin = new UserManager(folder).CreateNewUser();
                admin.Username = Quaberia.Authentication.Core.Consts.AdminUsername;
                admin.Password = "designer";
                admin.AccessRights.Clear();
                using (var fileStream = File.Create(file))
                using (var stream = EncryptionHelper.Encrypt(fileStream, false))
                {
                    SerializeStreamHelper.Serialize(stream, new List<User> { admin });
                }
                RunTime.LoadUserManager();
                Require(RunTime.UserManager.Login(Quaberia.Authentication.Core.Consts.AdminUsername, "designer").result, "login");
            }
            finally
            {
                if (previous == null) File.Delete(file); else File.WriteAllBytes(file, previous);
            }
            _loggedIn = true;
        }

        private static void Require(bool condition, string what)
        {
            if (!condition) throw new InvalidOperationException(what + " failed");
        }

        /// <summary>Clicks the menu item of the designer with the given name.</summary>
        public void Click(string menuItem)
        {
            MenuItems(Designer.MainMenuStrip.Items).Single(i => i.Name == menuItem).PerformClick();
            Application.DoEvents();
        }

        private static IEnumerable<ToolStripItem> MenuItems(ToolStripItemCollection items)
        {
            foreach (var item in items.Cast<ToolStripItem>().ToList())
            {
                yield return item;
                if (item is ToolStripMenuItem menu)
                    foreach (var inner in MenuItems(menu.DropDownItems)) yield return inner;
            }
        }

        public void Dispose()
        {
            Designer.Close();
            Designer.Dispose();
            Application.DoEvents();
            Reporting.Dispose();
            Log.Dispose();
            _logDatabase.Dispose();
        }

        /// <summary>The controls of a type in a control's tree.</summary>
        public static IEnumerable<T> Find<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T match) yield return match;
                foreach (var inner in Find<T>(child)) yield return inner;
            }
        }

        /// <summary>A private field of a form or control, as its own handlers see it.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Runs each xdotool command (a click or keys on the display, as a user gives them) while the designer handles its messages, and lets it handle what follows.</summary>
        public static void Xdotool(params string[] commands)
        {
            foreach (var command in commands)
            {
                using (var xdotool = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", command) { UseShellExecute = false }))
                {
                    while (!xdotool.WaitForExit(20)) Application.DoEvents();
                }
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(25); }
            }
        }
    }

    /// <summary>
    /// While alive, answers the modal dialogs that open: a handler given for a form type acts on it
    /// (once per form, after it is shown: Mono's Form.shown_raised), message boxes are answered with Yes/OK (or No) and their text recorded,
    /// file dialogs get the file name typed in and are confirmed.
    /// </summary>
    public sealed class DialogAnswerer : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 150 };
        private readonly Dictionary<Type, Action<Form>> _handlers = new Dictionary<Type, Action<Form>>();
        private readonly HashSet<Form> _handled = new HashSet<Form>();

        public List<string> Messages { get; } = new List<string>();
        public Queue<string> FileNames { get; } = new Queue<string>();
        public bool AnswerNo { get; set; }

        public DialogAnswerer()
        {
            _timer.Tick += (s, e) => Answer();
            _timer.Start();
        }

        public DialogAnswerer On<T>(Action<T> handler) where T : Form
        {
            _handlers[typeof(T)] = f => handler((T)f);
            return this;
        }

        private void Answer()
        {
            foreach (Form form in new ArrayList(Application.OpenForms))
            {
                if (!form.Visible || _handled.Contains(form)) continue;
                var typeName = form.GetType().Name;
                if (typeName == "MessageBoxForm")
                {
                    _handled.Add(form);
                    Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    var buttons = DesignerHost.Find<Button>(form).Select(b => b.Text.Replace("&", "")).ToList();
                    form.DialogResult = buttons.Contains("Yes") ? (AnswerNo ? DialogResult.No : DialogResult.Yes) : DialogResult.OK;
                }
                else if (typeName == "DialogForm" && FileNames.Count > 0)
                {
                    _handled.Add(form);
                    var nameLabel = DesignerHost.Find<Label>(form).First(l => l.Text == "File name:");
                    var box = DesignerHost.Find<ComboBox>(form).OrderBy(c => Math.Abs(c.Top - nameLabel.Top)).First();
                    box.Text = FileNames.Dequeue();
                    var confirm = DesignerHost.Find<Button>(form).First(b => b.Text == "Save" || b.Text == "Open");
                    form.BeginInvoke(new Action(confirm.PerformClick));
                }
                else if (_handlers.TryGetValue(form.GetType(), out var handler) && form.Modal && (bool)typeof(Form).GetField("shown_raised", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form))
                {
                    _handled.Add(form);
                    // Posted, so the timer goes on answering the dialogs that the handler's clicks open.
                    form.BeginInvoke(new Action(() => handler(form)));
                }
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
