/*
 * Edits the "Syslog" setting held by the data source passed to the constructor, stored as one
 * string of newline-separated server, protocol, port and max length, followed by a comma-separated
 * list of event names. Initialize parses a stored string into the controls; edits enable Apply
 * through the TextChanged and ItemCheck handlers; Apply, OK and Send test write the controls back
 * through UpdateSecRMMSyslogProperties, where a result of 0 means success. CheckTestButton runs
 * after loading, clearing, applying and leaving any field, and enables Send test only when all
 * four fields hold text. Send test saves first and then starts a command script from the install
 * directory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;

namespace Privoria.ManagementConsole.SecRMM
{
    public class FormForSecRMMSyslog : SecRMMFormBaseClass
    {
        /// <summary>
        /// Key under which the serialized value is handed to SetSecRMMProperty.
        /// </summary>
        private const string m_stringPropertyName = "Syslog";
        private System.ComponentModel.IContainer components;
        private CheckedListBox checkedListBoxSecRMMEvents;
        private Label labelEditMode;
        private Button buttonApply;
        private Button buttonSendTestSyslog;
        private Button buttonClear;
        private Button buttonCancel;
        private Button buttonOK;
        private Label label1;
        private TextBox textBoxSyslogPort;
        private Label labelSyslogPort;
        private Label labelSyslogServer;
        private TextBox textBoxSyslogServer;
        private Label labelSyslogMaxLength;
        private TextBox textBoxSyslogMaxLength;
        private ComboBox comboBoxSyslogProtocol;
        private Label labelSyslogProtocol;

        /// <summary>
        /// Only stores the data source; controls are filled later by Initialize.
        /// </summary>
        public FormForSecRMMSyslog(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
        {
            InitializeComponent();

            m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
        }

        /// <summary>
        /// Expects the layout written by UpdateSecRMMSyslogProperties, e.g.
        /// "host\nUDP\n514\n1024\nONLINE,OFFLINE\n" fills server "host", protocol UDP, port 514,
        /// max length 1024 and checks two events. The trailing newline yields a sixth empty
        /// element, which is never read. A null or empty value leaves every control blank.
        /// </summary>
        public void Initialize(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
        {
            SetLabelEditModeText(labelEditMode);

            if (stringSecRMMPropertyValue_in != null && stringSecRMMPropertyValue_in.Length > 0)
            {
                // StringSplitOptions.None keeps empty entries, so an empty field does not shift
                // the later fields into the wrong positions.
                string[] arstringSecRMMPropertyValue = stringSecRMMPropertyValue_in.Split(new string[] { "\n" }, System.StringSplitOptions.None);
                int nIndex = 0;

                try
                {
                    if (nIndex < arstringSecRMMPropertyValue.Length)
                    {
                        textBoxSyslogServer.Text = arstringSecRMMPropertyValue[nIndex++];
                    }

                    if (nIndex < arstringSecRMMPropertyValue.Length)
                    {
                        // FindStringExact returns -1 for an unknown protocol, which leaves no item
                        // selected. Selecting a protocol fires comboBoxSyslogProtocol_TextChanged
                        // while the port box is still empty, which fills in a default port and
                        // 1024. The stored port and length assigned next overwrite those defaults;
                        // a value that stops after the protocol keeps them.
                        comboBoxSyslogProtocol.SelectedIndex = comboBoxSyslogProtocol.FindStringExact(arstringSecRMMPropertyValue[nIndex++]);
                    }

                    if (nIndex < arstringSecRMMPropertyValue.Length)
                    {
                        textBoxSyslogPort.Text = arstringSecRMMPropertyValue[nIndex++];
                    }

                    if (nIndex < arstringSecRMMPropertyValue.Length)
                    {
                        textBoxSyslogMaxLength.Text = arstringSecRMMPropertyValue[nIndex++];
                    }

                    if (nIndex < arstringSecRMMPropertyValue.Length)
                    {
                        // Names are trimmed and compared ignoring case, so "online, offline"
                        // checks both items. Names that match no item are ignored, and a repeated
                        // name checks the same item again.
                        string[] arstringSecRMMEvents = arstringSecRMMPropertyValue[nIndex++].Split(new string[] { "," }, System.StringSplitOptions.None);
                        for (int i = 0; i < arstringSecRMMEvents.Length; i++)
                        {
                            for (int j = 0; j < checkedListBoxSecRMMEvents.Items.Count; j++)
                            {
                                if (checkedListBoxSecRMMEvents.Items[j].ToString().Equals(arstringSecRMMEvents[i].Trim(), System.StringComparison.CurrentCultureIgnoreCase))
                                {
                                    checkedListBoxSecRMMEvents.SetItemChecked(j, true);
                                }
                            }
                        }
                    }


                }
                catch (Exception ex)
                {
                    // Shows the failure with the index reached; fields already filled keep their
                    // values.
                    MessageBox.Show(ex.Message + "\nIndex=" + nIndex);
                }
            }

            // Loading alone is no edit, so Apply starts disabled and OK closes without saving.
            buttonApply.Enabled = false;
            CheckTestButton();
        }

        /// <summary>
        /// Apply stays enabled after a failed save so the user can correct the input and retry.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (UpdateSecRMMSyslogProperties() == 0) // success
            {
                buttonApply.Enabled = false;
            }

            CheckTestButton();
        }

        /// <summary>
        /// The loop stops at the first checked item, so the counter is only ever 0 or 1. The text
        /// comparisons are untrimmed, so a field holding only spaces counts as not cleared and is
        /// then rejected by ValidateValues.
        /// </summary>
        private bool AllValuesCleared()
        {
            int nIsSecRMMEventChecked = 0;
            for (int j = 0; j < checkedListBoxSecRMMEvents.Items.Count; j++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(j) == CheckState.Checked)
                {
                    nIsSecRMMEventChecked++;
                    break;
                }
            }

            return (textBoxSyslogServer.Text == "" && comboBoxSyslogProtocol.Text == "" && textBoxSyslogPort.Text == ""
                && textBoxSyslogMaxLength.Text == "" && nIsSecRMMEventChecked == 0 );
        }

        /// <summary>
        /// If every field is cleared, null is passed to SetSecRMMProperty as the value. A
        /// validation failure returns 1 without calling the data source; otherwise the result is
        /// whatever SetSecRMMProperty returns.
        /// </summary>
        private uint UpdateSecRMMSyslogProperties()
        {
            uint ureturnValue = 0;
            string stringSecRMMPropertyValue = null;
            bool ok = true;

            if (!AllValuesCleared())
            {
                string stringSyslogServer = textBoxSyslogServer.Text.Trim();
                string stringSyslogProtocol = comboBoxSyslogProtocol.Text.Trim();
                string stringSyslogPort = textBoxSyslogPort.Text.Trim();
                string stringSyslogMaxLength = textBoxSyslogMaxLength.Text.Trim();
                string stringSecRMMEvents = GetSecRMMEvents();

                if (ValidateValues(stringSyslogServer, stringSyslogProtocol, stringSyslogPort, stringSyslogMaxLength, stringSecRMMEvents, true))
                {
                    // Field order must match the order in which Initialize reads them back; each
                    // field, the last included, ends with "\n".
                    stringSecRMMPropertyValue += stringSyslogServer;
                    stringSecRMMPropertyValue += "\n";
                    stringSecRMMPropertyValue += stringSyslogProtocol;
                    stringSecRMMPropertyValue += "\n";
                    stringSecRMMPropertyValue += stringSyslogPort;
                    stringSecRMMPropertyValue += "\n";
                    stringSecRMMPropertyValue += stringSyslogMaxLength;
                    stringSecRMMPropertyValue += "\n";
                    stringSecRMMPropertyValue += stringSecRMMEvents;
                    stringSecRMMPropertyValue += "\n";
                }
                else
                {
                    ok = false;
                }
            }

            if (ok)
            {
                ureturnValue = m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(m_stringPropertyName, stringSecRMMPropertyValue);
            }
            else
            {
                ureturnValue = 1; // not success
            }

            return ureturnValue;
        }

        /// <summary>
        /// Stops at the first empty field. With boolSaving_in true it moves focus to that control
        /// and explains the problem. With false it only reports the result, and the event list is
        /// not checked at all.
        /// </summary>
        private bool ValidateValues(string stringSyslogServer_in, string stringSyslogProtocol_in, string stringSyslogPort_in, string stringSyslogMaxLength_in, string stringSecRMMEvents_in, bool boolSaving_in)
        {
            bool ok = true;

            if (ok && stringSyslogServer_in.Trim().Length == 0) { if (boolSaving_in) { textBoxSyslogServer.Focus(); MessageBox.Show("Please specify a Syslog server."); } ok = false; }
            if (ok && stringSyslogProtocol_in.Trim().Length == 0) { if (boolSaving_in) { comboBoxSyslogProtocol.Focus(); MessageBox.Show("Please specify a protocol."); } ok = false; }
            if (ok && stringSyslogPort_in.Trim().Length == 0) { if (boolSaving_in) { textBoxSyslogPort.Focus(); MessageBox.Show("Please specify a Syslog port."); } ok = false; }
            if (ok && stringSyslogMaxLength_in.Trim().Length == 0) { if (boolSaving_in) { textBoxSyslogMaxLength.Focus(); MessageBox.Show("Please specify a Syslog max length."); } ok = false; }

            if (ok)
            {
                if (boolSaving_in && stringSecRMMEvents_in.Trim().Length == 0) { MessageBox.Show("Please select at least one secRMM event."); ok = false; }
            }

            return ok;
        }

        /// <summary>
        /// Joins checked items in list order with "," and no spaces, e.g. "ONLINE,WRITE FAILURE";
        /// returns "" when none are checked.
        /// </summary>
        private string GetSecRMMEvents()
        {
            string stringSecRMMEvents = "";
            for (int j = 0; j < checkedListBoxSecRMMEvents.Items.Count; j++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(j) == CheckState.Checked)
                {
                    if (stringSecRMMEvents.Length > 0) { stringSecRMMEvents += ","; }
                    stringSecRMMEvents += checkedListBoxSecRMMEvents.Items[j].ToString();
                }
            }

            return stringSecRMMEvents;
        }

        /// <summary>
        /// Each cleared text and each unchecked item fires its change handler, which enables Apply,
        /// so a following Apply or OK saves the cleared state as null. The protocol is cleared
        /// while port and max length still hold text, so its TextChanged handler adds no defaults;
        /// clearing max length first would make that handler put "1024" back.
        /// </summary>
        void buttonClear_Click(object sender, EventArgs e)
        {
            textBoxSyslogServer.Text = "";
            comboBoxSyslogProtocol.Text = "";
            textBoxSyslogPort.Text = "";
            textBoxSyslogMaxLength.Text = "";

            for (int j = 0; j < checkedListBoxSecRMMEvents.Items.Count; j++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(j) == CheckState.Checked)
                {
                    checkedListBoxSecRMMEvents.SetItemChecked(j, false);
                }
            }

            CheckTestButton();
        }

        /// <summary>
        /// Which host is running comes from the inherited flags; if none of the three is set, the
        /// click does nothing.
        /// </summary>
        private void buttonSendTestSyslog_Click(object sender, EventArgs e)
        {
            if (m_boolIsSCCMConsoleExtension)
            {
                MessageBox.Show("Sending a test syslog message in the SCCM\nconsole is not supported.\nPlease use the secRMM MMC.");
                return;
            }

            if (m_boolIsGPOEditor)
            {
                MessageBox.Show("Sending a test syslog message in the GPO\neditor is not supported.\nPlease use the secRMM MMC.");
                return;
            }

            if (m_boolIsMMC)
            {
                bool ok = true;

                // Checks the same four fields as ValidateValues but not the events; the save that
                // follows still requires at least one checked event and shows its own message if
                // none is.
                if (textBoxSyslogServer.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please specify a 'Syslog server'.");
                    ok = false;
                }
                else if (comboBoxSyslogProtocol.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please specify a 'Syslog protocol'.");
                    ok = false; 
                }
                else if (textBoxSyslogPort.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please specify a 'Syslog port'.");
                    ok = false;
                }
                else if (textBoxSyslogMaxLength.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please specify a 'Syslog max. length'.");
                    ok = false;
                }

                if (ok)
                {
                    // Current values are applied before the script is started, which only
                    // starts when they were saved.
                    if (UpdateSecRMMSyslogProperties() == 0)
                    {
                        SendTestSyslog();
                    }
                }
            }
        }

        /// <summary>
        /// Checks the install directory, then its AdminUtils\Syslog subfolder, then the script, and
        /// reports the first missing one in a stop-icon box. Process.Start returns once the process
        /// is launched, so the script's outcome is not seen here.
        /// </summary>
        private void SendTestSyslog()
        {
            string stringSecRMMInstallDirectory = secRMMInstallationDirectory;
            string messageString = null;
            if (Directory.Exists(stringSecRMMInstallDirectory))
            {
                string stringAdminUtilsSyslogDirectory = stringSecRMMInstallDirectory + @"\AdminUtils\Syslog\";
                if (Directory.Exists(stringAdminUtilsSyslogDirectory))
                {
                    string stringSecRMMExecutable = stringAdminUtilsSyslogDirectory + "secRMMSendSyslog.cmd";

                    if (File.Exists(stringSecRMMExecutable))
                    {
                        try
                        {
                            // Produces: cmd.exe /c
                            // "<install>\AdminUtils\Syslog\secRMMSendSyslog.cmd" SendTestSyslog -1
                            // -1 secRMM. The quotes keep a path that contains spaces as one
                            // argument.
                            System.Diagnostics.Process.Start("cmd.exe", " /c " + "\"" + stringSecRMMExecutable + "\"" + " " + GetTestSyslogParameters());
                        }
                        catch (Exception ex)
                        {
                            messageString = ex.Message;
                            // The inner exception's message, when present, is appended on a new
                            // line below the outer one.
                            if (ex.InnerException != null && !String.IsNullOrEmpty(ex.InnerException.Message))
                            {
                                messageString += "\n";
                                messageString += ex.InnerException.Message;
                            }
                        }
                    }
                    else
                    {
                        messageString = "File " + stringSecRMMExecutable + " does not exist.";
                    }
                }
                else
                {
                    messageString = "Directory " + stringAdminUtilsSyslogDirectory + " does not exist.";
                }

            }
            else
            {
                messageString = "Directory " + stringSecRMMInstallDirectory + " does not exist.";
            }

            if (messageString != null)
            {
                MessageBox.Show(null, messageString, "secRMM", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Four positional arguments in a fixed order: a name, an object ID and an event ID both
        /// set to -1, and a program name.
        /// </summary>
        private string GetTestSyslogParameters()
        {
            string stringTestSyslogParameters = "";
            stringTestSyslogParameters += "SendTestSyslog"; // parameter "noname"
            stringTestSyslogParameters += " " + "-1"; // parameter ObjectID
            stringTestSyslogParameters += " " + "-1"; // parameter EventID
            stringTestSyslogParameters += " " + "secRMM"; // parameter Program
            return stringTestSyslogParameters;
        }

        /// <summary>
        /// Apply being enabled is the only signal of unsaved edits; when it is disabled, OK closes
        /// without writing anything.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (buttonApply.Enabled)
            {
                if (UpdateSecRMMSyslogProperties() == 0) // success
                {
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // None keeps the form open after a failed save.
                    DialogResult = DialogResult.None;
                }
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Only closes; anything already written by Apply or Send test stays saved.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        void textBoxSyslogServer_TextChanged(object sender, EventArgs e)
        {
            buttonApply.Enabled = true;
        }

        /// <summary>
        /// Fires for typed text as well as list selections. When the port is empty it is set to 514
        /// for UDP, 1468 for TCP and 6514 for TCP/TLS, and other text leaves it empty. An empty max
        /// length becomes 1024 whatever the protocol text is.
        /// </summary>
        void comboBoxSyslogProtocol_TextChanged(object sender, EventArgs e)
        {
            buttonApply.Enabled = true;

            if (textBoxSyslogPort.Text.Trim().Length == 0)
            {
                if (comboBoxSyslogProtocol.Text == "UDP")
                {
                    textBoxSyslogPort.Text = "514";
                }
                else if (comboBoxSyslogProtocol.Text == "TCP")
                {
                    textBoxSyslogPort.Text = "1468";
                }
                else if (comboBoxSyslogProtocol.Text == "TCP/TLS")
                {
                    textBoxSyslogPort.Text = "6514";
                }
            }

            if (textBoxSyslogMaxLength.Text.Trim().Length == 0)
            {
                textBoxSyslogMaxLength.Text = "1024";
            }
        }

        /// <summary>
        /// Any text that Int32.TryParse accepts enables Apply. Other text shows a message and
        /// returns focus without enabling Apply, and it also keeps Send test disabled until the box
        /// is left again. An empty box does nothing here.
        /// </summary>
        void textBoxSyslogPort_TextChanged(object sender, EventArgs e)
        {
            string stringPort = textBoxSyslogPort.Text.Trim();

            if (stringPort.Length > 0)
            {
                int nPort = 0;
                if (Int32.TryParse(stringPort, out nPort))
                {
                    buttonApply.Enabled = true;
                }
                else
                {
                    MessageBox.Show("The Syslog port must be a number.\nUsually either 514 (UDP), 1468 (TCP) or 6514 (TCP-TLS).");
                    textBoxSyslogPort.Focus();
                }
            }
        }

        /// <summary>
        /// Same rule as the port: numbers enable Apply, other text shows a message, and an empty
        /// box is ignored.
        /// </summary>
        void textBoxSyslogMaxLength_TextChanged(object sender, EventArgs e)
        {
            string stringMaxLength = textBoxSyslogMaxLength.Text.Trim();

            if (stringMaxLength.Length > 0)
            {
                int nMaxLength = 0;
                if (Int32.TryParse(stringMaxLength, out nMaxLength))
                {
                    buttonApply.Enabled = true;
                }
                else
                {
                    MessageBox.Show("The Syslog max. length must be a number.\nUsually 1024.");
                    textBoxSyslogMaxLength.Focus();
                }
            }
        }

        /// <summary>
        /// Only enables Apply; event choices do not affect the Send test button.
        /// </summary>
        void checkedListBoxSecRMMEvents_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            buttonApply.Enabled = true;
        }

        /// <summary>
        /// The Leave handlers are the only place where typing updates Send test, so its state
        /// changes when focus leaves a field rather than on each keystroke.
        /// </summary>
        void textBoxSyslogServer_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        void comboBoxSyslogProtocol_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        void textBoxSyslogPort_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        void textBoxSyslogMaxLength_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        /// <summary>
        /// Passes false to ValidateValues, so no message or focus change happens here, and checked
        /// events play no part in enabling Send test.
        /// </summary>
        private void CheckTestButton()
        {
            string stringSyslogServer = textBoxSyslogServer.Text.Trim();
            string stringSyslogProtocol = comboBoxSyslogProtocol.Text.Trim();
            string stringSyslogPort = textBoxSyslogPort.Text.Trim();
            string stringSyslogMaxLength = textBoxSyslogMaxLength.Text.Trim();
            string stringSecRMMEvents = GetSecRMMEvents();

            buttonSendTestSyslog.Enabled = ValidateValues(stringSyslogServer, stringSyslogProtocol, stringSyslogPort, stringSyslogMaxLength, stringSecRMMEvents, false);
        }

        /// <summary>
        /// Releases the designer's component container, if one was created, before the base form's
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The event list items are the exact names that Initialize matches and GetSecRMMEvents
        /// writes out, and the protocol items are the three strings that get default ports.
        /// CheckOnClick toggles an event with a single click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMSyslog));
            this.checkedListBoxSecRMMEvents = new System.Windows.Forms.CheckedListBox();
            this.labelEditMode = new System.Windows.Forms.Label();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonSendTestSyslog = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSyslogPort = new System.Windows.Forms.TextBox();
            this.labelSyslogPort = new System.Windows.Forms.Label();
            this.labelSyslogServer = new System.Windows.Forms.Label();
            this.textBoxSyslogServer = new System.Windows.Forms.TextBox();
            this.labelSyslogMaxLength = new System.Windows.Forms.Label();
            this.textBoxSyslogMaxLength = new System.Windows.Forms.TextBox();
            this.comboBoxSyslogProtocol = new System.Windows.Forms.ComboBox();
            this.labelSyslogProtocol = new System.Windows.Forms.Label();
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
            this.checkedListBoxSecRMMEvents.Location = new System.Drawing.Point(17, 170);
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
            this.buttonApply.Location = new System.Drawing.Point(68, 265);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 6;
            this.buttonApply.Text = "&Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonSendTestSyslog
            // 
            this.buttonSendTestSyslog.Location = new System.Drawing.Point(228, 265);
            this.buttonSendTestSyslog.Name = "buttonSendTestSyslog";
            this.buttonSendTestSyslog.Size = new System.Drawing.Size(94, 23);
            this.buttonSendTestSyslog.TabIndex = 8;
            this.buttonSendTestSyslog.Text = "Send test";
            this.buttonSendTestSyslog.UseVisualStyleBackColor = true;
            this.buttonSendTestSyslog.Click += new System.EventHandler(this.buttonSendTestSyslog_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(148, 265);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 7;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(197, 294);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(116, 294);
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
            // textBoxSyslogPort
            // 
            this.textBoxSyslogPort.Location = new System.Drawing.Point(95, 100);
            this.textBoxSyslogPort.Margin = new System.Windows.Forms.Padding(1);
            this.textBoxSyslogPort.Name = "textBoxSyslogPort";
            this.textBoxSyslogPort.Size = new System.Drawing.Size(56, 20);
            this.textBoxSyslogPort.TabIndex = 3;
            this.textBoxSyslogPort.TextChanged += new System.EventHandler(this.textBoxSyslogPort_TextChanged);
            this.textBoxSyslogPort.Leave += new System.EventHandler(this.textBoxSyslogPort_Leave);
            // 
            // labelSyslogPort
            // 
            this.labelSyslogPort.AutoSize = true;
            this.labelSyslogPort.Location = new System.Drawing.Point(19, 103);
            this.labelSyslogPort.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labelSyslogPort.Name = "labelSyslogPort";
            this.labelSyslogPort.Size = new System.Drawing.Size(29, 13);
            this.labelSyslogPort.TabIndex = 10;
            this.labelSyslogPort.Text = "Port:";
            // 
            // labelSyslogServer
            // 
            this.labelSyslogServer.AutoSize = true;
            this.labelSyslogServer.Location = new System.Drawing.Point(19, 36);
            this.labelSyslogServer.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labelSyslogServer.Name = "labelSyslogServer";
            this.labelSyslogServer.Size = new System.Drawing.Size(41, 13);
            this.labelSyslogServer.TabIndex = 8;
            this.labelSyslogServer.Text = "Server:";
            // 
            // textBoxSyslogServer
            // 
            this.textBoxSyslogServer.Location = new System.Drawing.Point(95, 33);
            this.textBoxSyslogServer.Margin = new System.Windows.Forms.Padding(1);
            this.textBoxSyslogServer.Name = "textBoxSyslogServer";
            this.textBoxSyslogServer.Size = new System.Drawing.Size(261, 20);
            this.textBoxSyslogServer.TabIndex = 1;
            this.textBoxSyslogServer.TextChanged += new System.EventHandler(this.textBoxSyslogServer_TextChanged);
            this.textBoxSyslogServer.Leave += new System.EventHandler(this.textBoxSyslogServer_Leave);
            // 
            // labelSyslogMaxLength
            // 
            this.labelSyslogMaxLength.AutoSize = true;
            this.labelSyslogMaxLength.Location = new System.Drawing.Point(19, 136);
            this.labelSyslogMaxLength.Name = "labelSyslogMaxLength";
            this.labelSyslogMaxLength.Size = new System.Drawing.Size(66, 13);
            this.labelSyslogMaxLength.TabIndex = 15;
            this.labelSyslogMaxLength.Text = "Max Length:";
            // 
            // textBoxSyslogMaxLength
            // 
            this.textBoxSyslogMaxLength.Location = new System.Drawing.Point(95, 133);
            this.textBoxSyslogMaxLength.Name = "textBoxSyslogMaxLength";
            this.textBoxSyslogMaxLength.Size = new System.Drawing.Size(56, 20);
            this.textBoxSyslogMaxLength.TabIndex = 4;
            this.textBoxSyslogMaxLength.TextChanged += new System.EventHandler(this.textBoxSyslogMaxLength_TextChanged);
            this.textBoxSyslogMaxLength.Leave += new System.EventHandler(this.textBoxSyslogMaxLength_Leave);
            // 
            // comboBoxSyslogProtocol
            // 
            this.comboBoxSyslogProtocol.FormattingEnabled = true;
            this.comboBoxSyslogProtocol.Items.AddRange(new object[] {
            "UDP",
            "TCP",
            "TCP/TLS"});
            this.comboBoxSyslogProtocol.Location = new System.Drawing.Point(95, 66);
            this.comboBoxSyslogProtocol.Name = "comboBoxSyslogProtocol";
            this.comboBoxSyslogProtocol.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSyslogProtocol.TabIndex = 2;
            this.comboBoxSyslogProtocol.TextChanged += new System.EventHandler(this.comboBoxSyslogProtocol_TextChanged);
            this.comboBoxSyslogProtocol.Leave += new System.EventHandler(this.comboBoxSyslogProtocol_Leave);
            // 
            // labelSyslogProtocol
            // 
            this.labelSyslogProtocol.AutoSize = true;
            this.labelSyslogProtocol.Location = new System.Drawing.Point(19, 69);
            this.labelSyslogProtocol.Name = "labelSyslogProtocol";
            this.labelSyslogProtocol.Size = new System.Drawing.Size(46, 13);
            this.labelSyslogProtocol.TabIndex = 18;
            this.labelSyslogProtocol.Text = "Protocol";
            // 
            // FormForSecRMMSyslog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 325);
            this.Controls.Add(this.labelSyslogProtocol);
            this.Controls.Add(this.comboBoxSyslogProtocol);
            this.Controls.Add(this.textBoxSyslogMaxLength);
            this.Controls.Add(this.labelSyslogMaxLength);
            this.Controls.Add(this.textBoxSyslogServer);
            this.Controls.Add(this.labelSyslogServer);
            this.Controls.Add(this.labelSyslogPort);
            this.Controls.Add(this.textBoxSyslogPort);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonSendTestSyslog);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelEditMode);
            this.Controls.Add(this.checkedListBoxSecRMMEvents);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "FormForSecRMMSyslog";
            this.Text = "SecRMM Syslog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
