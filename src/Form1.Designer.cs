namespace OutlookBatchMigration
{
    partial class Form1
    {
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.sw_license_status = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.button14 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button15 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.lbl365Connect = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.login_user = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button7 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.buttonMapping = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.objectListView1 = new BrightIdeasSoftware.FastObjectListView();
            this.FilePath = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button13 = new System.Windows.Forms.Button();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.button9 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.button10 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label13 = new System.Windows.Forms.Label();
            this.prstatus = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.fastObjectListView1 = new BrightIdeasSoftware.FastObjectListView();
            this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn4 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn5 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn6 = new BrightIdeasSoftware.OLVColumn();
            this.label21 = new System.Windows.Forms.Label();
            this.labelTokan = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.button16 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fastObjectListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(1000, 41);
            this.panel1.Name = "panel1";
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.BackColor = System.Drawing.Color.SteelBlue;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(40, 13);
            this.label6.Text = "Outlook PST to Office 365 Migration";
            this.label6.Name = "label6";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.pictureBox2);
            this.panel5.Controls.Add(this.pictureBox3);
            this.panel5.Location = new System.Drawing.Point(930, 8);
            this.panel5.Size = new System.Drawing.Size(60, 24);
            this.panel5.Name = "panel5";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pictureBox2.BackColor = System.Drawing.Color.Silver;
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(32, 0);
            this.pictureBox3.Size = new System.Drawing.Size(24, 24);
            this.pictureBox3.BackColor = System.Drawing.Color.IndianRed;
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.sw_license_status);
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.button14);
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button8);
            this.panel2.Controls.Add(this.button15);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Location = new System.Drawing.Point(0, 41);
            this.panel2.Size = new System.Drawing.Size(1000, 40);
            this.panel2.Name = "panel2";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 13);
            this.label9.Text = "Licence:";
            this.label9.Name = "label9";
            // 
            // sw_license_status
            // 
            this.sw_license_status.AutoSize = true;
            this.sw_license_status.Location = new System.Drawing.Point(70, 13);
            this.sw_license_status.Name = "sw_license_status";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(250, 5);
            this.button3.Size = new System.Drawing.Size(90, 30);
            this.button3.TabIndex = 0;
            this.button3.Text = "Activate";
            this.button3.BackColor = System.Drawing.Color.Gray;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Name = "button3";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(345, 5);
            this.button14.Size = new System.Drawing.Size(90, 30);
            this.button14.TabIndex = 1;
            this.button14.Text = "Buy now";
            this.button14.BackColor = System.Drawing.Color.Gray;
            this.button14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button14.ForeColor = System.Drawing.Color.White;
            this.button14.UseVisualStyleBackColor = false;
            this.button14.Name = "button14";
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(440, 5);
            this.button2.Size = new System.Drawing.Size(90, 30);
            this.button2.TabIndex = 2;
            this.button2.Text = "Help";
            this.button2.BackColor = System.Drawing.Color.Gray;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Name = "button2";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(535, 5);
            this.button8.Size = new System.Drawing.Size(90, 30);
            this.button8.TabIndex = 3;
            this.button8.Text = "About";
            this.button8.BackColor = System.Drawing.Color.Gray;
            this.button8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button8.ForeColor = System.Drawing.Color.White;
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Name = "button8";
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point(630, 5);
            this.button15.Size = new System.Drawing.Size(130, 30);
            this.button15.TabIndex = 4;
            this.button15.Text = "EWS throttling help";
            this.button15.BackColor = System.Drawing.Color.Gray;
            this.button15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button15.ForeColor = System.Drawing.Color.White;
            this.button15.UseVisualStyleBackColor = false;
            this.button15.Name = "button15";
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(900, 5);
            this.button1.Size = new System.Drawing.Size(90, 30);
            this.button1.TabIndex = 5;
            this.button1.Text = "Exit";
            this.button1.BackColor = System.Drawing.Color.Gray;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBox4);
            this.groupBox1.Controls.Add(this.buttonConnect);
            this.groupBox1.Controls.Add(this.buttonDisconnect);
            this.groupBox1.Controls.Add(this.lbl365Connect);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.login_user);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(10, 85);
            this.groupBox1.Size = new System.Drawing.Size(980, 80);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.Text = "Office 365";
            this.groupBox1.Name = "groupBox1";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Location = new System.Drawing.Point(10, 22);
            this.pictureBox4.Size = new System.Drawing.Size(24, 24);
            this.pictureBox4.BackColor = System.Drawing.Color.SteelBlue;
            this.pictureBox4.Name = "pictureBox4";
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(40, 20);
            this.buttonConnect.Size = new System.Drawing.Size(100, 30);
            this.buttonConnect.TabIndex = 0;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.BackColor = System.Drawing.Color.Gray;
            this.buttonConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonConnect.ForeColor = System.Drawing.Color.White;
            this.buttonConnect.UseVisualStyleBackColor = false;
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonDisconnect
            // 
            this.buttonDisconnect.Location = new System.Drawing.Point(145, 20);
            this.buttonDisconnect.Size = new System.Drawing.Size(100, 30);
            this.buttonDisconnect.TabIndex = 1;
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.BackColor = System.Drawing.Color.Gray;
            this.buttonDisconnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDisconnect.ForeColor = System.Drawing.Color.White;
            this.buttonDisconnect.UseVisualStyleBackColor = false;
            this.buttonDisconnect.Enabled = false;
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
            // 
            // lbl365Connect
            // 
            this.lbl365Connect.AutoSize = true;
            this.lbl365Connect.Location = new System.Drawing.Point(255, 28);
            this.lbl365Connect.Text = "Not Connected";
            this.lbl365Connect.Name = "lbl365Connect";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(380, 20);
            this.label8.Text = "Server:";
            this.label8.Name = "label8";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(450, 20);
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(380, 45);
            this.label3.Text = "User:";
            this.label3.Name = "label3";
            // 
            // login_user
            // 
            this.login_user.AutoSize = true;
            this.login_user.Location = new System.Drawing.Point(450, 45);
            this.login_user.Name = "login_user";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(700, 20);
            this.label16.Text = "User type:";
            this.label16.Name = "label16";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(780, 20);
            this.label15.Name = "label15";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(700, 45);
            this.label18.Text = "Mailboxes:";
            this.label18.Name = "label18";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(780, 45);
            this.label17.Text = "0";
            this.label17.Name = "label17";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(40, 57);
            this.label4.Text = "Sign in before adding files";
            this.label4.Name = "label4";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button7);
            this.groupBox2.Controls.Add(this.button6);
            this.groupBox2.Controls.Add(this.button5);
            this.groupBox2.Controls.Add(this.button4);
            this.groupBox2.Controls.Add(this.buttonMapping);
            this.groupBox2.Controls.Add(this.button12);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.objectListView1);
            this.groupBox2.Location = new System.Drawing.Point(10, 170);
            this.groupBox2.Size = new System.Drawing.Size(980, 235);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.Text = "Outlook files";
            this.groupBox2.Name = "groupBox2";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(10, 20);
            this.button7.Size = new System.Drawing.Size(90, 30);
            this.button7.TabIndex = 0;
            this.button7.Text = "Add file";
            this.button7.BackColor = System.Drawing.Color.Gray;
            this.button7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Name = "button7";
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(105, 20);
            this.button6.Size = new System.Drawing.Size(90, 30);
            this.button6.TabIndex = 1;
            this.button6.Text = "Add folder";
            this.button6.BackColor = System.Drawing.Color.Gray;
            this.button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Name = "button6";
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(200, 20);
            this.button5.Size = new System.Drawing.Size(90, 30);
            this.button5.TabIndex = 2;
            this.button5.Text = "Remove";
            this.button5.BackColor = System.Drawing.Color.Gray;
            this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Name = "button5";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(295, 20);
            this.button4.Size = new System.Drawing.Size(90, 30);
            this.button4.TabIndex = 3;
            this.button4.Text = "Clear";
            this.button4.BackColor = System.Drawing.Color.Gray;
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Name = "button4";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // buttonMapping
            // 
            this.buttonMapping.Location = new System.Drawing.Point(390, 20);
            this.buttonMapping.Size = new System.Drawing.Size(90, 30);
            this.buttonMapping.TabIndex = 4;
            this.buttonMapping.Text = "Mapping";
            this.buttonMapping.BackColor = System.Drawing.Color.Gray;
            this.buttonMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMapping.ForeColor = System.Drawing.Color.White;
            this.buttonMapping.UseVisualStyleBackColor = false;
            this.buttonMapping.Name = "buttonMapping";
            this.buttonMapping.Click += new System.EventHandler(this.buttonMapping_Click);
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(485, 20);
            this.button12.Size = new System.Drawing.Size(130, 30);
            this.button12.TabIndex = 5;
            this.button12.Text = "Open pending job";
            this.button12.BackColor = System.Drawing.Color.Gray;
            this.button12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button12.ForeColor = System.Drawing.Color.White;
            this.button12.UseVisualStyleBackColor = false;
            this.button12.Name = "button12";
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(630, 28);
            this.label1.Text = "Click a file to map it to a mailbox";
            this.label1.Name = "label1";
            // 
            // objectListView1
            // 
            this.objectListView1.AllColumns.Add(this.FilePath);
            this.objectListView1.AllColumns.Add(this.olvColumn1);
            this.objectListView1.AllColumns.Add(this.olvColumn2);
            this.objectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FilePath,
            this.olvColumn1,
            this.olvColumn2});
            this.objectListView1.Location = new System.Drawing.Point(10, 55);
            this.objectListView1.Size = new System.Drawing.Size(960, 170);
            this.objectListView1.TabIndex = 6;
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.GridLines = true;
            this.objectListView1.HideSelection = false;
            this.objectListView1.MultiSelect = false;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.View = System.Windows.Forms.View.Details;
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.Click += new System.EventHandler(this.objectListView1_Click);
            this.objectListView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.objectListView1_KeyPress);
            this.objectListView1.SelectedIndexChanged += new System.EventHandler(this.objectListView1_SelectedIndexChanged);
            // 
            // FilePath
            // 
            this.FilePath.AspectName = "FilePath";
            this.FilePath.Text = "File";
            this.FilePath.Width = 520;
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "Mailbox";
            this.olvColumn1.Text = "Mailbox";
            this.olvColumn1.Width = 260;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "Status";
            this.olvColumn2.Text = "Status";
            this.olvColumn2.Width = 150;
            this.olvColumn2.FillsFreeSpace = true;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label20);
            this.panel6.Controls.Add(this.textBox1);
            this.panel6.Controls.Add(this.button13);
            this.panel6.Controls.Add(this.pictureBox5);
            this.panel6.Controls.Add(this.button9);
            this.panel6.Controls.Add(this.button11);
            this.panel6.Controls.Add(this.label5);
            this.panel6.Location = new System.Drawing.Point(10, 410);
            this.panel6.Size = new System.Drawing.Size(980, 40);
            this.panel6.Name = "panel6";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(0, 13);
            this.label20.Text = "Job ID:";
            this.label20.Name = "label20";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(60, 10);
            this.textBox1.Size = new System.Drawing.Size(200, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.Name = "textBox1";
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(265, 5);
            this.button13.Size = new System.Drawing.Size(70, 30);
            this.button13.TabIndex = 1;
            this.button13.Text = "Copy";
            this.button13.BackColor = System.Drawing.Color.Gray;
            this.button13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button13.ForeColor = System.Drawing.Color.White;
            this.button13.UseVisualStyleBackColor = false;
            this.button13.Name = "button13";
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Location = new System.Drawing.Point(345, 8);
            this.pictureBox5.Size = new System.Drawing.Size(24, 24);
            this.pictureBox5.BackColor = System.Drawing.Color.SteelBlue;
            this.pictureBox5.Name = "pictureBox5";
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(380, 5);
            this.button9.Size = new System.Drawing.Size(100, 30);
            this.button9.TabIndex = 2;
            this.button9.Text = "Save job";
            this.button9.BackColor = System.Drawing.Color.Gray;
            this.button9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button9.ForeColor = System.Drawing.Color.White;
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Name = "button9";
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(485, 5);
            this.button11.Size = new System.Drawing.Size(130, 30);
            this.button11.TabIndex = 3;
            this.button11.Text = "Start Importing";
            this.button11.BackColor = System.Drawing.Color.Gray;
            this.button11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button11.ForeColor = System.Drawing.Color.White;
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Name = "button11";
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(630, 13);
            this.label5.Text = "Save the job to resume it later";
            this.label5.Name = "label5";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.button10);
            this.panel3.Controls.Add(this.progressBar1);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.prstatus);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.label19);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.fastObjectListView1);
            this.panel3.Controls.Add(this.label21);
            this.panel3.Controls.Add(this.labelTokan);
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.button16);
            this.panel3.Location = new System.Drawing.Point(10, 455);
            this.panel3.Size = new System.Drawing.Size(980, 240);
            this.panel3.Name = "panel3";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(0, 8);
            this.label7.Text = "Progress";
            this.label7.Name = "label7";
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(70, 0);
            this.button10.Size = new System.Drawing.Size(80, 30);
            this.button10.TabIndex = 0;
            this.button10.Text = "Abort";
            this.button10.BackColor = System.Drawing.Color.Gray;
            this.button10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button10.ForeColor = System.Drawing.Color.White;
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Enabled = false;
            this.button10.Name = "button10";
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(160, 3);
            this.progressBar1.Size = new System.Drawing.Size(820, 22);
            this.progressBar1.TabIndex = 1;
            this.progressBar1.Name = "progressBar1";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(0, 35);
            this.label13.Text = "Status:";
            this.label13.Name = "label13";
            // 
            // prstatus
            // 
            this.prstatus.AutoSize = true;
            this.prstatus.Location = new System.Drawing.Point(70, 35);
            this.prstatus.Name = "prstatus";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(0, 55);
            this.label11.Text = "File:";
            this.label11.Name = "label11";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(70, 55);
            this.label19.Name = "label19";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(0, 75);
            this.label10.Text = "Folders";
            this.label10.Name = "label10";
            // 
            // fastObjectListView1
            // 
            this.fastObjectListView1.AllColumns.Add(this.olvColumn3);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn4);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn5);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn6);
            this.fastObjectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn3,
            this.olvColumn4,
            this.olvColumn5,
            this.olvColumn6});
            this.fastObjectListView1.Location = new System.Drawing.Point(0, 92);
            this.fastObjectListView1.Size = new System.Drawing.Size(980, 110);
            this.fastObjectListView1.TabIndex = 2;
            this.fastObjectListView1.FullRowSelect = true;
            this.fastObjectListView1.GridLines = true;
            this.fastObjectListView1.HideSelection = false;
            this.fastObjectListView1.MultiSelect = false;
            this.fastObjectListView1.UseCompatibleStateImageBehavior = false;
            this.fastObjectListView1.View = System.Windows.Forms.View.Details;
            this.fastObjectListView1.Enabled = false;
            this.fastObjectListView1.Name = "fastObjectListView1";
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "FolderPath";
            this.olvColumn3.Text = "Folder";
            this.olvColumn3.Width = 520;
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = "TotalCount";
            this.olvColumn4.Text = "Total";
            this.olvColumn4.Width = 100;
            // 
            // olvColumn5
            // 
            this.olvColumn5.AspectName = "SavedCount";
            this.olvColumn5.Text = "Saved";
            this.olvColumn5.Width = 100;
            // 
            // olvColumn6
            // 
            this.olvColumn6.AspectName = "Status";
            this.olvColumn6.Text = "Status";
            this.olvColumn6.Width = 150;
            this.olvColumn6.FillsFreeSpace = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(0, 213);
            this.label21.Text = "Token:";
            this.label21.Name = "label21";
            // 
            // labelTokan
            // 
            this.labelTokan.AutoSize = true;
            this.labelTokan.Location = new System.Drawing.Point(70, 213);
            this.labelTokan.Name = "labelTokan";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(600, 213);
            this.label12.Text = "Modern authentication:";
            this.label12.Name = "label12";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(0, 228);
            this.label14.Name = "label14";
            // 
            // button16
            // 
            this.button16.Location = new System.Drawing.Point(860, 205);
            this.button16.Size = new System.Drawing.Size(120, 30);
            this.button16.TabIndex = 3;
            this.button16.Text = "Refresh token";
            this.button16.BackColor = System.Drawing.Color.Gray;
            this.button16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button16.ForeColor = System.Drawing.Color.White;
            this.button16.UseVisualStyleBackColor = false;
            this.button16.Name = "button16";
            this.button16.Click += new System.EventHandler(this.button16_Click);
            // 
            // Form1
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Outlook PST to Office 365 Migration";
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fastObjectListView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
