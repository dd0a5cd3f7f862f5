/*
 * Handles the main window's events for a batch job that pairs PST file paths with mailboxes on a
 * connected Office365 service, and saves and reloads those jobs in a SQLite database. The login
 * dialog fills the state the other handlers share: exservices, MailBoxList, username, usertype and
 * connected. The mapping dialog opens only when MailBoxList has entries, so a connection must come
 * first. Saving writes JOB, MAPPINGTABLE, FOLDERLIST and SERVERMAILBOXLIST rows keyed by the job
 * name in textBox1. Loading reads MAPPINGTABLE and FOLDERLIST back into sourceFileListData and the
 * list view, which must be kept in step with each other.
 */
using BrightIdeasSoftware;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using Exchange_Outlook_BatchMigration_Tool;
using Exchange_Outlook_Migration_Tool;
using Aspose.Email;

namespace OutlookBatchMigration
{
    public partial class Form1 : Form

    {

        /// <summary>
        /// Dispose close open connections
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is released, and only on an explicit Dispose
            // rather than from the finalizer; base.Dispose then tears down the controls. The
            // SQLite connection is closed in Form1_FormClosing, not here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);

        }
      
        /// <summary>
        /// Help url open
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // On .NET Framework, Process.Start with a URL hands it to the shell, which opens it in
            // the default browser.
            System.Diagnostics.Process.Start(pd.pd_helpurl);

        }

        /// <summary>
        /// Want know more about this product open url in brower
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button8_Click(object sender, EventArgs e)
        {
            // Same shell launch as the help button, with the address held in pd.pd_about_url.
            System.Diagnostics.Process.Start(pd.pd_about_url);
        }
        /// <summary>
        /// on Disconnect connection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            // Returns the window to its unconnected look: Connect enabled again, Disconnect
            // disabled, the status labels greyed and panel6 disabled.
            buttonConnect.Enabled = true;
            buttonDisconnect.Enabled = false;
            lbl365Connect.Text = "Not Connected";
            label16.Enabled = false;
            label15.Enabled = false;
            label18.Enabled = false;
            label17.Enabled = false;

            // Dropping the service and replacing MailBoxList with a new empty list makes
            // ColumnMapping's MailBoxList.Count > 0 check fail. No mapping dialog can open until
            // the next login, and label17 then shows 0.
            exservices = null;
            panel6.Enabled = false;
            MailBoxList = new List<string>(); username = ""; login_user.Text = "";
            label17.Text = MailBoxList.Count.ToString();
        }


        private void objectListView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the list opens the mapping dialog for the selected row, just as a click or
            // the mapping button does.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                ColumnMapping();
                
            }
        }




        /// <summary>
        /// Open Mapping from to map PST and Target mailbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonMapping_Click(object sender, EventArgs e)
        { 
            ColumnMapping();
        }


        /// <summary>
        ///  Update the mailbox mapped to a PST file in the list view
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        public void ChangeMappingField(String source, String destination)
        { 

            // With no mailboxes loaded, nothing changes. Every row whose FilePath exactly equals
            // source (case-sensitive string equality) gets the new mailbox. RefreshObject redraws
            // only that row, so the view shows the change without a full rebuild.
            if (MailBoxList.Count > 0)
            { 
                foreach (sourceFileList node in sourceFileListData)
                {
                  
                    if (node.FilePath == source)
                    {
                        node.Mailbox = destination;

                        this.objectListView1.RefreshObject(node);
                    }
                }
            }
           

        }

        /// <summary>
        /// Returns the first entry in sourceFileListData whose FilePath equals filepath. When none
        /// matches, it returns a new empty sourceFileList instead of null. That object is not in
        /// the list, so changes to it never reach the view or a save.
        /// </summary>
        public sourceFileList getSourceFileNode(String filepath)
        {
            sourceFileList sourceFileListNode = new sourceFileList();
              foreach (sourceFileList node in sourceFileListData)
            {
               
                // An element whose comparison throws is skipped, and the search goes on with the
                // next one.
                try
                {
                    if (node.FilePath == filepath)
                    {

                        sourceFileListNode = node;
                        break;

                    }
                    

                }
                catch
                {

                }

              

            }
            return sourceFileListNode;
        }

        /// <summary>
        /// Opens the mapping dialog for the selected PST row. Example: with three rows and none
        /// selected, row 0 is selected and mapped. The first column holds the PST path and the
        /// second the mailbox shown for it.
        /// </summary>
        public void ColumnMapping()
        {

            sourceFileList sourceFileListNode = null;
            if (objectListView1.Items.Count > 0)
            {
                if ((this.objectListView1.SelectedItem == null))
                {
                    // Selecting row 0 and focusing the list makes SelectedItem non-null for the
                    // check below.
                    objectListView1.Items[0].Selected = true;
                    objectListView1.Select();
                }
                if ((this.objectListView1.SelectedItem != null))
                {
                    
                    String currentPstData = this.objectListView1.SelectedItem.Text;

                    // SubItems[1] is the second column, the mailbox currently shown for this row;
                    // it becomes the dialog's starting mapping text.
                    String Colvalue = this.objectListView1.SelectedItem.SubItems[1].Text;

                    if (currentPstData != "" && MailBoxList.Count > 0)
                    {
                        // Click, Enter and the mapping button all call this method. The mappingFrm
                        // check stops a second mapping dialog while one is open.
                        if (mappingFrm == null)
                        {
                            // NodeData is the same object held in sourceFileListData, not a copy,
                            // so any change the dialog makes to it shows up in the list and in the
                            // next save. MailBoxList and exservices are passed the same way.
                            sourceFileListNode = getSourceFileNode(currentPstData);
                                mappingFrm = new Mapping();
                        mappingFrm.Owner = this;


                        mappingFrm.CurrentPSTFile = currentPstData;
           
                        mappingFrm.OutlookMappingText  = Colvalue;

                        mappingFrm.MailBoxList = MailBoxList;
                        mappingFrm.exchange_client   = exservices;
                        mappingFrm.NodeData = sourceFileListNode;
                       

                       
                                mappingFrm.StartPosition = FormStartPosition.CenterParent;

                                // The handler reads mappingFrm's results before setting mappingFrm to null.
                                // Changes are applied only when the dialog reports changeAction.
                                mappingFrm.FormClosed += (_, arg) =>
                                {
                                   
                                    if (mappingFrm != null)
                                    {
                                        if (mappingFrm.changeAction == true)
                                        {
                                            String CurrentPSTFile_local = mappingFrm.CurrentPSTFile;

                                            String OutlookMappingText_local = mappingFrm.OutlookMappingText;

                                            ChangeMappingField(CurrentPSTFile_local, OutlookMappingText_local);
                                            sourceFileListNode = mappingFrm.NodeData;
                                        }

                                    }
                                    mappingFrm = null;
                                    // Re-enables the main window once the dialog has closed.
                                    this.Enabled = true;



                                };

                                // ShowDialog blocks until the dialog closes, and FormClosed has
                                // already run by the time it returns.
                                mappingFrm.ShowDialog();
                            }
                       

                    }


                }
            }
        }

        /// <summary>
        /// PST file selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void objectListView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            
           
        }

        /// <summary>
        /// Open Mapping Form both PST and Office365
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void objectListView1_Click(object sender, EventArgs e)
        {
            ColumnMapping();

        }
        /// <summary>
        /// Connect Office365 authantication form and get connection credenstials
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // A new login dialog is built on each click and set up for Office365. It gets the
            // current _access_paramiter and hands its own value back on close, so the value
            // carries from one login to the next.
            LoginOffice365 LoginOffice365Frm = null;
            if (LoginOffice365Frm == null)
            {
                LoginOffice365Frm = new LoginOffice365();
                LoginOffice365Frm.Owner = this;
                LoginOffice365Frm.SERVER = "Office365";
                LoginOffice365Frm.isOffice365 = true;
                LoginOffice365Frm.StartPosition = FormStartPosition.CenterScreen;
                LoginOffice365Frm._access_paramiter = this._access_paramiter;

                LoginOffice365Frm.FormClosed += (_, arg) =>
                {
                    if (LoginOffice365Frm != null)
                    {
                        // These values are copied back whether or not the login succeeded, so a
                        // failed attempt replaces exservices, MailBoxList, usertype and connected
                        // with whatever the dialog holds.
                        exservices = LoginOffice365Frm.exservices;
                        
                        MailBoxList = LoginOffice365Frm.MailBoxList;
                        
                        usertype = LoginOffice365Frm.usertype;

                        _access_paramiter = LoginOffice365Frm._access_paramiter;
                        connected = LoginOffice365Frm.connected;
                        MailBoxList = LoginOffice365Frm.MailBoxList;
                        // Only a successful connection updates the labels, swaps the Connect and
                        // Disconnect buttons and enables panel6. label17 shows the mailbox count,
                        // label15 the user type and label2 the server name.
                        if (connected == true)
                        {
                            lbl365Connect.Text = "Connected";
                            username = LoginOffice365Frm.username;
                            buttonConnect.Enabled = false;
                            archivemailbox = LoginOffice365Frm.archivemailbox;
                            buttonDisconnect.Enabled = true;
                            label17.Text = MailBoxList.Count.ToString();
                            label15.Text = usertype;
                            label2.Text = LoginOffice365Frm.SERVER;
                            login_user.Text = LoginOffice365Frm.username;

                            panel6.Enabled = true;
                        }




                    }
                    LoginOffice365Frm = null;
                };
                // Modal: this click handler waits here until the login dialog closes and its
                // FormClosed handler has copied the results.
                LoginOffice365Frm.ShowDialog();
            }
        }
        /// <summary>
        /// coppy jobid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button13_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws when the text is empty, so an empty box copies nothing.
            if (!string.IsNullOrEmpty(textBox1.Text))
            {
                Clipboard.SetText(textBox1.Text);
            }
        }

        private void SaveJobID(String jobid)
        {
            
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, and
        /// turns null into an empty string. Example: it's becomes it''s, which SQLite reads back as
        /// it's.
        /// </summary>
        private static String SqlText(String value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Save jobid and mapping to database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button9_Click(object sender, EventArgs e)
        {
            String jobname = textBox1.Text;
            // saveError keeps only the most recent error message. A failure in one step does not
            // stop the later ones, and the status label then shows that last message instead of
            // the success text.
            String saveError = null;
    
              
            // Saving needs a live connection, because the mailbox list written at the end comes
            // from it.
            if (connected == true)
            {
                //insert job table
               if (sqlRecordCount(sqlite_conn, "select * from JOB where JOBNAME='" + SqlText(jobname) + "' and JOBSTATUS !='COMPLETED'") == 0)
                {
                    // A JOB row is inserted only when no unfinished job has this name. Saving
                    // again updates the mappings without duplicating the job. A name whose JOB
                    // rows are all COMPLETED gets a new PENDING row.
                    try
                    {
                        SQLiteCommand myCommand_2 = sqlite_conn.CreateCommand();
                        myCommand_2.CommandText = "insert into JOB('JOBNAME','JOBDATE','JOBSTATUS','LOGINUSERNAME') values(@jobname,@jobdate,'PENDING',@username)";
                        myCommand_2.Parameters.AddWithValue("@jobname", jobname);
                        // JOBDATE is stored as DateTime.Now.ToString(), so its text follows the
                        // current culture's date format.
                        myCommand_2.Parameters.AddWithValue("@jobdate", DateTime.Now.ToString());
                        myCommand_2.Parameters.AddWithValue("@username", username ?? "");
                        myCommand_2.ExecuteNonQuery();
                    }
                    catch (Exception ex) { saveError = ex.Message; }
                }
              
                // Each listed PST file is saved on its own. An exception on one file records its
                // message and the loop moves to the next file.
                foreach (sourceFileList node in sourceFileListData)
                { 
                    // The stored PSTFILE key is the path itself; loading a job later puts it
                    // back into FilePath.
                    String pstfile = node.FilePath;
                    try
                    {
                        // The same key decides between insert and update. Only rows not
                        // yet COMPLETED count, so a finished file gets a fresh row rather than an
                        // update.
                        if (sqlRecordCount(sqlite_conn, "select * from MAPPINGTABLE where JOBNAME='" + SqlText(jobname) + "' and PSTFILE='" + SqlText(pstfile) + "'and STATUS !='COMPLETED'") == 0)
                        {
                      
                            // Insert path: the mapping row takes the node's mailbox and status,
                            // with null stored as empty text.
                            SQLiteCommand myCommand = sqlite_conn.CreateCommand();
                            myCommand.CommandText = "insert into MAPPINGTABLE('JOBNAME','PSTFILE','MAILBOXNAME','STATUS') values(@jobname,@pstfile,@mailbox,@status)";
                            myCommand.Parameters.AddWithValue("@jobname", jobname);
                            myCommand.Parameters.AddWithValue("@pstfile", pstfile);
                            myCommand.Parameters.AddWithValue("@mailbox", node.Mailbox ?? "");
                            myCommand.Parameters.AddWithValue("@status", node.Status ?? "");
                            myCommand.ExecuteNonQuery();
                            // The new row also takes the mapping dialog's settings and folder
                            // selection, as Start Importing stores them, so that the job opened
                            // again imports what was chosen.
                            SQLiteCommand settingsCommand = sqlite_conn.CreateCommand();
                            // last_insert_rowid() gives the ID of the row just inserted on this
                            // connection, so this update must run straight after the insert above
                            // on the same sqlite_conn. The booleans are stored as their True or
                            // False text, which button12_Click compares against "False" when
                            // loading.
                            settingsCommand.CommandText = "update MAPPINGTABLE set skipempty=@skipempty,applyfilter=@applyfilter,datefilter=@datefilter,startdate=@startdate,enddate=@enddate where ID=last_insert_rowid()";
                            settingsCommand.Parameters.AddWithValue("@skipempty", node.skipempty.ToString());
                            settingsCommand.Parameters.AddWithValue("@applyfilter", node.applyfilter.ToString());
                            settingsCommand.Parameters.AddWithValue("@datefilter", node.datefilter.ToString());
                            // Without a date filter object, both dates are stored as empty
                            // strings.
                            settingsCommand.Parameters.AddWithValue("@startdate", node.clsDateFiler?.startdate.ToString() ?? "");
                            settingsCommand.Parameters.AddWithValue("@enddate", node.clsDateFiler?.enddate.ToString() ?? "");
                            settingsCommand.ExecuteNonQuery();
                            // A null Folder list stores no folder rows.
                            foreach (clsFolderList folder in node.Folder ?? new List<clsFolderList>())
                            {
                                SQLiteCommand folderCommand = sqlite_conn.CreateCommand();
                                // The insert-select with where not exists skips a folder already
                                // stored for this job and file, so repeated saves don't duplicate
                                // FOLDERLIST rows. Each new row starts as PENDING.
                                folderCommand.CommandText = "insert into FOLDERLIST('JOBNAME','PSTFILE','FOLDERPATH','STATUS','ItemCount','folderFilter') select @jobname,@pstfile,@folderpath,'PENDING',@itemcount,@folderfilter"
                                    + " where not exists (select * from FOLDERLIST where JOBNAME=@jobname and PSTFILE=@pstfile and FOLDERPATH=@folderpath)";
                                folderCommand.Parameters.AddWithValue("@jobname", jobname);
                                folderCommand.Parameters.AddWithValue("@pstfile", pstfile);
                                folderCommand.Parameters.AddWithValue("@folderpath", folder.folderPath ?? "");
                                folderCommand.Parameters.AddWithValue("@itemcount", folder.itemCount.ToString());
                                folderCommand.Parameters.AddWithValue("@folderfilter", folder.folderFilter.ToString());
                                folderCommand.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            // Update path: only the mailbox changes. Filter settings and folder
                            // rows stored earlier for this file stay as they were.
                            SQLiteCommand myCommand = sqlite_conn.CreateCommand();
                            myCommand.CommandText = "update MAPPINGTABLE set MAILBOXNAME=@mailbox where JOBNAME=@jobname and PSTFILE=@pstfile and STATUS !='COMPLETED'";
                            myCommand.Parameters.AddWithValue("@mailbox", node.Mailbox ?? "");
                            myCommand.Parameters.AddWithValue("@jobname", jobname);
                            myCommand.Parameters.AddWithValue("@pstfile", pstfile);
                            myCommand.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex) { saveError = ex.Message; }
                }


                //save server list
              

                try
                {
                    //Update all server list exported old or new mailbox migrated
                    foreach (string mmailbox in MailBoxList)
                    {
                        // Each mailbox from the connection is recorded once per job; in SQLite, ==
                        // is the same equality test as =.
                        if (sqlRecordCount(sqlite_conn, "select * from SERVERMAILBOXLIST where JOBNAME='" + SqlText(jobname) + "' and MAILBOX =='"+ SqlText(mmailbox) + "'") == 0)
                        {
                            try
                            {
                                SQLiteCommand myCommand_2 = sqlite_conn.CreateCommand();
                                myCommand_2.CommandText = "insert into SERVERMAILBOXLIST('JOBNAME','MAILBOX') values(@jobname,@mailbox)";
                                myCommand_2.Parameters.AddWithValue("@jobname", jobname);
                                myCommand_2.Parameters.AddWithValue("@mailbox", mmailbox ?? "");
                                myCommand_2.ExecuteNonQuery();
                            }
                            catch (Exception ex) { saveError = ex.Message; }


                        }
                        
                    }
                   
                    

                }
                catch (Exception ex) { saveError = ex.Message; }
                // With no error, the status shows the success text.
                prstatus.Text = saveError ?? "Successcfully Saved";


            }
            else
            {
                // Without a connection, Save opens the login dialog instead and writes nothing, so
                // the user has to press Save again afterwards.
                buttonConnect_Click(null, null);

            }


        }


        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes the shared SQLite connection that the save and load handlers use.
            closedatabaseconnection();

        }


        private void button12_Click(object sender, EventArgs e)
        {

            // If not connected, the modal login dialog runs first, and the job list opens only
            // after it closes.
            if (connected == false)
            {
                buttonConnect_Click(null, null);
            }
     
                LoadingExistDataTabel LoadingExistDataTabelFrm = null;
                if (LoadingExistDataTabelFrm == null)
                {


                    LoadingExistDataTabelFrm = new LoadingExistDataTabel();
                    LoadingExistDataTabelFrm.Owner = this;
                    // The job dialog gets the shared SQLite connection and the username. On close,
                    // its jobName says which job to load, and an empty name leaves the current
                    // list untouched.
                    LoadingExistDataTabelFrm.username = username;
                    LoadingExistDataTabelFrm.sqlite_conn = sqlite_conn;
                    LoadingExistDataTabelFrm.StartPosition = FormStartPosition.CenterScreen;
                    LoadingExistDataTabelFrm.FormClosed += (_, arg) =>
                    {
                        if (LoadingExistDataTabelFrm != null)
                        {

                           
                        String jobname = LoadingExistDataTabelFrm.jobName;
                        if (!String.IsNullOrEmpty(jobname))
                        {
                       
                         // Loading replaces the current work: both the backing list and the view
                         // are cleared before the stored rows are added.
                         sourceFileListData = new List<sourceFileList>();
                       

                         objectListView1.ClearObjects();

                        this.textBox1.Text = jobname;
                        DataTable mappingTable = new DataTable();


                        SQLiteCommand myCommand = sqlite_conn.CreateCommand();
                        // Every mapping row of the job is read, including COMPLETED ones, so
                        // finished files are listed again with their status.
                        myCommand.CommandText = "select * from MAPPINGTABLE where JOBNAME=@jobname";
                        myCommand.Parameters.AddWithValue("@jobname", jobname);
                        SQLiteDataReader reader = myCommand.ExecuteReader();

                       

                        mappingTable.Load(reader);

                        foreach (DataRow row in mappingTable.Rows)
                        {
                            sourceFileList item = new sourceFileList();



                            item.FilePath = row["PSTFILE"].ToString();
                            item.Mailbox = row["MAILBOXNAME"].ToString();
                            item.Status = row["STATUS"].ToString();

                            



                            // Flags were saved with bool.ToString(), so only the exact text False
                            // turns a flag off. Any other value, including an empty or NULL
                            // column, turns it on.
                            if (row["skipempty"].ToString() == "False")
                            {
                                item.skipempty = false;
                            }
                            else
                            {
                                item.skipempty = true;
                            }

                            if (row["applyfilter"].ToString() == "False")
                            {
                                item.applyfilter = false;
                            }
                            else
                            {
                                item.applyfilter = true;

                                // Folder selections are read only when applyfilter is on;
                                // otherwise item.Folder is left at its default.
                                DataTable folderTable = new DataTable();
                                SQLiteCommand myCommandFolder = sqlite_conn.CreateCommand();
                                myCommandFolder.CommandText = "select * from FOLDERLIST where JOBNAME=@jobname and PSTFILE=@pstfile";
                                myCommandFolder.Parameters.AddWithValue("@jobname", jobname);
                                myCommandFolder.Parameters.AddWithValue("@pstfile", item.FilePath ?? "");
                                SQLiteDataReader readerfolder = myCommandFolder.ExecuteReader();
                                folderTable.Load(readerfolder);
                                List<clsFolderList> folderList = new List<clsFolderList>();

                                foreach (DataRow rowfolder in folderTable.Rows)
                                {
                                    clsFolderList clsfoldernew = new clsFolderList();
                                    clsfoldernew.folderPath = rowfolder["FOLDERPATH"].ToString();
                                    if (rowfolder["folderFilter"].ToString() == "False")
                                    {
                                        clsfoldernew.folderFilter = false;
                                    }
                                    else
                                    {
                                        clsfoldernew.folderFilter = true;

                                    }
                                    // ItemCount was saved as an integer's text, so int.Parse reads
                                    // it back to the same number.
                                    clsfoldernew.itemCount = int.Parse(rowfolder["ItemCount"].ToString());
                                    folderList.Add(clsfoldernew);
                                }

                                item.Folder = folderList;
                            }

                            if (row["datefilter"].ToString() == "False")
                            {
                                item.datefilter = false;
                            }
                            else
                            {
                                item.datefilter = true;
                                // DateTime.Parse uses the current culture, as the save's ToString
                                // did. An empty or unreadable date throws, and the catch leaves
                                // datefilter on with no clsDateFiler.
                                try
                                {
                                    clsDateFilter datefilter = new clsDateFilter();
                                    datefilter.startdate = DateTime.Parse(row["startdate"].ToString());
                                    datefilter.enddate = DateTime.Parse(row["enddate"].ToString());
                                    item.clsDateFiler = datefilter;
                                }
                                catch { }
                            }
                            



                            // Each row goes into both sourceFileListData and the view, so later
                            // saves and mapping lookups see the same objects that are shown.
                            sourceFileListData.Add(item);
                                
                                objectListView1.AddObject(item);

                        }
                        // panel6 is enabled only when the job had at least one mapping row.
                        panel6.Enabled = sourceFileListData.Count > 0;

                            


                    }
                        }
                    // Runs for any close, including one with no job chosen.
                    LoadingExistDataTabelFrm = null;
                };

                //add the exiting data dataport
                LoadingExistDataTabelFrm.ShowDialog();
                }
            

        }

        private void button14_Click(object sender, EventArgs e)
        {
            // Opens a fixed web page in the default browser through the shell.
            System.Diagnostics.Process.Start("https://www.vendor.example/buy-pst-to-office365-migration.html");
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void button15_Click(object sender, EventArgs e)
        {
            // Opens a fixed help page in the default browser through the shell.
            System.Diagnostics.Process.Start("https://www.vendor.example/setting/disable-ews-throttling-in-exchange-online.html");
        }

        private void button16_Click(object sender, EventArgs e)
        {
            RefreshTokan(true);
        }


    }
}
