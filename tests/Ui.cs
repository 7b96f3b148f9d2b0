// Test helper: answers the modal forms (message boxes and dialogs) that a job opens, the way a user would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The jobs share WinForms, the registry and static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Ui
    {
        static readonly FieldInfo MsgText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            ?.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        // Runs body; every message box that opens meanwhile is recorded and answered with reply (default: its
        // first button), every other form is handed to answer (default: closed). Returns the message texts.
        public static List<string> Run(Action body, Action<Form> answer = null, Func<string, DialogResult> reply = null)
        {
            var texts = new List<string>();
            var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (known.Contains(f) || !f.Visible) continue;
                    known.Add(f);
                    if (MsgText != null && MsgText.DeclaringType.IsInstanceOfType(f))
                    {
                        string text = (string)MsgText.GetValue(f);
                        texts.Add(text);
                        var buttons = (MessageBoxButtons)MsgText.DeclaringType.GetField("msgbox_buttons",
                            BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        f.DialogResult = reply != null ? reply(text)
                            : buttons.ToString().StartsWith("Yes") ? DialogResult.Yes : DialogResult.OK;
                    }
                    else if (answer != null) answer(f);
                    else f.Close();
                }
            };
            timer.Start();
            try { body(); }
            finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }

        // Shows a form as its program does (Application.Run) and answers what it opens; ends when it closes
        // or when nothing more happens.
        public static List<string> Show(Form form, Action<Form> answer = null, Func<string, DialogResult> reply = null)
        {
            var done = new Timer { Interval = 1000 };
            done.Tick += (s, e) => { done.Stop(); if (!form.IsDisposed) form.Close(); };
            form.Shown += (s, e) => done.Start();
            try { return Run(() => Application.Run(form), answer, reply); }
            finally { done.Dispose(); }
        }

        // Finds a control of a form by its name.
        public static T Find<T>(Control parent, string name) where T : Control
            => (T)parent.Controls.Find(name, true).First();
    }
}
