/*
 * Shows the software activation dialog modally over this form each time the button handled by
 * button3_Click is clicked.
 */
using Microsoft.Identity.Client;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Exchange.WebServices.Data;
using Aspose.Email;
using Aspose.Email.Mapi;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;
using Exchange_Outlook_Migration_Tool.LisenceManagement;
using AppointmentItem = Aspose.Email.Mapi.MapiCalendar;
using ContactItem = Aspose.Email.Mapi.MapiContact;
using MailItem = Aspose.Email.Mapi.MapiMessage;
using TaskItem = Aspose.Email.Mapi.MapiTask;
using JournalItem = Aspose.Email.Mapi.MapiMessage;

namespace OutlookBatchMigration
{
    public partial class Form1 : Form
    {

        #region Check Software Registration
        private void CheckRegistration()
        {
            #region Activation
            ActivateSoftware actFrm = null;
            if (actFrm == null)
            {
                // Each call builds a new activation dialog instance.
                actFrm = new ActivateSoftware();
                // Setting the owner keeps the dialog above this form.
                actFrm.Owner = this;
                // Passes this form's pd value to the dialog before it is shown.
                actFrm.pd = pd;
                actFrm.StartPosition = FormStartPosition.CenterScreen;
                actFrm.FormClosed += (_, arg) => { actFrm = null; };
                // ShowDialog blocks until the dialog closes, so CheckRegistration returns only
                // after the user finishes or dismisses activation.
                actFrm.ShowDialog();
            }
            #endregion
        }

        #endregion


              private void button3_Click(object sender, EventArgs e)
        {
            CheckRegistration();
        }
    }
}
