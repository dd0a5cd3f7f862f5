/*
 * Shows a borderless sign-in dialog that connects an EWS ExchangeService to Office 365, using
 * either the typed credentials or an OAuth token obtained through _access_paramiter. On Login, the
 * click handler checks the input, builds the service and proves it with a one-folder FindFolders
 * call. It then collects the mailbox list: every address returned by ResolveNames("SMTP:") in
 * administrator mode, otherwise just the signed-in user. Only after all of that succeeds does it
 * copy the results into its own properties and into _access_paramiter, set connected and close.
 * Any exception is shown in a message box and leaves the dialog open for another attempt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Exchange_Outlook_Migration_Tool.Office365_API;
using Microsoft.Exchange.WebServices.Data;

namespace Exchange_Outlook_Migration_Tool
{
    /// <summary>
    /// Sign-in to Office 365 over EWS, with a password or with modern authentication (MFA). The
    /// caller reads the connection state from the properties once the dialog has closed.
    /// </summary>
    public partial class LoginOffice365 : Form
    {
        public string SERVER { get; set; }
        public bool isOffice365 { get; set; }
        /// <summary>
        /// The caller must assign this before Login is clicked, because the handler reads and
        /// writes it without a null check.
        /// </summary>
        public AccessParameters _access_paramiter { get; set; }
        public ExchangeService exservices { get; set; }
        public List<string> MailBoxList { get; set; } = new List<string>();
        public string usertype { get; set; } = "User";
        public bool connected { get; set; }
        public string username { get; set; } = "";
        public bool archivemailbox { get; set; }

        public LoginOffice365()
        {
            InitializeComponent();
        }

        private async void buttonLogin_Click(object sender, EventArgs e)
        {
            string user = textBoxUser.Text.Trim();
            // The trimmed user name is always required, but the password is required only without
            // MFA, so MFA checked with an empty password passes.
            if (user == "" || (!checkBoxMFA.Checked && textBoxPassword.Text == ""))
            {
                MessageBox.Show("Please enter the user name and password");
                return;
            }
            try
            {
                ExchangeService service = new ExchangeService();
                service.Url = new Uri(@"https://outlook.office365.com/EWS/Exchange.asmx");
                _access_paramiter._login_type = checkBoxMFA.Checked ? "MFA" : "";
                if (checkBoxMFA.Checked)
                {
                    _access_paramiter.authResult = await _access_paramiter.GetAccessToken(_access_paramiter);
                    // In MFA mode the token's account name replaces the typed name, so the anchor
                    // header, the mailbox list and username all use it.
                    user = _access_paramiter.authResult.Account.Username;
                    service.Credentials = new OAuthCredentials(_access_paramiter.authResult.AccessToken);
                }
                else
                {
                    service.Credentials = new WebCredentials(user, textBoxPassword.Text);
                }
                service.HttpHeaders.Add("X-AnchorMailbox", user);
                // Proves the connection before anything is kept.
                service.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(1));

                List<string> mailboxes = new List<string>();
                if (checkBoxAdmin.Checked)
                {
                    foreach (NameResolution resolution in service.ResolveNames("SMTP:"))
                    {
                        mailboxes.Add(resolution.Mailbox.Address);
                    }
                }
                else
                {
                    mailboxes.Add(user);
                }
                // This is reached only after the probe and the mailbox listing succeed, so a
                // failure leaves connected false and earlier values untouched.
                exservices = service;
                MailBoxList = mailboxes;
                username = user;
                usertype = checkBoxAdmin.Checked ? "Administrator" : "User";
                archivemailbox = checkBoxArchive.Checked;
                _access_paramiter.exservices = service;
                _access_paramiter.currentmailbox = user;
                _access_paramiter.usertype = usertype;
                _access_paramiter.archivemailbox = archivemailbox;
                connected = true;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes without changing any property, so connected keeps whatever value it already had.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
