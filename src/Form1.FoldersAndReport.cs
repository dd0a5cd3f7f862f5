/*
 * Walks a personal storage file's folder tree depth-first into the shared FolderList, giving each
 * folder a cleaned backslash path, its item count and a set filter flag. GetFileFolderList is the
 * entry point: it resets FolderList, opens the file, and lets RootFolderData and GetSubFolderData
 * fill the list. GetFolderInfo later finds a folder in such a list by that cleaned path, so it
 * works only if both sides use the same cleaning. GenrateReport reads five tables for one job
 * through the shared sqlite_conn, writes them as an HTML page in the Documents folder and opens
 * it. sqlRecordCount counts the rows a query returns.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using Microsoft.Identity.Client;
using System.Management;
using Microsoft.Exchange.WebServices.Data;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace OutlookBatchMigration
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Adds each direct child of the root, not the root itself, then recurses into it. A folder
        /// that throws before the recursive call is skipped along with its whole subtree, and the
        /// loop carries on with the next sibling.
        /// </summary>
        private void RootFolderData(PersonalStorage personalStorage)
        {
            foreach (FolderInfo folderInfo in personalStorage.RootFolder.GetSubFolders())
            {
                try
                {
                    int SubFolderMessageCount = folderInfo.ContentCount;

                    clsFolderList F = new clsFolderList();
                    F.folderInfo = folderInfo;
                    F.folderPath = folderInfo.RetrieveFullPath();
                    // The cleaning steps run in order and each is a single pass. For example, "Top
                    // of Personal Folders\Inbox\ Sub" loses its prefix to give "Inbox\ Sub", and
                    // the "\ " step then gives "Inbox\Sub". Forward slashes are dropped, not
                    // turned into separators, so "Sent/Old" becomes "SentOld".
                    F.folderPath = F.folderPath.Replace("/", "");
                    F.folderPath = F.folderPath.Replace(@"Top of Personal Folders\", "");
                    F.folderPath = F.folderPath.Replace(@"Top of Outlook data file\", "");
                    F.folderPath = F.folderPath.Replace(@"\Root - Mailbox", "");
                    F.folderPath = F.folderPath.Replace(@"\IPM_SUBTREE", "");
                    F.folderPath = F.folderPath.Replace(@"\Root - Public", "");
                    F.folderPath = F.folderPath.Replace(@"\NON_IPM_SUBTREE", "");
                    // This step runs after the marker strings are removed, so a doubled separator
                    // left by a removal is collapsed to one.
                    F.folderPath = F.folderPath.Replace(@"\\", @"\");
                    // Apostrophes are removed, so "Bob's" is stored as "Bobs". A lookup must use
                    // this stripped form.
                    F.folderPath = F.folderPath.Replace("'", "");
                    F.folderPath = F.folderPath.Replace(@"\ ", @"\");
                    F.folderPath = F.folderPath.Replace(@" \", @"\");
                    F.itemCount = SubFolderMessageCount;
                    F.folderFilter = true;
                    // A path that cleans down to empty is left out of the list. Its children are
                    // still walked, because the recursive call sits outside this check.
                    if (!string.IsNullOrEmpty(F.folderPath))
                    {
                        FolderList.Add(F);
                    }
                    GetSubFolderData(personalStorage, folderInfo);
                }
                catch
                {

                }

            }
        }
        /// <summary>
        /// Recursive counterpart of RootFolderData with the same cleaning steps. A change to one
        /// copy must be made in the other, or lookups by path will mismatch between top-level
        /// folders and deeper ones. The outer try covers a failing GetSubFolders on this folder;
        /// the inner try skips a single child and its subtree.
        /// </summary>
        private void GetSubFolderData(PersonalStorage personalStorage, FolderInfo SubfolderInfo)
        {
            try
            {
                foreach (FolderInfo folderInfo in SubfolderInfo.GetSubFolders())
                {
                    try
                    {
                        int SubFolderMessageCount = folderInfo.ContentCount;

                        clsFolderList F = new clsFolderList();
                        F.folderInfo = folderInfo;
                        F.folderPath = folderInfo.RetrieveFullPath();
                        F.folderPath = F.folderPath.Replace("/", "");
                        F.folderPath = F.folderPath.Replace(@"Top of Personal Folders\", "");
                        F.folderPath = F.folderPath.Replace(@"Top of Outlook data file\", "");
                        F.folderPath = F.folderPath.Replace(@"\Root - Mailbox", "");
                        F.folderPath = F.folderPath.Replace(@"\IPM_SUBTREE", "");
                        F.folderPath = F.folderPath.Replace(@"\Root - Public", "");
                        F.folderPath = F.folderPath.Replace(@"\NON_IPM_SUBTREE", "");
                        F.folderPath = F.folderPath.Replace(@"\\", @"\");
                        F.folderPath = F.folderPath.Replace("'", "");
                        F.folderPath = F.folderPath.Replace(@"\ ", @"\");
                        F.folderPath = F.folderPath.Replace(@" \", @"\");
                        F.itemCount = SubFolderMessageCount;
                        F.folderFilter = true;

                        if (!string.IsNullOrEmpty(F.folderPath))
                        {
                            FolderList.Add(F);
                        }
                        GetSubFolderData(personalStorage, folderInfo);
                    }
                    catch
                    {

                    }

                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Reads one source file's folders through RootFolderData, for the mapping dialog.
        /// </summary>
        public List<clsFolderList> GetFileFolderList(string filePath)
        {
            // Starts from a new list so folders from a previously read file are not mixed in. The
            // list returned is the same object as the field.
            FolderList = new List<clsFolderList>();
            // The storage is opened for the walk only and disposed when the using block ends.
            using (PersonalStorage storage = PersonalStorage.FromFile(filePath))
            {
                RootFolderData(storage);
            }
            return FolderList;
        }
        /// <summary>
        /// Loads every row of the query into a DataTable and returns how many there are. It returns
        /// 0 when conn is null, when the query returns nothing, or when it throws. A query that
        /// returns 3 rows gives 3. A "select count(*)" query gives 1, because it returns a single
        /// row whatever the count.
        /// </summary>
        private int sqlRecordCount(SQLiteConnection conn, string sqlquery)
        {
            int sqlRowCount = 0;
            try
            {
                if (conn != null)
                {
                    var dataTable = new DataTable();
                    SQLiteCommand SqliteCmd1 = conn.CreateCommand();
                    SqliteCmd1.CommandText = sqlquery;
                    SQLiteDataReader DataReader1 = SqliteCmd1.ExecuteReader();
                    dataTable.Load(DataReader1);
                    if (dataTable.Rows.Count > 0)
                    {
                        sqlRowCount = dataTable.Rows.Count;
                        dataTable.Clear();
                    }
                }
            }
            catch (Exception)
            {

            }
            return sqlRowCount;
        }
        /// <summary>
        /// Builds the report in five sections: job, mapping table, folder list, migration logs and
        /// server mailbox list. Each section is a table filled from a query filtered on JOBNAME. No
        /// exception is caught after the file is created, so a failed query or a missing column
        /// ends the method with a partly written file.
        /// </summary>
        private void GenrateReport(string JOBNAME)
        {

            FileStream aFile=null;
            // The report goes to the user's Documents folder, where a user without administrator
            // rights may write, so a job named "Job1" gives Documents\Job1.html. JOBNAME must be
            // valid in a file name.
            string outputPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), JOBNAME + ".html");
            try
            {
                // A failed delete is ignored, and the report is still written over the same path
                // below.
                if (File.Exists(outputPath))
                {
                    File.Delete(outputPath);
                }
            }
            catch
            {

            }


            // FileMode.Create truncates any file still at the path, so a report left behind by a
            // failed delete is fully overwritten.
            aFile = new FileStream(outputPath, FileMode.Create);
            // The writer wraps aFile and closes it when it is closed or disposed.
            using (var logFile = new StreamWriter(aFile, Encoding.UTF8, 512))
            {
                var s = new StringBuilder();

                // Holds a single tab character, used only to indent the generated markup.
                string tab = "	";
                string dataStr = "";


                s.AppendLine("<html>");
                s.AppendLine(tab + "<head>");

                // The stylesheets and scripts are fetched by the browser when the page opens, so
                // the page shows unstyled without network access.
                s.AppendLine(tab + "<link rel=\"stylesheet\" href=\"https://maxcdn.bootstrapcdn.com/bootstrap/3.3.7/css/bootstrap.min.css\">");
                s.AppendLine(tab + "<link rel=\"stylesheet\" href=\"https://cdnjs.cloudflare.com/ajax/libs/bootstrap-table/1.11.0/bootstrap-table.min.css\">");

                s.AppendLine(tab + "<script src=\"https://ajax.googleapis.com/ajax/libs/jquery/3.2.1/jquery.min.js\"></script>");
                s.AppendLine(tab + "<script src=\"https://maxcdn.bootstrapcdn.com/bootstrap/3.3.7/js/bootstrap.min.js\"></script>");
                s.AppendLine(tab + "</head>");

                s.AppendLine(tab + "<body>");

                //Jobs
                s.AppendLine(tab + "<h2>Office365 Migration Job : " + System.Net.WebUtility.HtmlEncode(JOBNAME) + "</h2>");
                // The data-toggle and data-sort attributes on these tables are markup for the
                // bootstrap-table library. Its stylesheet is linked above.
                s.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\" data-sort-order=\"desc\"  data-toggle=\"table\" >");
                s.Append(tab + tab + tab + "<thead>");
                s.Append(tab + tab + tab + "<tr>");
                // Each heading is written both as the data-field name and as the visible text. The
                // headings are fixed literals, so they are not encoded.
                foreach (var heading in new[] { "JOBNAME", "JOBDATE", "JOBLASTMODIFYNAME", "JOBSTATUS", "LOGINUSERNAME" })
                {
                    s.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", heading);
                }
                s.AppendLine("</tr>");
                s.AppendLine("</thead>");

                var dataTable = new DataTable();
                SQLiteCommand SqliteCmd1 = sqlite_conn.CreateCommand();
                // JOBNAME is passed as a parameter, so its text cannot change the SQL. When no row
                // matches, the table has a header and no body rows.
                SqliteCmd1.CommandText = "select * from JOB where JOBNAME=@JOBNAME";
                SqliteCmd1.Parameters.AddWithValue("@JOBNAME", JOBNAME);
                SQLiteDataReader DataReader1 = SqliteCmd1.ExecuteReader();
                dataTable.Load(DataReader1);
                foreach (DataRow row in dataTable.Rows)
                {
                    // Calling ToString on a DBNull value gives an empty string, so null columns
                    // show as blank cells. A column name absent from the table makes the DataRow
                    // indexer throw.
                    var cells = new[] { row["JOBNAME"].ToString(), row["JOBDATE"].ToString(), row["JOBLASTMODIFYNAME"].ToString(), row["JOBSTATUS"].ToString(), row["LOGINUSERNAME"].ToString() };
                    s.AppendLine("<tr>");
                    foreach (var cell in cells)
                    {
                        // Cells are HTML-encoded, so a value containing "<" or "&" shows as text
                        // instead of becoming markup.
                        s.AppendFormat("<td>{0}</td>", System.Net.WebUtility.HtmlEncode(cell));
                    }
                    s.AppendLine("</tr>");
                }
                s.AppendLine(tab + tab + "</table>");
                // End Jobs



                //MappingTable
                s.AppendLine(tab + "<h2>MAPPING TABLE LIST</h2>");
                s.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\"  data-sort-order=\"desc\" data-toggle=\"table\"  data-sort-name=\"abc\" >");
                s.Append(tab + tab + tab + "<thead>");
                s.Append(tab + tab + tab + "<tr>");
                foreach (var heading in new[] { "JOBNAME", "PSTFILE", "MAILBOXNAME", "STATUS" })
                {
                    s.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", heading);
                }
                s.AppendLine("</tr>");
                s.AppendLine("</thead>");
                var dataTable2 = new DataTable();
                SQLiteCommand SqliteCmd2 = sqlite_conn.CreateCommand();
                SqliteCmd2.CommandText = "select * from MAPPINGTABLE where JOBNAME=@JOBNAME";
                SqliteCmd2.Parameters.AddWithValue("@JOBNAME", JOBNAME);
                SQLiteDataReader DataReader2 = SqliteCmd2.ExecuteReader();
                dataTable2.Load(DataReader2);
                foreach (DataRow row in dataTable2.Rows)
                {
                    var cells = new[] { row["JOBNAME"].ToString(), row["PSTFILE"].ToString(), row["MAILBOXNAME"].ToString(), row["STATUS"].ToString() };
                    s.AppendLine("<tr>");
                    foreach (var cell in cells)
                    {
                        s.AppendFormat("<td >{0}</td>", System.Net.WebUtility.HtmlEncode(cell));
                    }
                    s.AppendLine("</tr>");
                }
                s.AppendLine(tab + tab + "</table>");
                //End MappingTable

                //Start Foldertable
                s.AppendLine(tab + "<h2>MAPPING TABLE FOLDER LIST</h2>");
                s.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\"  data-sort-order=\"desc\" data-toggle=\"table\"  data-sort-name=\"abc\" >");
                s.Append(tab + tab + tab + "<thead>");
                s.Append(tab + tab + tab + "<tr>");
                foreach (var heading in new[] { "JOBNAME", "PSTFILE", "FOLDERPATH", "ItemCount", "STATUS" })
                {
                    s.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", heading);
                }
                s.AppendLine("</tr>");
                s.AppendLine("</thead>");
                var dataTable3 = new DataTable();
                SQLiteCommand SqliteCmd3 = sqlite_conn.CreateCommand();
                SqliteCmd3.CommandText = "select * from FOLDERLIST where JOBNAME=@JOBNAME";
                SqliteCmd3.Parameters.AddWithValue("@JOBNAME", JOBNAME);
                SQLiteDataReader DataReader3 = SqliteCmd3.ExecuteReader();
                dataTable3.Load(DataReader3);
                foreach (DataRow row in dataTable3.Rows)
                {
                    var cells = new[] { row["JOBNAME"].ToString(), row["PSTFILE"].ToString(), row["FOLDERPATH"].ToString(), row["ItemCount"].ToString(), row["STATUS"].ToString() };
                    s.AppendLine("<tr>");
                    foreach (var cell in cells)
                    {
                        s.AppendFormat("<td >{0}</td>", System.Net.WebUtility.HtmlEncode(cell));
                    }
                    s.AppendLine("</tr>");
                }
                s.AppendLine(tab + tab + "</table>");

                //End Foldertable

                s.AppendLine(tab + "<h2>MIGRATION LOGS</h2>");
                s.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\"  data-sort-order=\"desc\" data-toggle=\"table\"  data-sort-name=\"abc\" >");
                s.Append(tab + tab + tab + "<thead>");
                s.Append(tab + tab + tab + "<tr>");
                // The first part of the page is written here, ending inside the migration log
                // header row. A new builder then continues from that point. The two writes must
                // stay in this order to form one document, and WriteLine only adds a line break
                // between them.
                dataStr = s.ToString();
                logFile.WriteLine(dataStr);
                logFile.Flush();
                s = new StringBuilder();
                foreach (var heading in new[] { "JOBNAME", "PSTPATH", "FOLDERPATH", "MAILBOXNAME", "TotalCount", "SavedCount", "STATUS" })
                {
                    s.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", heading);
                }
                s.AppendLine("</tr>");
                s.AppendLine("</thead>");

                var dataTable4 = new DataTable();
                SQLiteCommand SqliteCmd4 = sqlite_conn.CreateCommand();
                // Migration log rows carry TotalCount and SavedCount, shown as written in SAVELOG
                // with no arithmetic done here.
                SqliteCmd4.CommandText = "select * from SAVELOG where JOBNAME=@JOBNAME";
                SqliteCmd4.Parameters.AddWithValue("@JOBNAME", JOBNAME);
                SQLiteDataReader DataReader4 = SqliteCmd4.ExecuteReader();
                dataTable4.Load(DataReader4);
                foreach (DataRow row in dataTable4.Rows)
                {
                    var cells = new[] { row["JOBNAME"].ToString(), row["PSTPATH"].ToString(), row["FOLDERPATH"].ToString(), row["MAILBOXNAME"].ToString(),
                        row["TotalCount"].ToString(), row["SavedCount"].ToString(),row["STATUS"].ToString() };
                    s.AppendLine("<tr>");
                    foreach (var cell in cells)
                    {
                        s.AppendFormat("<td >{0}</td>", System.Net.WebUtility.HtmlEncode(cell));
                    }
                    s.AppendLine("</tr>");
                }
                s.AppendLine(tab + tab + "</table>");

                // Lists the mailboxes recorded in SERVERMAILBOXLIST for this job, two columns per
                // row.
                s.AppendLine(tab + "<h2>MAILBOX LIST -SERVER LOGIN USER</h2>");
                s.AppendLine(tab + tab + "<table class=\"table table-striped table-bordered table-striped\"  data-sort-order=\"desc\" data-toggle=\"table\"  data-sort-name=\"abc\" >");
                s.Append(tab + tab + tab + "<thead>");
                s.Append(tab + tab + tab + "<tr>");
                foreach (var heading in new[] { "JOBNAME", "MAILBOX" })
                {
                    s.AppendFormat("<th data-field=\"{0}\" data-sortable=\"true\">{0}</th>", heading);
                }
                s.AppendLine("</tr>");
                s.AppendLine("</thead>");


                var dataTable5 = new DataTable();
                SQLiteCommand SqliteCmd5 = sqlite_conn.CreateCommand();
                SqliteCmd5.CommandText = "select * from SERVERMAILBOXLIST where JOBNAME=@JOBNAME";
                SqliteCmd5.Parameters.AddWithValue("@JOBNAME", JOBNAME);
                SQLiteDataReader DataReader5 = SqliteCmd5.ExecuteReader();
                dataTable5.Load(DataReader5);
                foreach (DataRow row in dataTable5.Rows)
                {
                    var cells = new[] { row["JOBNAME"].ToString(), row["MAILBOX"].ToString() };
                    s.AppendLine("<tr>");
                    foreach (var cell in cells)
                    {
                        s.AppendFormat("<td >{0}</td>", System.Net.WebUtility.HtmlEncode(cell));
                    }
                    s.AppendLine("</tr>");
                }
                s.AppendLine(tab + tab + "</table>");

                s.AppendLine(tab + "</body>");

                s.AppendLine("</html>");
                dataStr = s.ToString();
                logFile.WriteLine(dataStr);
                logFile.Flush();
                // Closing the writer before Process.Start ensures the whole page is on disk when
                // it is opened.
                logFile.Close();
                // Process.Start is given only the report's file path, so the page is opened as a
                // file.
                Process.Start(outputPath);
            }
            aFile.Close();
        }
        /// <summary>
        /// Searches the list in order for an exact, case-sensitive match on the cleaned path, and
        /// the first match wins when paths repeat. With "Inbox\Sub" in the list, a search for
        /// "inbox\sub" finds nothing. When nothing matches, it returns a newly constructed
        /// FolderInfo, not null. It returns null only when the list itself is null, so callers must
        /// tell these two results apart.
        /// </summary>
        private FolderInfo GetFolderInfo(List<clsFolderList> FolList, string folderPath)
        {
            FolderInfo folderInfo = new FolderInfo();
            if (FolList != null)
            {
                foreach (clsFolderList F in FolList)
                {
                    if (F.folderPath == folderPath)
                    {
                        folderInfo = F.folderInfo;
                        break;
                    }
                }
                return folderInfo;
            }
            else
            {
                return null;
            }
        }
    }
}
