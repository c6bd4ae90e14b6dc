// Opens a property's own editor as the designer's property grid does when its "..." or drop-down
// button is clicked (Mono's PropertyGridView.DialogButtonClicked / DropDownEdit), and acts on the
// dialog or drop-down it shows, as a user would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Quaberia.Tests.Shared
{
    public static class LoopGridEditor
    {
        /// <summary>
        /// Shows the object in a property grid, selects the property at the path (property names,
        /// each inside the one before), clicks its editor button and, once the editor's window (the
        /// dialog, or the drop-down's form) is shown, runs the action on it. False if no window opened.
        /// </summary>
        public static bool Open(object instance, Action<Form> onWindow, params string[] path)
        {
            using (var host = new Form { Width = 500, Height = 600 })
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            using (var click = new System.Windows.Forms.Timer { Interval = 300 })
            {
                var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = instance };
                host.Controls.Add(grid);
                bool opened = false;
                // Clicked from the host's own message loop once it has settled, as in the designer
                // (Mono's timers, which answer the editor's window, tick only inside one).
                click.Tick += (sender, args) =>
                {
                    click.Stop();
                    GridItem item = grid.SelectedGridItem;
                    while (item.Parent != null) item = item.Parent;
                    foreach (var name in path)
                    {
                        item.Expanded = true;
                        item = All(item).First(i => i.PropertyDescriptor?.Name == name);
                    }
                    grid.SelectedGridItem = item;

                    var view = typeof(PropertyGrid).GetField("property_grid_view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
                    var dropDown = (Form)view.GetType().GetField("dropdown_form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                    var before = new ArrayList(Application.OpenForms);
                    timer.Tick += (s, e) =>
                    {
                        var window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !before.Contains(f)) ?? (dropDown.Visible ? dropDown : null);
                        if (window == null) return;
                        timer.Stop();
                        opened = true;
                        onWindow(window);
                    };
                    timer.Start();
                    var style = ((UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor))).GetEditStyle();
                    view.GetType().GetMethod(style == UITypeEditorEditStyle.Modal ? "DialogButtonClicked" : "DropDownEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(view, style == UITypeEditorEditStyle.Modal ? new object[] { null, EventArgs.Empty } : new object[0]);
                    timer.Stop();
                    host.Close();
                };
                host.Shown += (s, e) => click.Start();
                host.ShowDialog();
                return opened;
            }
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
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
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

        private static IEnumerable<GridItem> All(GridItem item)
        {
            foreach (GridItem child in item.GridItems)
            {
                yield return child;
                foreach (var inner in All(child)) yield return inner;
            }
        }
    }
}
