/*
 * Edits a ';'-separated value as one entry per line and cleans it on the way in and out with
 * CleanInputStringByDeduplicating. The constructor cleans the incoming value and shows each entry
 * as a line. OK cleans the edited text again and stores it in m_stringPropertyValueAfter. Cancel
 * leaves that field null. The owner reads the field after the dialog closes and then calls
 * Finished to dispose the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Privoria.ManagementConsole.SecRMM
{
    /// <summary>
    /// Advanced editor of a ';'-separated property value: one entry per line. On OK the lines are
    /// joined again with ';', without blank or repeated entries, into m_stringPropertyValueAfter.
    /// </summary>
    public class FormForAdvancedEditor : Form
    {
        /// <summary>
        /// Stays null on Cancel or any close without OK; after OK it is "" if every line was blank.
        /// </summary>
        public string m_stringPropertyValueAfter = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelEditMode;
        private System.Windows.Forms.Label labelSecRMMPropertyName;
        private System.Windows.Forms.TextBox textBoxSecRMMPropertyValue;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        public FormForAdvancedEditor(string stringCategory_in, string stringPropertyName_in, string stringPropertyValue_in)
        {
            InitializeComponent();

            labelEditMode.Text = stringCategory_in;
            labelSecRMMPropertyName.Text = stringPropertyName_in;
            // The cleaned string has no blank entries left, so each ';'-piece becomes exactly one
            // line; null or empty input gives an empty box.
            textBoxSecRMMPropertyValue.Lines = CleanInputStringByDeduplicating(stringPropertyValue_in).Split(
                new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Splits on ';' and line breaks, trims each entry and drops blank entries and repeats
        /// (ignoring case; the first one stays). Example: "a; b;;A;c" gives "a;b;c".
        /// </summary>
        public static string CleanInputStringByDeduplicating(string stringInput_in)
        {
            List<string> l_listEntries = new List<string>();
            // Case-insensitive set: "A" after "a" is a repeat, and the first spelling seen is the
            // one kept.
            HashSet<string> l_hashsetSeen = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);

            if (stringInput_in != null)
            {
                // Splitting on '\r' and '\n' separately leaves an empty piece between each CR and
                // LF; the length check below drops it.
                foreach (string stringEntry in stringInput_in.Split(new char[] { ';', '\r', '\n' }))
                {
                    string stringTrimmed = stringEntry.Trim();
                    if ((stringTrimmed.Length != 0) && l_hashsetSeen.Add(stringTrimmed))
                    {
                        l_listEntries.Add(stringTrimmed);
                    }
                }
            }
            // Returns "" for null input or when no entry survives.
            return String.Join(";", l_listEntries.ToArray());
        }

        /// <summary>
        /// Called by the owner once it has read the result.
        /// </summary>
        public void Finished()
        {
            // After this the form cannot be shown again; the owner must read
            // m_stringPropertyValueAfter first.
            Dispose();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The box joins lines with line breaks; cleaning splits on them and rejoins with ';',
            // so the lines "a", "b", "a" become "a;b".
            m_stringPropertyValueAfter = CleanInputStringByDeduplicating(textBoxSecRMMPropertyValue.Text);
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForAdvancedEditor));
            this.labelEditMode = new System.Windows.Forms.Label();
            this.labelSecRMMPropertyName = new System.Windows.Forms.Label();
            this.textBoxSecRMMPropertyValue = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelEditMode
            // 
            this.labelEditMode.AutoSize = true;
            this.labelEditMode.Location = new System.Drawing.Point(13, 13);
            this.labelEditMode.Name = "labelEditMode";
            this.labelEditMode.Size = new System.Drawing.Size(35, 13);
            this.labelEditMode.TabIndex = 3;
            this.labelEditMode.Text = "label1";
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
            // textBoxSecRMMPropertyValue
            // 
            this.textBoxSecRMMPropertyValue.AcceptsReturn = true;
            this.textBoxSecRMMPropertyValue.Location = new System.Drawing.Point(29, 60);
            this.textBoxSecRMMPropertyValue.Multiline = true;
            this.textBoxSecRMMPropertyValue.Name = "textBoxSecRMMPropertyValue";
            this.textBoxSecRMMPropertyValue.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxSecRMMPropertyValue.Size = new System.Drawing.Size(475, 250);
            this.textBoxSecRMMPropertyValue.TabIndex = 0;
            this.textBoxSecRMMPropertyValue.WordWrap = false;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(29, 320);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(110, 320);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormForAdvancedEditor
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(534, 356);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxSecRMMPropertyValue);
            this.Controls.Add(this.labelSecRMMPropertyName);
            this.Controls.Add(this.labelEditMode);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormForAdvancedEditor";
            this.Text = "secRMM Property Advanced Editor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
