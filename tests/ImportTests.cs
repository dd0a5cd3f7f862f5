/*
 * Drives a whole import from an XML description of a PST file into per-folder item files under the
 * App's store, then checks those files, the form's status controls and the job tables. Each test
 * signs in, registers a file with AddPst, may set mapping choices through Map, then calls Import.
 * Results are read back in two ways: as .xml files under Store/mailbox/msgfolderroot, through Root
 * and Items, and as rows from JOB, MAPPINGTABLE, FOLDERLIST and SAVELOG, through App.Rows. Those
 * rows are keyed by the job name shown in textBox1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace OutlookBatchMigration.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// The one mailbox every test signs in as. Files are named after it, and Root builds the
        /// upload path from it, so changing it moves where Root and Items look.
        /// </summary>
        private const string Mailbox = "ann@contoso.example";

        /// <summary>
        /// Builds count sibling IPM.Note elements with subjects m1 to m&lt;count&gt;, all sharing
        /// one DeliveryTime. For example, Messages(2, "2023-01-01T00:00:00") gives two mails dated
        /// 2023. A count of 0 yields an empty string.
        /// </summary>
        private static string Messages(int count, string date = "2024-03-01T09:30:00")
        {
            return string.Concat(Enumerable.Range(1, count).Select(i => "<message class='IPM.Note' Subject='m" + i + "' DeliveryTime='" + date + "' Body='b' />"));
        }

        /// <summary>
        /// Creates an App that knows only Mailbox and signs in as it without the administrator
        /// flag. The caller owns the App and must dispose it.
        /// </summary>
        private static App SignedIn()
        {
            App app = new App(Mailbox);
            app.SignIn(Mailbox);
            return app;
        }

        /// <summary>
        /// Store/mailbox/msgfolderroot/path. With the default empty path this is the root itself.
        /// Nested folders are passed with a forward slash, as in "Inbox/Projects".
        /// </summary>
        private static string Root(App app, string path = "")
        {
            return Path.Combine(app.Store, Mailbox, "msgfolderroot", path);
        }

        private static XDocument[] Items(App app, string path)
        {
            // Loads every .xml item file directly inside one folder, not its subfolders.
            // Directory.GetFiles throws if the folder was never created, so tests that expect a
            // skipped folder check Directory.Exists instead.
            return Directory.GetFiles(Root(app, path), "*.xml").Select(XDocument.Load).ToArray();
        }

        /// <summary>
        /// Reads the FOLDERLIST status of one folder path in the current job, taking the job name
        /// from textBox1. Rows[0] throws if no row matches, and with several matches the first
        /// returned row is used.
        /// </summary>
        private static string Status(App app, sourceFileList file, string folderPath)
        {
            DataTable rows = app.Rows("select STATUS from FOLDERLIST where JOBNAME=@p0 and FOLDERPATH=@p1", app.Get<TextBox>("textBox1").Text, folderPath);
            return (string)rows.Rows[0][0];
        }

        /// <summary>
        /// Sets the file's choices as the mapping dialog saves them.
        /// </summary>
        internal static void Map(App app, sourceFileList file, bool skipempty = false, bool applyfilter = false, string untick = null, DateTime? from = null, DateTime? to = null)
        {
            // Both flags are written even when false, so a second call replaces earlier choices.
            file.skipempty = skipempty;
            file.applyfilter = applyfilter;
            // The folder list is loaded from the file through the form before the untick step,
            // which filters this list.
            file.Folder = app.Form.GetFileFolderList(file.FilePath);
            // Clears folderFilter on each folder whose folderPath equals untick exactly, for
            // example "Old". With the default null, no folder is unticked.
            file.Folder.Where(f => f.folderPath == untick).ToList().ForEach(f => f.folderFilter = false);
            // The date filter is on only when from is given; passing to alone leaves it off.
            file.datefilter = from != null;
            // A missing bound defaults to today, so from 2024-01-01 with no to gives a range that
            // ends today.
            file.clsDateFiler = new clsDateFilter { startdate = from ?? DateTime.Today, enddate = to ?? DateTime.Today };
        }

        /// <summary>
        /// One file holds five kinds of item: a mail with an attachment in a nested folder, a
        /// contact, an appointment with an attachment, a task and a sticky note. The test checks
        /// each converted item, the folder class markers, and the job, mapping and log rows.
        /// </summary>
        [Fact]
        public void Import_CreatesTheFolders_UploadsEveryKindOfItem_AndLogsIt()
        {
            using (App app = SignedIn())
            {
                sourceFileList file = app.AddPst(Mailbox + ".pst",
                    "<folder name='Inbox' class='IPF.Note'><folder name='Projects' class='IPF.Note'>"
                    + "<message class='IPM.Note' Subject='Budget' DeliveryTime='2024-03-01T09:30:00' Body='Numbers attached.'><attachment FileName='figures.csv'>MSwy</attachment></message></folder></folder>"
                    + "<folder name='Contacts' class='IPF.Contact'><message class='IPM.Contact' Subject='Ann Lee' Body='Met at the fair'>"
                    + "<NameInfo DisplayName='Ann Lee' GivenName='Ann' Surname='Lee' /><ProfessionalInfo CompanyName='Fabrikam' Title='Buyer' />"
                    + "<PhysicalAddresses><WorkAddress City='Lyon' Street='1 Rue Neuve' /></PhysicalAddresses>"
                    + "<ElectronicAddresses><Email1 DisplayName='Ann' EmailAddress='ann@fabrikam.example' /></ElectronicAddresses>"
                    + "<Telephones MobileTelephoneNumber='+33 600 000 000' /></message></folder>"
                    + "<folder name='Calendar' class='IPF.Appointment'><message class='IPM.Appointment' Subject='Review' Location='Room 2' StartDate='2024-03-04T10:00:00' EndDate='2024-03-04T11:00:00'>"
                    + "<attachment FileName='agenda.txt'>YWdlbmRh</attachment></message></folder>"
                    + "<folder name='Tasks' class='IPF.Task'><message class='IPM.Task' Subject='Send figures' StartDate='2024-03-01T00:00:00' DueDate='2024-03-08T00:00:00' /></folder>"
                    + "<folder name='Notes' class='IPF.StickyNote'><message class='IPM.StickyNote' Subject='Call Bob' Body='Call Bob' /></folder>");
                // The target mailbox equals the address the file is named after.
                Assert.Equal(Mailbox, file.Mailbox);

                app.Import();

                Assert.Equal("Completed", app.Get<Button>("button11").Text);
                Assert.Equal("Saving Completed Successfully", app.Get<Label>("prstatus").Text);
                Assert.Equal("COMPLETED", app.Get<ListView>("objectListView1").Items[0].SubItems[2].Text);
                // Each created folder gets a .folderclass file holding the source folder's class.
                Assert.Equal("IPF.Contact", File.ReadAllText(Path.Combine(Root(app, "Contacts"), ".folderclass")));
                Assert.Equal("IPF.Note", File.ReadAllText(Path.Combine(Root(app, "Inbox/Projects"), ".folderclass")));

                XElement mail = Items(app, "Inbox/Projects").Single().Root;
                // The mail is stored as base64 MIME, and decoding it as UTF-8 lets the test search
                // for the subject, body and attachment part.
                string mime = Encoding.UTF8.GetString(Convert.FromBase64String(mail.Element("MimeContent").Value));
                Assert.Contains("Subject: Budget", mime);
                Assert.Contains("Numbers attached.", mime);
                Assert.Contains("filename=\"figures.csv\"", mime);
                // The attachment's content follows its part headers after a blank line, in the
                // same text form it had in the source.
                Assert.Contains("\r\n\r\nMSwy\r\n", mime);
                XElement contact = Items(app, "Contacts").Single().Root;
                Assert.Equal("Ann", contact.Element("GivenName").Value);
                Assert.Equal("Fabrikam", contact.Element("CompanyName").Value);
                Assert.Equal("Buyer", contact.Element("JobTitle").Value);
                // The work address becomes the PhysicalAddress entry keyed Business, and exactly
                // one such entry must exist.
                Assert.Equal("Lyon", contact.Elements("PhysicalAddress").Single(a => (string)a.Attribute("key") == "Business").Attribute("City").Value);
                Assert.Equal("ann@fabrikam.example", contact.Element("EmailAddress").Attribute("Address").Value);
                Assert.Equal("+33 600 000 000", contact.Element("PhoneNumber").Value);
                XElement appointment = Items(app, "Calendar").Single().Root;
                Assert.Equal("Room 2", appointment.Element("Location").Value);
                Assert.Equal("2024-03-04T10:00:00", appointment.Element("Start").Value);
                // Appointment attachments keep the source text unchanged in the Attachment
                // element.
                Assert.Equal("YWdlbmRh", appointment.Element("Attachment").Value);
                XElement task = Items(app, "Tasks").Single().Root;
                Assert.Equal("Send figures", task.Element("Subject").Value);
                Assert.Equal("2024-03-08T00:00:00", task.Element("DueDate").Value);
                // A sticky note keeps its IPM.StickyNote item class on the root element.
                Assert.Equal("IPM.StickyNote", Items(app, "Notes").Single().Root.Attribute("ItemClass").Value);

                string job = app.Get<TextBox>("textBox1").Text;
                Assert.Equal("COMPLETED", app.Rows("select JOBSTATUS from JOB where JOBNAME=@p0", job).Rows[0][0]);
                Assert.Equal("COMPLETED", app.Rows("select STATUS from MAPPINGTABLE where JOBNAME=@p0", job).Rows[0][0]);
                // SAVELOG gets one row per folder in traversal order, with each parent before its
                // child and backslash-separated paths.
                DataTable log = app.Rows("select FOLDERPATH, TotalCount, SavedCount, STATUS from SAVELOG where JOBNAME=@p0 order by ID", job);
                Assert.Equal(new[] { "Inbox", "Inbox\\Projects", "Contacts", "Calendar", "Tasks", "Notes" }, log.Rows.Cast<DataRow>().Select(r => (string)r[0]));
                Assert.All(log.Rows.Cast<DataRow>(), r => Assert.Equal("Success", r[3]));
                // Row 1 is Inbox\Projects. Its single mail gives a SavedCount of "1", and the
                // counts are stored as text.
                Assert.Equal("1", log.Rows[1][2]);
            }
        }

        /// <summary>
        /// A demo run uploads 30 of 35 mails in one folder and logs a SavedCount of 30.
        /// </summary>
        [Fact]
        public void Demo_UploadsAtMost30ItemsAFolder()
        {
            using (App app = SignedIn())
            {
                app.AddPst(Mailbox + ".pst", "<folder name='Inbox' class='IPF.Note'>" + Messages(35) + "</folder>");

                app.Import();

                Assert.Equal(30, Items(app, "Inbox").Length);
                // There is no job filter here; the one folder gives the only SAVELOG row in this
                // App's database.
                Assert.Equal("30", app.Rows("select SavedCount from SAVELOG").Rows[0][0]);
            }
        }

        /// <summary>
        /// Two mails dated 2023 fall outside 2024-01-01 to 2024-12-31, and three dated 2024-03-01
        /// fall inside it, so exactly three files are expected.
        /// </summary>
        [Fact]
        public void DateFilter_UploadsOnlyTheItemsInTheRange()
        {
            using (App app = SignedIn())
            {
                sourceFileList file = app.AddPst(Mailbox + ".pst", "<folder name='Inbox' class='IPF.Note'>" + Messages(2, "2023-01-01T00:00:00") + Messages(3) + "</folder>");
                Map(app, file, from: new DateTime(2024, 1, 1), to: new DateTime(2024, 12, 31));

                app.Import();

                Assert.Equal(3, Items(app, "Inbox").Length);
            }
        }

        /// <summary>
        /// With skipempty set, a folder with no items gets no directory and the status SKIPED,
        /// while the folder holding a mail completes.
        /// </summary>
        [Fact]
        public void SkipEmpty_LeavesEmptyFoldersOut()
        {
            using (App app = SignedIn())
            {
                sourceFileList file = app.AddPst(Mailbox + ".pst", "<folder name='Inbox' class='IPF.Note'>" + Messages(1) + "</folder><folder name='Empty' class='IPF.Note' />");
                Map(app, file, skipempty: true);

                app.Import();

                Assert.False(Directory.Exists(Root(app, "Empty")));
                Assert.Equal("SKIPED", Status(app, file, "Empty"));
                Assert.Equal("COMPLETED", Status(app, file, "Inbox"));
            }
        }

        /// <summary>
        /// Under applyfilter, an unticked folder is neither created nor uploaded, and its status is
        /// SKIPED-BYUSER.
        /// </summary>
        [Fact]
        public void FolderFilter_SkipsTheUntickedFolder()
        {
            using (App app = SignedIn())
            {
                sourceFileList file = app.AddPst(Mailbox + ".pst", "<folder name='Inbox' class='IPF.Note'>" + Messages(1) + "</folder><folder name='Old' class='IPF.Note'>" + Messages(1) + "</folder>");
                Map(app, file, applyfilter: true, untick: "Old");

                app.Import();

                Assert.False(Directory.Exists(Root(app, "Old")));
                Assert.Single(Items(app, "Inbox"));
                Assert.Equal("SKIPED-BYUSER", Status(app, file, "Old"));
            }
        }

        [Fact]
        public void Abort_StopsTheUpload_AndMarksTheJob()
        {
            using (App app = SignedIn())
            {
                // Twenty folders of ten mails each leave plenty of work still pending when the
                // abort lands.
                app.AddPst(Mailbox + ".pst", string.Concat(Enumerable.Range(1, 20).Select(i => "<folder name='F" + i + "' class='IPF.Note'>" + Messages(10) + "</folder>")));
                bool aborted = false;
                // Abort is pressed while the first mail of F1 is being saved.
                app.Get<Label>("prstatus").TextChanged += (sender, e) =>
                {
                    // The flag limits this to one click, since later folders also show "Saving
                    // Message 1/".
                    if (!aborted && app.Get<Label>("prstatus").Text.Contains("Saving Message 1/"))
                    {
                        app.Click("button10_Click");
                        aborted = true;
                    }
                };

                // Import receives a condition that reads the flag set by the handler.
                app.Import(() => aborted);

                // Counts item files one level below the root, which covers every top-level folder.
                // Only the mail being saved at the click is expected.
                int uploaded = Directory.GetDirectories(Root(app)).Sum(d => Directory.GetFiles(d, "*.xml").Length);
                Assert.Equal(1, uploaded);
                // After the abort, the job is still marked COMPLETED, while the mapping row stays
                // PROCESSING and F1's log row stays Loading.
                Assert.Equal("COMPLETED", app.Rows("select JOBSTATUS from JOB").Rows[0][0]);
                Assert.Equal("PROCESSING", app.Rows("select STATUS from MAPPINGTABLE").Rows[0][0]);
                Assert.Equal("Loading", app.Rows("select STATUS from SAVELOG where FOLDERPATH='F1'").Rows[0][0]);
            }
        }

        [Fact]
        public void MissingOrUnreadableFile_IsNotMarkedCompleted()
        {
            using (App app = SignedIn())
            {
                // The file is registered first and then deleted, so it is in the list but absent
                // on disk when the import runs.
                File.Delete(app.AddPst(Mailbox + "-gone.pst", "<folder name='Inbox' class='IPF.Note'>" + Messages(1) + "</folder>").FilePath);
                // The folder element is never closed, so the file cannot be parsed.
                app.AddPst(Mailbox + "-broken.pst", "<folder name='Inbox' class='IPF.Note'>");

                app.Import();

                // Ordering by ID gives the rows in the order the files were added.
                DataTable rows = app.Rows("select STATUS from MAPPINGTABLE order by ID");
                Assert.Equal("File not found", rows.Rows[0][0]);
                Assert.Contains("not a stand-in PST document", (string)rows.Rows[1][0]);
            }
        }
    }
}
