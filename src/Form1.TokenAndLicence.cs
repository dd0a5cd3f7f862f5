/*
 * Keeps the Exchange Web Services connection supplied with a current OAuth access token, and
 * decides whether the program runs as a registered or demo copy. The two RefreshTokan overloads
 * act only for MFA logins: they either renew the token on an existing ExchangeService or build and
 * test a new one, then copy that service into the form's exservices field and into o365_Lib. While
 * a refresh is under way they set ews_refresh, which bwvalidateBwOnDoWork polls before it checks
 * the license. software_activation reads the registry key at RegLocation, loads product details
 * into pd, and accepts the copy only when a decoded license record in lc is Active and its MD5
 * signature matches. button11_Click either starts the import worker or restarts the program.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Management;
using System.Text;
using System.Security.Cryptography;
using System.Diagnostics;
using System.IdentityModel.Tokens.Jwt;

using System.Xml.Linq;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Win32;
using Aspose.Email;
using Aspose.Email.Storage.Pst;

using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using Exchange_Outlook_Migration_Tool.Office365_API;

using System.Threading;
using System.Net.Http;
using System.Net.Http.Headers;
namespace OutlookBatchMigration
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Renews the token only when it is close to expiry. It does nothing unless
        /// _access_paramiter exists and its login type is "MFA". With an existing service, a
        /// refresh happens only when fewer than 10 minutes remain. For example, an expiry of 10:25
        /// checked at 10:20 gives 5 minutes and triggers a refresh, while an expiry of 10:45 gives
        /// 25 minutes and only updates the label. With no service yet, a new one is built. Either
        /// way the method ends by writing the status text to labelTokan.
        /// </summary>
        private async void RefreshTokan()
        {
            // This text stays on the label if reading the expiry time throws before the status
            // string is built.
            string TokanStatus = "Please wait ....";
            double minutesLeft = 0;
            // The current time is captured once, so every minute count in this call is measured
            // from the same start point.
            DateTime local_time = DateTime.Now;
            if (_access_paramiter != null && _access_paramiter._login_type == "MFA")
            {
                if (_access_paramiter.exservices != null)
                {
                    try
                    {
                        TokanStatus = _access_paramiter.currentmailbox + " Tokan Expire Time : " + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                        // TotalMinutes is fractional and goes negative once the session has
                        // expired. For example, an expiry 90 seconds ago gives -1.5, which is
                        // below 10 and so also triggers a refresh.
                        minutesLeft = _access_paramiter.session_expire_time.LocalDateTime.Subtract(local_time).TotalMinutes;
                        TokanStatus = TokanStatus + " (Minute :" + minutesLeft.ToString() + ")";
                    }
                    catch
                    {
                    }
                    // If reading the expiry threw above, minutesLeft is still 0. That passes the
                    // under-10 test, so a failed read also leads to a refresh attempt.
                    try
                    {
                        if (minutesLeft < 10)
                        {
                            // bwvalidateBwOnDoWork waits on this flag. Here it is cleared only
                            // after RefreshAccessToken returns without throwing, whether or not
                            // that call produced a result.
                            ews_refresh = true;
                            // The label can be updated from a non-UI thread, so the text change is
                            // marshalled onto the control's thread when InvokeRequired is true.
                            if (this.labelTokan.InvokeRequired)
                            {
                                this.labelTokan.Invoke(new MethodInvoker(delegate ()
                                {
                                    this.labelTokan.Text = "Please wait -- refresh access token";
                                }));
                            }
                            else
                            {
                                this.labelTokan.Text = "Please wait -- refresh access token";
                            }
                            if (_access_paramiter != null)
                            {
                                try
                                {
                                    Microsoft.Identity.Client.AuthenticationResult authResult = null;
                                    try
                                    {
                                        // The previous AuthenticationResult and the parameter
                                        // object are passed in, and the returned result is stored
                                        // both locally and in _access_paramiter so that later
                                        // refreshes start from it.
                                        _access_paramiter.authResult = authResult = await _access_paramiter.RefreshAccessToken(_access_paramiter.authResult, _access_paramiter);
                                        if (authResult != null)
                                        {
                                            // The credentials are replaced on the existing
                                            // ExchangeService object, so its URL, X-AnchorMailbox
                                            // header and timeout stay as they were. The same
                                            // object is then handed to the form field and to
                                            // o365_Lib, so their later EWS calls use the new
                                            // token.
                                            _access_paramiter.exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                            exservices = _access_paramiter.exservices;
                                            if (o365_Lib != null) { o365_Lib.exservices = exservices; }
                                        }
                                        if (this.labelTokan.InvokeRequired)
                                        {
                                            this.labelTokan.Invoke(new MethodInvoker(delegate ()
                                            {
                                                // This reads Account.Username from the stored
                                                // result. If the refresh returned null, that read
                                                // throws, and the outer Exception handler puts the
                                                // exception message on the label instead.
                                                this.labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username;
                                            }));
                                        }
                                        else
                                        {
                                            this.labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username;
                                        }
                                        ews_refresh = false;
                                    }
                                    catch (MsalException msalEx)
                                    {
                                        // MSAL failures are shown directly on the label. This line
                                        // is not marshalled onto the UI thread.
                                        this.labelTokan.Text = "Error acquiring access token: " + msalEx.Message;
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    this.labelTokan.Text = Ex.Message;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        this.labelTokan.Text = ex.Message;
                    }
                }
                else
                {
                    // With no ExchangeService yet, a token is obtained and a new service is built
                    // and tested from scratch.
                    try
                    {
                        if (this.labelTokan.InvokeRequired)
                        {
                            this.labelTokan.Invoke(new MethodInvoker(delegate ()
                            {
                                this.labelTokan.Text = "Please wait -- refresh access token";
                            }));
                        }
                        else
                        {
                            this.labelTokan.Text = "Please wait -- refresh access token";
                        }
                        if (_access_paramiter == null)
                        {
                            _access_paramiter = new AccessParameters();
                        }
                        try
                        {
                            Microsoft.Identity.Client.AuthenticationResult authResult = null;
                            try
                            {
                                ews_refresh = true;
                                // A public client application is built from the ClientId and
                                // TenantId held in _access_paramiter, with an authority on the
                                // Azure public cloud using the "common" tenant. That tenant name
                                // is also saved into _access_paramiter.Tenant_type, which travels
                                // with the object into GetAccessToken and RefreshAccessToken.
                                PublicClientApplicationOptions PublicClientApplicationOptions = new PublicClientApplicationOptions();
                                PublicClientApplicationOptions.ClientId = _access_paramiter.ClientId;
                                PublicClientApplicationOptions.TenantId = _access_paramiter.TenantId;
                                string Tenant_type = "common";
                                _access_paramiter.Tenant_type = Tenant_type;
                                Microsoft.Identity.Client.IPublicClientApplication publicClientApplication = PublicClientApplicationBuilder.CreateWithApplicationOptions(PublicClientApplicationOptions).WithAuthority(AzureCloudInstance.AzurePublic, tenant: Tenant_type).Build();                                               
                                // When _delete_action is set, a token is acquired anew through
                                // GetAccessToken. Otherwise the stored result is renewed. .Result
                                // blocks this thread until the task finishes and wraps any failure
                                // in an AggregateException, so an error from these calls reaches
                                // the general Exception handler below rather than the
                                // MsalException one.
                                if (_access_paramiter._delete_action)
                                {
                                    _access_paramiter.authResult = authResult = _access_paramiter.GetAccessToken(_access_paramiter).Result;
                                }
                                else
                                {
                                    _access_paramiter.authResult = authResult = _access_paramiter.RefreshAccessToken(_access_paramiter.authResult, _access_paramiter).Result;
                                }                                
                                var accounts = publicClientApplication.GetAccountsAsync().Result;
                                ews_refresh = false;
                            }
                            catch (MsalException msalEx)
                            {
                                MessageBox.Show("Error acquiring access token: " + msalEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            try
                            {
                                // A service is created only when a token was obtained. It targets
                                // the Office 365 EWS endpoint with a bearer token, and the
                                // X-AnchorMailbox header is set to the signed-in user's name so
                                // that requests are routed to that mailbox.
                                if (authResult != null)
                                {
                                    _access_paramiter.exservices = new ExchangeService();
                                    _access_paramiter.exservices.Url = new Uri(@"https://outlook.office365.com/EWS/Exchange.asmx");
                                    _access_paramiter.exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                    _access_paramiter.exservices.HttpHeaders.Add("X-AnchorMailbox", authResult.Account.Username);
                                    try
                                    {
                                        // Listing the folders under the message root acts as a
                                        // connection test: a bad token or endpoint throws here and
                                        // its message is shown. The 900000 ms (15 minute) timeout
                                        // is set only after the test succeeds.
                                        FolderView folderview = new FolderView(Int32.MaxValue);
                                        _access_paramiter.exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, folderview);
                                        _access_paramiter.exservices.Timeout = 900000;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                            catch (MsalException msalEx)
                            {
                                MessageBox.Show("Error acquiring access token: " + msalEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        // The form field and o365_Lib receive the service only when one now
                        // exists. If building it failed, they keep whatever they held before.
                        if (_access_paramiter.exservices != null)
                        {
                            exservices = _access_paramiter.exservices;
                            if (o365_Lib != null) { o365_Lib.exservices = exservices; }
                        }

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    try
                    {
                        // The status is recomputed after the new token is stored, so the label
                        // shows the new expiry.
                        TokanStatus = _access_paramiter.currentmailbox + " Tokan Expire Time : " + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                        minutesLeft = _access_paramiter.session_expire_time.LocalDateTime.Subtract(local_time).TotalMinutes;
                        TokanStatus = TokanStatus + " (Minute :" + minutesLeft.ToString() + ")";
                    }
                    catch
                    {
                    }
                }
                // In the existing-service path the status text was built before any refresh, so
                // this final write replaces the success message with the expiry read at the start
                // of the call.
                if (this.labelTokan.InvokeRequired)
                {
                    this.labelTokan.Invoke(new MethodInvoker(delegate ()
                    {
                        this.labelTokan.Text = TokanStatus;
                    }));
                }
                else
                {
                    this.labelTokan.Text = TokanStatus;
                }
            }
        }
        /// <summary>
        /// Same flow as the parameterless overload, except that an existing service is renewed
        /// every time, with no 10-minute check. The expiry status is also computed once after
        /// either branch, so the label always reflects the state after the refresh attempt.
        /// </summary>
        private async void RefreshTokan(bool refresh)
        {
            string TokanStatus = "Please wait ....";
            double minutesLeft = 0;
            DateTime local_time = DateTime.Now;
            if (_access_paramiter != null && _access_paramiter._login_type == "MFA")
            {
                if (_access_paramiter.exservices != null)
                {
                    try
                    {
                        ews_refresh = true;
                        if (this.labelTokan.InvokeRequired)
                        {
                            this.labelTokan.Invoke(new MethodInvoker(delegate ()
                            {
                                this.labelTokan.Text = "Please wait -- refresh access token";
                            }));
                        }
                        else
                        {
                            this.labelTokan.Text = "Please wait -- refresh access token";
                        }
                        if (_access_paramiter != null)
                        {
                            try
                            {
                                Microsoft.Identity.Client.AuthenticationResult authResult = null;
                                try
                                {
                                    // The result is stored in _access_paramiter first, and the
                                    // credentials below are taken from that stored copy, which
                                    // holds the same value as authResult.
                                    _access_paramiter.authResult = authResult = await _access_paramiter.RefreshAccessToken(_access_paramiter.authResult, _access_paramiter);
                                    if (authResult != null)
                                    {
                                        _access_paramiter.exservices.Credentials = new OAuthCredentials(_access_paramiter.authResult.AccessToken);
                                        exservices = _access_paramiter.exservices;
                                        if (o365_Lib != null) { o365_Lib.exservices = exservices; }
                                    }
                                    if (this.labelTokan.InvokeRequired)
                                    {
                                        this.labelTokan.Invoke(new MethodInvoker(delegate ()
                                        {
                                            this.labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username;
                                        }));
                                    }
                                    else
                                    {
                                        this.labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username;
                                    }
                                    ews_refresh = false;
                                }
                                catch (MsalException msalEx)
                                {
                                    this.labelTokan.Text = "Error acquiring access token: " + msalEx.Message;
                                }
                            }
                            catch (Exception Ex)
                            {
                                this.labelTokan.Text = Ex.Message;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        this.labelTokan.Text = ex.Message;
                    }
                }
                else
                {
                    try
                    {
                        if (this.labelTokan.InvokeRequired)
                        {
                            this.labelTokan.Invoke(new MethodInvoker(delegate ()
                            {
                                this.labelTokan.Text = "Please wait -- refresh access token";
                            }));
                        }
                        else
                        {
                            this.labelTokan.Text = "Please wait -- refresh access token";
                        }
                        if (_access_paramiter == null)
                        {
                            _access_paramiter = new AccessParameters();
                        }
                        try
                        {
                            Microsoft.Identity.Client.AuthenticationResult authResult = null;
                            try
                            {
                                // ews_refresh is raised before the client is built and cleared
                                // only if token acquisition completes without throwing.
                                ews_refresh = true;
                                PublicClientApplicationOptions PublicClientApplicationOptions = new PublicClientApplicationOptions();
                                PublicClientApplicationOptions.ClientId = _access_paramiter.ClientId;
                                PublicClientApplicationOptions.TenantId = _access_paramiter.TenantId;
                                string Tenant_type = "common";
                                _access_paramiter.Tenant_type = Tenant_type;
                                Microsoft.Identity.Client.IPublicClientApplication publicClientApplication = PublicClientApplicationBuilder.CreateWithApplicationOptions(PublicClientApplicationOptions).WithAuthority(AzureCloudInstance.AzurePublic, tenant: Tenant_type).Build();
                                if (_access_paramiter._delete_action)
                                {
                                    _access_paramiter.authResult = authResult = _access_paramiter.GetAccessToken(_access_paramiter).Result;
                                }
                                else
                                {
                                    _access_paramiter.authResult = authResult = _access_paramiter.RefreshAccessToken(_access_paramiter.authResult, _access_paramiter).Result;
                                }
                                var accounts = publicClientApplication.GetAccountsAsync().Result;
                                ews_refresh = false;
                            }
                            catch (MsalException msalEx)
                            {
                                MessageBox.Show("Error acquiring access token: " + msalEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            try
                            {
                                if (authResult != null)
                                {
                                    // The service is built and tested exactly as in the
                                    // parameterless overload: Office 365 EWS endpoint, OAuth
                                    // token, anchor mailbox header, then a folder listing that
                                    // must succeed before the 15 minute timeout is set.
                                    _access_paramiter.exservices = new ExchangeService();
                                    _access_paramiter.exservices.Url = new Uri(@"https://outlook.office365.com/EWS/Exchange.asmx");
                                    _access_paramiter.exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                    _access_paramiter.exservices.HttpHeaders.Add("X-AnchorMailbox", authResult.Account.Username);
                                    try
                                    {
                                        FolderView folderview = new FolderView(Int32.MaxValue);
                                        _access_paramiter.exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, folderview);
                                        _access_paramiter.exservices.Timeout = 900000;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                            catch (MsalException msalEx)
                            {
                                MessageBox.Show("Error acquiring access token: " + msalEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        if (_access_paramiter.exservices != null)
                        {
                            exservices = _access_paramiter.exservices;
                            if (o365_Lib != null) { o365_Lib.exservices = exservices; }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                // The status is read after both branches, so it reports the expiry of whatever
                // token is now stored. If the read throws, the label shows "Please wait ....".
                try
                {
                    TokanStatus = _access_paramiter.currentmailbox + " Tokan Expire Time : " + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                    minutesLeft = _access_paramiter.session_expire_time.LocalDateTime.Subtract(local_time).TotalMinutes;
                    TokanStatus = TokanStatus + " (Minute :" + minutesLeft.ToString() + ")";
                }
                catch
                {
                }
                if (this.labelTokan.InvokeRequired)
                {
                    this.labelTokan.Invoke(new MethodInvoker(delegate ()
                    {
                        this.labelTokan.Text = TokanStatus;
                    }));
                }
                else
                {
                    this.labelTokan.Text = TokanStatus;
                }
            }
        }
        /// <summary>
        /// Shows progress text and moves the progress bar, checking the token first so that long
        /// runs that report often keep their session alive. A null message leaves the text
        /// unchanged. The index is applied only when it is above 0 and below Maximum: with Maximum
        /// 100, indexes 1 to 99 are shown, while 0 and 100 are skipped. All exceptions are
        /// swallowed.
        /// </summary>
        private void ReportingMessage(string message, int index)
        {
            try
            {
                // RefreshTokan is async void, so this call returns once the refresh reaches its
                // first await and does not wait for the new token.
                RefreshTokan();
                if (this.prstatus.InvokeRequired)
                {
                    this.prstatus.Invoke(new MethodInvoker(delegate ()
                    {
                        if (message != null) { this.prstatus.Text = message; this.prstatus.Refresh(); }
                        if (index > 0 && this.progressBar1.Maximum > index) { this.progressBar1.Value = index; }
                    }));
                }
                else
                {
                    if (message != null) { this.prstatus.Text = message; this.prstatus.Refresh(); }
                    if (index > 0 && this.progressBar1.Maximum > index) { this.progressBar1.Value = index; }
                }
            }
            catch { }
        }
        /// <summary>
        /// BackgroundWorker handler that makes sure an ExchangeService is available and then sets
        /// the license state. It reuses the service held in _access_paramiter when there is one.
        /// Otherwise it starts a refresh and polls ews_refresh once a second. The loop waits only
        /// while the flag is true, so if the refresh never raised it (for example, a non-MFA
        /// login), it exits at once.
        /// </summary>
        private void bwvalidateBwOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (exservices == null)
            {
                if (_access_paramiter.exservices != null)
                {
                    exservices = _access_paramiter.exservices;
                }
                else
                {
                    RefreshTokan();
                    while (ews_refresh)
                    {
                        Application.DoEvents();
                        Thread.Sleep(1000);
                    }
                }
            }
            // software_activation runs on the UI thread because the result updates
            // sw_license_status and button3. SoftwareAs is read later by button11_Click: "Full"
            // disables button3, while "Demo" leaves it enabled.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    if (software_activation())
                    {
                        SoftwareAs = "Full";
                        sw_license_status.Text = "Registered Version";
                        button3.Enabled = false;
                    }
                    else
                    {
                        SoftwareAs = "Demo";
                        sw_license_status.Text = "Demo Version";
                        button3.Enabled = true;
                    }
                }));
            }
            else
            {
                if (software_activation())
                {
                    SoftwareAs = "Full";
                    sw_license_status.Text = "Registered Version";
                    button3.Enabled = false;
                }
                else
                {
                    SoftwareAs = "Demo";
                    sw_license_status.Text = "Demo Version";
                    button3.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Both ends are inclusive. For example, with start 1 Jan and end 31 Jan, the values 1 Jan
        /// and 31 Jan both return true, and 1 Feb returns false.
        /// </summary>
        private bool InBetween(DateTime toTest, DateTime start, DateTime end)
        {
            return start <= toTest && toTest <= end;
        }

        /// <summary>
        /// Encrypts the UTF-16 bytes of the text with AES and returns the result as Base64. The
        /// 32-byte key and the 16-byte IV are taken one after the other from a single
        /// Rfc2898DeriveBytes stream built over a fixed passphrase and salt. Because nothing random
        /// is involved, the same input always produces the same output.
        /// </summary>
        private static string Encrypt(string clearText)
        {
            string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
            byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, Encoding.ASCII.GetBytes("ENCRYPTION_SALT_PLACEHOLDER"));
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(clearBytes, 0, clearBytes.Length);
                        // Closing the CryptoStream flushes the final padded block into the
                        // MemoryStream. Without this, ToArray would miss the last block.
                        cs.Close();
                    }
                    clearText = Convert.ToBase64String(ms.ToArray());
                }
            }
            return clearText;
        }
        /// <summary>
        /// Returns true only when the registry key exists and OffKey decodes to license XML whose
        /// License record is "Active" and carries a matching signature. Along the way it fills pd
        /// from product XML read from the registry, downloaded, or built in, and writes that XML to
        /// the registry when it was not stored yet.
        /// </summary>
        private bool software_activation()
        {
            string license_decode_info = "";
            string productInfo_data_info = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_BaseBoard");
            foreach (ManagementObject share in searcher.Get())
            {
                string motherboard_data = share["SerialNumber"].ToString();
            }

            // The key lives under HKEY_CURRENT_USER. When it is missing, the product info is
            // fetched, stored and parsed, and the method returns false without looking at any
            // license.
            using (RegistryKey key1 = Registry.CurrentUser.OpenSubKey(RegLocation))
            {
                if (key1 == null)
                {
                    if (productInfo_data_info == "")
                    {
                        // The product details are requested by productCode. Any download failure
                        // leaves the byte array null, and the built-in XML below is used instead.
                        // Downloaded bytes are decoded as Windows-1252.
                        string productInfo_link = "https://reseller.vendor.example/loadproduct.php?code=" + productCode;
                        byte[] fsXML1B = null;


                        try
                        {
                            using (WebClient webClient = new WebClient())
                            {

                                fsXML1B = webClient.DownloadData(productInfo_link);
                            }
                        }
                        catch (Exception ex)
                        {
                           
                        }
                    
                        if (fsXML1B != null) { productInfo_data_info = Encoding.GetEncoding("Windows-1252").GetString(fsXML1B); }
                        else
                        {
                            productInfo_data_info = "<?xml version='1.0' encoding='utf-8'?><product>  <id>5</id>  <product_name>PST to Office 365 Migration By CopyRight- Example Software Pvt Ltd</product_name>  <dates>2018-10-02 03:56:34</dates>  <product_code>REGAIN-PSTTOOFFICE365</product_code>  <pd_title>PST to Office 365 Migration Software</pd_title>  <pd_version>02.10.018</pd_version>  <pd_buyurl>http://www.vendor.example/buy-pst-to-office365-migration.html</pd_buyurl>  <pd_sales>sales@vendor.example</pd_sales>  <pd_support>support@vendor.example</pd_support>  <pd_helpurl>http://www.vendor.example/pst-to-office365-migration.html</pd_helpurl>  <pd_support_url>http://www.vendor.example/pst-to-office365-migration.html</pd_support_url>  <pd_about_url>http://www.vendor.example/pst-to-office365-migration.html</pd_about_url>  <pd_contact_url>http://www.vendor.example/pst-to-office365-migration.html</pd_contact_url>  <pd_demo_url>https://reseller.vendor.example/dl/pst-to-office365.exe</pd_demo_url>  <customer_id>1</customer_id>  <copyright>Example Software</copyright>  <company>Example Software</company></product>";
                        }
                        // Writing the product info creates the RegLocation key. On later calls the
                        // key exists, so the method takes the path below even though no OffKey
                        // value has been saved.
                        WriteProductInfo(productInfo_data_info);
                    }
                    if (productInfo_data_info != "")
                    {
                        try
                        {
                            // The product element is the document root, so Elements("product")
                            // yields it. A missing child element makes .Value throw; the empty
                            // catch then leaves pd with the fields set up to that point. For
                            // example, if pd_sales is absent, only the title, version and buy URL
                            // are updated.
                            XDocument productInfo_pareser = XDocument.Parse(productInfo_data_info);
                            if (productInfo_pareser != null)
                            {
                                foreach (var rowResult in productInfo_pareser.Elements("product"))
                                {
                                    pd.pd_title = rowResult.Element("pd_title").Value.ToString();
                                    pd.pd_version = rowResult.Element("pd_version").Value.ToString();
                                    pd.pd_buyurl = rowResult.Element("pd_buyurl").Value.ToString();
                                    pd.pd_sales = rowResult.Element("pd_sales").Value.ToString();
                                    pd.pd_support = rowResult.Element("pd_support").Value.ToString();
                                    pd.pd_helpurl = rowResult.Element("pd_helpurl").Value.ToString();
                                    pd.pd_support_url = rowResult.Element("pd_support_url").Value.ToString();
                                    pd.pd_about_url = rowResult.Element("pd_about_url").Value.ToString();
                                    pd.pd_contact_url = rowResult.Element("pd_contact_url").Value.ToString();
                                    pd.pd_demo_url = rowResult.Element("pd_demo_url").Value.ToString();
                                }
                            }
                        }
                        catch { }
                    }
                    return false;
                }
                // Only the "OffKey" and "productInfo" values are used; others are ignored.
                // OffLineKey is a field, so if the key has no OffKey value, it keeps whatever it
                // held before this call.
                foreach (string keyName in key1.GetValueNames())
                {
                    object objValue = key1.GetValue(keyName);
                    if (keyName == "OffKey")
                    {
                        OffLineKey = objValue.ToString();
                    }
                    if (keyName == "productInfo")
                    {
                        productInfo_data_info = objValue.ToString();
                    }
                }
                try
                {
                    // The stored key is passed through Decrypt and then DecompressString. If
                    // either throws, license_decode_info still holds the raw OffLineKey text, and
                    // if OffLineKey is null it stays null.
                    license_decode_info = OffLineKey;
                    license_decode_info = DecompressString(Decrypt(license_decode_info));
                }
                catch { }
                // When the registry has no productInfo value, the same download-or-built-in
                // fallback as above is used and then saved.
                if (productInfo_data_info == "")
                {
                    string productInfo_link = "https://reseller.vendor.example/loadproduct.php?code=" + productCode;


                    byte[] fsXML1B = null;
                    try
                    {
                        using (WebClient webClient = new WebClient())
                        {
                            fsXML1B = webClient.DownloadData(productInfo_link);
                        }
                    }
                    catch  (Exception ex)
                    {
                        
                    }
                    if (fsXML1B != null) { productInfo_data_info = Encoding.GetEncoding("Windows-1252").GetString(fsXML1B); }
                    else
                    {
                        productInfo_data_info = "<?xml version='1.0' encoding='utf-8'?><product>  <id>5</id>  <product_name>PST to Office 365 Migration By CopyRight- Example Software Pvt Ltd</product_name>  <dates>2018-10-02 03:56:34</dates>  <product_code>REGAIN-PSTTOOFFICE365</product_code>  <pd_title>PST to Office 365 Migration Software</pd_title>  <pd_version>02.10.018</pd_version>  <pd_buyurl>http://www.vendor.example/buy-pst-to-office365-migration.html</pd_buyurl>  <pd_sales>sales@vendor.example</pd_sales>  <pd_support>support@vendor.example</pd_support>  <pd_helpurl>http://www.vendor.example/pst-to-office365-migration.html</pd_helpurl>  <pd_support_url>http://www.vendor.example/pst-to-office365-migration.html</pd_support_url>  <pd_about_url>http://www.vendor.example/pst-to-office365-migration.html</pd_about_url>  <pd_contact_url>http://www.vendor.example/pst-to-office365-migration.html</pd_contact_url>  <pd_demo_url>https://reseller.vendor.example/dl/pst-to-office365.exe</pd_demo_url>  <customer_id>1</customer_id>  <copyright>Example Software</copyright>  <company>Example Software</company></product>";
                    }
                    WriteProductInfo(productInfo_data_info);
                }
                if (productInfo_data_info != "")
                {
                    try
                    {
                        XDocument productInfo_pareser = XDocument.Parse(productInfo_data_info);
                        if (productInfo_pareser != null)
                        {
                            foreach (var rowResult in productInfo_pareser.Elements("product"))
                            {
                                pd.pd_title = rowResult.Element("pd_title").Value.ToString();
                                pd.pd_version = rowResult.Element("pd_version").Value.ToString();
                                pd.pd_buyurl = rowResult.Element("pd_buyurl").Value.ToString();
                                pd.pd_sales = rowResult.Element("pd_sales").Value.ToString();
                                pd.pd_support = rowResult.Element("pd_support").Value.ToString();
                                pd.pd_helpurl = rowResult.Element("pd_helpurl").Value.ToString();
                                pd.pd_support_url = rowResult.Element("pd_support_url").Value.ToString();
                                pd.pd_about_url = rowResult.Element("pd_about_url").Value.ToString();
                                pd.pd_contact_url = rowResult.Element("pd_contact_url").Value.ToString();
                                pd.pd_demo_url = rowResult.Element("pd_demo_url").Value.ToString();
                            }
                        }
                    }
                    catch { }
                }
                // An empty decoded license returns false. A null value passes this test but skips
                // parsing, so the result then depends on what lc already held from an earlier
                // call.
                if (license_decode_info != "")
                {
                    bool license_signature_valid = false;
                    if (license_decode_info != null)
                    {
                        try
                        {
                            XDocument license_parser = XDocument.Parse(license_decode_info);
                            string license_signature_create = "";
                            if (license_parser != null)
                            {
                                // Each License element under the root is copied into lc. The
                                // expected signature is "1" + Product + serial_no + start_date +
                                // expire_date + "1", lowercased, MD5-hashed, then uppercased. For
                                // example, Product "P", serial "S1", start "a", end "b" gives
                                // "1ps1ab1", whose hash becomes 32 uppercase hex digits. Plan,
                                // email_id and machine_id are stored but do not enter the
                                // signature.
                                foreach (var license_data in license_parser.Root.Elements("License"))
                                {
                                    lc.Product = license_data.Element("Product").Value.ToString();
                                    lc.Plan = license_data.Element("Plan").Value.ToString();
                                    lc.email_id = license_data.Element("email_id").Value.ToString();
                                    lc.machine_id = license_data.Element("machine_id").Value.ToString();
                                    lc.serial_no = license_data.Element("serial_no").Value.ToString();
                                    lc.start_date = license_data.Element("start_date").Value.ToString();
                                    lc.expire_date = license_data.Element("expire_date").Value.ToString();
                                    lc.STATUS = license_data.Element("STATUS").Value.ToString();
                                    lc.signature = license_data.Element("signature").Value.ToString();
                                    license_signature_create = "1" + lc.Product + lc.serial_no + lc.start_date + lc.expire_date + "1";
                                    license_signature_create = license_signature_create.ToLower();
                                    license_signature_create = getMd5HashGen(license_signature_create);
                                    license_signature_create = license_signature_create.ToUpper();
                                    // The flag is reset for every License element, so when several
                                    // are present only the last one decides the result.
                                    license_signature_valid = false;
                                    if (lc.STATUS == "Active")
                                    {
                                        if (lc.signature == license_signature_create) { license_signature_valid = true; }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                    // STATUS is checked again here because the signature comparison is skipped for
                    // non-Active records. Both conditions must hold to return true.
                    if (lc.STATUS == "Active" && license_signature_valid) { return true; }
                    else { return false; }
                }
                else return false;
            }
        }
        
        /// <summary>
        /// CreateSubKey opens the key under HKEY_CURRENT_USER, or creates it when absent, and
        /// stores the XML as a string value named "productInfo", which software_activation reads on
        /// later calls.
        /// </summary>
        private void WriteProductInfo(string keydata)
        {
            RegistryKey regKey = null;
            regKey = Registry.CurrentUser.CreateSubKey(RegLocation);
            regKey.SetValue("productInfo", keydata, RegistryValueKind.String);
        }
        /// <summary>
        /// Stores the activation key as the "OffKey" string value, which software_activation reads
        /// back and passes through Decrypt and DecompressString. It is internal, so other classes
        /// in the assembly can save a key.
        /// </summary>
        internal void Write(string keydata)
        {
            RegistryKey regKey = null;
            regKey = Registry.CurrentUser.CreateSubKey(RegLocation);
            regKey.SetValue("OffKey", keydata, RegistryValueKind.String);
        }
        /// <summary>
        /// Encoding.Default depends on the platform and system settings, so the same string can
        /// give different bytes, and a different hash, on different machines when it contains
        /// characters outside plain ASCII.
        /// </summary>
        private string getMd5HashGen(string input)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" gives two lowercase hex digits per byte, so MD5's 16 bytes become a
                // 32-character string. software_activation uppercases it before comparing.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Closes the SQLite connection, when one exists, so the database is released before the
        /// program restarts itself.
        /// </summary>
        private void closedatabaseconnection()
        {
            if (sqlite_conn != null) { sqlite_conn.Close(); }
        }
        /// <summary>
        /// When the button reads "Start Importing", the import begins in LoadData on a new
        /// BackgroundWorker. Any other text closes the database and restarts the program. Before
        /// either, it requires at least one selected source file and a live connection. A demo copy
        /// is only warned and still proceeds. Exceptions are swallowed.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
        if (!connected)
            {
                // The connect handler is called with null arguments. connected is checked again
                // below, so a failed connection attempt stops the import there.
                buttonConnect_Click(null, null);
            }
            errormessage = "";
            if (sourceFileListData.Count == 0)
            {
                MessageBox.Show("Please select Outlook file\n\n", pd_title); return;
            }
            if (!connected)
            {
                MessageBox.Show("Please connect to office365 or live exchange server", pd_title);
                return;
            }
            if (SoftwareAs != "Full")
            {
                MessageBox.Show("This is demo version only save 30 items each folder.", pd_title);
            }
            try
            {
                if (button11.Text == "Start Importing")
                {
                    prstatus.Text = "Please wait saving process has been started...";
                    BackgroundWorker LoadData_new = new BackgroundWorker();
                    LoadData_new.DoWork += LoadData;
                    LoadData_new.RunWorkerAsync();
                }
                else
                {
                    closedatabaseconnection();
                    System.Diagnostics.ProcessStartInfo Info = new System.Diagnostics.ProcessStartInfo();
                    // cmd runs ping with two echo requests to the local machine, which takes about
                    // a second, and only if that succeeds (&&) relaunches the executable. The
                    // delay lets this instance exit first, and the quotes keep paths with spaces
                    // intact.
                    Info.Arguments = "/C ping 127.0.0.1 -n 2 && \"" + Application.ExecutablePath + "\"";
                    Info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    Info.CreateNoWindow = true;
                    Info.FileName = "cmd.exe";
                    System.Diagnostics.Process.Start(Info);
                    // The current instance exits right after starting the hidden cmd process,
                    // which then relaunches the program once the ping delay has passed.
                    Application.Exit();
                }
            }
            catch (System.Exception ex) { };
        }

    }
}
