/*
 * Covers saving and reopening jobs, writing reports and copying the job id. Job state lives in
 * five SQLite tables, which the tests write and read through App.Rows. button9 saves the job, and
 * button12 opens a pending job through the LoadingExistDataTabel dialog. Restart followed by a new
 * SignIn shows that the saved state is reloaded. Dialogs.WhenShown registers its callback before
 * the click that opens the dialog, and the callback then acts on the shown dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace OutlookBatchMigration.Tests
{
    public class JobTests
    {
        [Fact]
        public void SaveJob_WritesTheJobItsFilesAndMailboxes_OnceOnly()
        {
            using (App app = new App("admin@contoso.example", "ann@contoso.example", "bob@contoso.example"))
            {
                app.SignIn("admin@contoso.example", administrator: true);
                // An empty description is enough here, since the file is only saved and never
                // imported.
                sourceFileList file = app.AddPst("ann@contoso.example.pst", "");
                string job = app.Get<TextBox>("textBox1").Text;

                // Saving twice must still leave one JOB row and one MAPPINGTABLE row for this job.
                app.Click("button9_Click");
                app.Click("button9_Click");

                Assert.Equal(1, app.Rows("select * from JOB where JOBNAME=@p0", job).Rows.Count);
                DataTable mapping = app.Rows("select * from MAPPINGTABLE where JOBNAME=@p0", job);
                Assert.Equal(1, mapping.Rows.Count);
                Assert.Equal(file.FilePath, mapping.Rows[0]["PSTFILE"]);
                Assert.Equal("ann@contoso.example", mapping.Rows[0]["MAILBOXNAME"]);
                // SERVERMAILBOXLIST holds all three mailboxes the administrator can see.
                Assert.Equal(3, app.Rows("select * from SERVERMAILBOXLIST where JOBNAME=@p0", job).Rows.Count);
                Assert.Equal("Successcfully Saved", app.Get<Label>("prstatus").Text);

                // Dropping MAPPINGTABLE makes the next save fail, and the status label is expected
                // to name that table.
                app.Rows("drop table MAPPINGTABLE");
                app.Click("button9_Click");

                Assert.Contains("MAPPINGTABLE", app.Get<Label>("prstatus").Text);
            }
        }

        [Fact]
        public void OpenPendingJob_AfterARestart_ListsOnlyTheUsersJobs_AndImportsTheSavedFile()
        {
            using (App app = new App("admin@contoso.example", "mary@contoso.example"))
            {
                app.SignIn("admin@contoso.example", administrator: true);
                sourceFileList file = app.AddPst("mary@contoso.example.pst",
                    "<folder name='Inbox' class='IPF.Note'><message class='IPM.Note' Subject='Hello' DeliveryTime='2024-03-01T09:30:00' Body='b' /></folder>"
                    + "<folder name='Tasks' class='IPF.Task'><message class='IPM.Task' Subject='Send figures' /></folder>");
                // Tasks is unticked before saving, so the resumed import has to use the stored
                // folder filter.
                ImportTests.Map(app, file, applyfilter: true, untick: "Tasks");
                // A fixed job name lets the later queries find this job after the restart.
                app.Get<TextBox>("textBox1").Text = "RESUME01";
                app.Click("button9_Click");
                // A pending job for another login user checks that the dialog lists only the
                // signed-in user's jobs.
                app.Rows("insert into JOB(JOBNAME,JOBSTATUS,LOGINUSERNAME) values('OTHER','PENDING','bob@contoso.example')");

                app.Restart();
                app.SignIn("admin@contoso.example", administrator: true);
                List<string> listed = null;
                // The callback waits until the list has items, then records the job names, selects
                // the first one and presses Next.
                Dialogs.WhenShown<LoadingExistDataTabel>(d => Priv.Get<ObjectListView>(d, "objectListView1").Items.Count > 0, dialog =>
                {
                    ObjectListView jobs = Priv.Get<ObjectListView>(dialog, "objectListView1");
                    listed = jobs.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    jobs.Items[0].Selected = true;
                    Priv.Click(dialog, "buttonNext_Click");
                });
                app.Click("button12_Click");

                Assert.Equal(new[] { "RESUME01" }, listed);
                // Reopening the job restores exactly the saved file into sourceFileListData.
                Assert.Equal(file.FilePath, Assert.Single(app.Get<List<sourceFileList>>("sourceFileListData")).FilePath);

                app.Import();

                string root = Path.Combine(app.Store, "mary@contoso.example", "msgfolderroot");
                Assert.Single(Directory.GetFiles(Path.Combine(root, "Inbox"), "*.xml"));
                Assert.False(Directory.Exists(Path.Combine(root, "Tasks")));
                Assert.Equal("COMPLETED", app.Rows("select STATUS from MAPPINGTABLE where JOBNAME='RESUME01'").Rows[0][0]);
                DataTable folders = app.Rows("select folderFilter from FOLDERLIST where JOBNAME='RESUME01' order by ID");
                // folderFilter is stored as text: True for Inbox and False for the unticked Tasks,
                // in ID order.
                Assert.Equal(new[] { "True", "False" }, folders.Rows.Cast<DataRow>().Select(r => (string)r[0]));
            }
        }

        /// <summary>
        /// Fills every table for one job, then checks both report writers, the form's and the
        /// dialog's, which write to the same path.
        /// </summary>
        [Fact]
        public void Reports_HoldEverySectionWithTheJobsRows()
        {
            using (App app = new App())
            {
                string job = app.Get<TextBox>("textBox1").Text;
                string report = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), job + ".html");
                app.Rows("insert into JOB(JOBNAME,JOBSTATUS,LOGINUSERNAME) values(@p0,'COMPLETED','ann')", job);
                app.Rows("insert into MAPPINGTABLE(JOBNAME,PSTFILE,MAILBOXNAME,STATUS) values(@p0,'/data/apst','ann','COMPLETED')", job);
                app.Rows("insert into FOLDERLIST(JOBNAME,PSTFILE,FOLDERPATH,ItemCount,STATUS) values(@p0,'/data/apst','R&D','3','COMPLETED')", job);
                app.Rows("insert into SAVELOG(JOBNAME,PSTPATH,FOLDERPATH,TotalCount,SavedCount,STATUS,MAILBOXNAME) values(@p0,'/data/apst','R&D','3','3','Success','ann')", job);
                app.Rows("insert into SERVERMAILBOXLIST(JOBNAME,MAILBOX) values(@p0,'ann')", job);
                string[] sections = { "Office365 Migration Job : " + job, "MAPPING TABLE LIST", "MAPPING TABLE FOLDER LIST", "MIGRATION LOGS", "MAILBOX LIST -SERVER LOGIN USER" };
                try
                {
                    // Opening the written file is left to the desktop, which Mono cannot reach.
                    Assert.ThrowsAny<Exception>(() => app.Call("GenrateReport", job));
                    string html = File.ReadAllText(report);
                    Assert.All(sections, s => Assert.Contains("<h2>" + s + "</h2>", html));
                    // The form's report escapes the ampersand in the folder path R&D.
                    Assert.Contains("<td >R&amp;D</td>", html);
                    Assert.Contains("<td >Success</td>", html);

                    using (LoadingExistDataTabel dialog = new LoadingExistDataTabel())
                    {
                        // The dialog reads through the form's SQLite connection, which is set on
                        // its field before the call.
                        dialog.sqlite_conn = app.Get<SQLiteConnection>("sqlite_conn");
                        Assert.ThrowsAny<Exception>(() => Priv.Call(dialog, "GenrateReport", job));
                    }
                    html = File.ReadAllText(report);
                    Assert.All(sections, s => Assert.Contains("<h2>" + s + "</h2>", html));
                    // The dialog's report writes the folder path with a raw ampersand.
                    Assert.Contains("<td >R&D</td>", html);
                    Assert.Contains("<td >ann</td>", html);
                }
                finally
                {
                    // The report goes into the Documents folder under the job name, so it is
                    // deleted even when an assertion fails.
                    File.Delete(report);
                }
            }
        }

        [Fact]
        public void CopyJobId_PutsTheJobIdOnTheClipboard()
        {
            using (App app = new App())
            {
                string job = app.Get<TextBox>("textBox1").Text;
                app.Click("button13_Click");
                // Clicking with an empty textBox1 must leave the clipboard holding the earlier id.
                app.Get<TextBox>("textBox1").Text = "";
                app.Click("button13_Click");

                Assert.Equal(job, Clipboard.GetText());
            }
        }
    }
}
