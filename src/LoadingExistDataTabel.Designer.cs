namespace OutlookBatchMigration
{
    partial class LoadingExistDataTabel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadingExistDataTabel));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.objectListView1 = new BrightIdeasSoftware.FastObjectListView();
            this.JOBNAME = new BrightIdeasSoftware.OLVColumn();
            this.JOBDATE = new BrightIdeasSoftware.OLVColumn();
            this.JOBLASTMODIFYNAME = new BrightIdeasSoftware.OLVColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.JOBSTATUS = new BrightIdeasSoftware.OLVColumn();
            this.LOGINUSERNAME = new BrightIdeasSoftware.OLVColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(642, 41);
            this.panel1.TabIndex = 30;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(17, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 17);
            this.label1.TabIndex = 29;
            this.label1.Text = "Open Pending Jobs";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(604, 3);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(35, 34);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 28;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // buttonDisconnect
            // 
            this.buttonDisconnect.BackColor = System.Drawing.Color.Gray;
            this.buttonDisconnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDisconnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDisconnect.ForeColor = System.Drawing.Color.White;
            this.buttonDisconnect.Location = new System.Drawing.Point(291, 393);
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Size = new System.Drawing.Size(104, 35);
            this.buttonDisconnect.TabIndex = 32;
            this.buttonDisconnect.Text = "Cancel";
            this.buttonDisconnect.UseVisualStyleBackColor = false;
            this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.Color.Gray;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNext.ForeColor = System.Drawing.Color.White;
            this.buttonNext.Location = new System.Drawing.Point(171, 393);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(104, 35);
            this.buttonNext.TabIndex = 31;
            this.buttonNext.Text = "Next ... ";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // objectListView1
            // 
            this.objectListView1.AllColumns.Add(this.JOBNAME);
            this.objectListView1.AllColumns.Add(this.JOBDATE);
            this.objectListView1.AllColumns.Add(this.JOBLASTMODIFYNAME);
            this.objectListView1.AllColumns.Add(this.JOBSTATUS);
            this.objectListView1.AllColumns.Add(this.LOGINUSERNAME);
            this.objectListView1.AllowColumnReorder = true;
            this.objectListView1.AllowDrop = true;
            this.objectListView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.objectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.JOBNAME,
            this.JOBDATE,
            this.JOBLASTMODIFYNAME,
            this.JOBSTATUS,
            this.LOGINUSERNAME});
            this.objectListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.GridLines = true;
            this.objectListView1.HeaderUsesThemes = true;
            this.objectListView1.HeaderWordWrap = true;
            this.objectListView1.HideSelection = false;
            this.objectListView1.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.objectListView1.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.objectListView1.IncludeColumnHeadersInCopy = true;
            this.objectListView1.Location = new System.Drawing.Point(12, 61);
            this.objectListView1.MultiSelect = false;
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.RowHeight = 20;
            this.objectListView1.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.objectListView1.ShowGroups = false;
            this.objectListView1.ShowImagesOnSubItems = true;
            this.objectListView1.Size = new System.Drawing.Size(618, 326);
            this.objectListView1.TabIndex = 33;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.UseSubItemCheckBoxes = true;
            this.objectListView1.View = System.Windows.Forms.View.Details;
            this.objectListView1.VirtualMode = true;
            this.objectListView1.SelectedIndexChanged += new System.EventHandler(this.objectListView1_SelectedIndexChanged);
            // 
            // JOBNAME
            // 
            this.JOBNAME.AspectName = "JOBNAME";
            this.JOBNAME.Text = "JOB NAME";
            this.JOBNAME.Width = 123;
            // 
            // JOBDATE
            // 
            this.JOBDATE.AspectName = "JOBDATE";
            this.JOBDATE.Text = "JOB DATE";
            this.JOBDATE.Width = 138;
            // 
            // JOBLASTMODIFYNAME
            // 
            this.JOBLASTMODIFYNAME.AspectName = "JOBLASTMODIFYNAME";
            this.JOBLASTMODIFYNAME.Text = "MODIFY DATE";
            this.JOBLASTMODIFYNAME.Width = 127;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Highlight;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(416, 393);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(107, 34);
            this.button1.TabIndex = 34;
            this.button1.Text = "Genrate Report";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // JOBSTATUS
            // 
            this.JOBSTATUS.AspectName = "JOBSTATUS";
            this.JOBSTATUS.Text = "JOBSTATUS";
            this.JOBSTATUS.Width = 115;
            // 
            // LOGINUSERNAME
            // 
            this.LOGINUSERNAME.AspectName = "LOGINUSERNAME";
            this.LOGINUSERNAME.FillsFreeSpace = true;
            this.LOGINUSERNAME.Text = "USER NAME";
            this.LOGINUSERNAME.Width = 114;
            // 
            // LoadingExistDataTabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(642, 440);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.objectListView1);
            this.Controls.Add(this.buttonDisconnect);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoadingExistDataTabel";
            this.Text = "LoadingExistDataTabel";
            this.Load += new System.EventHandler(this.LoadingExistDataTabel_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Button buttonDisconnect;
        private System.Windows.Forms.Button buttonNext;
        private BrightIdeasSoftware.FastObjectListView objectListView1;
        private BrightIdeasSoftware.OLVColumn JOBNAME;
        private BrightIdeasSoftware.OLVColumn JOBDATE;
        private BrightIdeasSoftware.OLVColumn JOBLASTMODIFYNAME;
        private System.Windows.Forms.Button button1;
        private BrightIdeasSoftware.OLVColumn JOBSTATUS;
        private BrightIdeasSoftware.OLVColumn LOGINUSERNAME;
    }
}
