/*
 * Shows a borderless dialog that lists one user's saved migration jobs from a SQLite database and
 * hands the chosen job name back to whoever opened it. The caller sets username and sqlite_conn
 * before showing the form and reads jobName after it closes. Cancel and the close picture empty
 * jobName, while Next closes only once a row has set it. On load, a BackgroundWorker passes the
 * JOB query back onto the UI thread to fill the list. The report button writes an HTML page for
 * the selected job from five tables that share its JOBNAME, then opens it.
 */
using BrightIdeasSoftware;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace OutlookBatchMigration
{
    public partial class LoadingExistDataTabel : Form
    {
        //----Start Drag From
        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// Sent with WM_NCLBUTTONDOWN, this hit-test code makes Windows treat the click as a press
        /// on the title bar, which starts a window move; the form has no border and so no real
        /// title bar.
        /// </summary>
        public const int HT_CAPTION = 0x2;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// Set by the caller before the form loads; when it is null or empty, no query runs and the
        /// list stays empty.
        /// </summary>
        public string username { get; set; }
        /// <summary>
        /// Read by the caller after the form closes: the first-column text of the last selected
        /// row, or an empty string after Cancel or the close picture. Clearing the selection does
        /// not reset it.
        /// </summary>
        public string jobName { get; set; }
        /// <summary>
        /// Connection supplied by the caller; every query here uses it, and none opens or closes
        /// it.
        /// </summary>
        public SQLiteConnection sqlite_conn { get; set; }
        /// <summary>
        /// Filled by LoadData and kept for the form's lifetime; it is never cleared.
        /// </summary>
        DataTable JOBTable = new DataTable();
        public LoadingExistDataTabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Emptying jobName before closing tells the caller that nothing was picked, even if a row
        /// had been selected.
        /// </summary>
        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            jobName = "";
            this.Close();
        }

        /// <summary>
        /// Dragging the top panel moves the whole window: the mouse capture the panel took on
        /// button-down is released, then the form is sent a caption press so Windows runs its usual
        /// move loop.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        /// <summary>
        /// Acts as the close box of the borderless form and gives the same result as Cancel.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            jobName = "";
            this.Close();
        }

        private void LoadingExistDataTabel_Load(object sender, EventArgs e)
        {
            // Without a user name the worker is never started, so the dialog opens with an empty
            // list.
            if (!string.IsNullOrEmpty(username))
            {
                // A failed query is shown once loading ends.
                BackgroundWorker workerLoadData = new BackgroundWorker();
                // DoWork runs on a thread-pool thread; LoadData itself sends the real work back to
                // the UI thread.
                workerLoadData.DoWork += LoadData;
                workerLoadData.RunWorkerCompleted += (_, arg) => { if (arg.Error != null) { MessageBox.Show(arg.Error.Message); } };
                workerLoadData.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Runs on the worker thread, where buttonNext.InvokeRequired is true. The query, the
        /// DataTable load and the AddObject calls therefore all run synchronously on the UI thread
        /// through Invoke while the worker waits, because the list control may only be touched from
        /// the thread that created it. If this were called on the UI thread instead, InvokeRequired
        /// would be false and nothing would load.
        /// </summary>
        private void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (buttonNext.InvokeRequired)
            {
                buttonNext.Invoke((MethodInvoker)delegate ()
                {
                    SQLiteCommand query = this.sqlite_conn.CreateCommand();
                    // Binding a parameter keeps the user name out of the SQL text. Rows come back
                    // ordered by JOBSTATUS ascending and keep that order in the list.
                    query.CommandText = "select * from JOB where LOGINUSERNAME=@username order by JOBSTATUS ASC";
                    query.Parameters.AddWithValue("@username", username);
                    SQLiteDataReader query_read = query.ExecuteReader();
                    // Load reads the reader to its end; when no rows match, the table gets its
                    // columns but no rows, and the list stays empty.
                    JOBTable.Load(query_read);
                    foreach (DataRow row in JOBTable.Rows)
                    {
                        // Each DataRow itself is the list's model object; the columns' AspectNames
                        // are the same names the report reads from JOB rows.
                        objectListView1.AddObject(row);
                    }
                });
            }            
        }

        /// <summary>
        /// MultiSelect is off, so SelectedItem is the single chosen row. Its Text is the value in
        /// the first column, JOB NAME, and that becomes jobName.
        /// </summary>
        private void objectListView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (objectListView1 != null)
            {
                OLVListItem selectedItem = objectListView1.SelectedItem;
                if (selectedItem != null)
                {
                    this.jobName = selectedItem.Text;                    
                }

            }
        }

        /// <summary>
        /// Next closes the dialog only when jobName holds a value, so the caller can read it;
        /// without a selection it warns and keeps the form open.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(jobName))
            {
                MessageBox.Show("Please select Pending Jobs");
                return;
            }
            this.Close();
        }

        /// <summary>
        /// Does nothing when no row is selected. It also stores the job in jobName, so pressing
        /// Next afterward returns the same job.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (objectListView1 != null)
            {
                OLVListItem selectedItem = objectListView1.SelectedItem;
                if (selectedItem != null)
                {
                    this.jobName = selectedItem.Text;
                    this.GenrateReport(jobName);
                }
            }
        }
        /// <summary>
        /// Builds one HTML page for the given job and passes its path to Process.Start. Each
        /// section is a heading plus a table whose header names and cell order come from the same
        /// column list. The rows come from a parameterized select on JOBNAME against JOB,
        /// MAPPINGTABLE, FOLDERLIST, SAVELOG and SERVERMAILBOXLIST, in that order. A section with
        /// no rows for the job still gets its header row.
        /// </summary>
        private void GenrateReport(string JOBNAME)
        {
            FileStream fs = null;
            // The file goes to the user's Documents folder, named after the job: Documents\Job1.html,
            // the same file Form1's report writes.
            string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), JOBNAME + ".html");
            try
            {
                // The old report is removed first; if the delete fails the error is dropped and
                // Create empties that file before writing.
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
            }
            catch
            {
            }
            // The stream is handed to a UTF-8 StreamWriter; closing that writer also closes this
            // stream.
            fs = new FileStream(filepath, FileMode.Create);
                    using (StreamWriter writer = new StreamWriter(fs,Encoding.UTF8,512))
                        {
                            StringBuilder msg = new StringBuilder();
                            string tab = "\t";
                            string pageText = "";

                            msg.AppendLine("<html>");
                            msg.AppendLine(tab + "<head>");
                            // The page links Bootstrap and bootstrap-table styles plus jQuery and
                            // Bootstrap scripts from public CDNs, so it shows unstyled when opened
                            // without network access.
                            msg.AppendLine(tab + "<link rel=\"stylesheet\" href=\"https://maxcdn.bootstrapcdn.com/bootstrap/3.3.7/css/bootstrap.min.css\">");
                            msg.AppendLine(tab + "<link rel=\"stylesheet\" href=\"https://cdnjs.cloudflare.com/ajax/libs/bootstrap-table/1.11.0/bootstrap-table.min.css\">");
                            msg.AppendLine(tab + "<script src=\"https://ajax.googleapis.com/ajax/libs/jquery/3.2.1/jquery.min.js\"></script>");
                            msg.AppendLine(tab + "<script src=\"https://maxcdn.bootstrapcdn.com/bootstrap/3.3.7/js/bootstrap.min.js\"></script>");
                            msg.AppendLine(tab + "</head>");
                            msg.AppendLine(tab + "<body>");

                            // The job name is inserted into the heading exactly as given.
                            msg.AppendLine(tab + "<h2>Office365 Migration Job : " + JOBNAME + "</h2>");
                            msg.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\" data-sort-order=\"desc\"  data-toggle=\"table\" >");

                            msg.Append(tab + tab + tab + "<thead>");
                            msg.Append(tab + tab + tab + "<tr>");
                            // These names serve both as header text and as each header's
                            // data-field attribute; the row loop below reads the columns in this
                            // same order so that cells line up under their headers.
                            foreach (string column in new[] { "JOBNAME", "JOBDATE", "JOBLASTMODIFYNAME", "JOBSTATUS", "LOGINUSERNAME" })
                            {
                                msg.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", column);
                            }
                            msg.AppendLine("</tr>");
                            msg.AppendLine("</thead>");
                            DataTable dtJOB = new DataTable();
                            SQLiteCommand query1 = this.sqlite_conn.CreateCommand();
                            // Parameterized on the job name, like the four queries after it;
                            // JOBNAME is the column every section filters on.
                            query1.CommandText = "select * from JOB where JOBNAME=@jobname";
                            query1.Parameters.AddWithValue("@jobname", JOBNAME);
                            SQLiteDataReader read1 = query1.ExecuteReader();
                            dtJOB.Load(read1);

                            foreach (DataRow row in dtJOB.Rows)
                            {
                                // Reading a column by name throws ArgumentException if the table
                                // lacks it; a database null converts to an empty string through
                                // ToString.
                                var values = new[] { row["JOBNAME"].ToString(), row["JOBDATE"].ToString(), row["JOBLASTMODIFYNAME"].ToString(), row["JOBSTATUS"].ToString(), row["LOGINUSERNAME"].ToString() };
                                msg.AppendLine("<tr>");
                                foreach (string value in values)
                                {
                                    msg.AppendFormat("<td>{0}</td>", value);
                                }
                                msg.AppendLine("</tr>");
                            }
                            msg.AppendLine(tab + tab + "</table>");

                            msg.AppendLine(tab + "<h2>MAPPING TABLE LIST</h2>");
                            msg.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\"  data-sort-order=\"desc\" data-toggle=\"table\"  data-sort-name=\"abc\" >");
                            msg.Append(tab + tab + tab + "<thead>");
                            msg.Append(tab + tab + tab + "<tr>");
                            foreach (string column in new[] { "JOBNAME", "PSTFILE", "MAILBOXNAME", "STATUS" })
                            {
                                msg.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", column);
                            }
                            msg.AppendLine("</tr>");
                            msg.AppendLine("</thead>");
                            DataTable dtMAPPINGTABLE = new DataTable();
                            SQLiteCommand query2 = this.sqlite_conn.CreateCommand();
                            query2.CommandText = "select * from MAPPINGTABLE where JOBNAME=@jobname";
                            query2.Parameters.AddWithValue("@jobname", JOBNAME);
                            SQLiteDataReader read2 = query2.ExecuteReader();
                            dtMAPPINGTABLE.Load(read2);
                            foreach (DataRow row in dtMAPPINGTABLE.Rows)
                            {
                                // Four cells in header order: job, PST file, mailbox and status.
                                var values = new[] { row["JOBNAME"].ToString(), row["PSTFILE"].ToString(), row["MAILBOXNAME"].ToString(), row["STATUS"].ToString() };
                                msg.AppendLine("<tr>");
                                foreach (string value in values)
                                {
                                    msg.AppendFormat("<td >{0}</td>", value);
                                }
                                msg.AppendLine("</tr>");
                            }
                            msg.AppendLine(tab + tab + "</table>");

                            msg.AppendLine(tab + "<h2>MAPPING TABLE FOLDER LIST</h2>");
                            msg.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\"  data-sort-order=\"desc\" data-toggle=\"table\"  data-sort-name=\"abc\" >");
                            msg.Append(tab + tab + tab + "<thead>");
                            msg.Append(tab + tab + tab + "<tr>");
                            foreach (string column in new[] { "JOBNAME", "PSTFILE", "FOLDERPATH", "ItemCount", "STATUS" })
                            {
                                msg.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", column);
                            }
                            msg.AppendLine("</tr>");
                            msg.AppendLine("</thead>");

                            DataTable dtFOLDERLIST = new DataTable();
                            SQLiteCommand query3 = this.sqlite_conn.CreateCommand();
                            query3.CommandText = "select * from FOLDERLIST where JOBNAME=@jobname";
                            query3.Parameters.AddWithValue("@jobname", JOBNAME);
                            SQLiteDataReader read3 = query3.ExecuteReader();
                            dtFOLDERLIST.Load(read3);
                            foreach (DataRow row in dtFOLDERLIST.Rows)
                            {
                                // ItemCount is printed as stored, with no number formatting.
                                var values = new[] { row["JOBNAME"].ToString(), row["PSTFILE"].ToString(), row["FOLDERPATH"].ToString(), row["ItemCount"].ToString(), row["STATUS"].ToString() };
                                msg.AppendLine("<tr>");
                                foreach (string value in values)
                                {
                                    msg.AppendFormat("<td >{0}</td>", value);
                                }
                                msg.AppendLine("</tr>");
                            }
                            msg.AppendLine(tab + tab + "</table>");                            
                            msg.AppendLine(tab + "<h2>MIGRATION LOGS</h2>");
                            msg.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\"  data-sort-order=\"desc\" data-toggle=\"table\"  data-sort-name=\"abc\" >");
                            msg.Append(tab + tab + tab + "<thead>");
                            msg.Append(tab + tab + tab + "<tr>");
                            // The page so far is written and flushed in the middle of a row, just
                            // after the MIGRATION LOGS header row opens, and a fresh builder holds
                            // the rest. The line break that WriteLine adds there is whitespace
                            // inside the row, so the page renders as if it were written in one
                            // piece.
                            pageText = msg.ToString();
                            writer.WriteLine(pageText);
                            writer.Flush();
                            msg = new StringBuilder();
                            foreach (string column in new[] { "JOBNAME", "PSTPATH", "FOLDERPATH", "MAILBOXNAME", "TotalCount", "SavedCount", "STATUS" })
                            {
                                msg.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", column);
                            }
                            msg.AppendLine("</tr>");
                            msg.AppendLine("</thead>");

                            DataTable dtSAVELOG = new DataTable();
                            SQLiteCommand query4 = this.sqlite_conn.CreateCommand();
                            query4.CommandText = "select * from SAVELOG where JOBNAME=@jobname";
                            query4.Parameters.AddWithValue("@jobname", JOBNAME);
                            SQLiteDataReader read4 = query4.ExecuteReader();
                            dtSAVELOG.Load(read4);
                            foreach (DataRow row in dtSAVELOG.Rows)
                            {
                                // Seven cells that match the seven headers above; TotalCount and
                                // SavedCount are printed as stored.
                                var values = new[] { row["JOBNAME"].ToString(), row["PSTPATH"].ToString(), row["FOLDERPATH"].ToString(), row["MAILBOXNAME"].ToString(),row["TotalCount"].ToString(), row["SavedCount"].ToString(), row["STATUS"].ToString() };
                                msg.AppendLine("<tr>");
                                foreach (string value in values)
                                {
                                    msg.AppendFormat("<td >{0}</td>", value);
                                }
                                msg.AppendLine("</tr>");
                            }
                            msg.AppendLine(tab + tab + "</table>");
                            msg.AppendLine(tab + "<h2>MAILBOX LIST -SERVER LOGIN USER</h2>");
                            msg.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\"  data-sort-order=\"desc\" data-toggle=\"table\"  data-sort-name=\"abc\" >");
                            msg.Append(tab + tab + tab + "<thead>");
                            msg.Append(tab + tab + tab + "<tr>");
                            foreach (string column in new[] { "JOBNAME", "MAILBOX"})
                            {
                                msg.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", column);
                            }
                            msg.AppendLine("</tr>");
                            msg.AppendLine("</thead>");

                            DataTable dtSERVERMAILBOXLIST= new DataTable();
                            SQLiteCommand query5 = this.sqlite_conn.CreateCommand();
                            // Lists the mailboxes recorded for the job in SERVERMAILBOXLIST, one
                            // row each.
                            query5.CommandText = "select * from SERVERMAILBOXLIST where JOBNAME=@jobname";
                            query5.Parameters.AddWithValue("@jobname", JOBNAME);
                            SQLiteDataReader read5 = query5.ExecuteReader();
                            dtSERVERMAILBOXLIST.Load(read5);
                            foreach (DataRow row in dtSERVERMAILBOXLIST.Rows)
                            {
                                var values = new[] { row["JOBNAME"].ToString(), row["MAILBOX"].ToString()};
                                msg.AppendLine("<tr>");
                                foreach (string value in values)
                                {
                                    msg.AppendFormat("<td >{0}</td>", value);
                                }
                                msg.AppendLine("</tr>");
                            }
                            msg.AppendLine(tab + tab + "</table>");

                            msg.AppendLine(tab + "</body>");                            
                            msg.AppendLine("</html>");
                            // The second write finishes the page, from the open header row to the
                            // closing html tag.
                            pageText = msg.ToString();
                            writer.WriteLine(pageText);
                            writer.Flush();
                            // Closing the writer also closes fs, so the page is complete on disk
                            // before Process.Start opens it.
                            writer.Close();

                            // Process.Start gets the file path itself, so the page opens in
                            // whatever program handles .html files; the call does not wait for it.
                            System.Diagnostics.Process.Start(filepath);            
                        }
            // fs is already closed through the writer; closing a FileStream a second time has no
            // further effect.
            fs.Close();
        }
    }
}
