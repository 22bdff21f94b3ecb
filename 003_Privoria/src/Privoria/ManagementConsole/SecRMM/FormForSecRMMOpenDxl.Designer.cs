namespace Privoria.ManagementConsole.SecRMM
{
    partial class FormForSecRMMOpenDxl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMOpenDxl));
            this.checkedListBoxSecRMMEvents = new System.Windows.Forms.CheckedListBox();
            this.labelEditMode = new System.Windows.Forms.Label();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonSendTestEvent = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelDxlConfigFile = new System.Windows.Forms.Label();
            this.textBoxDxlConfigFile = new System.Windows.Forms.TextBox();
            this.comboBoxEventFormat = new System.Windows.Forms.ComboBox();
            this.labelDataFormat = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.buttonSelectDxlConfigFile = new System.Windows.Forms.Button();
            this.labelStatusMessage = new System.Windows.Forms.Label();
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
            this.checkedListBoxSecRMMEvents.Location = new System.Drawing.Point(17, 103);
            this.checkedListBoxSecRMMEvents.Margin = new System.Windows.Forms.Padding(1);
            this.checkedListBoxSecRMMEvents.Name = "checkedListBoxSecRMMEvents";
            this.checkedListBoxSecRMMEvents.Size = new System.Drawing.Size(356, 79);
            this.checkedListBoxSecRMMEvents.TabIndex = 5;
            this.checkedListBoxSecRMMEvents.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSecRMMEvents_ItemCheck);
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
            this.buttonApply.Location = new System.Drawing.Point(68, 198);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 6;
            this.buttonApply.Text = "&Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonSendTestEvent
            // 
            this.buttonSendTestEvent.Location = new System.Drawing.Point(228, 198);
            this.buttonSendTestEvent.Name = "buttonSendTestEvent";
            this.buttonSendTestEvent.Size = new System.Drawing.Size(94, 23);
            this.buttonSendTestEvent.TabIndex = 8;
            this.buttonSendTestEvent.Text = "Send test";
            this.buttonSendTestEvent.UseVisualStyleBackColor = true;
            this.buttonSendTestEvent.Click += new System.EventHandler(this.buttonSendTestOpenDxlEvent_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(148, 198);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 7;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(197, 227);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(116, 227);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 124);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 5;
            // 
            // labelDxlConfigFile
            // 
            this.labelDxlConfigFile.AutoSize = true;
            this.labelDxlConfigFile.Location = new System.Drawing.Point(19, 36);
            this.labelDxlConfigFile.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labelDxlConfigFile.Name = "labelDxlConfigFile";
            this.labelDxlConfigFile.Size = new System.Drawing.Size(77, 13);
            this.labelDxlConfigFile.TabIndex = 8;
            this.labelDxlConfigFile.Text = "Dxl Config File:";
            // 
            // textBoxDxlConfigFile
            // 
            this.textBoxDxlConfigFile.Location = new System.Drawing.Point(98, 33);
            this.textBoxDxlConfigFile.Margin = new System.Windows.Forms.Padding(1);
            this.textBoxDxlConfigFile.Name = "textBoxDxlConfigFile";
            this.textBoxDxlConfigFile.Size = new System.Drawing.Size(258, 20);
            this.textBoxDxlConfigFile.TabIndex = 1;
            this.textBoxDxlConfigFile.TextChanged += new System.EventHandler(this.textBoxDxlConfigFile_TextChanged);
            this.textBoxDxlConfigFile.Leave += new System.EventHandler(this.textBoxDxlConfigFile_Leave);
            // 
            // comboBoxEventFormat
            // 
            this.comboBoxEventFormat.FormattingEnabled = true;
            this.comboBoxEventFormat.Items.AddRange(new object[] {
            "csv",
            "xml",
            "html",
            "json"});
            this.comboBoxEventFormat.Location = new System.Drawing.Point(95, 66);
            this.comboBoxEventFormat.Name = "comboBoxEventFormat";
            this.comboBoxEventFormat.Size = new System.Drawing.Size(121, 21);
            this.comboBoxEventFormat.TabIndex = 2;
            this.comboBoxEventFormat.TextChanged += new System.EventHandler(this.comboBoxEventFormat_TextChanged);
            this.comboBoxEventFormat.Leave += new System.EventHandler(this.comboBoxEventFormat_Leave);
            // 
            // labelDataFormat
            // 
            this.labelDataFormat.AutoSize = true;
            this.labelDataFormat.Location = new System.Drawing.Point(19, 69);
            this.labelDataFormat.Name = "labelDataFormat";
            this.labelDataFormat.Size = new System.Drawing.Size(42, 13);
            this.labelDataFormat.TabIndex = 18;
            this.labelDataFormat.Text = "Format:";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "config";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Title = "OpenDxl Config File";
            // 
            // buttonSelectDxlConfigFile
            // 
            this.buttonSelectDxlConfigFile.Location = new System.Drawing.Point(361, 33);
            this.buttonSelectDxlConfigFile.Name = "buttonSelectDxlConfigFile";
            this.buttonSelectDxlConfigFile.Size = new System.Drawing.Size(53, 20);
            this.buttonSelectDxlConfigFile.TabIndex = 19;
            this.buttonSelectDxlConfigFile.Text = "...";
            this.buttonSelectDxlConfigFile.UseVisualStyleBackColor = true;
            this.buttonSelectDxlConfigFile.Click += new System.EventHandler(this.buttonSelectDxlConfigFile_Click);
            // 
            // labelStatusMessage
            // 
            this.labelStatusMessage.AutoSize = true;
            this.labelStatusMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelStatusMessage.Location = new System.Drawing.Point(18, 265);
            this.labelStatusMessage.Name = "labelStatusMessage";
            this.labelStatusMessage.Size = new System.Drawing.Size(75, 13);
            this.labelStatusMessage.TabIndex = 30;
            this.labelStatusMessage.Text = "one, two three";
            // 
            // FormForSecRMMOpenDxl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 299);
            this.Controls.Add(this.labelStatusMessage);
            this.Controls.Add(this.buttonSelectDxlConfigFile);
            this.Controls.Add(this.labelDataFormat);
            this.Controls.Add(this.comboBoxEventFormat);
            this.Controls.Add(this.textBoxDxlConfigFile);
            this.Controls.Add(this.labelDxlConfigFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonSendTestEvent);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelEditMode);
            this.Controls.Add(this.checkedListBoxSecRMMEvents);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "FormForSecRMMOpenDxl";
            this.Text = "SecRMM OpenDxl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.CheckedListBox checkedListBoxSecRMMEvents;
        private System.Windows.Forms.Label labelEditMode;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonSendTestEvent;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelDxlConfigFile;
        private System.Windows.Forms.TextBox textBoxDxlConfigFile;
        private System.Windows.Forms.ComboBox comboBoxEventFormat;
        private System.Windows.Forms.Label labelDataFormat;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button buttonSelectDxlConfigFile;
        private System.Windows.Forms.Label labelStatusMessage;
    }
}
