// Opens a property's own editor as the property grid opens it when its "..." or drop-down button is
// clicked (Mono's PropertyGridView.DialogButtonClicked / DropDownEdit), and hands each dialog or
// drop-down that the editor shows to the test, which answers it as a user would.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Quaberia.Tests.Shared
{
    public static class GridEditor
    {
        /// <summary>
        /// Runs the action with the program's users loaded, as the program loads them at its start (the
        /// value form reads their rights); put back after, since the other tests run as if none were loaded.
        /// </summary>
        public static T WithUsers<T>(Func<T> action)
        {
            Quaberia.Core.RunTime.LoadUserManager();
            try
            {
                return action();
            }
            finally
            {
                typeof(Quaberia.Core.RunTime).GetProperty("UserManager").GetSetMethod(true).Invoke(null, new object[] { null });
            }
        }

        /// <summary>
        /// Shows the object in a property grid by categories, as the designer does, selects the
        /// property at the path (the names of the nested properties down to it) and clicks its "..."
        /// or drop-down button; the dialogs, or the drop-down, that open are answered as by Answer.
        /// </summary>
        public static List<Form> Open(object instance, Action<Form> answer, params string[] path)
        {
            using (var host = new Form { Width = 500, Height = 600 })
            using (var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = instance })
            {
                host.Controls.Add(grid);
                // Clicked from the host's own message loop once it is shown, as in the designer (Mono's
                // drop-down closes on a paint or activation of the host that is still queued).
                return Answer(() => host.ShowDialog(), form =>
                {
                    if (form != host)
                    {
                        answer(form);
                        return;
                    }
                    var item = grid.SelectedGridItem;
                    while (item.Parent != null) item = item.Parent;
                    foreach (var name in path)
                    {
                        item.Expanded = true;
                        item = Properties(item).First(i => i.PropertyDescriptor.Name == name);
                    }
                    grid.SelectedGridItem = item;
                    var view = typeof(PropertyGrid).GetField("property_grid_view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
                    bool modal = ((UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor))).GetEditStyle() == UITypeEditorEditStyle.Modal;
                    view.GetType().GetMethod(modal ? "DialogButtonClicked" : "DropDownEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(view, modal ? new object[] { null, EventArgs.Empty } : null);
                    host.Close();
                }).Skip(1).ToList();
            }
        }

        /// <summary>Runs open; each window (dialog or drop-down) that opens meanwhile is handed to answer once it is shown. Returns the windows in the order they opened.</summary>
        public static List<Form> Answer(Action open, Action<Form> answer)
        {
            var dialogs = new List<Form>();
            Exception failure = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !dialogs.Contains(f)
                        && (bool)typeof(Form).GetField("shown_raised", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).ToList())
                    {
                        dialogs.Add(dialog);
                        dialog.BeginInvoke(new Action(() =>
                        {
                            // A failed check closes the dialogs, so the test ends with it.
                            try { answer(dialog); }
                            catch (Exception ex) { failure = failure ?? ex; dialogs.ForEach(d => d.Hide()); }
                        }));
                    }
                };
                timer.Start();
                open();
            }
            if (failure != null) throw new InvalidOperationException("A dialog was not answered as expected: " + failure.Message, failure);
            return dialogs;
        }

        /// <summary>
        /// Clicks a point of a control and types into its window as a user does, through the display
        /// (xdotool), one input at a time while the window's own message loop runs: each input is text
        /// typed, or a key name in braces ("{Tab}"). Once the condition holds (or 20 seconds have
        /// passed), runs the last step.
        /// </summary>
        public static void Use(Control control, Point at, Func<bool> until, Action then, params string[] input)
        {
            var window = control.FindForm();
            var point = window.PointToClient(control.PointToScreen(at));
            string id = " --window " + window.Handle.ToInt64() + " ";
            var steps = new Queue<string>(new[] { "mousemove" + id + point.X + " " + point.Y + " click 1" }
                .Concat(input.Select(i => i.StartsWith("{") ? "key" + id + i.Trim('{', '}') : "type" + id + "\"" + i + "\"")));
            var end = DateTime.MaxValue;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                if (steps.Count > 0)
                {
                    using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", steps.Dequeue()) { UseShellExecute = false }))
                    {
                        xdotool.WaitForExit();
                    }
                    end = DateTime.Now.AddSeconds(20);
                }
                else if (until() || DateTime.Now > end)
                {
                    timer.Dispose();
                    then();
                }
            };
            timer.Start();
        }

        private static IEnumerable<GridItem> Properties(GridItem parent)
        {
            return parent.GridItems.Cast<GridItem>().SelectMany(i => i.GridItemType == GridItemType.Category ? Properties(i) : new[] { i });
        }
    }
}
