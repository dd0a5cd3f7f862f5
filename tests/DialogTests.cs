/*
 * Drives two of the app's dialogs through their private controls and handlers, then checks what
 * they leave behind. Each test registers a handler with Dialogs.WhenShown before clicking whatever
 * opens the dialog, so the handler can fill in the form and press its button. The first test then
 * reads the per-file settings, and the second reads the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Exchange_Outlook_BatchMigration_Tool;
using Exchange_Outlook_Migration_Tool.LisenceManagement;
using Microsoft.Win32;
using Xunit;

namespace OutlookBatchMigration.Tests
{
    public class DialogTests
    {
        [Fact]
        public void Mapping_SetsTheMailboxAndTheFiltersOfTheChosenFile()
        {
            using (App app = new App("ann@contoso.example", "bob@contoso.example"))
            {
                app.SignIn("ann@contoso.example", administrator: true);
                sourceFileList file = app.AddPst("ann@contoso.example.pst",
                    "<folder name='Inbox' class='IPF.Note'><message Subject='a' /><folder name='Projects' class='IPF.Note' /></folder>"
                    + "<folder name='Contacts' class='IPF.Contact' />");
                Dialogs.WhenShown<Mapping>(d => true, dialog =>
                {
                    Priv.Get<ComboBox>(dialog, "comboBoxMailbox").SelectedItem = "bob@contoso.example";
                    Priv.Get<CheckBox>(dialog, "checkBoxFolderFilter").Checked = true;
                    Priv.Get<CheckedListBox>(dialog, "checkedListBoxFolders").SetItemChecked(1, false);
                    Priv.Get<CheckBox>(dialog, "checkBoxDateFilter").Checked = true;
                    Priv.Get<DateTimePicker>(dialog, "dateTimePickerFrom").Value = new DateTime(2024, 3, 1);
                    Priv.Get<DateTimePicker>(dialog, "dateTimePickerTo").Value = new DateTime(2024, 3, 31);
                    Priv.Click(dialog, "buttonSave_Click");
                });

                // The handler above must already be registered here, since the Mapping dialog it
                // answers opens during this call.
                app.Form.ColumnMapping();

                Assert.Equal("bob@contoso.example", app.Get<ObjectListView>("objectListView1").Items[0].SubItems[1].Text);
                Assert.Equal("bob@contoso.example", file.Mailbox);
                Assert.True(file.applyfilter);
                // The saved folders must follow GetFileFolderList's order for the same file, and
                // their paths leave out the root folder's name.
                Assert.Equal(app.Form.GetFileFolderList(file.FilePath).Select(f => f.folderPath), file.Folder.Select(f => f.folderPath));
                Assert.Equal(new[] { "Inbox", "Inbox\\Projects", "Contacts" }, file.Folder.Select(f => f.folderPath));
                Assert.Equal(new[] { true, false, true }, file.Folder.Select(f => f.folderFilter));
                // Counts cover direct messages only, so Projects counts 0 even though it sits
                // under Inbox.
                Assert.Equal(new[] { 1, 0, 0 }, file.Folder.Select(f => f.itemCount));
                Assert.True(file.datefilter);
                Assert.Equal(new DateTime(2024, 3, 1), file.clsDateFiler.startdate);
                // The picker's 31 March becomes 23:59:59 that day, so the whole last day falls
                // inside the range.
                Assert.Equal(new DateTime(2024, 3, 31, 23, 59, 59), file.clsDateFiler.enddate);
            }
        }

        [Fact]
        public void Activate_StoresTheKeyForTheNextStart_WhichStillChecksIt()
        {
            using (App app = new App())
            using (Dialogs.AnswerMessageBoxes())
            {
                Dialogs.WhenShown<ActivateSoftware>(d => true, dialog =>
                {
                    Priv.Get<TextBox>(dialog, "textBoxKey").Text = "ABCD-1234";
                    Priv.Click(dialog, "buttonActivate_Click");
                });
                try
                {
                    app.Click("button3_Click");

                    // Registry.CurrentUser is the real per-user hive; the value is read back under
                    // the path the app keeps in RegLocation.
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(app.Get<string>("RegLocation")))
                    {
                        Assert.Equal("ABCD-1234", key.GetValue("OffKey"));
                    }
                    // Storing the key does not by itself make the activation check pass.
                    Assert.False((bool)app.Call("software_activation"));
                }
                finally
                {
                    // Runs even when an assert fails, so the real hive is not left holding the
                    // test key. Passing false keeps DeleteValue from throwing if the value was
                    // never written.
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(app.Get<string>("RegLocation"), true))
                    {
                        key.DeleteValue("OffKey", false);
                    }
                }
            }
        }
    }
}
