namespace Privoria.ManagementConsole.SecRMM
{
    partial class FormForSecRMMMDM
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMMDM));
            this.labelEditMode = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageIntune = new System.Windows.Forms.TabPage();
            this.buttonCallFolderBrowserDialog = new System.Windows.Forms.Button();
            this.textBoxCache = new System.Windows.Forms.TextBox();
            this.labelCache = new System.Windows.Forms.Label();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelConnectionMethod = new System.Windows.Forms.Label();
            this.comboBoxAuthorizationMethod = new System.Windows.Forms.ComboBox();
            this.textBoxTenantID = new System.Windows.Forms.TextBox();
            this.labelStatusMessage = new System.Windows.Forms.Label();
            this.textBoxApplicationID = new System.Windows.Forms.TextBox();
            this.labelApplicationID = new System.Windows.Forms.Label();
            this.labelTenantID = new System.Windows.Forms.Label();
            this.textBoxUserID = new System.Windows.Forms.TextBox();
            this.labelUserID = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonTestConnectionIntune = new System.Windows.Forms.Button();
            this.checkBoxUseIntune = new System.Windows.Forms.CheckBox();
            this.checkBoxUseSCCM = new System.Windows.Forms.CheckBox();
            this.tabPageOther = new System.Windows.Forms.TabPage();
            this.label1TabOther = new System.Windows.Forms.Label();
            this.listBox1TabOther = new System.Windows.Forms.ListBox();
            this.checkBoxEnforceWhenPluggedIn = new System.Windows.Forms.CheckBox();
            this.checkBoxSecRMMPropertyValue = new System.Windows.Forms.CheckBox();
            this.comboBoxRequiredState = new System.Windows.Forms.ComboBox();
            this.labelRequiredState = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPageIntune.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageOther.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelEditMode
            // 
            this.labelEditMode.AutoSize = true;
            this.labelEditMode.Location = new System.Drawing.Point(12, 9);
            this.labelEditMode.Name = "labelEditMode";
            this.labelEditMode.Size = new System.Drawing.Size(35, 13);
            this.labelEditMode.TabIndex = 15;
            this.labelEditMode.Text = "label1";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageIntune);
            this.tabControl1.Controls.Add(this.tabPageOther);
            this.tabControl1.Location = new System.Drawing.Point(0, 92);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(406, 383);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageIntune
            // 
            this.tabPageIntune.Controls.Add(this.buttonCallFolderBrowserDialog);
            this.tabPageIntune.Controls.Add(this.textBoxCache);
            this.tabPageIntune.Controls.Add(this.labelCache);
            this.tabPageIntune.Controls.Add(this.buttonClear);
            this.tabPageIntune.Controls.Add(this.buttonCancel);
            this.tabPageIntune.Controls.Add(this.buttonOK);
            this.tabPageIntune.Controls.Add(this.groupBox2);
            this.tabPageIntune.Controls.Add(this.checkBoxUseIntune);
            this.tabPageIntune.Controls.Add(this.checkBoxUseSCCM);
            this.tabPageIntune.Location = new System.Drawing.Point(4, 22);
            this.tabPageIntune.Name = "tabPageIntune";
            this.tabPageIntune.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageIntune.Size = new System.Drawing.Size(398, 357);
            this.tabPageIntune.TabIndex = 0;
            this.tabPageIntune.Text = "Intune";
            this.tabPageIntune.UseVisualStyleBackColor = true;
            // 
            // buttonCallFolderBrowserDialog
            // 
            this.buttonCallFolderBrowserDialog.Enabled = false;
            this.buttonCallFolderBrowserDialog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCallFolderBrowserDialog.Location = new System.Drawing.Point(330, 292);
            this.buttonCallFolderBrowserDialog.Name = "buttonCallFolderBrowserDialog";
            this.buttonCallFolderBrowserDialog.Size = new System.Drawing.Size(60, 20);
            this.buttonCallFolderBrowserDialog.TabIndex = 32;
            this.buttonCallFolderBrowserDialog.Text = "...";
            this.buttonCallFolderBrowserDialog.UseVisualStyleBackColor = true;
            this.buttonCallFolderBrowserDialog.Visible = false;
            this.buttonCallFolderBrowserDialog.Click += new System.EventHandler(this.buttonCallFolderBrowserDialog_Click);
            // 
            // textBoxCache
            // 
            this.textBoxCache.Enabled = false;
            this.textBoxCache.Location = new System.Drawing.Point(14, 292);
            this.textBoxCache.Name = "textBoxCache";
            this.textBoxCache.Size = new System.Drawing.Size(310, 20);
            this.textBoxCache.TabIndex = 31;
            this.textBoxCache.Text = "OLD_pre9.9.22.0";
            this.textBoxCache.Visible = false;
            // 
            // labelCache
            // 
            this.labelCache.AutoSize = true;
            this.labelCache.Enabled = false;
            this.labelCache.Location = new System.Drawing.Point(11, 275);
            this.labelCache.Name = "labelCache";
            this.labelCache.Size = new System.Drawing.Size(219, 13);
            this.labelCache.TabIndex = 30;
            this.labelCache.Text = "Cache: (ex: \\\\Server1\\secRMMMDMCache)";
            this.labelCache.Visible = false;
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(249, 325);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 29;
            this.buttonClear.Text = "Clear All";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(168, 325);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 27;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(87, 325);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 26;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelConnectionMethod);
            this.groupBox2.Controls.Add(this.comboBoxAuthorizationMethod);
            this.groupBox2.Controls.Add(this.textBoxTenantID);
            this.groupBox2.Controls.Add(this.labelStatusMessage);
            this.groupBox2.Controls.Add(this.textBoxApplicationID);
            this.groupBox2.Controls.Add(this.labelApplicationID);
            this.groupBox2.Controls.Add(this.labelTenantID);
            this.groupBox2.Controls.Add(this.textBoxUserID);
            this.groupBox2.Controls.Add(this.labelUserID);
            this.groupBox2.Controls.Add(this.labelPassword);
            this.groupBox2.Controls.Add(this.textBoxPassword);
            this.groupBox2.Controls.Add(this.buttonTestConnectionIntune);
            this.groupBox2.Location = new System.Drawing.Point(29, 27);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(1);
            this.groupBox2.Size = new System.Drawing.Size(327, 207);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Azure Intune Connection Credentials";
            // 
            // labelConnectionMethod
            // 
            this.labelConnectionMethod.AutoSize = true;
            this.labelConnectionMethod.Location = new System.Drawing.Point(10, 25);
            this.labelConnectionMethod.Name = "labelConnectionMethod";
            this.labelConnectionMethod.Size = new System.Drawing.Size(46, 13);
            this.labelConnectionMethod.TabIndex = 30;
            this.labelConnectionMethod.Text = "Method:";
            // 
            // comboBoxAuthorizationMethod
            // 
            this.comboBoxAuthorizationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAuthorizationMethod.FormattingEnabled = true;
            this.comboBoxAuthorizationMethod.Location = new System.Drawing.Point(89, 22);
            this.comboBoxAuthorizationMethod.Name = "comboBoxAuthorizationMethod";
            this.comboBoxAuthorizationMethod.Size = new System.Drawing.Size(216, 21);
            this.comboBoxAuthorizationMethod.TabIndex = 29;
            this.comboBoxAuthorizationMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxAuthorizationMethod_SelectedIndexChanged);
            // 
            // textBoxTenantID
            // 
            this.textBoxTenantID.Location = new System.Drawing.Point(89, 50);
            this.textBoxTenantID.Name = "textBoxTenantID";
            this.textBoxTenantID.Size = new System.Drawing.Size(218, 20);
            this.textBoxTenantID.TabIndex = 4;
            // 
            // labelStatusMessage
            // 
            this.labelStatusMessage.AutoSize = true;
            this.labelStatusMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelStatusMessage.Location = new System.Drawing.Point(12, 183);
            this.labelStatusMessage.Name = "labelStatusMessage";
            this.labelStatusMessage.Size = new System.Drawing.Size(75, 13);
            this.labelStatusMessage.TabIndex = 28;
            this.labelStatusMessage.Text = "one, two three";
            // 
            // textBoxApplicationID
            // 
            this.textBoxApplicationID.Location = new System.Drawing.Point(89, 76);
            this.textBoxApplicationID.Name = "textBoxApplicationID";
            this.textBoxApplicationID.Size = new System.Drawing.Size(218, 20);
            this.textBoxApplicationID.TabIndex = 5;
            // 
            // labelApplicationID
            // 
            this.labelApplicationID.AutoSize = true;
            this.labelApplicationID.Location = new System.Drawing.Point(10, 79);
            this.labelApplicationID.Name = "labelApplicationID";
            this.labelApplicationID.Size = new System.Drawing.Size(73, 13);
            this.labelApplicationID.TabIndex = 17;
            this.labelApplicationID.Text = "ApplicationID:";
            // 
            // labelTenantID
            // 
            this.labelTenantID.AutoSize = true;
            this.labelTenantID.Location = new System.Drawing.Point(10, 52);
            this.labelTenantID.Name = "labelTenantID";
            this.labelTenantID.Size = new System.Drawing.Size(55, 13);
            this.labelTenantID.TabIndex = 16;
            this.labelTenantID.Text = "TenantID:";
            // 
            // textBoxUserID
            // 
            this.textBoxUserID.Location = new System.Drawing.Point(89, 102);
            this.textBoxUserID.Name = "textBoxUserID";
            this.textBoxUserID.Size = new System.Drawing.Size(218, 20);
            this.textBoxUserID.TabIndex = 6;
            // 
            // labelUserID
            // 
            this.labelUserID.AutoSize = true;
            this.labelUserID.Location = new System.Drawing.Point(10, 106);
            this.labelUserID.Name = "labelUserID";
            this.labelUserID.Size = new System.Drawing.Size(43, 13);
            this.labelUserID.TabIndex = 1;
            this.labelUserID.Text = "UserID:";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(10, 133);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(89, 128);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(218, 20);
            this.textBoxPassword.TabIndex = 7;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // buttonTestConnectionIntune
            // 
            this.buttonTestConnectionIntune.Location = new System.Drawing.Point(140, 154);
            this.buttonTestConnectionIntune.Name = "buttonTestConnectionIntune";
            this.buttonTestConnectionIntune.Size = new System.Drawing.Size(75, 23);
            this.buttonTestConnectionIntune.TabIndex = 8;
            this.buttonTestConnectionIntune.Text = "Test";
            this.buttonTestConnectionIntune.UseVisualStyleBackColor = true;
            this.buttonTestConnectionIntune.Click += new System.EventHandler(this.buttonTestConnectionIntune_Click);
            // 
            // checkBoxUseIntune
            // 
            this.checkBoxUseIntune.AutoSize = true;
            this.checkBoxUseIntune.Checked = true;
            this.checkBoxUseIntune.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUseIntune.Enabled = false;
            this.checkBoxUseIntune.Location = new System.Drawing.Point(11, 6);
            this.checkBoxUseIntune.Name = "checkBoxUseIntune";
            this.checkBoxUseIntune.Size = new System.Drawing.Size(78, 17);
            this.checkBoxUseIntune.TabIndex = 3;
            this.checkBoxUseIntune.Text = "Use Intune";
            this.checkBoxUseIntune.UseVisualStyleBackColor = true;
            this.checkBoxUseIntune.CheckStateChanged += new System.EventHandler(this.checkBoxUseIntune_CheckStateChanged);
            // 
            // checkBoxUseSCCM
            // 
            this.checkBoxUseSCCM.AutoSize = true;
            this.checkBoxUseSCCM.Enabled = false;
            this.checkBoxUseSCCM.Location = new System.Drawing.Point(11, 242);
            this.checkBoxUseSCCM.Name = "checkBoxUseSCCM";
            this.checkBoxUseSCCM.Size = new System.Drawing.Size(162, 17);
            this.checkBoxUseSCCM.TabIndex = 9;
            this.checkBoxUseSCCM.Text = "Use SCCM Intune connector";
            this.checkBoxUseSCCM.UseVisualStyleBackColor = true;
            this.checkBoxUseSCCM.Visible = false;
            this.checkBoxUseSCCM.CheckStateChanged += new System.EventHandler(this.checkBoxUseSCCM_CheckStateChanged);
            // 
            // tabPageOther
            // 
            this.tabPageOther.Controls.Add(this.label1TabOther);
            this.tabPageOther.Controls.Add(this.listBox1TabOther);
            this.tabPageOther.Location = new System.Drawing.Point(4, 22);
            this.tabPageOther.Name = "tabPageOther";
            this.tabPageOther.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOther.Size = new System.Drawing.Size(398, 357);
            this.tabPageOther.TabIndex = 1;
            this.tabPageOther.Text = "Other";
            this.tabPageOther.UseVisualStyleBackColor = true;
            // 
            // label1TabOther
            // 
            this.label1TabOther.AutoSize = true;
            this.label1TabOther.Location = new System.Drawing.Point(11, 7);
            this.label1TabOther.Name = "label1TabOther";
            this.label1TabOther.Size = new System.Drawing.Size(306, 13);
            this.label1TabOther.TabIndex = 1;
            this.label1TabOther.Text = "Please contact Privoria Technologies for integration scenarios.";
            // 
            // listBox1TabOther
            // 
            this.listBox1TabOther.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox1TabOther.FormattingEnabled = true;
            this.listBox1TabOther.Items.AddRange(new object[] {
            "Absolute",
            "Airwatch",
            "Amtel",
            "BlackBerry",
            "Centrify",
            "Citrix",
            "Dell",
            "Excitor",
            "Hypori",
            "JAMF",
            "Kaseya",
            "LANDESK",
            "MaaS360",
            "ManageEngine",
            "MobileIron",
            "SOPHOS",
            "SOTI",
            "Symantec",
            "Tangoe"});
            this.listBox1TabOther.Location = new System.Drawing.Point(3, 23);
            this.listBox1TabOther.Name = "listBox1TabOther";
            this.listBox1TabOther.Size = new System.Drawing.Size(453, 225);
            this.listBox1TabOther.TabIndex = 0;
            // 
            // checkBoxEnforceWhenPluggedIn
            // 
            this.checkBoxEnforceWhenPluggedIn.AutoSize = true;
            this.checkBoxEnforceWhenPluggedIn.Location = new System.Drawing.Point(84, 35);
            this.checkBoxEnforceWhenPluggedIn.Name = "checkBoxEnforceWhenPluggedIn";
            this.checkBoxEnforceWhenPluggedIn.Size = new System.Drawing.Size(192, 17);
            this.checkBoxEnforceWhenPluggedIn.TabIndex = 2;
            this.checkBoxEnforceWhenPluggedIn.Text = "Enforce when device is plugged in.";
            this.checkBoxEnforceWhenPluggedIn.UseVisualStyleBackColor = true;
            // 
            // checkBoxSecRMMPropertyValue
            // 
            this.checkBoxSecRMMPropertyValue.AutoSize = true;
            this.checkBoxSecRMMPropertyValue.Location = new System.Drawing.Point(33, 35);
            this.checkBoxSecRMMPropertyValue.Name = "checkBoxSecRMMPropertyValue";
            this.checkBoxSecRMMPropertyValue.Size = new System.Drawing.Size(40, 17);
            this.checkBoxSecRMMPropertyValue.TabIndex = 1;
            this.checkBoxSecRMMPropertyValue.Text = "On";
            this.checkBoxSecRMMPropertyValue.UseVisualStyleBackColor = true;
            // 
            // comboBoxRequiredState
            // 
            this.comboBoxRequiredState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRequiredState.FormattingEnabled = true;
            this.comboBoxRequiredState.Items.AddRange(new object[] {
            "Enrolled",
            "Compliant"});
            this.comboBoxRequiredState.Location = new System.Drawing.Point(118, 65);
            this.comboBoxRequiredState.Name = "comboBoxRequiredState";
            this.comboBoxRequiredState.Size = new System.Drawing.Size(147, 21);
            this.comboBoxRequiredState.TabIndex = 16;
            this.comboBoxRequiredState.SelectedIndexChanged += new System.EventHandler(this.comboBoxRequiredState_SelectedIndexChanged);
            // 
            // labelRequiredState
            // 
            this.labelRequiredState.AutoSize = true;
            this.labelRequiredState.Location = new System.Drawing.Point(30, 68);
            this.labelRequiredState.Name = "labelRequiredState";
            this.labelRequiredState.Size = new System.Drawing.Size(79, 13);
            this.labelRequiredState.TabIndex = 17;
            this.labelRequiredState.Text = "Required state:";
            // 
            // FormForSecRMMMDM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 475);
            this.Controls.Add(this.labelRequiredState);
            this.Controls.Add(this.comboBoxRequiredState);
            this.Controls.Add(this.checkBoxEnforceWhenPluggedIn);
            this.Controls.Add(this.checkBoxSecRMMPropertyValue);
            this.Controls.Add(this.labelEditMode);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormForSecRMMMDM";
            this.Text = "SecRMM MDM - Require MDM Enrollment";
            this.SizeChanged += new System.EventHandler(this.FormForSecRMMMDM_SizeChanged);
            this.tabControl1.ResumeLayout(false);
            this.tabPageIntune.ResumeLayout(false);
            this.tabPageIntune.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageOther.ResumeLayout(false);
            this.tabPageOther.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageIntune;
        private System.Windows.Forms.TabPage tabPageOther;
        private System.Windows.Forms.Label labelEditMode;
        private System.Windows.Forms.CheckBox checkBoxEnforceWhenPluggedIn;
        private System.Windows.Forms.CheckBox checkBoxSecRMMPropertyValue;
        private System.Windows.Forms.CheckBox checkBoxUseSCCM;
        private System.Windows.Forms.Label label1TabOther;
        private System.Windows.Forms.ListBox listBox1TabOther;
        private System.Windows.Forms.CheckBox checkBoxUseIntune;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelApplicationID;
        private System.Windows.Forms.Label labelTenantID;
        private System.Windows.Forms.TextBox textBoxUserID;
        private System.Windows.Forms.Label labelUserID;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button buttonTestConnectionIntune;
        private System.Windows.Forms.TextBox textBoxTenantID;
        private System.Windows.Forms.TextBox textBoxApplicationID;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelStatusMessage;
        private System.Windows.Forms.Label labelCache;
        private System.Windows.Forms.Button buttonCallFolderBrowserDialog;
        public System.Windows.Forms.TextBox textBoxCache;
        private System.Windows.Forms.ComboBox comboBoxRequiredState;
        private System.Windows.Forms.Label labelRequiredState;
        private System.Windows.Forms.Label labelConnectionMethod;
        private System.Windows.Forms.ComboBox comboBoxAuthorizationMethod;
    }
}
