using System;
using System.Windows.Forms;
using OutlookBatchMigration;

namespace Exchange_Outlook_Migration_Tool.LisenceManagement
{
    /// <summary>
    /// Takes the offline licence key and stores it where the licence check reads it at the next
    /// start; the key is not checked here.
    /// </summary>
    public partial class ActivateSoftware : Form
    {
        public Product pd { get; set; }

        public ActivateSoftware()
        {
            InitializeComponent();
        }

        private void ActivateSoftware_Load(object sender, EventArgs e)
        {
            labelTitle.Text = pd.pd_title;
            labelVersion.Text = pd.pd_version;
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            if (textBoxKey.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the licence key");
                return;
            }
            ((Form1)Owner).Write(textBoxKey.Text.Trim());
            MessageBox.Show("The licence key is checked at the next start of the program.");
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
