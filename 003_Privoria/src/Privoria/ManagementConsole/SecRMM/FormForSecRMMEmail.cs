/*
 * Shows and edits one stored setting, the "SendEmail" property, as a dialog. Initialize splits the
 * stored newline-separated value into recipient, sender, SMTP server, port, user id, SSL flag, a
 * comma-separated event list and an encrypted password, and loads them into the controls. Any edit
 * enables Apply. Apply and OK rebuild the same value in UpdateSecRMMSendEmailProperties and pass
 * it to the data source, where a return of 0 means success. CheckTestButton re-runs a silent
 * validation after loads and edits to enable or disable the test-email button, which runs a
 * command script from the installation's AdminUtils folder when hosted in the MMC.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace Privoria.ManagementConsole.SecRMM
{
    public class FormForSecRMMEmail : SecRMMFormBaseClass
    {
        /// <summary>
        /// Key under which UpdateSecRMMSendEmailProperties stores the value; the stored layout must
        /// stay in step with Initialize's parser.
        /// </summary>
        private const string m_stringPropertyName = "SendEmail";
        /// <summary>
        /// Designer container released in Dispose; InitializeComponent never assigns it, so it
        /// stays null here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelSMTPServer;
        private System.Windows.Forms.Label labelSMTPport;
        private System.Windows.Forms.TextBox textBoxSMTPServer;
        private System.Windows.Forms.TextBox textBoxSMTPPort;
        /// <summary>
        /// Its items are the fixed event names added in InitializeComponent; the checked names are
        /// stored joined by commas.
        /// </summary>
        private System.Windows.Forms.CheckedListBox checkedListBoxSecRMMEvents;
        private System.Windows.Forms.Label labelEditMode;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonSendTestEmail;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelSMTPUserId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxSMTP;
        private System.Windows.Forms.TextBox textBoxSMTPUserid;
        private System.Windows.Forms.Label labelSMTPPassword;
        private System.Windows.Forms.TextBox textBoxSMTPPassword;
        private System.Windows.Forms.CheckBox checkBoxSMTPUseSSL;
        private System.Windows.Forms.Label labelEmailFrom;
        private System.Windows.Forms.TextBox textBoxEmailFrom;
        private System.Windows.Forms.Label labelEmailTo;
        private System.Windows.Forms.TextBox textBoxEmailTo;

        /// <summary>
        /// Only builds the controls and keeps the data source; values and the test-button state are
        /// set later by Initialize.
        /// </summary>
        public FormForSecRMMEmail(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in) : base()
        {
            InitializeComponent();
            // Kept for UpdateSecRMMSendEmailProperties, which writes through it.
            m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
        }

        #region Initialize
        public void Initialize(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
        {
            SetLabelEditModeText(labelEditMode);

            // A null or empty value leaves every control at its designer default (empty,
            // unchecked), so the test button ends up disabled.
            if ((stringSecRMMPropertyValue_in != null) && (stringSecRMMPropertyValue_in.Length != 0))
            {
                //split the stringSecRMMPropertyValue_in on \n (newline since this is the way the value is stored)
                string[] stringArraySecRMMPropertyValue = stringSecRMMPropertyValue_in.Split(new string[] { "\n" }, StringSplitOptions.None);

                // index walks the fields in stored order, and each read is guarded, so a short
                // value fills only the leading fields; for "a\nb\nc" To, From and Server are set
                // and the rest stay empty.
                int index = 0;
                try
                {
                    // Each Text assignment raises that box's TextChanged handler, which enables
                    // Apply.
                    if (index < stringArraySecRMMPropertyValue.Length)
                        textBoxEmailTo.Text = stringArraySecRMMPropertyValue[index++];
                    if (index < stringArraySecRMMPropertyValue.Length)
                        textBoxEmailFrom.Text = stringArraySecRMMPropertyValue[index++];
                    if (index < stringArraySecRMMPropertyValue.Length)
                        textBoxSMTPServer.Text = stringArraySecRMMPropertyValue[index++];
                    // Assigning the port raises textBoxSMTPPort_TextChanged, which shows a message
                    // box if the loaded text is not an integer.
                    if (index < stringArraySecRMMPropertyValue.Length)
                        textBoxSMTPPort.Text = stringArraySecRMMPropertyValue[index++];
                    if (index < stringArraySecRMMPropertyValue.Length)
                        textBoxSMTPUserid.Text = stringArraySecRMMPropertyValue[index++];
                    if (index < stringArraySecRMMPropertyValue.Length)
                    {
                        string stringSMTPUseSSL = stringArraySecRMMPropertyValue[index++];
                        // Only the exact lowercase "true" written by
                        // UpdateSecRMMSendEmailProperties checks the box; "True" or anything else
                        // unchecks it.
                        if (stringSMTPUseSSL == "true")
                            { checkBoxSMTPUseSSL.Checked = true; }
                        else
                            { checkBoxSMTPUseSSL.Checked = false; }
                    }
                    if (index < stringArraySecRMMPropertyValue.Length)
                    {
                        // Each comma-separated name is trimmed and matched against the list items
                        // ignoring case; names with no match are ignored. For "online, WRITE
                        // SUCCESS" the ONLINE and WRITE SUCCESS items are checked.
                        String[] arraystringSelectedSecRMMEvents = stringArraySecRMMPropertyValue[index++].Split(new string[] { "," }, StringSplitOptions.None);
                        for (int sel = 0; sel < arraystringSelectedSecRMMEvents.Length; sel++)
                        {
                            for (int ix = 0; ix < checkedListBoxSecRMMEvents.Items.Count; ix++)
                            {
                                if (checkedListBoxSecRMMEvents.Items[ix].ToString().Equals(arraystringSelectedSecRMMEvents[sel].Trim(), StringComparison.CurrentCultureIgnoreCase))
                                {
                                    checkedListBoxSecRMMEvents.SetItemChecked(ix, true);
                                }
                            }
                        }
                    }
                    // The password is the eighth field; an empty field means none was stored, and
                    // only a non-empty one is passed to Decrypt.
                    if (index < stringArraySecRMMPropertyValue.Length)
                    {
                        string stringSMTPPassword = stringArraySecRMMPropertyValue[index++];
                        if (!string.IsNullOrEmpty(stringSMTPPassword))
                        {
                            textBoxSMTPPassword.Text = Decrypt(stringSMTPPassword);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // index has already moved past each field it read, so a failure inside Decrypt
                    // reports Index=8.
                    System.Windows.Forms.MessageBox.Show(ex.Message + "\nIndex=" + index);
                }
            }
            
            // Sets the test-button state from the loaded values.
            CheckTestButton();
            return;
        }
        #endregion Initialize

        #region Apply
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // A successful save disables Apply until the next edit, and OK relies on that flag to
            // skip saving again.
            if (UpdateSecRMMSendEmailProperties() == 0) //WMI: 0 == Success
            {
                buttonApply.Enabled = false; //apply successful: it shouldn't be possible to hit "Apply" again as long as the values are unchanged
            }

            // Re-evaluated because validation here may have moved focus or failed.
            CheckTestButton();
            return;
        }
        #endregion Apply

        #region AllValuesCleared
        /// <summary>
        /// True only when the To, From, Server, Port and User id boxes hold exactly "", SSL is
        /// unchecked and no event is checked.
        /// </summary>
        private bool AllValuesCleared()
        {
            // The loop stops at the first checked item, so this counter is only ever 0 or 1.
            int iCheckedListBoxItemsChecked = 0;
            for (int ix = 0; ix < checkedListBoxSecRMMEvents.Items.Count; ix++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(ix) == CheckState.Checked)
                {
                    iCheckedListBoxItemsChecked++;
                    break;
                }
            }

            // Raw text is compared, so a box holding only spaces counts as filled; its trimmed
            // value is then empty and fails validation.
            return ((textBoxEmailTo.Text == "")
                && (textBoxEmailFrom.Text == "")
                && (textBoxSMTPServer.Text == "")
                && (textBoxSMTPPort.Text == "")
                && (textBoxSMTPUserid.Text == "")
                && (checkBoxSMTPUseSSL.Checked == false)
                && (iCheckedListBoxItemsChecked == 0));
        }
        #endregion AllValuesCleared

        #region UpdateSecRMMSendEmailProperties
        /// <summary>
        /// Returns 0 on success and nonzero on failure. When the form is fully cleared the value
        /// stays null and boolValidEmail stays true, so null is passed to SetSecRMMProperty.
        /// </summary>
        private uint UpdateSecRMMSendEmailProperties()
        {
            uint WMI_uint = 0; //0=success, > 0 = error
            string stringSecRMMPropertyValue = null;
            bool boolValidEmail = true;

            if (!AllValuesCleared()) //not all the inputboxes cleared --> grab values and validate them
            {
                string stringEmailTo = textBoxEmailTo.Text.Trim();
                string stringEmailFrom = textBoxEmailFrom.Text.Trim();
                string stringSMTPServer = textBoxSMTPServer.Text.Trim();
                string stringSMTPPort = textBoxSMTPPort.Text.Trim();
                string stringSMTPUserid = textBoxSMTPUserid.Text.Trim();
                string stringSecRMMEvents = GetSecRMMEvents();
                string stringSMTPPassword = textBoxSMTPPassword.Text.Trim();
                // Written as lowercase "true"/"false", the only spelling Initialize treats as
                // checked.
                string stringSMTPUseSSL = (checkBoxSMTPUseSSL.Checked) ? ("true") : ("false");

                // Passing true makes a failing field take focus and show a message, and requires
                // at least one event.
                boolValidEmail = ValidateValues(stringEmailTo, stringEmailFrom, stringSMTPServer, stringSMTPPort, stringSMTPUserid, stringSecRMMEvents, stringSMTPPassword, stringSMTPUseSSL, true);

                if (boolValidEmail == true)
                {
                    // Every field, the last included, ends in '\n'. With To "to", From "from",
                    // server "smtp", port 25, user "u", no SSL, ONLINE checked and no password the
                    // value is "to\nfrom\nsmtp\n25\nu\nfalse\nONLINE\n\n", which splits into nine
                    // parts; Initialize reads only the first eight.
                    stringSecRMMPropertyValue = stringEmailTo + '\n';
                    stringSecRMMPropertyValue += stringEmailFrom + '\n';
                    stringSecRMMPropertyValue += stringSMTPServer + '\n';
                    stringSecRMMPropertyValue += stringSMTPPort + '\n';
                    stringSecRMMPropertyValue += stringSMTPUserid + '\n';
                    stringSecRMMPropertyValue += stringSMTPUseSSL + '\n';
                    stringSecRMMPropertyValue += stringSecRMMEvents + '\n';
                    string stringEncryptedSMTPPassword = "";
                    if (stringSMTPPassword.Length != 0)
                    {
                        stringEncryptedSMTPPassword = Encrypt(stringSMTPPassword);
                    }
                    stringSecRMMPropertyValue += stringEncryptedSMTPPassword + '\n';
                }
            }

            if (boolValidEmail == true)
            {
                WMI_uint = m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(m_stringPropertyName, stringSecRMMPropertyValue);
            }
            else
            {
                // A validation failure is reported as 1 so Apply and OK handle it like a failed
                // write.
                WMI_uint = 1; //WMI: 0 == Success
            }
            return WMI_uint;
        }
        #endregion UpdateSecRMMSendEmailProperties

        #region ValidateValues
        /// <summary>
        /// Requires To, From, Server and Port to be non-empty after trimming, checked in that
        /// order; each check runs only while boolValidEmail is still true, so at most one message
        /// is shown.
        /// </summary>
        private bool ValidateValues(string stringEmailTo_in, string stringEmailFrom_in, string stringSMTPServer_in, string stringSMTPPort_in, string stringSMTPUserid_in, string stringSecRMMEvents_in, string stringSMTPPassword_in, string stringSMTPUseSSL, bool boolSaving_in)
        {
            bool boolValidEmail = true;
            if ((boolValidEmail == true) && stringEmailTo_in.Trim().Length == 0)
            {
                if (boolSaving_in == true)
                {
                    textBoxEmailTo.Focus();
                    MessageBox.Show("Please specify a to email.");
                }
                boolValidEmail = false;
            }
            if ((boolValidEmail == true) && stringEmailFrom_in.Trim().Length == 0)
            {
                if (boolSaving_in == true)
                {
                    textBoxEmailFrom.Focus();
                    MessageBox.Show("Please specify a from email.");
                }
                boolValidEmail = false;
            }
            if ((boolValidEmail == true) && stringSMTPServer_in.Trim().Length == 0)
            {
                if (boolSaving_in == true)
                {
                    textBoxSMTPServer.Focus();
                    MessageBox.Show("Please specify a SMTP server.");
                }
                boolValidEmail = false;
            }
            if ((boolValidEmail == true) && stringSMTPPort_in.Trim().Length == 0)
            {
                if (boolSaving_in == true)
                {
                    textBoxSMTPPort.Focus();
                    MessageBox.Show("Please specify a SMTP port.");
                }
                boolValidEmail = false;
            }
            // Events are required only when saving, so the test button can be enabled with no
            // event checked.
            if (boolValidEmail == true)
            {
                if (boolSaving_in == true)
                {
                    if (stringSecRMMEvents_in.Trim().Length == 0)
                    {
                        MessageBox.Show("Please select at least one secRMM event.");
                        boolValidEmail = false;
                    }
                }
            }
            return boolValidEmail;
        }
        #endregion ValidateValues

        #region GetSecRMMEvents
        /// <summary>
        /// Joins checked item names in list order with commas and no spaces; ONLINE and LICENSING
        /// checked give "ONLINE,LICENSING", none checked gives "".
        /// </summary>
        private string GetSecRMMEvents()
        {
            string stringSecRMMEvents = "";
            for (int ix = 0; ix < checkedListBoxSecRMMEvents.Items.Count; ix++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(ix) == CheckState.Checked)
                {
                    if (stringSecRMMEvents.Length != 0) { stringSecRMMEvents += ","; }
                    stringSecRMMEvents += checkedListBoxSecRMMEvents.Items[ix];
                }
            }
            return stringSecRMMEvents;
        }
        #endregion GetSecRMMEvents

        #region Clear
        /// <summary>
        /// Every reset raises a change handler that enables Apply; a following Apply then finds the
        /// form cleared and stores a null value.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            textBoxEmailTo.Text = "";
            textBoxEmailFrom.Text = "";
            textBoxSMTPServer.Text = "";
            textBoxSMTPPort.Text = "";
            textBoxSMTPUserid.Text = "";
            checkBoxSMTPUseSSL.Checked = false;
            textBoxSMTPPassword.Text = "";

            //uncheck all the secRMM events
            for (int ix = 0; ix < checkedListBoxSecRMMEvents.Items.Count; ix++)
            {
                // Unchecking raises ItemCheck, which also enables Apply.
                if (checkedListBoxSecRMMEvents.GetItemCheckState(ix) == CheckState.Checked)
                {
                    checkedListBoxSecRMMEvents.SetItemChecked(ix, false);
                }
            }
            // With To, From, Server and Port emptied, validation fails and the test button is
            // disabled.
            CheckTestButton();
        }
        #endregion Clear

        #region SendTestEmail
        /// <summary>
        /// Hosts are checked in order; if none of the three flags is set the click does nothing.
        /// </summary>
        private void buttonSendTestEmail_Click(object sender, EventArgs e)
        {
            if (m_boolIsSCCMConsoleExtension == true)
            {

                MessageBox.Show("Sending a test email in the SCCM\nconsole is not supported.\nPlease use the secRMM MMC.");
                return;
            }

            if (m_boolIsGPOEditor == true)
            {
                MessageBox.Show("Sending a test email in the GPO\neditor is not supported.\nPlease use the secRMM MMC.");
                return;
            }

            if (m_boolIsMMC == true)
            {
                bool boolContinue = true;
                // The same four fields ValidateValues requires, checked in the same order with
                // their own messages; events are not required for a test.
                if (textBoxEmailTo.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please specify a 'to email'.");
                    boolContinue = false;
                }
                else if (textBoxEmailFrom.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please specify a 'from email'.");
                    boolContinue = false;
                }
                else if (textBoxSMTPServer.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please specify a 'SMTP server'.");
                    boolContinue = false;
                }
                else if (textBoxSMTPPort.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please specify a 'SMTP port'.");
                    boolContinue = false;
                }
                if (boolContinue == true)
                {
                    SendTestEmail();
                }
            }
            return;
        }

        /// <summary>
        /// Does nothing if the installation folder, its AdminUtils subfolder or the script is
        /// absent. The command line carries none of the form's values, only the fixed arguments
        /// from GetTestEmailParameters, and the process is not waited on.
        /// </summary>
        private void SendTestEmail()
        {
            string stringsecRMMInstallationDirectory = secRMMInstallationDirectory;
            if (Directory.Exists(stringsecRMMInstallationDirectory) == true)
            {
                string stringAdminUtilsDirectory = stringsecRMMInstallationDirectory + "\\AdminUtils\\";
                if (Directory.Exists(stringAdminUtilsDirectory) == true)
                {
                    string stringSecRMMSendEmailCmdFile = stringAdminUtilsDirectory + "secRMMSendEmail.cmd";
                    if (System.IO.File.Exists(stringSecRMMSendEmailCmdFile) == true)
                    {
                        try
                        {
                            // The script path is quoted so spaces in the installation path survive
                            // cmd's parsing; the resulting arguments are /c
                            // "<dir>\AdminUtils\secRMMSendEmail.cmd" SendTestEmail -1 -1 secRMM.
                            Process.Start("cmd.exe", " /c \"" + stringSecRMMSendEmailCmdFile + "\" " + GetTestEmailParameters());
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds four space-separated arguments with no trailing space: the mode word, two -1
        /// values and a fixed name.
        /// </summary>
        private string GetTestEmailParameters()
        {
            string stringParameters = "";

            //mode
            stringParameters += "SendTestEmail" + " ";

            //record id
            stringParameters += "-1" + " ";

            //agent count
            stringParameters += "-1" + " ";

            //computername
            stringParameters += "secRMM"; //just something

            return stringParameters;
        }
        #endregion SendTestEmail

        #region OK
        /// <summary>
        /// Setting DialogResult to a value other than None closes a modal form with that result.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (buttonApply.Enabled == true) //fields changed since the last apply
            {
                if (UpdateSecRMMSendEmailProperties() != 0) //NOT WMI: 0 == Success
                {
                    DialogResult = System.Windows.Forms.DialogResult.None; //DialogResult of 'None' leaves the form open
                }
                else
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            return;
        }
        #endregion OK

        #region Cancel
        /// <summary>
        /// Closes without saving; anything already written by Apply stays stored.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
            return;
        }
        #endregion Cancel

        #region fields changed
        /// <summary>
        /// Only this box re-validates the test button on every keystroke; the From, Server and Port
        /// boxes do so on Leave.
        /// </summary>
        private void textBoxEmailTo_TextChanged(object sender, EventArgs e)
        {
            buttonApply.Enabled = true;
            CheckTestButton();
            return;
        }

        private void textBoxEmailFrom_TextChanged(object sender, EventArgs e)
        {
            buttonApply.Enabled = true;
            return;
        }

        private void textBoxSMTPServer_TextChanged(object sender, EventArgs e)
        {
            buttonApply.Enabled = true;
            return;
        }

        /// <summary>
        /// An empty port returns without enabling Apply. Only integer parsing is checked: "587"
        /// enables Apply, "25a" shows the message, and values such as 0 or 70000 parse and pass.
        /// </summary>
        private void textBoxSMTPPort_TextChanged(object sender, EventArgs e)
        {
            string stringPort = textBoxSMTPPort.Text.Trim();
            if (stringPort.Length != 0)
            {
                int iPort = 0;
                if (int.TryParse(stringPort, out iPort) == true)
                {
                    buttonApply.Enabled = true;
                }
                else
                {
                    MessageBox.Show("The SMTP port must be a number.\nUsually either 25 or 587.");
                    // Focus returns to the port box so the value can be corrected.
                    textBoxSMTPPort.Focus();
                    return;
                }
            }
            return;
        }

        private void textBoxSMTPUserid_TextChanged(object sender, EventArgs e)
        {
            buttonApply.Enabled = true;
            return;
        }

        private void textBoxSMTPPassword_TextChanged(object sender, EventArgs e)
        {
            buttonApply.Enabled = true;
            return;
        }

        /// <summary>
        /// ItemCheck fires before the item's state changes, so this handler only flags the edit and
        /// does not read the check states.
        /// </summary>
        private void checkedListBoxSecRMMEvents_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            buttonApply.Enabled = true;
            return;
        }
        #endregion fields changed

        #region fields left
        /// <summary>
        /// Leave handlers re-evaluate the test button once the user moves out of a required field.
        /// </summary>
        private void textBoxEmailTo_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        private void textBoxEmailFrom_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        private void textBoxSMTPServer_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        private void textBoxSMTPPort_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        /// <summary>
        /// Runs ValidateValues with boolSaving false, so no focus change or message occurs, and the
        /// button follows only whether To, From, Server and Port are filled.
        /// </summary>
        private void CheckTestButton()
        {
            string stringEmailTo = textBoxEmailTo.Text.Trim();
            string stringEmailFrom = textBoxEmailFrom.Text.Trim();
            string stringSMTPServer = textBoxSMTPServer.Text.Trim();
            string stringSMTPPort = textBoxSMTPPort.Text.Trim();
            string stringSMTPUserid = textBoxSMTPUserid.Text.Trim();
            string stringSecRMMEvents = GetSecRMMEvents();
            string stringSMTPPassword = textBoxSMTPPassword.Text.Trim();
            string stringSMTPUseSSL = (checkBoxSMTPUseSSL.Checked) ? ("true") : ("false");

            bool boolValid = ValidateValues(stringEmailTo, stringEmailFrom, stringSMTPServer, stringSMTPPort, stringSMTPUserid, stringSecRMMEvents, stringSMTPPassword, stringSMTPUseSSL, false);
            if (boolValid == true)
            {
                buttonSendTestEmail.Enabled = true;
            }
            else
            {
                buttonSendTestEmail.Enabled = false;
            }
            return;
        }
        #endregion fields left

        /// <summary>
        /// Releases the designer container when disposing, then lets the base form release its
        /// controls.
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
        /// Creates, places and wires the controls; the SSL checkbox's CheckedChanged is bound to
        /// textBoxSMTPServer_TextChanged, so toggling SSL also enables Apply.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMEmail));
            this.labelSMTPServer = new System.Windows.Forms.Label();
            this.labelSMTPport = new System.Windows.Forms.Label();
            this.textBoxSMTPServer = new System.Windows.Forms.TextBox();
            this.textBoxSMTPPort = new System.Windows.Forms.TextBox();
            this.checkedListBoxSecRMMEvents = new System.Windows.Forms.CheckedListBox();
            this.labelEditMode = new System.Windows.Forms.Label();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonSendTestEmail = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelSMTPUserId = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxSMTP = new System.Windows.Forms.GroupBox();
            this.checkBoxSMTPUseSSL = new System.Windows.Forms.CheckBox();
            this.textBoxSMTPPassword = new System.Windows.Forms.TextBox();
            this.textBoxSMTPUserid = new System.Windows.Forms.TextBox();
            this.labelSMTPPassword = new System.Windows.Forms.Label();
            this.labelEmailFrom = new System.Windows.Forms.Label();
            this.textBoxEmailFrom = new System.Windows.Forms.TextBox();
            this.labelEmailTo = new System.Windows.Forms.Label();
            this.textBoxEmailTo = new System.Windows.Forms.TextBox();
            this.groupBoxSMTP.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSMTPServer
            // 
            this.labelSMTPServer.AutoSize = true;
            this.labelSMTPServer.Location = new System.Drawing.Point(19, 23);
            this.labelSMTPServer.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labelSMTPServer.Name = "labelSMTPServer";
            this.labelSMTPServer.Size = new System.Drawing.Size(41, 13);
            this.labelSMTPServer.TabIndex = 8;
            this.labelSMTPServer.Text = "Server:";
            // 
            // labelSMTPport
            // 
            this.labelSMTPport.AutoSize = true;
            this.labelSMTPport.Location = new System.Drawing.Point(19, 51);
            this.labelSMTPport.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labelSMTPport.Name = "labelSMTPport";
            this.labelSMTPport.Size = new System.Drawing.Size(29, 13);
            this.labelSMTPport.TabIndex = 10;
            this.labelSMTPport.Text = "Port:";
            // 
            // textBoxSMTPServer
            // 
            this.textBoxSMTPServer.Location = new System.Drawing.Point(81, 23);
            this.textBoxSMTPServer.Margin = new System.Windows.Forms.Padding(1);
            this.textBoxSMTPServer.Name = "textBoxSMTPServer";
            this.textBoxSMTPServer.Size = new System.Drawing.Size(261, 20);
            this.textBoxSMTPServer.TabIndex = 3;
            this.textBoxSMTPServer.TextChanged += new System.EventHandler(this.textBoxSMTPServer_TextChanged);
            this.textBoxSMTPServer.Leave += new System.EventHandler(this.textBoxSMTPServer_Leave);
            // 
            // textBoxSMTPPort
            // 
            this.textBoxSMTPPort.Location = new System.Drawing.Point(81, 51);
            this.textBoxSMTPPort.Margin = new System.Windows.Forms.Padding(1);
            this.textBoxSMTPPort.Name = "textBoxSMTPPort";
            this.textBoxSMTPPort.Size = new System.Drawing.Size(56, 20);
            this.textBoxSMTPPort.TabIndex = 4;
            this.textBoxSMTPPort.TextChanged += new System.EventHandler(this.textBoxSMTPPort_TextChanged);
            this.textBoxSMTPPort.Leave += new System.EventHandler(this.textBoxSMTPPort_Leave);
            // 
            // checkedListBoxSecRMMEvents
            // 
            this.checkedListBoxSecRMMEvents.CheckOnClick = true;
            this.checkedListBoxSecRMMEvents.FormattingEnabled = true;
            this.checkedListBoxSecRMMEvents.Items.AddRange(new object[] { "ONLINE", "OFFLINE", "WRITE SUCCESS", "WRITE FAILURE", "ADMINISTRATION", "LICENSING", "EXTERNAL" });
            this.checkedListBoxSecRMMEvents.Location = new System.Drawing.Point(17, 237);
            this.checkedListBoxSecRMMEvents.Margin = new System.Windows.Forms.Padding(1);
            this.checkedListBoxSecRMMEvents.Name = "checkedListBoxSecRMMEvents";
            this.checkedListBoxSecRMMEvents.Size = new System.Drawing.Size(356, 79);
            this.checkedListBoxSecRMMEvents.TabIndex = 8;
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
            this.buttonApply.Location = new System.Drawing.Point(68, 332);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 9;
            this.buttonApply.Text = "&Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonSendTestEmail
            // 
            this.buttonSendTestEmail.Location = new System.Drawing.Point(228, 332);
            this.buttonSendTestEmail.Name = "buttonSendTestEmail";
            this.buttonSendTestEmail.Size = new System.Drawing.Size(94, 23);
            this.buttonSendTestEmail.TabIndex = 11;
            this.buttonSendTestEmail.Text = "Send test email";
            this.buttonSendTestEmail.UseVisualStyleBackColor = true;
            this.buttonSendTestEmail.Click += new System.EventHandler(this.buttonSendTestEmail_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(148, 332);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 10;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(197, 361);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(116, 361);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 12;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelSMTPUserId
            // 
            this.labelSMTPUserId.AutoSize = true;
            this.labelSMTPUserId.Location = new System.Drawing.Point(19, 79);
            this.labelSMTPUserId.Name = "labelSMTPUserId";
            this.labelSMTPUserId.Size = new System.Drawing.Size(40, 13);
            this.labelSMTPUserId.TabIndex = 9;
            this.labelSMTPUserId.Text = "Userid:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 174);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 5;
            // 
            // groupBoxSMTP
            // 
            this.groupBoxSMTP.Controls.Add(this.checkBoxSMTPUseSSL);
            this.groupBoxSMTP.Controls.Add(this.textBoxSMTPPassword);
            this.groupBoxSMTP.Controls.Add(this.textBoxSMTPUserid);
            this.groupBoxSMTP.Controls.Add(this.labelSMTPPassword);
            this.groupBoxSMTP.Controls.Add(this.textBoxSMTPServer);
            this.groupBoxSMTP.Controls.Add(this.labelSMTPServer);
            this.groupBoxSMTP.Controls.Add(this.labelSMTPUserId);
            this.groupBoxSMTP.Controls.Add(this.labelSMTPport);
            this.groupBoxSMTP.Controls.Add(this.textBoxSMTPPort);
            this.groupBoxSMTP.Location = new System.Drawing.Point(9, 91);
            this.groupBoxSMTP.Name = "groupBoxSMTP";
            this.groupBoxSMTP.Size = new System.Drawing.Size(364, 140);
            this.groupBoxSMTP.TabIndex = 4;
            this.groupBoxSMTP.TabStop = false;
            this.groupBoxSMTP.Text = "SMTP";
            // 
            // checkBoxSMTPUseSSL
            // 
            this.checkBoxSMTPUseSSL.AutoSize = true;
            this.checkBoxSMTPUseSSL.Location = new System.Drawing.Point(173, 51);
            this.checkBoxSMTPUseSSL.Name = "checkBoxSMTPUseSSL";
            this.checkBoxSMTPUseSSL.Size = new System.Drawing.Size(68, 17);
            this.checkBoxSMTPUseSSL.TabIndex = 5;
            this.checkBoxSMTPUseSSL.Text = "Use SSL";
            this.checkBoxSMTPUseSSL.UseVisualStyleBackColor = true;
            this.checkBoxSMTPUseSSL.CheckedChanged += new System.EventHandler(this.textBoxSMTPServer_TextChanged);
            // 
            // textBoxSMTPPassword
            // 
            this.textBoxSMTPPassword.Location = new System.Drawing.Point(81, 108);
            this.textBoxSMTPPassword.Name = "textBoxSMTPPassword";
            this.textBoxSMTPPassword.PasswordChar = '*';
            this.textBoxSMTPPassword.Size = new System.Drawing.Size(261, 20);
            this.textBoxSMTPPassword.TabIndex = 7;
            this.textBoxSMTPPassword.UseSystemPasswordChar = true;
            this.textBoxSMTPPassword.TextChanged += new System.EventHandler(this.textBoxSMTPPassword_TextChanged);
            // 
            // textBoxSMTPUserid
            // 
            this.textBoxSMTPUserid.Location = new System.Drawing.Point(81, 79);
            this.textBoxSMTPUserid.Name = "textBoxSMTPUserid";
            this.textBoxSMTPUserid.Size = new System.Drawing.Size(261, 20);
            this.textBoxSMTPUserid.TabIndex = 6;
            this.textBoxSMTPUserid.TextChanged += new System.EventHandler(this.textBoxSMTPUserid_TextChanged);
            // 
            // labelSMTPPassword
            // 
            this.labelSMTPPassword.AutoSize = true;
            this.labelSMTPPassword.Location = new System.Drawing.Point(19, 107);
            this.labelSMTPPassword.Name = "labelSMTPPassword";
            this.labelSMTPPassword.Size = new System.Drawing.Size(56, 13);
            this.labelSMTPPassword.TabIndex = 7;
            this.labelSMTPPassword.Text = "Password:";
            // 
            // labelEmailFrom
            // 
            this.labelEmailFrom.AutoSize = true;
            this.labelEmailFrom.Location = new System.Drawing.Point(14, 66);
            this.labelEmailFrom.Name = "labelEmailFrom";
            this.labelEmailFrom.Size = new System.Drawing.Size(58, 13);
            this.labelEmailFrom.TabIndex = 3;
            this.labelEmailFrom.Text = "Email from:";
            // 
            // textBoxEmailFrom
            // 
            this.textBoxEmailFrom.Location = new System.Drawing.Point(97, 66);
            this.textBoxEmailFrom.Margin = new System.Windows.Forms.Padding(1);
            this.textBoxEmailFrom.Name = "textBoxEmailFrom";
            this.textBoxEmailFrom.Size = new System.Drawing.Size(276, 20);
            this.textBoxEmailFrom.TabIndex = 2;
            this.textBoxEmailFrom.TextChanged += new System.EventHandler(this.textBoxEmailFrom_TextChanged);
            this.textBoxEmailFrom.Leave += new System.EventHandler(this.textBoxEmailFrom_Leave);
            // 
            // labelEmailTo
            // 
            this.labelEmailTo.AutoSize = true;
            this.labelEmailTo.Location = new System.Drawing.Point(16, 37);
            this.labelEmailTo.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labelEmailTo.Name = "labelEmailTo";
            this.labelEmailTo.Size = new System.Drawing.Size(47, 13);
            this.labelEmailTo.TabIndex = 0;
            this.labelEmailTo.Text = "Email to:";
            // 
            // textBoxEmailTo
            // 
            this.textBoxEmailTo.Location = new System.Drawing.Point(98, 37);
            this.textBoxEmailTo.Margin = new System.Windows.Forms.Padding(1);
            this.textBoxEmailTo.Name = "textBoxEmailTo";
            this.textBoxEmailTo.Size = new System.Drawing.Size(276, 20);
            this.textBoxEmailTo.TabIndex = 1;
            this.textBoxEmailTo.TextChanged += new System.EventHandler(this.textBoxEmailTo_TextChanged);
            this.textBoxEmailTo.Leave += new System.EventHandler(this.textBoxEmailTo_Leave);
            // 
            // FormForSecRMMEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 391);
            this.Controls.Add(this.labelEmailTo);
            this.Controls.Add(this.textBoxEmailTo);
            this.Controls.Add(this.textBoxEmailFrom);
            this.Controls.Add(this.labelEmailFrom);
            this.Controls.Add(this.groupBoxSMTP);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonSendTestEmail);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelEditMode);
            this.Controls.Add(this.checkedListBoxSecRMMEvents);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "FormForSecRMMEmail";
            this.Text = "SecRMM Email";
            this.groupBoxSMTP.ResumeLayout(false);
            this.groupBoxSMTP.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
