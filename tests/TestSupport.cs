/*
 * Drives the Form1 window in process by reflection, calling its private handlers and reading its
 * private controls the way a user's clicks would. App makes a temporary working folder and mail
 * store, points EWS_STORE at the store, resets the static exservices field and shows a new Form1.
 * It then pumps the message loop until the license label has text. Dialogs uses WinForms timers,
 * which tick on the UI thread even while a modal dialog's own loop runs, so SignIn and Import can
 * answer the windows the handlers open. App changes the process-wide current directory and
 * environment, which is why the assembly attribute turns off parallel tests.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Exchange_Outlook_Migration_Tool;
using Microsoft.Exchange.WebServices.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookBatchMigration.Tests
{
    /// <summary>
    /// Reaches the private members of a form the way its own handlers do.
    /// </summary>
    internal static class Priv
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, All);
            // The field is looked up first and the property only if no field matches, so a control
            // field wins over a property of the same name.
            return (T)(field != null ? field.GetValue(target) : target.GetType().GetProperty(name, All).GetValue(target));
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, All).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // Single matches on name and argument count only, so two overloads with the same
            // count, or none, throw InvalidOperationException.
            MethodInfo method = target.GetType().GetMethods(All).Single(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrowing the inner exception lets a test see the handler's own exception type
                // rather than TargetInvocationException.
                throw ex.InnerException;
            }
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The program started as Program.Main starts it, in a working folder of its own, with a mail
    /// store holding the given mailboxes.
    /// </summary>
    internal sealed class App : IDisposable
    {
        public Form1 Form;
        /// <summary>
        /// The GUID gives each App a fresh folder, so files left by one test never reach the next.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "obm-" + Guid.NewGuid().ToString("N"));
        public string Store { get { return Path.Combine(Folder, "store"); } }

        public App(params string[] mailboxes)
        {
            foreach (string mailbox in mailboxes)
            {
                // CreateDirectory makes every missing parent, so the first mailbox also creates
                // Folder and Store, for example Folder/store/alice/msgfolderroot.
                Directory.CreateDirectory(Path.Combine(Store, mailbox, "msgfolderroot"));
            }
            // This is needed when no mailboxes are given, because SetCurrentDirectory below fails
            // on a folder that does not exist.
            Directory.CreateDirectory(Store);
            Environment.SetEnvironmentVariable("EWS_STORE", Store);
            Directory.SetCurrentDirectory(Folder);
            Start();
        }

        /// <summary>
        /// Closes the program and starts it again over the same working folder and mail store.
        /// </summary>
        public void Restart()
        {
            Form.Close();
            Form.Dispose();
            Start();
        }

        private void Start()
        {
            // A new process starts with the shared service of Form1.ExchangeService.cs.
            typeof(Form1).GetField("exservices", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new ExchangeService());
            Form = new Form1();
            Form.Show();
            // Form1 fills this label during startup, so a non-empty text marks the form as ready
            // to be clicked.
            Pump(() => Get<Label>("sw_license_status").Text != "");
        }

        public T Get<T>(string name) { return Priv.Get<T>(Form, name); }
        public object Call(string name, params object[] args) { return Priv.Call(Form, name, args); }
        public void Click(string handler) { Priv.Click(Form, handler); }

        public void SignIn(string user, bool administrator = false)
        {
            // The timer is set up before the connect click because the login dialog is modal and
            // blocks that call. Its ticks run inside the dialog's loop, and a ready check that
            // always returns true acts on the first visible LoginOffice365.
            Dialogs.WhenShown<LoginOffice365>(dialog => true, dialog =>
            {
                Priv.Get<TextBox>(dialog, "textBoxUser").Text = user;
                Priv.Get<TextBox>(dialog, "textBoxPassword").Text = "secret";
                Priv.Get<CheckBox>(dialog, "checkBoxAdmin").Checked = administrator;
                Priv.Click(dialog, "buttonLogin_Click");
            });
            Call("buttonConnect_Click", null, null);
        }

        /// <summary>
        /// Writes a file of the PST stand-in in its own folder and lists that folder as button6 does.
        /// </summary>
        public sourceFileList AddPst(string fileName, string folders)
        {
            string dir = Path.Combine(Folder, "files-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, fileName), "<pst>" + folders + "</pst>");
            Call("ListDirectory", dir);
            // ListDirectory appends to sourceFileListData, and the new folder holds only this one
            // file, so the last entry is the one just written.
            return Get<System.Collections.Generic.List<sourceFileList>>("sourceFileListData").Last();
        }

        /// <summary>
        /// Start Importing as button11 runs it, until LoadData has finished.
        /// </summary>
        public void Import(Func<bool> whileRunning = null)
        {
            // The report is written last, once the buttons are given back.
            string report = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Get<TextBox>("textBox1").Text + ".html");
            using (Dialogs.AnswerMessageBoxes())
            {
                Click("button11_Click");
                // Pumping stops only when all three hold together: whileRunning, if given, returns
                // true; the report exists; and button11 is enabled again. The limit is 120
                // seconds.
                Pump(() => (whileRunning == null || whileRunning()) && File.Exists(report) && Get<Button>("button11").Enabled, 120);
            }
            // Deleting the report makes a later Import in the same test wait for a freshly written
            // one.
            File.Delete(report);
        }

        public DataTable Rows(string sql, params object[] values)
        {
            SQLiteCommand command = Get<SQLiteConnection>("sqlite_conn").CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                // Values bind by position, so the SQL must name them @p0, @p1 and so on, in the
                // order given.
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            DataTable table = new DataTable();
            table.Load(command.ExecuteReader());
            return table;
        }

        public static void Pump(Func<bool> until, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until())
            {
                // The condition is checked before any waiting, so a condition that is already true
                // returns at once. Otherwise the assertion fails once the given seconds have
                // passed.
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            // This lets the close messages be handled before the working folder is deleted.
            Application.DoEvents();
            try
            {
                // Any IOException is swallowed and leaves the folder behind in the temp path.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Answers the modal dialogs a person would answer, from a timer of the dialog's own loop.
    /// </summary>
    internal static class Dialogs
    {
        public static void WhenShown<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null && ready(dialog))
                {
                    // The timer is stopped before act runs, because act can click a handler that
                    // pumps messages, and a later tick could otherwise act on the dialog again.
                    timer.Stop();
                    act(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Closes every message box shown until the result is disposed.
        /// </summary>
        public static IDisposable AnswerMessageBoxes()
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Forms are matched by type name, and ToList copies them first because closing a
                // form changes Application.OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    box.Close();
                }
            };
            timer.Start();
            // Disposing the returned timer stops its ticks, which ends the answering when the
            // using block closes.
            return timer;
        }
    }
}
