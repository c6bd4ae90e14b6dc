using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Tests.Shared;
using Xunit;

namespace Quaberia.Core.Tests
{
    public class ConnectionEditorTests
    {
        /// <summary>Editors that rightly refuse to read back an empty form before the user signs in (their sign-in is another issue).</summary>
        private static readonly Dictionary<string, string> SignInFirst = new Dictionary<string, string>
        {
            ["AmazonSellerCentralConnection"] = "You must log in to Amazon and generate at least one token.",
            ["AmazonVendorCentralV2Connection"] = "You must log in to Amazon and generate at least one token.",
            ["EbayConnection"] = "You must log in to ebay to obtain a token.",
            ["HubSpotConnection"] = "You must sign in to HubSpot to obtain a token.",
            ["JobAdderConnection"] = "You must log in to Job Adder to obtain a token.",
            ["QuickBooksOnlineConnection"] = "You must sign in to QuickBooks Online to obtain a token.",
            ["SalesforceOAuthConnection"] = "You must sign in to Salesforce to obtain a token.",
            ["PrivateOAuth2Connection"] = "You must select an organisation to connect to (listed after the Xero sign-in).",
        };

        /// <summary>What a user types where a plain text is not enough, by type and box; null: a sign-in field, not kept.</summary>
        private static readonly Dictionary<string, string> Typed = new Dictionary<string, string>
        {
            ["CloudCommerceProConnection.tbBrandID"] = "1234",
            ["PlentyMarketsConnection.txtUsername"] = null,
            ["PlentyMarketsConnection.txtPassword"] = null,
        };

        /// <summary>What an edited connection was saved with, where the new one's values would not tell.</summary>
        private static readonly Dictionary<string, (string Property, string Value)> Saved = new Dictionary<string, (string, string)>
        {
            ["SalesforceDetails"] = ("ApiVersion", "46.0"),
        };

        /// <summary>
        /// Every connection type of the program folder, through the wizard's steps: a new connection, the editor its
        /// ConnectionEditor attribute names (made as ConnectionWizardForm.LoadEditor makes it) shown in a form, a value
        /// typed into each text box, then its Connection read back as Finish does: the connection holds what was typed.
        /// Opened again as an edited connection, it reads back as it was saved (lists of default values included).
        /// </summary>
        [Fact]
        public void EveryConnectionTypeHoldsWhatIsTypedInItsEditorAndKeepsItWhenEdited()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                var file = Path.Combine(WorkflowHost.ProgramFolder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            // The connection types of the program folder's Quaberia.*.dll, as the initialiser finds them.
            var types = Directory.GetFiles(WorkflowHost.ProgramFolder, "Quaberia.*.dll").SelectMany(f => Assembly.LoadFrom(f).GetTypes())
                .Where(t => t.IsClass && t.IsSubclassOf(typeof(Connection)) && !t.IsAbstract).ToList();
            Assert.Empty(SignInFirst.Keys.Except(types.Select(t => t.Name)));
            var failures = new List<string>();
            foreach (var type in types.Where(t => !SignInFirst.ContainsKey(t.Name)))
            {
                try
                {
                    var connection = ConnectionHelper.CreateInstance(type);
                    var typed = Edit(connection, true);
                    var saved = Values(connection);
                    Assert.All(typed, t => Assert.Contains(saved.Values, v => v.Contains(t)));
                    if (Saved.TryGetValue(type.Name, out var save))
                    {
                        type.GetProperty(save.Property).SetValue(connection, save.Value);
                        saved = Values(connection);
                    }
                    Edit(connection, false);
                    Assert.Equal(saved, Values(connection));
                }
                catch (Exception ex)
                {
                    failures.Add(type.FullName + ": " + ex.GetBaseException().Message);
                }
            }
            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
        }

        /// <summary>Shows the connection in its editor, types into each text box when asked, and reads the connection back; returns what was typed.</summary>
        private static List<string> Edit(Connection connection, bool type)
        {
            var attribute = (ConnectionEditorAttribute)connection.GetType().GetCustomAttributes(typeof(ConnectionEditorAttribute), true).FirstOrDefault();
            var editor = attribute == null ? new DefaultConnectionEditor() : (UserControl)Activator.CreateInstance(attribute.Type, attribute.Args);
            var typed = new List<string>();
            using (var form = new Form())
            {
                editor.Dock = DockStyle.Fill;
                form.Controls.Add(editor);
                ((IConnectionEditor)editor).Connection = connection;
                form.Show();
                Application.DoEvents();
                foreach (var box in TextBoxes(editor).Where(b => type && b.Visible && b.Enabled && !b.ReadOnly))
                {
                    // The generic editor's boxes are typed as their properties, other editors' boxes take text.
                    var property = editor is GenericConnectionEditor ? Field<List<PropertyInfo>>(editor, "_properties")[Field<List<Control>>(editor, "_controls").IndexOf(box)] : null;
                    var key = connection.GetType().Name + "." + (property?.Name ?? editor.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(f => f.GetValue(editor) == box)?.Name);
                    var valueType = property == null ? typeof(string) : Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    box.Text = Typed.ContainsKey(key) ? Typed[key] : valueType == typeof(DateTime) ? new DateTime(2030, 1, 2, 3, 4, 5).ToString()
                        : valueType.IsPrimitive || valueType == typeof(decimal) ? (typed.Count + 7).ToString() : "typed " + typed.Count + ".";
                    if (box.Text != string.Empty) typed.Add(box.Text);
                }
                Assert.Same(connection, ((IConnectionEditor)editor).Connection);
            }
            return typed;
        }

        private static T Field<T>(Control editor, string name)
        {
            return (T)typeof(GenericConnectionEditor).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
        }

        /// <summary>The text boxes a user types into (not a property grid's or an up-down's own).</summary>
        private static IEnumerable<TextBox> TextBoxes(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => c.GetType() == typeof(TextBox) ? new[] { (TextBox)c } : TextBoxes(c));
        }

        /// <summary>The connection's settings (properties with a public setter) as text.</summary>
        private static Dictionary<string, string> Values(Connection connection)
        {
            return connection.GetType().GetProperties().Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                .ToDictionary(p => p.Name, p => Convert.ToString(p.GetValue(connection)));
        }
    }
}
