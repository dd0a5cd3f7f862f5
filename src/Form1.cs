/*
 * Main window of a batch tool that moves Outlook .pst and .ost files into mailboxes after
 * connecting to a server. Files are added one at a time, from one folder, or from a folder tree,
 * and each becomes a "pending" row that is held both in sourceFileListData and in objectListView1;
 * every add or remove changes both. Each row's mailbox is guessed by matching the file name
 * against MailBoxList. panel6 is enabled only while at least one row is listed. On load the form
 * sets an Aspose.Email license from an embedded encrypted string, starts license validation in the
 * background, creates a job token, and opens a local SQLite job database, creating any missing
 * tables.
 */
using Aspose.Email.Storage.Pst;
using BrightIdeasSoftware;
using Exchange_Outlook_BatchMigration_Tool;
using Exchange_Outlook_Migration_Tool;
using Exchange_Outlook_Migration_Tool.LisenceManagement;
using Exchange_Outlook_Migration_Tool.Office365_API;
using Microsoft.Exchange.WebServices.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace OutlookBatchMigration
{

    public partial class Form1 : Form
    {
        private O365_Lib o365_Lib;
        /// <summary>
        /// Used by the constructor to clip the window to a rectangle with small rounded corners,
        /// because the form draws its own frame.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);
        /// <summary>
        /// SendMessage with WM_NCLBUTTONDOWN and HT_CAPTION makes Windows treat a click on a panel
        /// as a click on the title bar, so dragging it moves the frameless window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// Called first so the control that got the mouse-down gives up mouse capture and the
        /// title-bar drag can take over.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        private bool cancel_process = false;
        private FolderId CurrentFolder;
        private string currentmailbox = "";
        private string DestinationStoreName { get; set; }
        private AccessParameters _access_paramiter { get; set; }
        /// <summary>
        /// Holds the same sourceFileList objects shown in objectListView1; the add and remove
        /// handlers update both so they stay the same length.
        /// </summary>
        private List<clsFolderList> FolderList = new List<clsFolderList>();
        private List<sourceFileList> sourceFileListData = new List<sourceFileList>();
        private string SERVER = "Office365";
        private string pd_title = "Contoso Software - Outlook to Office365 Migartion Tool";
        public string SoftwareAs = "Demo";
        private string username = "";
        private string password = "";
        private string exchange_version = "";
        private string domain_name = "";
        private bool connected = false;
        private string foldername = "";
        private string errormessage = "";
        private string usertype = "User";
        private string tempPath = "";
        private bool abort_process;
        private PersonalStorage personalStorage;
        private PersonalStorage pst;
        private Aspose.Email.Storage.Pst.FolderInfo currentFolder;
        public bool archivemailbox;
        private Mapping mappingFrm;
        /// <summary>
        /// Opened by opendatabaseconnection during Form1_Load and used by createTableIfNotExist for
        /// every schema check.
        /// </summary>
        private SQLiteConnection sqlite_conn;
        private bool ews_refresh;
        private string mailboxusername = "";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private BrightIdeasSoftware.FastObjectListView objectListView1;
        private BrightIdeasSoftware.OLVColumn FilePath;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label lbl365Connect;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Label prstatus;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label sw_license_status;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button button8;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private System.Windows.Forms.Button buttonMapping;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button buttonDisconnect;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label login_user;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label label6;
        private BrightIdeasSoftware.FastObjectListView fastObjectListView1;
        private BrightIdeasSoftware.OLVColumn olvColumn3;
        private BrightIdeasSoftware.OLVColumn olvColumn4;
        private BrightIdeasSoftware.OLVColumn olvColumn5;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label19;
        private BrightIdeasSoftware.OLVColumn olvColumn6;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label labelTokan;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button button16;

        /// <summary>
        /// The window is built, then TLS and certificate checks are set up and the rounded region
        /// applied; the empty catch lets the form still open if any of these steps throws.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            try
            {
                // Assignment replaces the protocol set rather than adding to it, so later
                // connections made through ServicePointManager offer only TLS 1.2.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                Run();
                // The region is computed from the size at construction time, so it does not follow
                // later changes to Width or Height.
                this.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 6, 6));
                this.BackColor = Color.FromArgb(202, 231, 252);
            }
            catch { }
        }
        /// <summary>
        /// The handler is added with +=, and the callback is process-wide, so each extra call to
        /// Run registers it again and it affects every ServicePointManager connection in the
        /// process.
        /// </summary>
        public void Run()
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
        }
        /// <summary>
        /// A certificate passes only when the platform reported no SSL policy errors, which gives
        /// the same result as the default check.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        /// <summary>
        /// Lets the user move the window by dragging panel1 with the left button; other buttons do
        /// nothing.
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
        /// Same drag behaviour as panel1_MouseDown, applied to pictureBox1.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        Lisense lc = new Lisense();
        private Product pd = new Product();
        private string productCode = "REGAIN-PSTTOOFFICE365";
        private string RegLocation = @"Software\Regain\PSTTOOFFICE365";
        private string OffLineKey = "";
        private bool process_running = false;
        /// <summary>
        /// Only sets the flag; it does not stop any work directly.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            abort_process = true;
        }
        /// <summary>
        /// Candidate mailbox names that AutoPSTFileMapping matches file names against; while the
        /// list is empty, every file maps to an empty mailbox.
        /// </summary>
        private List<string> MailBoxList = new List<string>();
        /// <summary>
        /// Case-insensitive substring match, and the last matching list entry wins rather than the
        /// longest one. Example: with the list ["ann", "joann"] and the name "joann_backup", both
        /// entries match and "joann" is returned because it comes later; reversing the list returns
        /// "ann". No match returns "".
        /// </summary>
        public string AutoPSTFileMapping(string pstfilename)
        {
            string selMailbox = "";
            foreach (var item in MailBoxList)
            {
                if (pstfilename.ToLower().Contains(item.ToLower()))
                {
                    selMailbox = item;
                }
            }
            return selMailbox;
        }
        /// <summary>
        /// Adds one file picked by the user. The connection is tried first because mailbox matching
        /// and the mapping step rely on a live connection.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            try
            {
                // Tries to connect first. The second check stops the add when the connection
                // attempt did not set connected.
                if (!connected)
                {
                    buttonConnect_Click(null, null);
                }
                if (!connected)
                {
                    return;
                }
                OpenFileDialog f = new OpenFileDialog();
                f.Filter = "Exchange Outlook File (*.ost,*.ost)|*.ost;*.pst";
                f.RestoreDirectory = false;
                f.ShowHelp = true;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The full path is kept for reading the file; the bare file name is only
                        // used to derive the display name and the mailbox match.
                        String SourceOSTFileName = f.FileName;
                        String safeName = f.SafeFileName;
                        // Lower-casing and stripping the extension gives the key used for
                        // matching. Example: "Sales.PST" becomes "sales.pst" and then "sales".
                        // Replace removes the text wherever it occurs, not only at the end of the
                        // name.
                        safeName = safeName.ToLower();

                        safeName = safeName.Replace(".ost","");
                        safeName = safeName.Replace(".pst", "");
                        // Overwritten on each added file, so it holds the name of the last file
                        // added.
                        DestinationStoreName = safeName;
                        // Size in bytes, stored as text on the row.
                        long fileSize = new System.IO.FileInfo(SourceOSTFileName).Length;
                        sourceFileList NodeData = new sourceFileList();
                        NodeData.FilePath = SourceOSTFileName;
                        NodeData.FileName = DestinationStoreName;
                        NodeData.FileSize = fileSize.ToString();
                        NodeData.Status = "pending";
                        // The row is added to the view, selected, and then added to the backing
                        // list, so the two collections stay paired.
                        objectListView1.AddObject(NodeData);
                        objectListView1.SelectedObject = NodeData;
                        sourceFileListData.Add(NodeData);
                        panel6.Enabled = sourceFileListData.Count > 0;

                        
                        // Matching happens after the row is shown, so RefreshObject is needed to
                        // redraw the mailbox column.
                        NodeData.Mailbox = AutoPSTFileMapping(safeName);
                        objectListView1.RefreshObject(NodeData);

                        // Only a file whose name matched no mailbox opens the mapping step; a
                        // matched file is accepted without it.
                        if(string.IsNullOrEmpty(NodeData.Mailbox))
                        {
                            ColumnMapping();
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }
        /// <summary>
        /// Adds every .ost and .pst file in one chosen folder. buttonConnect_Click is tried when
        /// not connected, and the folder dialog opens whatever its outcome.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            if (!connected)
            {
                buttonConnect_Click(null, null);
            }
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string sourcePath = dialog.SelectedPath;
                if (Directory.Exists(sourcePath))
                {
                    try
                    {
                        // Reads only the folder's own files; subfolders are not searched here.
                        ListDirectory(sourcePath);
                        panel6.Enabled = sourceFileListData.Count > 0;
                        // Unlike a single-file add, the mapping step opens after every folder add,
                        // even when every file already matched a mailbox.
                        ColumnMapping();
                    }
                    catch (Exception em)
                    {

                    }
                }
            }

        }
        /// <summary>
        /// Lists the .ost and .pst files directly inside sourcePath as pending rows, each matched
        /// to a mailbox. The extension check is case-insensitive, so ".PST" is accepted.
        /// </summary>
        void ListDirectory(string sourcePath)
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(sourcePath);

                foreach (var file in d.GetFiles())
                {
                    string Ext = file.Extension;
                    if (Ext.ToLower() == ".ost" || Ext.ToLower() == ".pst")
                    {
                        // This per-file catch lets one unreadable file be skipped without stopping
                        // the rest; the outer catch ends the listing if the folder itself cannot
                        // be read.
                        try
                        {
                            string SourceOSTFilePath = file.FullName;
                            String SourceOSTFileName = file.Name;
                            SourceOSTFileName = SourceOSTFileName.ToLower();
                            SourceOSTFileName = SourceOSTFileName.Replace(".ost", "");
                            SourceOSTFileName = SourceOSTFileName.Replace(".pst", "");


                            DestinationStoreName = SourceOSTFileName;
                            long fileSize = file.Length;
                            sourceFileList NodeData = new sourceFileList();
                            NodeData.FilePath = SourceOSTFilePath;
                            NodeData.FileName = DestinationStoreName;
                            NodeData.FileSize = fileSize.ToString();
                            NodeData.Status = "pending";

                            // When running off the UI thread, the list and view changes are
                            // marshalled to it. Invoke waits for each row to be added before the
                            // loop moves on, so rows appear in directory order.
                            if (InvokeRequired)
                            {
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    objectListView1.AddObject(NodeData);
                                    sourceFileListData.Add(NodeData);
                                    NodeData.Mailbox = AutoPSTFileMapping(SourceOSTFileName);
                                    objectListView1.RefreshObject(NodeData);
                                }));
                            }
                            else
                            {
                                objectListView1.AddObject(NodeData);
                                sourceFileListData.Add(NodeData);
                                NodeData.Mailbox = AutoPSTFileMapping(SourceOSTFileName);
                                objectListView1.RefreshObject(NodeData);
                            }

                            
                        }
                        catch { }
                    }

                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Walks a folder tree recursively and adds .ost and .pst files as pending rows. Each
        /// subfolder's files are listed and matched to mailboxes, and the walk then goes down into
        /// that subfolder when it has subfolders of its own.
        /// </summary>
        private void PopulateFolderTreeView(string directoryValue)
        {
            try
            {
                // The order of subfolders follows Directory.GetDirectories, so rows are added in
                // that order.
                string[] directoryArray = Directory.GetDirectories(directoryValue);
                if (directoryArray.Length > 0)
                {
                    foreach (string directory in directoryArray)
                    {
                        try
                        {

                            // The catch for this block handles only UnauthorizedAccessException;
                            // any other exception goes to the outer catch, which also takes only
                            // UnauthorizedAccessException, so other errors reach the caller.
                            DirectoryInfo d = new DirectoryInfo(directory);

                            foreach (var file in d.GetFiles())
                            {
                                string Ext = file.Extension;
                                if (Ext.ToLower() == ".ost" || Ext.ToLower() == ".pst")
                                {
                                    try
                                    {
                                        string SourceOSTFilePath = file.FullName;
                                        String SourceOSTFileName = file.Name;
                                        SourceOSTFileName = SourceOSTFileName.ToLower();
                                        SourceOSTFileName = SourceOSTFileName.Replace(".ost", "");
                                        SourceOSTFileName = SourceOSTFileName.Replace(".pst", "");

                                        DestinationStoreName = SourceOSTFileName;
                                        long fileSize = file.Length;

                                        sourceFileList NodeData = new sourceFileList();
                                        NodeData.FilePath = SourceOSTFilePath;
                                        NodeData.FileName = DestinationStoreName;
                                        NodeData.FileSize = fileSize.ToString();
                                        NodeData.Status = "pending";

                                        // Same thread marshalling as ListDirectory, so the walk
                                        // can run off the UI thread.
                                        if (InvokeRequired)
                                        {
                                            this.Invoke(new MethodInvoker(() =>
                                            {
                                                objectListView1.AddObject(NodeData);
                                                sourceFileListData.Add(NodeData);
                                                NodeData.Mailbox = AutoPSTFileMapping(SourceOSTFileName);
                                                objectListView1.RefreshObject(NodeData);
                                            }));
                                        }
                                        else
                                        {
                                            objectListView1.AddObject(NodeData);
                                            sourceFileListData.Add(NodeData);
                                            NodeData.Mailbox = AutoPSTFileMapping(SourceOSTFileName);
                                            objectListView1.RefreshObject(NodeData);
                                        }


                                        
                                    }
                                    catch { }
                                }
                            }
                            // Errors from the deeper walk are swallowed here, so a failing branch
                            // does not stop the remaining sibling folders.
                            try
                            {
                                // A subfolder without subfolders of its own has had its files
                                // listed above, so the walk goes down only where there are more.
                                if (Directory.GetDirectories(directory).Length > 0)
                                {
                                    PopulateFolderTreeView(directory);
                                }
                            }
                            catch (Exception ex)
                            {
                            }

                        }
                        catch (UnauthorizedAccessException UAEx)

                        {

                        }
                    }

                }
                else
                {
                    // Reached only when the starting folder has no subfolders. Files here are
                    // added without mailbox matching.
                    DirectoryInfo d = new DirectoryInfo(directoryValue);

                    foreach (var file in d.GetFiles())
                    {
                        string Ext = file.Extension;
                        if (Ext.ToLower() == ".ost" || Ext.ToLower() == ".pst")
                        {
                            try
                            {

                                string SourceOSTFilePath = file.FullName;
                                String SourceOSTFileName = file.Name;
                                SourceOSTFileName = SourceOSTFileName.ToLower();
                                SourceOSTFileName = SourceOSTFileName.Replace(".ost", "");
                                SourceOSTFileName = SourceOSTFileName.Replace(".pst", "");



                                DestinationStoreName = SourceOSTFileName;
                                long fileSize = file.Length;
                                sourceFileList NodeData = new sourceFileList();
                                NodeData.FilePath = SourceOSTFilePath;
                                NodeData.FileName = DestinationStoreName;
                                NodeData.FileSize = fileSize.ToString();
                                NodeData.Status = "pending";


                                // This branch adds rows without checking InvokeRequired, so it
                                // must run on the UI thread.
                                objectListView1.AddObject(NodeData);
                                sourceFileListData.Add(NodeData);
                            }
                            catch { }
                        }

                    }

                }
            }
            catch (UnauthorizedAccessException UAEx)
            {

            }
        }


        /// <summary>
        /// Removes the selected row from both collections; nothing happens when no row is selected.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            sourceFileList file_ = (sourceFileList)objectListView1.SelectedObject;
            if (file_ == null)
                return;
            sourceFileListData.Remove(file_);
            objectListView1.RemoveObject(file_);
            // After the removal, panel6 follows the row count, so removing the last row disables
            // it.
            objectListView1.Refresh();
            if (sourceFileListData.Count > 0)
            {
                panel6.Enabled = true;
            }
            else
            {
                panel6.Enabled = false;
            }
        }
        /// <summary>
        /// Clears both collections; panel6 is then disabled unless the clear threw before the lists
        /// were emptied.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                sourceFileListData.Clear();
                objectListView1.ClearObjects();

            }
            catch { }
            if (sourceFileListData.Count > 0)
            {
                panel6.Enabled = true;
            }
            else
            {
                panel6.Enabled = false;
            }
        }
        /// <summary>
        /// Decrypts Base64 AES text into a UTF-16 string. Malformed Base64 or a wrong key or
        /// padding throws, and the caller handles that.
        /// </summary>
        private static string Decrypt(string cipherText)
        {
            string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
            // Restores '+' characters that appear as spaces, so the text still decodes as Base64.
            cipherText = cipherText.Replace(" ", "+");
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (Aes encryptor = Aes.Create())
            {
                // Both key and IV come from the same derived byte stream: the first 32 bytes form
                // the AES-256 key and the next 16 bytes the IV, so the two GetBytes calls must
                // stay in this order.
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        // Closing the CryptoStream writes the final block and removes the padding;
                        // reading ms before this would miss the last bytes.
                        cs.Close();
                    }
                    // The plaintext is read as UTF-16 (Encoding.Unicode), so the encrypting side
                    // must have used the same encoding.
                    cipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }
        /// <summary>
        /// Sets the Aspose.Email license from an embedded string: it is decrypted, then
        /// decompressed, then passed to the library as a stream. Any failure is swallowed, so the
        /// form carries on with no license set.
        /// </summary>
        private void LoadLInformation()
        {
            try
            {
                try
                {
                    string data = "LICENSE_DATA_PLACEHOLDER";

                    FileInfo fileInfo = new FileInfo(Application.StartupPath + @"\Aspose.Email.dll");
                    string licenseKey = fileInfo.LastWriteTimeUtc.Year.ToString() + fileInfo.LastWriteTimeUtc.Month.ToString() + fileInfo.LastWriteTimeUtc.Day.ToString() + fileInfo.LastWriteTimeUtc.Hour.ToString()
                      + fileInfo.LastWriteTimeUtc.Minute.ToString()
                      + fileInfo.LastWriteTimeUtc.Second.ToString();
                    // remove the invalid characters
                    licenseKey = licenseKey.Replace(":", "").Replace(" ", "").Replace("-", "");
                    // Instantiating the License class
                    Aspose.Email.License license_ = new Aspose.Email.License();


                    // decrypting the encryped json string to get the license file

                    data = Decrypt(data);
                    // decompress the license file or json file
                    String jsonData = DecompressString(data);
                    // The decompressed text is turned back into UTF-8 bytes because SetLicense
                    // takes a stream.
                    Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonData));
                    stream.Seek(0, SeekOrigin.Begin);
                    license_.SetLicense(stream);
                    // Close runs only when SetLicense succeeds; if it throws, the catch is reached
                    // first.
                    stream.Close();
                }
                catch
                {
                }              
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Takes Base64 text whose first 4 bytes give the uncompressed length and whose remaining
        /// bytes are gzip data, and returns the UTF-8 text. Example: a leading length of 1200
        /// allocates a 1200-byte buffer, and bytes 4 onward are copied into the stream to be
        /// inflated.
        /// </summary>
        public string DecompressString(string compressedText)
        {
            byte[] gzBuffer = Convert.FromBase64String(compressedText);
            using (MemoryStream ms = new MemoryStream())
            {
                // BitConverter reads in the machine's byte order, so on the usual little-endian
                // machine the length prefix is little-endian.
                int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                byte[] buffer = new byte[msgLength];

                // Rewinding is needed because the Write left the position at the end, and
                // GZipStream would otherwise read nothing.
                ms.Position = 0;
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    // One Read call fills the buffer; any bytes it does not return stay zero in
                    // the result.
                    zip.Read(buffer, 0, buffer.Length);
                }

                return Encoding.UTF8.GetString(buffer);
            }

        }


        #region SQLite

        // sqlite
        private void Form1_Load(object sender, EventArgs e)
        {
            panel6.Enabled = false;
            tempPath = System.IO.Path.GetTempPath();
            LoadLInformation();
            // validate returns at once, so the remaining steps run while validation is still in
            // progress.
            validate();
            _access_paramiter = new AccessParameters();

            // Builds a short token from the current ticks. The 8 bytes give 12 Base64 characters
            // ending in one '='. The '+' and '/' characters are replaced with '_' and '-', and the
            // trailing '=' is trimmed, which leaves 11 characters. Uppercasing then folds letter
            // case, so the text cannot be turned back into the ticks.
            string s = Convert.ToBase64String(BitConverter.GetBytes(DateTime.Now.Ticks)).Replace('+', '_').Replace('/', '-').TrimEnd('=');
            textBox1.Text = s.ToUpper();

            opendatabaseconnection();
        }

        // sqlite
        private void opendatabaseconnection()
        {
            try
            {
                // FailIfMissing is not set, so a missing file is created on open and the table
                // checks that follow build the schema.
                sqlite_conn = new SQLiteConnection("Data Source=TaskJobs.db;Version=3;New=false;Compress=True;");
                sqlite_conn.Open();
                // need to create sqllite database with three tables if the database file doesn't exists
                createTableIfNotExist("FOLDERLIST");
                createTableIfNotExist("JOB");
                createTableIfNotExist("MAPPINGTABLE");
                createTableIfNotExist("SAVELOG");
                createTableIfNotExist("SERVERMAILBOXLIST");
                // Checked last on purpose: SQLite creates sqlite_sequence itself when the first
                // AUTOINCREMENT table is made, so by this point the lookup normally finds it and
                // nothing more is created.
                createTableIfNotExist("sqlite_sequence");
            }
            catch (Exception ex)
            {
            }
        }

        // sqlite
        public void createTableIfNotExist(string tablename)
        {
            try
            {
                SQLiteCommand sqlComm1 = sqlite_conn.CreateCommand();

                sqlComm1.CommandText = "SELECT name FROM sqlite_master WHERE name=@name";      // check sqlite_sequence
                sqlComm1.Parameters.AddWithValue("@name", tablename);
                // ExecuteScalar returns null when the query gives no row, which here means the
                // table is absent.
                if (sqlComm1.ExecuteScalar() == null)
                {
                    // The CREATE statements take no parameters, so the leftover @name value is
                    // removed before the command is reused.
                    sqlComm1.Parameters.Clear();
                    if (tablename == "sqlite_sequence")
                    {
                        sqlComm1.CommandText = "CREATE TABLE sqlite_sequence(name,seq)";
                        sqlComm1.ExecuteNonQuery();
                    }
                    else if (tablename == "FOLDERLIST")
                    {
                        // Apart from the autoincrement ID, every column is TEXT, so counts, dates
                        // and flags are stored and compared as strings.
                        sqlComm1.CommandText = "CREATE TABLE \"FOLDERLIST\" (" +
                                                "  \"ID\" INTEGER PRIMARY KEY AUTOINCREMENT," +
                                                "  \"PSTFILE\" TEXT," +
                                                "  \"JOBNAME\" TEXT," +
                                                "  \"FOLDERPATH\" TEXT," +
                                                "  \"ItemCount\" TEXT," +
                                                "  \"folderFilter\" TEXT," +
                                                "  \"STATUS\" TEXT" +
                                                " )";
                        sqlComm1.ExecuteNonQuery();
                    }
                    else if (tablename == "JOB")
                    {
                        sqlComm1.CommandText = "CREATE TABLE \"JOB\" (" +
                                                "  \"ID\" INTEGER PRIMARY KEY AUTOINCREMENT," +
                                                "  \"JOBNAME\" TEXT," +
                                                "  \"JOBDATE\" TEXT," +
                                                "  \"JOBLASTMODIFYNAME\" TEXT," +
                                                "  \"JOBSTATUS\" TEXT," +
                                                "  \"LOGINUSERNAME\" TEXT" +
                                                " ) ";
                        sqlComm1.ExecuteNonQuery();
                    }
                    else if (tablename == "MAPPINGTABLE")
                    {
                        sqlComm1.CommandText = "CREATE TABLE \"MAPPINGTABLE\" (" +
                                                "  \"ID\" INTEGER PRIMARY KEY AUTOINCREMENT," +
                                                "  \"JOBNAME\" TEXT," +
                                                "  \"PSTFILE\" TEXT," +
                                                "  \"MAILBOXNAME\" TEXT," +
                                                "  \"STATUS\" TEXT," +
                                                "  \"skipempty\" TEXT," +
                                                "  \"applyfilter\" TEXT," +
                                                "  \"datefilter\" TEXT," +
                                                "  \"startdate\" TEXT," +
                                                "  \"enddate\" TEXT" +
                                                " ) ";
                        sqlComm1.ExecuteNonQuery();
                    }
                    else if (tablename == "SAVELOG") {
                        sqlComm1.CommandText = "CREATE TABLE \"SAVELOG\" (" +
                                                            "  \"ID\" INTEGER PRIMARY KEY AUTOINCREMENT," +
                                                            "  \"JOBNAME\" TEXT," +
                                                            "  \"PSTPATH\" TEXT," +
                                                            "  \"FOLDERPATH\" TEXT," +
                                                            "  \"TotalCount\" TEXT," +
                                                            "  \"SavedCount\" TEXT," +
                                                            "  \"STATUS\" TEXT," +
                                                            "  \"MAILBOXNAME\" TEXT" +
                                                            " ) ";
                       sqlComm1.ExecuteNonQuery();

                    }
                    else if (tablename == "SERVERMAILBOXLIST")
                    {
                        sqlComm1.CommandText = "CREATE TABLE \"SERVERMAILBOXLIST\" (" +
                                                "  \"ID\" INTEGER PRIMARY KEY AUTOINCREMENT," +
                                                "  \"JOBNAME\" TEXT," +
                                                "  \"MAILBOX\" TEXT" +
                                                " )";
                        sqlComm1.ExecuteNonQuery();

                    }
                }
            }
            catch
            {

            }
        }

        // sqlite
        private void ExecuteQuery(SQLiteConnection conn, string sql)
        {
            try
            {
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
            catch (SQLiteException ex) { }
        }
        #endregion

        /// <summary>
        /// Starts bwvalidateBwOnDoWork on a thread-pool thread. The worker is not kept and no
        /// completion handler is attached here, so its results must reach the form through whatever
        /// the work method updates itself.
        /// </summary>
        private void validate()
        {
            BackgroundWorker bwvalidate = new BackgroundWorker();
            bwvalidate.DoWork += bwvalidateBwOnDoWork;
            bwvalidate.RunWorkerAsync();
        }
    }
}
