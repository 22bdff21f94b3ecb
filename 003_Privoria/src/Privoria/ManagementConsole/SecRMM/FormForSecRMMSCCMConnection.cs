/*
 * Edits the SCCM connection setting and writes it through the data source given to the
 * constructor. The owner calls Initialize with the stored value, which fills the boxes and
 * decrypts the password. OK checks the input, rebuilds the value using Encrypt, and writes it with
 * SetSecRMMProperty; the dialog stays open if the write reports failure. Test connection builds a
 * SecRMMSCCMConnectionTest from the current boxes and stores nothing. Encrypt, Decrypt,
 * SetLabelEditModeText and m_SecRMMPropertiesBaseDataSource are inherited from
 * SecRMMFormBaseClass.
 */
using System;
using System.Windows.Forms;

namespace Privoria.ManagementConsole.SecRMM
{
    /// <summary>
    /// Dialog for the "SCCMConnection" setting. The stored value holds three newline-separated
    /// fields: the SCCM server, the user id, and the password as returned by Encrypt. Example:
    /// "sccmserver\nDOMAIN\user\n&lt;encrypted&gt;". All fields cleared stores null.
    /// </summary>
    public class FormForSecRMMSCCMConnection : SecRMMFormBaseClass
    {
        /// <summary>
        /// Default name only; Initialize overwrites it, and OK writes under whatever name the
        /// caller passed.
        /// </summary>
        private String m_stringSecRMMPropertyName = "SCCMConnection";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelEditMode;
        private System.Windows.Forms.GroupBox groupBoxSCCMServer;
        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.TextBox textBoxServer;
        private System.Windows.Forms.Label labelUserID;
        private System.Windows.Forms.TextBox textBoxUserID;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button buttonTestConnection;
        private System.Windows.Forms.Label labelStatusMessage;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonCancel;

        public FormForSecRMMSCCMConnection(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
        {
            InitializeComponent();

            // OK writes through this data source, so it must be non-null before the user presses
            // OK.
            m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
        }

        /// <summary>
        /// Call after construction and before showing the dialog.
        /// </summary>
        public void Initialize(String stringSecRMMPropertyName_in, String stringSecRMMPropertyValue_in)
        {
            SetLabelEditModeText(labelEditMode);

            m_stringSecRMMPropertyName = stringSecRMMPropertyName_in;
            labelStatusMessage.Text = "";

            if (!String.IsNullOrEmpty(stringSecRMMPropertyValue_in))
            {
                // Fields are positional; missing trailing fields leave their boxes empty.
                String[] arrayValues = stringSecRMMPropertyValue_in.Split(new String[] { "\n" }, StringSplitOptions.None);
                // Split always returns at least one element, so index 0 is safe. Example:
                // "srv\nuser" gives server "srv", user "user" and an empty password.
                textBoxServer.Text = arrayValues[0];
                if (arrayValues.Length > 1)
                {
                    textBoxUserID.Text = arrayValues[1];
                }
                if ((arrayValues.Length > 2) && (arrayValues[2].Length != 0))
                {
                    // An empty third field is skipped, so Decrypt is only given non-empty text.
                    textBoxPassword.Text = Decrypt(arrayValues[2]);
                }
            }
        }

        private bool AllValuesCleared()
        {
            // Whitespace-only boxes count as cleared, matching the trimming used when the value is
            // stored.
            return ((textBoxServer.Text.Trim().Length == 0) &&
                    (textBoxUserID.Text.Trim().Length == 0) &&
                    (textBoxPassword.Text.Trim().Length == 0));
        }

        /// <summary>
        /// Returns the status from SetSecRMMProperty; buttonOK_Click treats 0 as success.
        /// </summary>
        private uint UpdateSecRMMSCCMConnectionProperties()
        {
            // Left null when all boxes are cleared, which removes the stored value.
            String stringSecRMMPropertyValue = null;

            if (!AllValuesCleared())
            {
                String stringEncryptedPassword = "";
                // An empty password is stored as an empty field rather than encrypted.
                if (textBoxPassword.Text.Trim().Length != 0)
                {
                    stringEncryptedPassword = Encrypt(textBoxPassword.Text.Trim());
                }
                // Always three fields. Example: server "srv ", user " u" and no password store
                // "srv\nu\n".
                stringSecRMMPropertyValue = textBoxServer.Text.Trim() + "\n" +
                                            textBoxUserID.Text.Trim() + "\n" +
                                            stringEncryptedPassword;
            }

            return m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(m_stringSecRMMPropertyName, stringSecRMMPropertyValue);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The server is required only when some other box is filled; clearing all boxes is
            // allowed and clears the setting.
            if ((!AllValuesCleared()) && (textBoxServer.Text.Trim().Length == 0))
            {
                // None keeps the dialog open.
                DialogResult = DialogResult.None;
                textBoxServer.Focus();
                MessageBox.Show("Please specify a value for the SCCM server.");
            }
            else if (UpdateSecRMMSCCMConnectionProperties() != 0)
            {
                // Leaves the dialog open so the user can retry or cancel.
                DialogResult = DialogResult.None;
                MessageBox.Show("Failed.");
            }
            else
            {
                // The designer gives buttonOK no DialogResult, so setting it here is what closes
                // the modal dialog.
                DialogResult = DialogResult.OK;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Only empties the boxes; nothing is stored until OK.
            textBoxServer.Text = "";
            textBoxUserID.Text = "";
            textBoxPassword.Text = "";
        }

        private void buttonTestConnection_Click(object sender, EventArgs e)
        {
            if (textBoxServer.Text.Trim().Length == 0)
            {
                textBoxServer.Focus();
                MessageBox.Show("Please specify a value for the SCCM server.");
                return;
            }

            String stringMessage = null;
            MessageBoxIcon icon = MessageBoxIcon.Information;
            try
            {
                labelStatusMessage.Text = "Test in progress, please wait...";
                // The finally block restores the cursor and clears the status text, whether the
                // test succeeds or throws.
                Cursor.Current = Cursors.WaitCursor;

                SecRMMSCCMConnectionTest SecRMMSCCMConnectionTest_l = new SecRMMSCCMConnectionTest(textBoxServer.Text.Trim(),
                                                                                                   textBoxUserID.Text.Trim(),
                                                                                                   textBoxPassword.Text.Trim());
                SecRMMSCCMConnectionTest_l.Connect();
                stringMessage = "Connected to the SCCM server " + textBoxServer.Text.Trim() +
                                (SecRMMSCCMConnectionTest_l.IsLocalConnection() ? " (local connection)." : ".");
            }
            catch (Exception exception_in)
            {
                // The message of any exception from constructing or connecting is shown with the
                // Error icon.
                stringMessage = exception_in.Message;
                icon = MessageBoxIcon.Error;
            }
            finally
            {
                labelStatusMessage.Text = "";
                Cursor.Current = Cursors.Default;
            }

            // Shown after the finally block, so the status text is already cleared and the cursor
            // restored.
            MessageBox.Show(stringMessage, "secRMM test SCCM connection", MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMSCCMConnection));
            this.labelEditMode = new System.Windows.Forms.Label();
            this.groupBoxSCCMServer = new System.Windows.Forms.GroupBox();
            this.labelServer = new System.Windows.Forms.Label();
            this.textBoxServer = new System.Windows.Forms.TextBox();
            this.labelUserID = new System.Windows.Forms.Label();
            this.textBoxUserID = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonTestConnection = new System.Windows.Forms.Button();
            this.labelStatusMessage = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxSCCMServer.SuspendLayout();
            this.SuspendLayout();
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
            // groupBoxSCCMServer
            // 
            this.groupBoxSCCMServer.Controls.Add(this.labelServer);
            this.groupBoxSCCMServer.Controls.Add(this.textBoxServer);
            this.groupBoxSCCMServer.Controls.Add(this.labelUserID);
            this.groupBoxSCCMServer.Controls.Add(this.textBoxUserID);
            this.groupBoxSCCMServer.Controls.Add(this.labelPassword);
            this.groupBoxSCCMServer.Controls.Add(this.textBoxPassword);
            this.groupBoxSCCMServer.Controls.Add(this.buttonTestConnection);
            this.groupBoxSCCMServer.Location = new System.Drawing.Point(12, 35);
            this.groupBoxSCCMServer.Name = "groupBoxSCCMServer";
            this.groupBoxSCCMServer.Size = new System.Drawing.Size(360, 140);
            this.groupBoxSCCMServer.TabIndex = 0;
            this.groupBoxSCCMServer.TabStop = false;
            this.groupBoxSCCMServer.Text = "SCCM server";
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new System.Drawing.Point(15, 25);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(41, 13);
            this.labelServer.TabIndex = 0;
            this.labelServer.Text = "Server:";
            // 
            // textBoxServer
            // 
            this.textBoxServer.Location = new System.Drawing.Point(80, 22);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new System.Drawing.Size(260, 20);
            this.textBoxServer.TabIndex = 1;
            // 
            // labelUserID
            // 
            this.labelUserID.AutoSize = true;
            this.labelUserID.Location = new System.Drawing.Point(15, 53);
            this.labelUserID.Name = "labelUserID";
            this.labelUserID.Size = new System.Drawing.Size(46, 13);
            this.labelUserID.TabIndex = 2;
            this.labelUserID.Text = "UserID:";
            // 
            // textBoxUserID
            // 
            this.textBoxUserID.Location = new System.Drawing.Point(80, 50);
            this.textBoxUserID.Name = "textBoxUserID";
            this.textBoxUserID.Size = new System.Drawing.Size(260, 20);
            this.textBoxUserID.TabIndex = 3;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(15, 81);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 4;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(80, 78);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(260, 20);
            this.textBoxPassword.TabIndex = 5;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.Location = new System.Drawing.Point(80, 106);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(110, 23);
            this.buttonTestConnection.TabIndex = 6;
            this.buttonTestConnection.Text = "Test connection";
            this.buttonTestConnection.UseVisualStyleBackColor = true;
            this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
            // 
            // labelStatusMessage
            // 
            this.labelStatusMessage.AutoSize = true;
            this.labelStatusMessage.Location = new System.Drawing.Point(12, 182);
            this.labelStatusMessage.Name = "labelStatusMessage";
            this.labelStatusMessage.Size = new System.Drawing.Size(0, 13);
            this.labelStatusMessage.TabIndex = 11;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(34, 205);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(115, 205);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 8;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(196, 205);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormForSecRMMSCCMConnection
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 240);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelStatusMessage);
            this.Controls.Add(this.groupBoxSCCMServer);
            this.Controls.Add(this.labelEditMode);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormForSecRMMSCCMConnection";
            this.Text = "secRMM SCCM Connection";
            this.groupBoxSCCMServer.ResumeLayout(false);
            this.groupBoxSCCMServer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
