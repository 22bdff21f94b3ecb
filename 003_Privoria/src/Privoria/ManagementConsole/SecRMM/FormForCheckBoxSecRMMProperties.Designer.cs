namespace Privoria.ManagementConsole.SecRMM
{
    partial class FormForCheckBoxSecRMMProperties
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForCheckBoxSecRMMProperties));
            this.checkBoxSecRMMPropertyValue = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelSecRMMPropertyName = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelEditMode = new System.Windows.Forms.Label();
            this.checkBoxEnforceWhenPluggedIn = new System.Windows.Forms.CheckBox();
            this.checkBoxExtendedFunctionality1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxSecRMMPropertyValue
            // 
            this.checkBoxSecRMMPropertyValue.AutoSize = true;
            this.checkBoxSecRMMPropertyValue.Location = new System.Drawing.Point(29, 65);
            this.checkBoxSecRMMPropertyValue.Name = "checkBoxSecRMMPropertyValue";
            this.checkBoxSecRMMPropertyValue.Size = new System.Drawing.Size(40, 17);
            this.checkBoxSecRMMPropertyValue.TabIndex = 0;
            this.checkBoxSecRMMPropertyValue.Text = "On";
            this.checkBoxSecRMMPropertyValue.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(29, 115);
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
            this.labelSecRMMPropertyName.TabIndex = 3;
            this.labelSecRMMPropertyName.Text = "???";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(136, 115);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelEditMode
            // 
            this.labelEditMode.AutoSize = true;
            this.labelEditMode.Location = new System.Drawing.Point(12, 9);
            this.labelEditMode.Name = "labelEditMode";
            this.labelEditMode.Size = new System.Drawing.Size(35, 13);
            this.labelEditMode.TabIndex = 10;
            this.labelEditMode.Text = "label1";
            // 
            // checkBoxEnforceWhenPluggedIn
            // 
            this.checkBoxEnforceWhenPluggedIn.AutoSize = true;
            this.checkBoxEnforceWhenPluggedIn.Location = new System.Drawing.Point(80, 65);
            this.checkBoxEnforceWhenPluggedIn.Name = "checkBoxEnforceWhenPluggedIn";
            this.checkBoxEnforceWhenPluggedIn.Size = new System.Drawing.Size(192, 17);
            this.checkBoxEnforceWhenPluggedIn.TabIndex = 12;
            this.checkBoxEnforceWhenPluggedIn.Text = "Enforce when device is plugged in.";
            this.checkBoxEnforceWhenPluggedIn.UseVisualStyleBackColor = true;
            this.checkBoxEnforceWhenPluggedIn.Visible = false;
            this.checkBoxEnforceWhenPluggedIn.CheckedChanged += new System.EventHandler(this.checkBoxEnforceWhenPluggedIn_CheckedChanged);
            // 
            // checkBoxExtendedFunctionality1
            // 
            this.checkBoxExtendedFunctionality1.AutoSize = true;
            this.checkBoxExtendedFunctionality1.Location = new System.Drawing.Point(80, 88);
            this.checkBoxExtendedFunctionality1.Name = "checkBoxPromptToBitlockerProtect";
            this.checkBoxExtendedFunctionality1.Size = new System.Drawing.Size(158, 17);
            this.checkBoxExtendedFunctionality1.TabIndex = 13;
            this.checkBoxExtendedFunctionality1.Text = "Prompt to BitLocker protect.";
            this.checkBoxExtendedFunctionality1.UseVisualStyleBackColor = true;
            this.checkBoxExtendedFunctionality1.Visible = false;
            this.checkBoxExtendedFunctionality1.CheckedChanged += new System.EventHandler(this.checkBoxExtendedFunctionality1_CheckedChanged);
            // 
            // FormForCheckBoxSecRMMProperties
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 152);
            this.Controls.Add(this.checkBoxExtendedFunctionality1);
            this.Controls.Add(this.checkBoxEnforceWhenPluggedIn);
            this.Controls.Add(this.labelEditMode);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelSecRMMPropertyName);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxSecRMMPropertyValue);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormForCheckBoxSecRMMProperties";
            this.Text = "secRMM Property";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxSecRMMPropertyValue;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelSecRMMPropertyName;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelEditMode;
        private System.Windows.Forms.CheckBox checkBoxEnforceWhenPluggedIn;
        private System.Windows.Forms.CheckBox checkBoxExtendedFunctionality1;
    }
}
