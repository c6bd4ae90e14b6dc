// Opens a property's own editor as the property grid opens it when its "..." button is clicked,
// and hands each dialog that the editor shows to the test, which answers it as a user would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Quaberia.Tests.Shared
{
    public static class GridEditor
    {
        /// <summary>
        /// Shows the object in a property grid (sorted alphabetically: Mono's grid leaves out some
        /// categories), selects the property at the path (the names of the nested properties down
        /// to it) and clicks its "..." button; the dialogs that open are answered as by Answer.
        /// </summary>
        public static List<Form> Open(object instance, Action<Form> answer, params string[] path)
        {
            using (var host = new Form())
            using (var grid = new PropertyGrid { Dock = DockStyle.Fill, PropertySort = PropertySort.Alphabetical, SelectedObject = instance })
            {
                host.Controls.Add(grid);
                host.Show();
                var item = grid.SelectedGridItem;
                while (item.Parent != null) item = item.Parent;
                foreach (var name in path)
                {
                    item.Expanded = true;
                    item = Properties(item).First(i => i.PropertyDescriptor.Name == name);
                }
                grid.SelectedGridItem = item;
                var view = typeof(PropertyGrid).GetField("property_grid_view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
                return Answer(() => view.GetType().GetMethod("DialogButtonClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, EventArgs.Empty }), answer);
            }
        }

        /// <summary>Runs open; each modal dialog that opens meanwhile is handed to answer once it is shown. Returns the dialogs in the order they opened.</summary>
        public static List<Form> Answer(Action open, Action<Form> answer)
        {
            var dialogs = new List<Form>();
            Exception failure = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !dialogs.Contains(f)
                        && (bool)typeof(Form).GetField("shown_raised", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).ToList())
                    {
                        dialogs.Add(dialog);
                        dialog.BeginInvoke(new Action(() =>
                        {
                            // A failed check closes the dialogs, so the test ends with it.
                            try { answer(dialog); }
                            catch (Exception ex) { failure = failure ?? ex; dialogs.ForEach(d => d.DialogResult = DialogResult.Cancel); }
                        }));
                    }
                };
                timer.Start();
                open();
            }
            if (failure != null) throw new InvalidOperationException("A dialog was not answered as expected: " + failure.Message, failure);
            return dialogs;
        }

        private static IEnumerable<GridItem> Properties(GridItem parent)
        {
            return parent.GridItems.Cast<GridItem>().SelectMany(i => i.GridItemType == GridItemType.Category ? Properties(i) : new[] { i });
        }
    }
}
