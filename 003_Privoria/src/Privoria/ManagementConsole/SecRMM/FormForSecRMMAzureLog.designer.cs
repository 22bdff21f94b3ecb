using System;

namespace Privoria.ManagementConsole.SecRMM
{
    partial class FormForSecRMMAzureLog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.CheckedListBox checkedListBoxSecRMMEvents;
        private System.Windows.Forms.Label labelEditMode;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSharedKey;
        private System.Windows.Forms.TextBox textBoxSharedKey;
        private System.Windows.Forms.Label labelWorkspaceId;
        private System.Windows.Forms.TextBox textBoxWorkspaceId;
        private System.Windows.Forms.Label labelStatusMessage;
        private System.Windows.Forms.Label labelCloud;
        private System.Windows.Forms.ComboBox comboBoxCloud;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMAzureLog));
            this.checkedListBoxSecRMMEvents = new System.Windows.Forms.CheckedListBox();
            this.labelEditMode = new System.Windows.Forms.Label();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonTest = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSharedKey = new System.Windows.Forms.Label();
            this.textBoxSharedKey = new System.Windows.Forms.TextBox();
            this.labelWorkspaceId = new System.Windows.Forms.Label();
            this.textBoxWorkspaceId = new System.Windows.Forms.TextBox();
            this.labelStatusMessage = new System.Windows.Forms.Label();
            this.labelCloud = new System.Windows.Forms.Label();
            this.comboBoxCloud = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // checkedListBoxSecRMMEvents
            // 
            this.checkedListBoxSecRMMEvents.CheckOnClick = true;
            this.checkedListBoxSecRMMEvents.FormattingEnabled = true;
            this.checkedListBoxSecRMMEvents.Items.AddRange(new object[] {
            "ONLINE",
            "OFFLINE",
            "WRITE SUCCESS",
            "WRITE FAILURE",
            "ADMINISTRATION",
            "LICENSING",
            "EXTERNAL"});
            this.checkedListBoxSecRMMEvents.Location = new System.Drawing.Point(17, 135);
            this.checkedListBoxSecRMMEvents.Margin = new System.Windows.Forms.Padding(1);
            this.checkedListBoxSecRMMEvents.Name = "checkedListBoxSecRMMEvents";
            this.checkedListBoxSecRMMEvents.Size = new System.Drawing.Size(356, 79);
            this.checkedListBoxSecRMMEvents.TabIndex = 4;
            this.checkedListBoxSecRMMEvents.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(checkedListBoxSecRMMEvents_ItemCheck);
            // 
            // labelEditMode
            // 
            this.labelEditMode.AutoSize = true;
            this.labelEditMode.Location = new System.Drawing.Point(15, 11);
            this.labelEditMode.Name = "labelEditMode";
            this.labelEditMode.Size = new System.Drawing.Size(35, 13);
            this.labelEditMode.TabIndex = 14;
            this.labelEditMode.Text = "label1";
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(68, 230);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(82, 23);
            this.buttonApply.TabIndex = 5;
            this.buttonApply.Text = "&Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(228, 230);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(82, 23);
            this.buttonTest.TabIndex = 7;
            this.buttonTest.Text = "Test";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTestAzureLog_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(148, 230);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(82, 23);
            this.buttonClear.TabIndex = 6;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(197, 259);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(116, 259);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 201);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 5;
            // 
            // labelSharedKey
            // 
            this.labelSharedKey.AutoSize = true;
            this.labelSharedKey.Location = new System.Drawing.Point(19, 93);
            this.labelSharedKey.Name = "labelSharedKey";
            this.labelSharedKey.Size = new System.Drawing.Size(64, 13);
            this.labelSharedKey.TabIndex = 3;
            this.labelSharedKey.Text = "Shared key:";
            // 
            // textBoxSharedKey
            // 
            this.textBoxSharedKey.Location = new System.Drawing.Point(98, 93);
            this.textBoxSharedKey.Margin = new System.Windows.Forms.Padding(1);
            this.textBoxSharedKey.Name = "textBoxSharedKey";
            this.textBoxSharedKey.PasswordChar = '*';
            this.textBoxSharedKey.Size = new System.Drawing.Size(276, 20);
            this.textBoxSharedKey.TabIndex = 3;
            this.textBoxSharedKey.TextChanged += new System.EventHandler(this.textBoxSharedKey_TextChanged);
            this.textBoxSharedKey.Leave += new System.EventHandler(this.textBoxSharedKey_Leave);
            // 
            // labelWorkspaceId
            // 
            this.labelWorkspaceId.AutoSize = true;
            this.labelWorkspaceId.Location = new System.Drawing.Point(19, 64);
            this.labelWorkspaceId.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labelWorkspaceId.Name = "labelWorkspaceId";
            this.labelWorkspaceId.Size = new System.Drawing.Size(77, 13);
            this.labelWorkspaceId.TabIndex = 0;
            this.labelWorkspaceId.Text = "Workspace Id:";
            // 
            // textBoxWorkspaceId
            // 
            this.textBoxWorkspaceId.Location = new System.Drawing.Point(98, 64);
            this.textBoxWorkspaceId.Margin = new System.Windows.Forms.Padding(1);
            this.textBoxWorkspaceId.Name = "textBoxWorkspaceId";
            this.textBoxWorkspaceId.Size = new System.Drawing.Size(275, 20);
            this.textBoxWorkspaceId.TabIndex = 2;
            this.textBoxWorkspaceId.TextChanged += new System.EventHandler(this.textBoxWorkspaceId_TextChanged);
            this.textBoxWorkspaceId.Leave += new System.EventHandler(this.textBoxWorkspaceId_Leave);
            // 
            // labelStatusMessage
            // 
            this.labelStatusMessage.AutoSize = true;
            this.labelStatusMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelStatusMessage.Location = new System.Drawing.Point(18, 289);
            this.labelStatusMessage.Name = "labelStatusMessage";
            this.labelStatusMessage.Size = new System.Drawing.Size(75, 13);
            this.labelStatusMessage.TabIndex = 29;
            this.labelStatusMessage.Text = "one, two three";
            // 
            // labelCloud
            // 
            this.labelCloud.AutoSize = true;
            this.labelCloud.Location = new System.Drawing.Point(19, 37);
            this.labelCloud.Name = "labelCloud";
            this.labelCloud.Size = new System.Drawing.Size(37, 13);
            this.labelCloud.TabIndex = 32;
            this.labelCloud.Text = "Cloud:";
            // 
            // comboBoxCloud
            // 
            this.comboBoxCloud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCloud.FormattingEnabled = true;
            this.comboBoxCloud.Items.AddRange(new object[] {
            "Commercial",
            "Government (USA only)"});
            this.comboBoxCloud.Location = new System.Drawing.Point(98, 37);
            this.comboBoxCloud.Name = "comboBoxCloud";
            this.comboBoxCloud.Size = new System.Drawing.Size(216, 21);
            this.comboBoxCloud.TabIndex = 1;
            this.comboBoxCloud.SelectedIndexChanged += new System.EventHandler(this.textBoxSharedKey_TextChanged);
            // 
            // FormForSecRMMAzureLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 348);
            this.Controls.Add(this.labelCloud);
            this.Controls.Add(this.comboBoxCloud);
            this.Controls.Add(this.labelStatusMessage);
            this.Controls.Add(this.labelWorkspaceId);
            this.Controls.Add(this.textBoxWorkspaceId);
            this.Controls.Add(this.textBoxSharedKey);
            this.Controls.Add(this.labelSharedKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelEditMode);
            this.Controls.Add(this.checkedListBoxSecRMMEvents);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "FormForSecRMMAzureLog";
            this.Text = "SecRMM Azure Log";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
