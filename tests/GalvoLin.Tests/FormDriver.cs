using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GalvoLin.Tests
{
    /// <summary>
    /// Drives a dialog the way FormMain does (ShowDialog), acting on it once it is on screen, and
    /// answers the message boxes it opens.
    /// </summary>
    public static class FormDriver
    {
        /// <summary>
        /// Shows dlg modally, runs act when it is shown, and returns its DialogResult. If act leaves
        /// the dialog open, it is closed with Cancel.
        /// </summary>
        public static DialogResult ShowDialog(Form dlg, Action act)
        {
            dlg.Shown += (s, e) =>
            {
                act();
                if (dlg.Visible && dlg.DialogResult == DialogResult.None)
                {
                    dlg.DialogResult = DialogResult.Cancel;
                }
            };
            return dlg.ShowDialog();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Finds a menu, toolbar or status-bar item by name in any ToolStrip of the form.
        /// </summary>
        public static T FindItem<T>(Control parent, string name) where T : ToolStripItem
        {
            IEnumerable<ToolStripItem> All(ToolStripItemCollection items) =>
                items.Cast<ToolStripItem>().SelectMany(x => new[] { x }.Concat(x is ToolStripDropDownItem d ? All(d.DropDownItems) : Enumerable.Empty<ToolStripItem>()));
            IEnumerable<Control> Controls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
            return (T)Controls(parent).OfType<ToolStrip>().SelectMany(x => All(x.Items)).Single(x => x.Name == name);
        }

        /// <summary>
        /// Runs trigger and, once the first form it opens (e.g. a nested modal dialog) is on screen,
        /// runs act on that form; closes it with Cancel if act leaves it open.
        /// </summary>
        public static void ActOnNewForm(Action trigger, Action<Form> act)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !before.Contains(x) && x.Visible);
                if (f == null)
                {
                    return;
                }
                timer.Stop();
                act(f);
                if (f.Visible && f.DialogResult == DialogResult.None)
                {
                    f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try
            {
                trigger();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Runs act and answers every message box it opens (Mono's MessageBox form); returns their texts.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action act, DialogResult answer = DialogResult.OK)
        {
            var texts = new List<string>();
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(x => !before.Contains(x)).ToList())
                {
                    // Mono's message box draws its text itself and keeps it in msgbox_text.
                    var field = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    if (field == null)
                    {
                        continue;
                    }
                    texts.Add((string)field.GetValue(f));
                    f.DialogResult = answer;
                    f.Close();
                }
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }
    }
}
