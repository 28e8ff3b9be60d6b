using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Drives the forms as a user would: clicks their buttons and answers the dialogs they open.
/// </summary>
static class UI
{
    public static List<string> Messages = new List<string>();

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    static IEnumerable<Control> All(Control control)
    {
        return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }

    public static Button Button(Form form, string text)
    {
        return All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text);
    }

    /// <summary>
    /// Runs action, answering in turn each dialog it opens: a string is the file to choose in a
    /// file dialog (null cancels it), an Action&lt;Form&gt; is handed any other dialog. A message
    /// box is closed and its text kept in Messages.
    /// </summary>
    public static void Answer(Action action, params object[] answers)
    {
        Queue<object> queue = new Queue<object>(answers);
        HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !seen.Contains(f) && f.Visible && f.Modal);
            if (dialog == null) return;
            seen.Add(dialog);
            if (dialog.GetType().Name != "MessageBoxForm" && queue.Count == 0)
            {
                Messages.Add("unanswered " + dialog.Text);
                dialog.Close();
            }
            else if (dialog.GetType().Name == "MessageBoxForm")
            {
                Messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                dialog.Close();
            }
            else if (dialog.GetType().Name == "DialogForm")
            {
                string file = (string)queue.Dequeue();
                if (file == null) { Button(dialog, "Cancel").PerformClick(); return; }
                All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                All(dialog).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            }
            else
            {
                // Later, so that the dialogs this one opens are answered too.
                Action<Form> answer = (Action<Form>)queue.Dequeue();
                dialog.BeginInvoke((MethodInvoker)(() => answer(dialog)));
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); }
    }

    public static void Click(object form, string item)
    {
        object control = Field<object>(form, item);
        if (control is ToolStripItem) ((ToolStripItem)control).PerformClick();
        else ((Button)control).PerformClick();
    }
}
