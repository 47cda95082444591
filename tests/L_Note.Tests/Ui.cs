// Test harness: runs the program's forms on one UI thread, in a fresh working folder with its own database,
// and answers their dialogs the way a user would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace L_Note.Tests
{
    public static class Ui
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static Ui()
        {
            Console.SetIn(TextReader.Null);
        }

        /// <summary>Runs body on an STA thread, in a new working folder whose conf/DB_conf.txt names a new database.</summary>
        public static void Run(Action<string> body)
        {
            string dir = Path.Combine(Path.GetTempPath(), "l_note_test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "conf"));
            File.WriteAllText(Path.Combine(dir, "conf", "DB_conf.txt"), Path.Combine(dir, "L_Note.db") + "\n");
            Directory.SetCurrentDirectory(dir);
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { body(dir); }
                catch (Exception e) { error = e; }
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) { f.Dispose(); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) { throw new Exception(error.Message, error); }
        }

        /// <summary>Run, logged in as user (password = user ID), with the main form shown and a Dialogs answering.</summary>
        public static void RunMain(string user, Action<FormMain, Dialogs, string> body)
        {
            Run(dir =>
            {
                using (var d = new Dialogs())
                {
                    body(Login(user, user, d), d, dir);
                }
            });
        }

        /// <summary>Logs in through FormLogin and shows the main form; null when the login is refused.</summary>
        public static FormMain Login(string id, string password, Dialogs dialogs)
        {
            var login = new FormLogin();
            dialogs.Then(f =>
            {
                Get<TextBox>(f, "textBoxID").Text = id;
                Get<TextBox>(f, "textBoxPWD").Text = password;
                Get<Button>(f, "buttonLOGIN").PerformClick();
                if (f.Visible) { f.Close(); }
            });
            login.ShowDialog();
            FormMain main = login.Main;
            if (main != null) { main.Show(); Application.DoEvents(); }
            return main;
        }

        /// <summary>Runs one SQL statement on the program's database and returns the first value.</summary>
        public static object Sql(string sql)
        {
            using (var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + Program.DbFile()))
            {
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>追加 twice, as a user does: open the detail area, fill it (first tag, subject), save.</summary>
        public static void AddTask(FormMain main, string subject, Action fill = null)
        {
            Call(main, "buttonADD01_Click", null, EventArgs.Empty);
            Get<ComboBox>(main, "comboBoxTAG").SelectedIndex = 0;
            Get<TextBox>(main, "textBoxSUBJECT").Text = subject;
            fill?.Invoke();
            Call(main, "buttonADD01_Click", null, EventArgs.Empty);
        }

        public static void AddParticipant(FormMain main, string id, string minutes)
        {
            Get<ComboBox>(main, "comboBoxUSER").SelectedValue = id;
            Get<TextBox>(main, "textBoxSMANHOUR").Text = minutes;
            Call(main, "buttonPARTICIPANT_Click", null, EventArgs.Empty);
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, All).SetValue(o, value);
        }

        /// <summary>Calls a handler or method of the form by name, as its control would.</summary>
        public static object Call(object o, string name, params object[] args)
        {
            try { return o.GetType().GetMethod(name, All).Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Clicks row <paramref name="row"/> of a grid through its CellContentClick handler.</summary>
        public static void ClickRow(object form, string handler, int row)
        {
            Call(form, handler, null, new DataGridViewCellEventArgs(0, row));
        }
    }

    /// <summary>
    /// Answers each modal dialog as it opens, in order; one with no answer queued is closed with OK (or
    /// closed). Messages keeps "caption|text" of every dialog seen.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        public readonly List<string> Messages = new List<string>();

        public Dialogs()
        {
            timer.Tick += Tick;
            timer.Start();
        }

        public Dialogs Then(Action<Form> answer)
        {
            answers.Enqueue(answer);
            return this;
        }

        /// <summary>Answers the next dialog with the button that gives result.</summary>
        public Dialogs Press(DialogResult result)
        {
            return Then(f => Press(f, result));
        }

        public static void Press(Form f, DialogResult result)
        {
            Button(f, result).PerformClick();
        }

        // Mono's message boxes leave DialogResult unset on some buttons; their text names the result.
        private static Button Button(Form f, DialogResult result)
        {
            return f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == result || b.Text == result.ToString());
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible || !seen.Add(f)) { continue; }
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Messages.Add(f.Text + "|" + (text == null ? "" : text.GetValue(f)));
                Action<Form> answer = answers.Count > 0 ? answers.Dequeue() : Default;
                f.BeginInvoke(answer, f);
            }
        }

        private static void Default(Form f)
        {
            if (Button(f, DialogResult.OK) != null) { Press(f, DialogResult.OK); }
            else { f.Close(); }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
