using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using OutlookBatchMigration;

namespace Exchange_Outlook_BatchMigration_Tool
{
    /// <summary>
    /// Maps one source file to a mailbox and sets its filters: skip empty folders, the folders to
    /// import and a date range. The results are written to NodeData on Save.
    /// </summary>
    public partial class Mapping : Form
    {
        public string CurrentPSTFile { get; set; }
        public string OutlookMappingText { get; set; }
        public List<string> MailBoxList { get; set; }
        public ExchangeService exchange_client { get; set; }
        public sourceFileList NodeData { get; set; }
        public bool changeAction { get; set; }
        private List<clsFolderList> folders;

        public Mapping()
        {
            InitializeComponent();
        }

        private void Mapping_Load(object sender, EventArgs e)
        {
            labelFile.Text = CurrentPSTFile;
            comboBoxMailbox.Items.AddRange(MailBoxList.ToArray());
            comboBoxMailbox.SelectedItem = OutlookMappingText;
            checkBoxSkipEmpty.Checked = NodeData.skipempty;
            checkBoxFolderFilter.Checked = NodeData.applyfilter;
            checkBoxDateFilter.Checked = NodeData.datefilter;
            if (NodeData.clsDateFiler != null)
            {
                dateTimePickerFrom.Value = NodeData.clsDateFiler.startdate;
                dateTimePickerTo.Value = NodeData.clsDateFiler.enddate;
            }
            folders = NodeData.Folder;
            if (folders == null)
            {
                // A file that can't be opened, such as one moved since its job was saved,
                // shows no folders; its mailbox can still be mapped.
                try
                {
                    folders = ((Form1)Owner).GetFileFolderList(CurrentPSTFile);
                }
                catch
                {
                    folders = new List<clsFolderList>();
                }
            }
            foreach (clsFolderList folder in folders)
            {
                checkedListBoxFolders.Items.Add(folder.folderPath + " (" + folder.itemCount + ")", folder.folderFilter);
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (comboBoxMailbox.SelectedItem == null)
            {
                MessageBox.Show("Please select the mailbox");
                return;
            }
            for (int i = 0; i < folders.Count; i++)
            {
                folders[i].folderFilter = checkedListBoxFolders.GetItemChecked(i);
            }
            NodeData.skipempty = checkBoxSkipEmpty.Checked;
            NodeData.applyfilter = checkBoxFolderFilter.Checked;
            NodeData.Folder = folders;
            NodeData.datefilter = checkBoxDateFilter.Checked;
            // The whole To day is inside the range.
            NodeData.clsDateFiler = new clsDateFilter();
            NodeData.clsDateFiler.startdate = dateTimePickerFrom.Value.Date;
            NodeData.clsDateFiler.enddate = dateTimePickerTo.Value.Date.AddDays(1).AddSeconds(-1);
            OutlookMappingText = comboBoxMailbox.SelectedItem.ToString();
            changeAction = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            changeAction = false;
            this.Close();
        }
    }
}
