/*
 * Checks three sign-in paths against an App seeded with known addresses. An administrator sign-in
 * lists every mailbox, and disconnecting clears it again. A user sign-in is limited to that user's
 * own mailbox. An unknown address is rejected in the login dialog. State is read back from form
 * controls and private fields through App.Get.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using Xunit;

namespace OutlookBatchMigration.Tests
{
    public class SignInTests
    {
        [Fact]
        public void Administrator_GetsEveryMailbox_AndDisconnectResetsTheWindow()
        {
            using (App app = new App("admin@contoso.example", "ann@contoso.example", "bob@contoso.example"))
            {
                app.SignIn("admin@contoso.example", administrator: true);

                Assert.Equal("Connected", app.Get<Label>("lbl365Connect").Text);
                Assert.Equal("Administrator", app.Get<Label>("label15").Text);
                // label17 shows the mailbox count, here the three seeded addresses.
                Assert.Equal("3", app.Get<Label>("label17").Text);
                Assert.Equal(new[] { "admin@contoso.example", "ann@contoso.example", "bob@contoso.example" }, app.Get<List<string>>("MailBoxList"));
                Assert.False(app.Get<Button>("buttonConnect").Enabled);

                // Disconnecting resets the labels, empties MailBoxList, clears the Exchange
                // service and re-enables the connect button.
                app.Click("buttonDisconnect_Click");

                Assert.Equal("Not Connected", app.Get<Label>("lbl365Connect").Text);
                Assert.Equal("0", app.Get<Label>("label17").Text);
                Assert.Empty(app.Get<List<string>>("MailBoxList"));
                Assert.Null(app.Get<ExchangeService>("exservices"));
                Assert.True(app.Get<Button>("buttonConnect").Enabled);
            }
        }

        [Fact]
        public void User_GetsOnlyTheirOwnMailbox()
        {
            using (App app = new App("admin@contoso.example", "ann@contoso.example"))
            {
                app.SignIn("ann@contoso.example");

                Assert.True(app.Get<bool>("connected"));
                Assert.Equal("User", app.Get<string>("usertype"));
                Assert.Equal(new[] { "ann@contoso.example" }, app.Get<List<string>>("MailBoxList"));
                Assert.Equal("ann@contoso.example", app.Get<Label>("login_user").Text);
            }
        }

        [Fact]
        public void UnknownMailbox_StaysNotConnected()
        {
            using (App app = new App("admin@contoso.example"))
            using (Dialogs.AnswerMessageBoxes())
            {
                Dialogs.WhenShown<Exchange_Outlook_Migration_Tool.LoginOffice365>(d => true, dialog =>
                {
                    Priv.Get<TextBox>(dialog, "textBoxUser").Text = "nobody@contoso.example";
                    Priv.Get<TextBox>(dialog, "textBoxPassword").Text = "secret";
                    Priv.Click(dialog, "buttonLogin_Click");
                    // A rejected login keeps the dialog open; Cancel then closes it without
                    // connecting.
                    Assert.True(dialog.Visible);
                    Priv.Click(dialog, "buttonCancel_Click");
                });
                // The handler is called directly with a null sender and null event args.
                app.Call("buttonConnect_Click", null, null);

                Assert.False(app.Get<bool>("connected"));
                Assert.Equal("Not Connected", app.Get<Label>("lbl365Connect").Text);
            }
        }
    }
}
