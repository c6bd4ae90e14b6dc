// Answers the dialogs a workflow opens on the test thread: a timer on that thread finds the newest
// open form (Application.OpenForms) and acts on it, one step per dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Quaberia.UserInterface.Tests
{
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 300 };
        private readonly Queue<Action<Form>> _steps;
        private Form _answered;

        /// <summary>Texts of the dialogs answered, in order.</summary>
        public List<string> Seen { get; } = new List<string>();

        public Dialogs(params Action<Form>[] steps)
        {
            _steps = new Queue<Action<Form>>(steps);
            _timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null || form == _answered || _steps.Count == 0) return;
                _answered = form;
                Seen.Add(form.Text + ": " + string.Join(" ", All(form).OfType<Label>().Select(l => l.Text)));
                _steps.Dequeue()(form);
            };
            _timer.Start();
        }

        public static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Clicks the button whose text, without its access key, is the given one.</summary>
        public static Action<Form> Click(string button) => form => All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();

        /// <summary>Types the text into the dialog's text box and clicks OK.</summary>
        public static Action<Form> Enter(string text) => form => { All(form).OfType<TextBox>().First(t => t.Visible).Text = text; Click("OK")(form); };

        public void Dispose() => _timer.Dispose();
    }
}
