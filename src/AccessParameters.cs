using System;
using System.Configuration;
using System.Threading.Tasks;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;

namespace Exchange_Outlook_Migration_Tool.Office365_API
{
    /// <summary>
    /// The sign-in state shared by the main window, the sign-in dialog and the import: the EWS
    /// service, the modern-authentication (MFA) token and the target mailbox.
    /// </summary>
    public class AccessParameters
    {
        private static readonly string[] EwsScopes = { "https://outlook.office365.com/EWS.AccessAsUser.All" };
        private IPublicClientApplication publicClientApplication;

        public string _login_type = "";
        public ExchangeService exservices;
        public DateTimeOffset session_expire_time;
        public string currentmailbox = "";
        public AuthenticationResult authResult;
        public string ClientId = ConfigurationManager.AppSettings["ClientId"];
        public string TenantId = ConfigurationManager.AppSettings["TenantId"];
        public string Tenant_type = "common";
        public bool _delete_action;
        public string usertype = "User";
        public bool archivemailbox;

        /// <summary>
        /// Signs in interactively with the app registration of App.config and keeps the client
        /// application for later refreshes.
        /// </summary>
        public async Task<AuthenticationResult> GetAccessToken(AccessParameters access)
        {
            access.publicClientApplication = PublicClientApplicationBuilder.Create(access.ClientId)
                .WithAuthority(AzureCloudInstance.AzurePublic, string.IsNullOrEmpty(access.TenantId) ? access.Tenant_type : access.TenantId)
                .WithDefaultRedirectUri()
                .Build();
            AuthenticationResult result = await access.publicClientApplication.AcquireTokenInteractive(EwsScopes).ExecuteAsync();
            access.session_expire_time = result.ExpiresOn;
            return result;
        }

        /// <summary>
        /// Gets a fresh token silently for the account of authResult; signs in again when there
        /// is none or MSAL needs the user.
        /// </summary>
        public async Task<AuthenticationResult> RefreshAccessToken(AuthenticationResult authResult, AccessParameters access)
        {
            if (authResult == null || access.publicClientApplication == null)
            {
                return await GetAccessToken(access);
            }
            try
            {
                AuthenticationResult result = await access.publicClientApplication.AcquireTokenSilent(EwsScopes, authResult.Account).ExecuteAsync();
                access.session_expire_time = result.ExpiresOn;
                return result;
            }
            catch (MsalUiRequiredException)
            {
                return await GetAccessToken(access);
            }
        }
    }
}
