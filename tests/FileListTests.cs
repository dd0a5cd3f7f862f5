using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace OutlookBatchMigration.Tests
{
    public class FileListTests
    {
        [Fact]
        public void AddFolder_ListsOutlookFilesOfAnyCase_AndMapsEachByName()
        {
            using (App app = new App("ann@contoso.example", "joann@contoso.example"))
            {
                app.SignIn("ann@contoso.example", administrator: true);
                string dir = Path.Combine(app.Folder, "files");
                Directory.CreateDirectory(Path.Combine(dir, "sub"));
                // Five names give three expected rows: notes.txt is skipped, and sub/inner.pst is
                // not listed because the listing does not go into subfolders. PST and OST
                // extensions are matched in any case.
                foreach (string name in new[] { "Ann@Contoso.Example.PST", "joann@contoso.example.ost", "other.pst", "notes.txt", "sub/inner.pst" })
                {
                    File.WriteAllText(Path.Combine(dir, name), "<pst />");
                }

                app.Call("ListDirectory", dir);

                ObjectListView list = app.Get<ObjectListView>("objectListView1");
                Dictionary<string, string> rows = list.Items.Cast<ListViewItem>().ToDictionary(i => Path.GetFileName(i.Text), i => i.SubItems[1].Text);
                Assert.Equal(3, rows.Count);
                // Mapping by name ignores case: the upper-case file name still maps to the
                // lower-case mailbox.
                Assert.Equal("ann@contoso.example", rows["Ann@Contoso.Example.PST"]);
                // Both mailboxes match; the last one of the list wins.
                Assert.Equal("joann@contoso.example", rows["joann@contoso.example.ost"]);
                // A name that matches no mailbox gets an empty mailbox cell.
                Assert.Equal("", rows["other.pst"]);
                Assert.Equal(3, app.Get<List<sourceFileList>>("sourceFileListData").Count);
            }
        }

        [Fact]
        public void RemoveAndClear_KeepTheListAndTheViewInStep()
        {
            using (App app = new App("ann@contoso.example"))
            {
                app.SignIn("ann@contoso.example");
                string dir = Path.Combine(app.Folder, "files");
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "a.pst"), "<pst />");
                File.WriteAllText(Path.Combine(dir, "b.pst"), "<pst />");
                app.Call("ListDirectory", dir);
                ObjectListView list = app.Get<ObjectListView>("objectListView1");
                // data is the form's own list, so the removal below shows up in it without reading
                // the field again.
                List<sourceFileList> data = app.Get<List<sourceFileList>>("sourceFileListData");

                list.SelectedObject = data[0];
                app.Click("button5_Click");

                Assert.Single(data);
                Assert.EndsWith("b.pst", Assert.Single(list.Items.Cast<ListViewItem>()).Text);
                // panel6 stays enabled while any file is listed.
                Assert.True(app.Get<Panel>("panel6").Enabled);
                app.Get<TextBox>("textBox1").Text = "KEEP01";
                // Saves the current one-file list as a job before the list is cleared.
                app.Click("button9_Click");

                app.Click("button4_Click");

                Assert.Empty(app.Get<List<sourceFileList>>("sourceFileListData"));
                Assert.Empty(list.Items);
                // Clearing empties both the list and the view, and disables panel6.
                Assert.False(app.Get<Panel>("panel6").Enabled);

                // The saved job's file is listed again by Open pending job.
                Dialogs.WhenShown<LoadingExistDataTabel>(d => Priv.Get<ObjectListView>(d, "objectListView1").Items.Count > 0, dialog =>
                {
                    // The predicate makes the handler wait until the dialog's list has rows, so
                    // the first row picked is the saved job.
                    Priv.Get<ObjectListView>(dialog, "objectListView1").Items[0].Selected = true;
                    Priv.Click(dialog, "buttonNext_Click");
                });
                app.Click("button12_Click");

                Assert.EndsWith("b.pst", Assert.Single(list.Items.Cast<ListViewItem>()).Text);
                Assert.True(app.Get<Panel>("panel6").Enabled);
            }
        }
    }
}
