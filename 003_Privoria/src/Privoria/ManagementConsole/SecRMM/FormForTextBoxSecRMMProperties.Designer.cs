namespace Privoria.ManagementConsole.SecRMM
{
    partial class FormForTextBoxSecRMMProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForTextBoxSecRMMProperties));
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelSecRMMPropertyName = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxSecRMMPropertyValue = new System.Windows.Forms.TextBox();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonDialogHelper = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.comboBoxVariables = new System.Windows.Forms.ComboBox();
            this.buttonInsertVariable = new System.Windows.Forms.Button();
            this.groupBoxVariables = new System.Windows.Forms.GroupBox();
            this.buttonSafeCopyOrLockDown = new System.Windows.Forms.Button();
            this.labelEditMode = new System.Windows.Forms.Label();
            this.checkBoxEnforceWhenPluggedIn = new System.Windows.Forms.CheckBox();
            this.buttonAdvancedEditor = new System.Windows.Forms.Button();
            this.groupBoxVariables.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(29, 148);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelSecRMMPropertyName
            // 
            this.labelSecRMMPropertyName.AutoSize = true;
            this.labelSecRMMPropertyName.Location = new System.Drawing.Point(26, 37);
            this.labelSecRMMPropertyName.Name = "labelSecRMMPropertyName";
            this.labelSecRMMPropertyName.Size = new System.Drawing.Size(25, 13);
            this.labelSecRMMPropertyName.TabIndex = 4;
            this.labelSecRMMPropertyName.Text = "???";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(191, 148);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxSecRMMPropertyValue
            // 
            this.textBoxSecRMMPropertyValue.Location = new System.Drawing.Point(29, 69);
            this.textBoxSecRMMPropertyValue.Name = "textBoxSecRMMPropertyValue";
            this.textBoxSecRMMPropertyValue.Size = new System.Drawing.Size(475, 20);
            this.textBoxSecRMMPropertyValue.TabIndex = 0;
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(110, 148);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 2;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonDialogHelper
            // 
            this.buttonDialogHelper.Location = new System.Drawing.Point(510, 66);
            this.buttonDialogHelper.Name = "buttonDialogHelper";
            this.buttonDialogHelper.Size = new System.Drawing.Size(32, 23);
            this.buttonDialogHelper.TabIndex = 5;
            this.buttonDialogHelper.Text = "...";
            this.buttonDialogHelper.Click += new System.EventHandler(this.buttonDialogHelper_Click);
            // 
            // comboBoxVariables
            // 
            this.comboBoxVariables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVariables.FormattingEnabled = true;
            this.comboBoxVariables.Items.AddRange(new object[] {
            "",
            "UserId",
            "Domain",
            "Computer"});
            this.comboBoxVariables.Location = new System.Drawing.Point(91, 17);
            this.comboBoxVariables.Name = "comboBoxVariables";
            this.comboBoxVariables.Size = new System.Drawing.Size(159, 21);
            this.comboBoxVariables.TabIndex = 6;
            // 
            // buttonInsertVariable
            // 
            this.buttonInsertVariable.Location = new System.Drawing.Point(10, 15);
            this.buttonInsertVariable.Name = "buttonInsertVariable";
            this.buttonInsertVariable.Size = new System.Drawing.Size(75, 23);
            this.buttonInsertVariable.TabIndex = 7;
            this.buttonInsertVariable.Text = "Insert";
            this.buttonInsertVariable.UseVisualStyleBackColor = true;
            this.buttonInsertVariable.Click += new System.EventHandler(this.buttonInsertVariable_Click);
            // 
            // groupBoxVariables
            // 
            this.groupBoxVariables.Controls.Add(this.buttonInsertVariable);
            this.groupBoxVariables.Controls.Add(this.comboBoxVariables);
            this.groupBoxVariables.Location = new System.Drawing.Point(292, 98);
            this.groupBoxVariables.Name = "groupBoxVariables";
            this.groupBoxVariables.Size = new System.Drawing.Size(256, 44);
            this.groupBoxVariables.TabIndex = 8;
            this.groupBoxVariables.TabStop = false;
            this.groupBoxVariables.Text = "Variables:";
            // 
            // buttonSafeCopyOrLockDown
            // 
            this.buttonSafeCopyOrLockDown.Location = new System.Drawing.Point(420, 40);
            this.buttonSafeCopyOrLockDown.Name = "buttonSafeCopyOrLockDown";
            this.buttonSafeCopyOrLockDown.Size = new System.Drawing.Size(84, 23);
            this.buttonSafeCopyOrLockDown.TabIndex = 10;
            this.buttonSafeCopyOrLockDown.Text = "SafeCopy";
            this.buttonSafeCopyOrLockDown.UseVisualStyleBackColor = true;
            this.buttonSafeCopyOrLockDown.Visible = false;
            this.buttonSafeCopyOrLockDown.Click += new System.EventHandler(this.buttonSafeCopyOrLockdown_Click);
            // 
            // labelEditMode
            // 
            this.labelEditMode.AutoSize = true;
            this.labelEditMode.Location = new System.Drawing.Point(13, 13);
            this.labelEditMode.Name = "labelEditMode";
            this.labelEditMode.Size = new System.Drawing.Size(35, 13);
            this.labelEditMode.TabIndex = 9;
            this.labelEditMode.Text = "label1";
            // 
            // checkBoxEnforceWhenPluggedIn
            // 
            this.checkBoxEnforceWhenPluggedIn.AutoSize = true;
            this.checkBoxEnforceWhenPluggedIn.Location = new System.Drawing.Point(317, 14);
            this.checkBoxEnforceWhenPluggedIn.Name = "checkBoxEnforceWhenPluggedIn";
            this.checkBoxEnforceWhenPluggedIn.Size = new System.Drawing.Size(192, 17);
            this.checkBoxEnforceWhenPluggedIn.TabIndex = 11;
            this.checkBoxEnforceWhenPluggedIn.Text = "Enforce when device is plugged in.";
            this.checkBoxEnforceWhenPluggedIn.UseVisualStyleBackColor = true;
            this.checkBoxEnforceWhenPluggedIn.Visible = false;
            // 
            // buttonAdvancedEditor
            // 
            this.buttonAdvancedEditor.Location = new System.Drawing.Point(446, 148);
            this.buttonAdvancedEditor.Name = "buttonAdvancedEditor";
            this.buttonAdvancedEditor.Size = new System.Drawing.Size(96, 23);
            this.buttonAdvancedEditor.TabIndex = 12;
            this.buttonAdvancedEditor.Text = "Advanced Editor";
            this.buttonAdvancedEditor.UseVisualStyleBackColor = true;
            this.buttonAdvancedEditor.Click += new System.EventHandler(this.buttonAdvancedEditor_Click);
            // 
            // FormForTextBoxSecRMMProperties
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 174);
            this.Controls.Add(this.buttonAdvancedEditor);
            this.Controls.Add(this.checkBoxEnforceWhenPluggedIn);
            this.Controls.Add(this.buttonSafeCopyOrLockDown);
            this.Controls.Add(this.labelEditMode);
            this.Controls.Add(this.groupBoxVariables);
            this.Controls.Add(this.buttonDialogHelper);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.textBoxSecRMMPropertyValue);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelSecRMMPropertyName);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormForTextBoxSecRMMProperties";
            this.Text = "secRMM Property";
            this.groupBoxVariables.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelSecRMMPropertyName;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxSecRMMPropertyValue;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonDialogHelper;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ComboBox comboBoxVariables;
        private System.Windows.Forms.Button buttonInsertVariable;
        private System.Windows.Forms.GroupBox groupBoxVariables;
        private System.Windows.Forms.Label labelEditMode;
        private System.Windows.Forms.Button buttonSafeCopyOrLockDown;
        private System.Windows.Forms.CheckBox checkBoxEnforceWhenPluggedIn;
        private System.Windows.Forms.Button buttonAdvancedEditor;
    }
}
