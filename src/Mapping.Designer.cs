namespace Exchange_Outlook_BatchMigration_Tool
{
    partial class Mapping
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.labelFile = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxMailbox = new System.Windows.Forms.ComboBox();
            this.checkBoxSkipEmpty = new System.Windows.Forms.CheckBox();
            this.checkBoxFolderFilter = new System.Windows.Forms.CheckBox();
            this.checkedListBoxFolders = new System.Windows.Forms.CheckedListBox();
            this.checkBoxDateFilter = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(520, 41);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 12);
            this.label1.Text = "Mapping";
            this.label1.Name = "label1";
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(20, 55);
            this.labelFile.Name = "labelFile";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 85);
            this.label2.Text = "Mailbox";
            this.label2.Name = "label2";
            // 
            // comboBoxMailbox
            // 
            this.comboBoxMailbox.Location = new System.Drawing.Point(120, 82);
            this.comboBoxMailbox.Size = new System.Drawing.Size(380, 21);
            this.comboBoxMailbox.TabIndex = 0;
            this.comboBoxMailbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMailbox.Name = "comboBoxMailbox";
            // 
            // checkBoxSkipEmpty
            // 
            this.checkBoxSkipEmpty.AutoSize = true;
            this.checkBoxSkipEmpty.Location = new System.Drawing.Point(20, 115);
            this.checkBoxSkipEmpty.TabIndex = 1;
            this.checkBoxSkipEmpty.Text = "Skip empty folders";
            this.checkBoxSkipEmpty.Name = "checkBoxSkipEmpty";
            // 
            // checkBoxFolderFilter
            // 
            this.checkBoxFolderFilter.AutoSize = true;
            this.checkBoxFolderFilter.Location = new System.Drawing.Point(20, 140);
            this.checkBoxFolderFilter.TabIndex = 2;
            this.checkBoxFolderFilter.Text = "Folder filter";
            this.checkBoxFolderFilter.Name = "checkBoxFolderFilter";
            // 
            // checkedListBoxFolders
            // 
            this.checkedListBoxFolders.Location = new System.Drawing.Point(20, 165);
            this.checkedListBoxFolders.Size = new System.Drawing.Size(480, 150);
            this.checkedListBoxFolders.TabIndex = 3;
            this.checkedListBoxFolders.CheckOnClick = true;
            this.checkedListBoxFolders.Name = "checkedListBoxFolders";
            // 
            // checkBoxDateFilter
            // 
            this.checkBoxDateFilter.AutoSize = true;
            this.checkBoxDateFilter.Location = new System.Drawing.Point(20, 325);
            this.checkBoxDateFilter.TabIndex = 4;
            this.checkBoxDateFilter.Text = "Date filter";
            this.checkBoxDateFilter.Name = "checkBoxDateFilter";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(120, 327);
            this.label3.Text = "From";
            this.label3.Name = "label3";
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Location = new System.Drawing.Point(160, 323);
            this.dateTimePickerFrom.Size = new System.Drawing.Size(130, 20);
            this.dateTimePickerFrom.TabIndex = 5;
            this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(300, 327);
            this.label4.Text = "To";
            this.label4.Name = "label4";
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Location = new System.Drawing.Point(330, 323);
            this.dateTimePickerTo.Size = new System.Drawing.Size(130, 20);
            this.dateTimePickerTo.TabIndex = 6;
            this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(150, 365);
            this.buttonSave.Size = new System.Drawing.Size(104, 30);
            this.buttonSave.TabIndex = 7;
            this.buttonSave.Text = "Save";
            this.buttonSave.BackColor = System.Drawing.Color.Gray;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.ForeColor = System.Drawing.Color.White;
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(270, 365);
            this.buttonCancel.Size = new System.Drawing.Size(104, 30);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.BackColor = System.Drawing.Color.Gray;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // Mapping
            // 
            this.AcceptButton = this.buttonSave;
            this.CancelButton = this.buttonCancel;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(520, 415);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Text = "Mapping";
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.dateTimePickerTo);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dateTimePickerFrom);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkBoxDateFilter);
            this.Controls.Add(this.checkedListBoxFolders);
            this.Controls.Add(this.checkBoxFolderFilter);
            this.Controls.Add(this.checkBoxSkipEmpty);
            this.Controls.Add(this.comboBoxMailbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.panel1);
            this.Name = "Mapping";
            this.Load += new System.EventHandler(this.Mapping_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxMailbox;
        private System.Windows.Forms.CheckBox checkBoxSkipEmpty;
        private System.Windows.Forms.CheckBox checkBoxFolderFilter;
        private System.Windows.Forms.CheckedListBox checkedListBoxFolders;
        private System.Windows.Forms.CheckBox checkBoxDateFilter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dateTimePickerTo;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
    }
}
