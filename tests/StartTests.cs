/*
 * Checks the state right after the form starts: the five job tables exist, an 11-character job id
 * is shown, and the licence check ends in demo mode.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OutlookBatchMigration.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_CreatesTheTables_ShowsAJobId_AndRunsTheLicenceCheck()
        {
            using (App app = new App())
            {
                string[] tables = app.Rows("select name from sqlite_master where type='table' order by name").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).ToArray();
                // sqlite_sequence is excluded because SQLite adds it itself for AUTOINCREMENT
                // columns.
                Assert.Equal(new[] { "FOLDERLIST", "JOB", "MAPPINGTABLE", "SAVELOG", "SERVERMAILBOXLIST" }, tables.Where(t => t != "sqlite_sequence"));
                // Job ids are 11 characters drawn from upper-case letters, digits, underscore and
                // dash.
                Assert.Matches("^[A-Z0-9_-]{11}$", app.Get<TextBox>("textBox1").Text);
                Assert.Equal("Demo", app.Form.SoftwareAs);
                Assert.Equal("Demo Version", app.Get<Label>("sw_license_status").Text);
                Assert.True(app.Get<Button>("button3").Enabled);
                Assert.Equal("PST to Office 365 Migration Software", app.Get<Product>("pd").pd_title);
            }
        }
    }
}
