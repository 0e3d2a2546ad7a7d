namespace DXLConverterWizard
{
    partial class MainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabMainWizard = new System.Windows.Forms.TabControl();
            this.tabSource = new System.Windows.Forms.TabPage();
            this.lblTargetMailServer = new System.Windows.Forms.Label();
            this.comboTargetMailServer = new System.Windows.Forms.ComboBox();
            this.lblServerUrl = new System.Windows.Forms.Label();
            this.txtServerUrl = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblMailboxesPath = new System.Windows.Forms.Label();
            this.txtMailboxesPath = new System.Windows.Forms.TextBox();
            this.btnMailboxes = new System.Windows.Forms.Button();
            this.tabMailboxes = new System.Windows.Forms.TabPage();
            this.lvLotusMailboxes = new System.Windows.Forms.DataGridView();
            this.colMailbox = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.strLvContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.chkExtractEmails = new System.Windows.Forms.CheckBox();
            this.chkSender = new System.Windows.Forms.CheckBox();
            this.chkTo = new System.Windows.Forms.CheckBox();
            this.chkCc = new System.Windows.Forms.CheckBox();
            this.chkBcc = new System.Windows.Forms.CheckBox();
            this.chkBody = new System.Windows.Forms.CheckBox();
            this.lblOutputFolder = new System.Windows.Forms.Label();
            this.txtOutputFolder = new System.Windows.Forms.TextBox();
            this.btnConvert = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.panelImportMaster = new System.Windows.Forms.Panel();
            this.progressBarMainProcess = new System.Windows.Forms.ProgressBar();
            this.lblPleaseWaitRetrievingMailboxes = new System.Windows.Forms.Label();
            this.lblConsoleOutput = new System.Windows.Forms.Label();
            this.tabMainWizard.SuspendLayout();
            this.tabSource.SuspendLayout();
            this.tabMailboxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvLotusMailboxes)).BeginInit();
            this.panelImportMaster.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabMainWizard
            // 
            this.tabMainWizard.Controls.Add(this.tabSource);
            this.tabMainWizard.Controls.Add(this.tabMailboxes);
            this.tabMainWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMainWizard.Location = new System.Drawing.Point(0, 0);
            this.tabMainWizard.Name = "tabMainWizard";
            this.tabMainWizard.SelectedIndex = 0;
            this.tabMainWizard.Size = new System.Drawing.Size(760, 470);
            this.tabMainWizard.TabIndex = 0;
            // 
            // tabSource
            // 
            this.tabSource.Controls.Add(this.lblTargetMailServer);
            this.tabSource.Controls.Add(this.comboTargetMailServer);
            this.tabSource.Controls.Add(this.lblServerUrl);
            this.tabSource.Controls.Add(this.txtServerUrl);
            this.tabSource.Controls.Add(this.lblUserName);
            this.tabSource.Controls.Add(this.txtUserName);
            this.tabSource.Controls.Add(this.lblPassword);
            this.tabSource.Controls.Add(this.txtPassword);
            this.tabSource.Controls.Add(this.lblMailboxesPath);
            this.tabSource.Controls.Add(this.txtMailboxesPath);
            this.tabSource.Controls.Add(this.btnMailboxes);
            this.tabSource.Location = new System.Drawing.Point(4, 22);
            this.tabSource.Name = "tabSource";
            this.tabSource.Padding = new System.Windows.Forms.Padding(3);
            this.tabSource.Size = new System.Drawing.Size(752, 444);
            this.tabSource.TabIndex = 0;
            this.tabSource.Text = "Source";
            this.tabSource.UseVisualStyleBackColor = true;
            // 
            // lblTargetMailServer
            // 
            this.lblTargetMailServer.AutoSize = true;
            this.lblTargetMailServer.Location = new System.Drawing.Point(20, 23);
            this.lblTargetMailServer.Name = "lblTargetMailServer";
            this.lblTargetMailServer.Size = new System.Drawing.Size(98, 13);
            this.lblTargetMailServer.TabIndex = 0;
            this.lblTargetMailServer.Text = "Target mail server:";
            // 
            // comboTargetMailServer
            // 
            this.comboTargetMailServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTargetMailServer.FormattingEnabled = true;
            this.comboTargetMailServer.Items.AddRange(new object[] {
            "Exchange Server"});
            this.comboTargetMailServer.Location = new System.Drawing.Point(170, 20);
            this.comboTargetMailServer.Name = "comboTargetMailServer";
            this.comboTargetMailServer.Size = new System.Drawing.Size(250, 21);
            this.comboTargetMailServer.TabIndex = 1;
            this.comboTargetMailServer.SelectedIndexChanged += new System.EventHandler(this.comboTargetMailServer_SelectedIndexChanged);
            // 
            // lblServerUrl
            // 
            this.lblServerUrl.AutoSize = true;
            this.lblServerUrl.Location = new System.Drawing.Point(20, 58);
            this.lblServerUrl.Name = "lblServerUrl";
            this.lblServerUrl.Size = new System.Drawing.Size(66, 13);
            this.lblServerUrl.TabIndex = 2;
            this.lblServerUrl.Text = "Server URL:";
            // 
            // txtServerUrl
            // 
            this.txtServerUrl.Location = new System.Drawing.Point(170, 55);
            this.txtServerUrl.Name = "txtServerUrl";
            this.txtServerUrl.Size = new System.Drawing.Size(420, 20);
            this.txtServerUrl.TabIndex = 3;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(20, 93);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(61, 13);
            this.lblUserName.TabIndex = 4;
            this.lblUserName.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(170, 90);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(250, 20);
            this.txtUserName.TabIndex = 5;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(20, 128);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 6;
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(170, 125);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(250, 20);
            this.txtPassword.TabIndex = 7;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // lblMailboxesPath
            // 
            this.lblMailboxesPath.AutoSize = true;
            this.lblMailboxesPath.Location = new System.Drawing.Point(20, 163);
            this.lblMailboxesPath.Name = "lblMailboxesPath";
            this.lblMailboxesPath.Size = new System.Drawing.Size(120, 13);
            this.lblMailboxesPath.TabIndex = 8;
            this.lblMailboxesPath.Text = "Folder of the DXL files:";
            // 
            // txtMailboxesPath
            // 
            this.txtMailboxesPath.Location = new System.Drawing.Point(170, 160);
            this.txtMailboxesPath.Name = "txtMailboxesPath";
            this.txtMailboxesPath.Size = new System.Drawing.Size(420, 20);
            this.txtMailboxesPath.TabIndex = 9;
            // 
            // btnMailboxes
            // 
            this.btnMailboxes.Location = new System.Drawing.Point(170, 200);
            this.btnMailboxes.Name = "btnMailboxes";
            this.btnMailboxes.Size = new System.Drawing.Size(160, 28);
            this.btnMailboxes.TabIndex = 10;
            this.btnMailboxes.Text = "Retrieve mailboxes";
            this.btnMailboxes.UseVisualStyleBackColor = true;
            this.btnMailboxes.Click += new System.EventHandler(this.btnMailboxes_Click);
            // 
            // tabMailboxes
            // 
            this.tabMailboxes.Controls.Add(this.lvLotusMailboxes);
            this.tabMailboxes.Controls.Add(this.chkExtractEmails);
            this.tabMailboxes.Controls.Add(this.chkSender);
            this.tabMailboxes.Controls.Add(this.chkTo);
            this.tabMailboxes.Controls.Add(this.chkCc);
            this.tabMailboxes.Controls.Add(this.chkBcc);
            this.tabMailboxes.Controls.Add(this.chkBody);
            this.tabMailboxes.Controls.Add(this.lblOutputFolder);
            this.tabMailboxes.Controls.Add(this.txtOutputFolder);
            this.tabMailboxes.Controls.Add(this.btnConvert);
            this.tabMailboxes.Controls.Add(this.btnStop);
            this.tabMailboxes.Controls.Add(this.txtLog);
            this.tabMailboxes.Location = new System.Drawing.Point(4, 22);
            this.tabMailboxes.Name = "tabMailboxes";
            this.tabMailboxes.Padding = new System.Windows.Forms.Padding(3);
            this.tabMailboxes.Size = new System.Drawing.Size(752, 444);
            this.tabMailboxes.TabIndex = 1;
            this.tabMailboxes.Text = "Mailboxes";
            this.tabMailboxes.UseVisualStyleBackColor = true;
            // 
            // lvLotusMailboxes
            // 
            this.lvLotusMailboxes.AllowUserToAddRows = false;
            this.lvLotusMailboxes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.lvLotusMailboxes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.lvLotusMailboxes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.lvLotusMailboxes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMailbox,
            this.colAccount,
            this.colCategory});
            this.lvLotusMailboxes.ContextMenuStrip = this.strLvContextMenu;
            this.lvLotusMailboxes.Location = new System.Drawing.Point(12, 12);
            this.lvLotusMailboxes.Name = "lvLotusMailboxes";
            this.lvLotusMailboxes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lvLotusMailboxes.Size = new System.Drawing.Size(728, 180);
            this.lvLotusMailboxes.TabIndex = 0;
            // 
            // colMailbox
            // 
            this.colMailbox.HeaderText = "Mailbox";
            this.colMailbox.Name = "colMailbox";
            // 
            // colAccount
            // 
            this.colAccount.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colAccount.HeaderText = "Account";
            this.colAccount.Name = "colAccount";
            // 
            // colCategory
            // 
            this.colCategory.HeaderText = "Category";
            this.colCategory.Name = "colCategory";
            // 
            // strLvContextMenu
            // 
            this.strLvContextMenu.Name = "strLvContextMenu";
            this.strLvContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // chkExtractEmails
            // 
            this.chkExtractEmails.AutoSize = true;
            this.chkExtractEmails.Location = new System.Drawing.Point(12, 200);
            this.chkExtractEmails.Name = "chkExtractEmails";
            this.chkExtractEmails.Size = new System.Drawing.Size(250, 17);
            this.chkExtractEmails.TabIndex = 1;
            this.chkExtractEmails.Text = "Extract the e-mail addresses found in messages:";
            this.chkExtractEmails.UseVisualStyleBackColor = true;
            // 
            // chkSender
            // 
            this.chkSender.AutoSize = true;
            this.chkSender.Checked = true;
            this.chkSender.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSender.Location = new System.Drawing.Point(30, 223);
            this.chkSender.Name = "chkSender";
            this.chkSender.Size = new System.Drawing.Size(60, 17);
            this.chkSender.TabIndex = 2;
            this.chkSender.Text = "Sender";
            this.chkSender.UseVisualStyleBackColor = true;
            // 
            // chkTo
            // 
            this.chkTo.AutoSize = true;
            this.chkTo.Checked = true;
            this.chkTo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTo.Location = new System.Drawing.Point(110, 223);
            this.chkTo.Name = "chkTo";
            this.chkTo.Size = new System.Drawing.Size(39, 17);
            this.chkTo.TabIndex = 3;
            this.chkTo.Text = "To";
            this.chkTo.UseVisualStyleBackColor = true;
            // 
            // chkCc
            // 
            this.chkCc.AutoSize = true;
            this.chkCc.Checked = true;
            this.chkCc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCc.Location = new System.Drawing.Point(170, 223);
            this.chkCc.Name = "chkCc";
            this.chkCc.Size = new System.Drawing.Size(39, 17);
            this.chkCc.TabIndex = 4;
            this.chkCc.Text = "Cc";
            this.chkCc.UseVisualStyleBackColor = true;
            // 
            // chkBcc
            // 
            this.chkBcc.AutoSize = true;
            this.chkBcc.Checked = true;
            this.chkBcc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBcc.Location = new System.Drawing.Point(230, 223);
            this.chkBcc.Name = "chkBcc";
            this.chkBcc.Size = new System.Drawing.Size(45, 17);
            this.chkBcc.TabIndex = 5;
            this.chkBcc.Text = "Bcc";
            this.chkBcc.UseVisualStyleBackColor = true;
            // 
            // chkBody
            // 
            this.chkBody.AutoSize = true;
            this.chkBody.Checked = true;
            this.chkBody.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBody.Location = new System.Drawing.Point(295, 223);
            this.chkBody.Name = "chkBody";
            this.chkBody.Size = new System.Drawing.Size(50, 17);
            this.chkBody.TabIndex = 6;
            this.chkBody.Text = "Body";
            this.chkBody.UseVisualStyleBackColor = true;
            // 
            // lblOutputFolder
            // 
            this.lblOutputFolder.AutoSize = true;
            this.lblOutputFolder.Location = new System.Drawing.Point(12, 258);
            this.lblOutputFolder.Name = "lblOutputFolder";
            this.lblOutputFolder.Size = new System.Drawing.Size(74, 13);
            this.lblOutputFolder.TabIndex = 7;
            this.lblOutputFolder.Text = "Output folder:";
            // 
            // txtOutputFolder
            // 
            this.txtOutputFolder.Location = new System.Drawing.Point(110, 255);
            this.txtOutputFolder.Name = "txtOutputFolder";
            this.txtOutputFolder.Size = new System.Drawing.Size(440, 20);
            this.txtOutputFolder.TabIndex = 8;
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(560, 252);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(85, 26);
            this.btnConvert.TabIndex = 9;
            this.btnConvert.Text = "Convert";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(655, 252);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(85, 26);
            this.btnStop.TabIndex = 10;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(12, 290);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(728, 145);
            this.txtLog.TabIndex = 11;
            // 
            // panelImportMaster
            // 
            this.panelImportMaster.Controls.Add(this.progressBarMainProcess);
            this.panelImportMaster.Controls.Add(this.lblPleaseWaitRetrievingMailboxes);
            this.panelImportMaster.Controls.Add(this.lblConsoleOutput);
            this.panelImportMaster.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelImportMaster.Location = new System.Drawing.Point(0, 470);
            this.panelImportMaster.Name = "panelImportMaster";
            this.panelImportMaster.Size = new System.Drawing.Size(760, 70);
            this.panelImportMaster.TabIndex = 1;
            // 
            // progressBarMainProcess
            // 
            this.progressBarMainProcess.Location = new System.Drawing.Point(12, 6);
            this.progressBarMainProcess.Name = "progressBarMainProcess";
            this.progressBarMainProcess.Size = new System.Drawing.Size(736, 18);
            this.progressBarMainProcess.TabIndex = 0;
            this.progressBarMainProcess.Visible = false;
            // 
            // lblPleaseWaitRetrievingMailboxes
            // 
            this.lblPleaseWaitRetrievingMailboxes.Location = new System.Drawing.Point(12, 28);
            this.lblPleaseWaitRetrievingMailboxes.Name = "lblPleaseWaitRetrievingMailboxes";
            this.lblPleaseWaitRetrievingMailboxes.Size = new System.Drawing.Size(736, 18);
            this.lblPleaseWaitRetrievingMailboxes.TabIndex = 1;
            // 
            // lblConsoleOutput
            // 
            this.lblConsoleOutput.Location = new System.Drawing.Point(12, 48);
            this.lblConsoleOutput.Name = "lblConsoleOutput";
            this.lblConsoleOutput.Size = new System.Drawing.Size(736, 18);
            this.lblConsoleOutput.TabIndex = 2;
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 540);
            this.Controls.Add(this.tabMainWizard);
            this.Controls.Add(this.panelImportMaster);
            this.Name = "MainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DXL Converter Wizard";
            this.tabMainWizard.ResumeLayout(false);
            this.tabSource.ResumeLayout(false);
            this.tabSource.PerformLayout();
            this.tabMailboxes.ResumeLayout(false);
            this.tabMailboxes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvLotusMailboxes)).EndInit();
            this.panelImportMaster.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.TabControl tabMainWizard;
        internal System.Windows.Forms.TabPage tabSource;
        internal System.Windows.Forms.Label lblTargetMailServer;
        internal System.Windows.Forms.ComboBox comboTargetMailServer;
        internal System.Windows.Forms.Label lblServerUrl;
        internal System.Windows.Forms.TextBox txtServerUrl;
        internal System.Windows.Forms.Label lblUserName;
        internal System.Windows.Forms.TextBox txtUserName;
        internal System.Windows.Forms.Label lblPassword;
        internal System.Windows.Forms.TextBox txtPassword;
        internal System.Windows.Forms.Label lblMailboxesPath;
        internal System.Windows.Forms.TextBox txtMailboxesPath;
        internal System.Windows.Forms.Button btnMailboxes;
        internal System.Windows.Forms.TabPage tabMailboxes;
        internal System.Windows.Forms.DataGridView lvLotusMailboxes;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colMailbox;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colAccount;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colCategory;
        internal System.Windows.Forms.ContextMenuStrip strLvContextMenu;
        internal System.Windows.Forms.CheckBox chkExtractEmails;
        internal System.Windows.Forms.CheckBox chkSender;
        internal System.Windows.Forms.CheckBox chkTo;
        internal System.Windows.Forms.CheckBox chkCc;
        internal System.Windows.Forms.CheckBox chkBcc;
        internal System.Windows.Forms.CheckBox chkBody;
        internal System.Windows.Forms.Label lblOutputFolder;
        internal System.Windows.Forms.TextBox txtOutputFolder;
        internal System.Windows.Forms.Button btnConvert;
        internal System.Windows.Forms.Button btnStop;
        internal System.Windows.Forms.TextBox txtLog;
        internal System.Windows.Forms.Panel panelImportMaster;
        internal System.Windows.Forms.ProgressBar progressBarMainProcess;
        internal System.Windows.Forms.Label lblPleaseWaitRetrievingMailboxes;
        internal System.Windows.Forms.Label lblConsoleOutput;
    }
}
