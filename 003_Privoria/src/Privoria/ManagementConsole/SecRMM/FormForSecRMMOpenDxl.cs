/*
 * Shows the OpenDxl settings held in one property value: a Dxl config file path, an event data
 * format and the checked event types. Initialize splits the stored value into the controls. Edits
 * enable Apply, and Apply or OK join the controls back into the same newline-separated text and
 * write it through the data source given to the constructor. CheckTestButton keeps Send test
 * enabled only while a path and a format are present. Send test saves first, then runs the
 * installed command script hidden, waits for it, and shows the result file it leaves behind.
 */
using System;
using System.Windows.Forms;

namespace Privoria.ManagementConsole.SecRMM
{
    public partial class FormForSecRMMOpenDxl : SecRMMFormBaseClass
    {
        #region Properties

        #region public

        /// <summary>
        /// Property name under which the joined value is read by the caller and written by
        /// UpdateSecRMMOpenDxlProperties.
        /// </summary>
        public const String m_stringPropertyName = "SendToOpenDxl";

        #endregion public

        #endregion Properties

        #region Methods

        #region public
        public FormForSecRMMOpenDxl(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
        {
            InitializeComponent();
            // Every save goes through this data source, so it must be set before Apply, OK or Send
            // test can run.
            m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
        }

        /// <summary>
        /// Call after construction and before showing the form; it fills the controls and then sets
        /// the initial Send test state.
        /// </summary>
        public void Initialize(String stringSecRMMPropertyName_in,
            String stringSecRMMPropertyValue_in)
        {
            SetLabelEditModeText(labelEditMode);
            // A null or empty value leaves every control at its designer default, which is an
            // empty path, no format and nothing checked.
            if ((stringSecRMMPropertyValue_in != null) &&
                (stringSecRMMPropertyValue_in.Length > 0))
            {
                // The saved layout is path, format, event list, each ended by "\n", so a saved
                // value splits into four parts; the last part is empty and is never read.
                String[] stringArray = stringSecRMMPropertyValue_in.Split(new String[] { "\n" }, StringSplitOptions.None);
                int value_index = 0;
                try
                {
                    // Each part is read only if present, so a value with fewer lines fills just
                    // the leading controls.
                    if (value_index < stringArray.Length)
                    {
                        // Assigning Text here raises TextChanged, which enables Apply.
                        textBoxDxlConfigFile.Text = stringArray[value_index++];
                    }
                    if (value_index < stringArray.Length)
                    {
                        // FindStringExact returns -1 for a format that is not in the list, and
                        // that index leaves the combo box with no selection.
                        comboBoxEventFormat.SelectedIndex = comboBoxEventFormat.FindStringExact(stringArray[value_index++]);
                    }
                    if (value_index < stringArray.Length)
                    {
                        // The third line holds item names joined by commas, for example
                        // "ONLINE,WRITE FAILURE".
                        String[] stringSelectedEventType = stringArray[value_index++]
                            .Split(new String[] { "," }, StringSplitOptions.None);
                        for (int selected_index = 0; selected_index < stringSelectedEventType.Length; selected_index++)
                        {
                            for (int event_index = 0; event_index < checkedListBoxSecRMMEvents.Items.Count; event_index++)
                            {
                                // The match trims each name and ignores case, so " write failure"
                                // checks WRITE FAILURE; names that match no item are skipped.
                                if (checkedListBoxSecRMMEvents.Items[event_index].ToString()
                                    .Equals(stringSelectedEventType[selected_index].Trim(), StringComparison.CurrentCultureIgnoreCase))
                                {
                                    checkedListBoxSecRMMEvents.SetItemChecked(event_index, true);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // value_index has already moved past the part being read, so a failure while
                    // handling the event list reports Index=3.
                    MessageBox.Show(e.Message + "\nIndex=" + value_index);
                }
            }
            // Clears the designer placeholder text so the label stays empty until a test runs.
            labelStatusMessage.Text = "";
            CheckTestButton();
        }

        #endregion public

        #region private

        /// <summary>
        /// Apply stays enabled after a failed save, so the user can correct the fields and try
        /// again.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            uint uintResult = UpdateSecRMMOpenDxlProperties();

            if (uintResult == (uint)SecRMMPropertiesBaseDataSource.Result.SUCCESS)
            {
                this.buttonApply.Enabled = false;
            }
            CheckTestButton();
        }

        /// <summary>
        /// True only when the path text and the format text are both empty and no event is checked.
        /// The raw text is compared, so a path made only of spaces does not count as cleared and
        /// then fails validation.
        /// </summary>
        private bool AllValuesCleared()
        {
            int checkedCount = 0;
            // check if any item has been checked in the eventtype list
            for (int eventType_Index = 0; eventType_Index < checkedListBoxSecRMMEvents.Items.Count; eventType_Index++)
            {
                // One checked item is enough to decide the result, so the loop stops at the first
                // one.
                if (this.checkedListBoxSecRMMEvents.GetItemCheckState(eventType_Index) == CheckState.Checked)
                {
                    checkedCount++;
                    break;
                }
            }
            return ((this.textBoxDxlConfigFile.Text == "") &&
                (this.comboBoxEventFormat.Text == "") &&
                checkedCount==0 );
        }

        /// <summary>
        /// Returns SUCCESS or FAILURE from the result enum, or whatever SetSecRMMProperty returns.
        /// When every field is cleared, null is written, and this is how Clear followed by Apply
        /// removes the setting.
        /// </summary>
        private uint UpdateSecRMMOpenDxlProperties()
        {
            uint uintResult = (uint)SecRMMPropertiesBaseDataSource.Result.SUCCESS;
            String stringSecRMMOpenDxlValue = null;
            bool boolOK = true;
            if (AllValuesCleared() == false)
            {
                String stringDxlConfigValue = textBoxDxlConfigFile.Text.Trim();
                String stringFormatValue = this.comboBoxEventFormat.Text.Trim();
                String stringEventTypes = GetSecRMMEvents();
                // true makes validation show a message and require at least one event; a failure
                // here skips the write entirely.
                if (ValidateValues(stringDxlConfigValue, stringFormatValue, stringEventTypes, true))
                {
                    // For a path "a.config", format "json" and ONLINE plus WRITE FAILURE checked,
                    // the stored text becomes "a.config\njson\nONLINE,WRITE FAILURE\n", which
                    // Initialize reads back.
                    stringSecRMMOpenDxlValue += stringDxlConfigValue;
                    stringSecRMMOpenDxlValue += "\n";
                    stringSecRMMOpenDxlValue += stringFormatValue;
                    stringSecRMMOpenDxlValue += "\n";
                    stringSecRMMOpenDxlValue += stringEventTypes;
                    stringSecRMMOpenDxlValue += "\n";
                }
                else
                {
                    boolOK = false;
                }
            }
            if (boolOK == true)
            {
                uintResult = m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(m_stringPropertyName, stringSecRMMOpenDxlValue);
            }
            else
            {
                uintResult = (uint)SecRMMPropertiesBaseDataSource.Result.FAILURE;
            }
            return uintResult;
        }

        /// <summary>
        /// The chosen path goes into the text box, which raises TextChanged and so enables Apply;
        /// cancelling the dialog leaves the box unchanged.
        /// </summary>
        private void buttonSelectDxlConfigFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textBoxDxlConfigFile.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Checks the path, then the format, then the events, and stops at the first failure, so at
        /// most one message appears. With boolSaving_in false nothing is shown or focused, and the
        /// event check is skipped, so an empty event list still passes.
        /// </summary>
        private bool ValidateValues(String stringDxlConfigFile_in,
            String stringEventFormat_in,
            String stringSecRMMEvents_in,
            bool boolSaving_in)
        {
            bool boolResult = true;
            if (boolResult == true)
            {
                if (stringDxlConfigFile_in.Trim().Length == 0)
                {
                    if (boolSaving_in)
                    {
                        this.textBoxDxlConfigFile.Focus();
                        MessageBox.Show("Please specify a Dxl Config File.");
                    }
                    boolResult = false;

                }
            }
            if (boolResult == true)
            {
                if (stringEventFormat_in.Trim().Length == 0)
                {
                    if (boolSaving_in)
                    {
                        this.comboBoxEventFormat.Focus();
                        MessageBox.Show("Please specify a data format.");
                    }
                    boolResult = false;
                }
            }
            if (boolResult == true)
            {
                if ((boolSaving_in) && (stringSecRMMEvents_in.Trim().Length == 0))
                {
                    MessageBox.Show("Please select at least one secRMM event.");
                    boolResult = false;
                }
            }
            return boolResult;
        }

        /// <summary>
        /// Returns the checked item names in list order, not in the order they were checked, joined
        /// by commas with no spaces; it returns "" when nothing is checked.
        /// </summary>
        private String GetSecRMMEvents()
        {
            String stringResult = "";
            for (int eventType_Index = 0; eventType_Index < checkedListBoxSecRMMEvents.Items.Count; eventType_Index++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(eventType_Index)
                    == CheckState.Checked)
                {
                    if (stringResult.Length > 0)
                    {
                        stringResult += ",";
                    }
                    stringResult += checkedListBoxSecRMMEvents.Items[eventType_Index].ToString();
                }
            }
            return stringResult;
        }

        /// <summary>
        /// Each cleared field raises TextChanged or ItemCheck, so Apply becomes enabled and a later
        /// Apply or OK writes null.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)

        {
            this.textBoxDxlConfigFile.Text = "";
            this.comboBoxEventFormat.Text = "";
            for (int eventType_Index = 0; eventType_Index < checkedListBoxSecRMMEvents.Items.Count; eventType_Index++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(eventType_Index)
                    == CheckState.Checked)
                {
                    checkedListBoxSecRMMEvents.SetItemChecked(eventType_Index, false);
                }
            }
            CheckTestButton();
        }

        /// <summary>
        /// Only the MMC host can run the test. If none of the three host flags is set, the click
        /// does nothing.
        /// </summary>
        private void buttonSendTestOpenDxlEvent_Click(object sender, EventArgs e)
        {
            // Sending a test OpenDxl message in SCCM console not supported
            if (m_boolIsSCCMConsoleExtension == true)
            {
                MessageBox.Show("Sending a test OpenDxl message in the SCCM\nconsole is not supported.\nPlease use the secRMM MMC.");
                return;
            }
            if (m_boolIsGPOEditor == true)
            {
                MessageBox.Show("Sending a test OpenDxl message in the GPO\neditor is not supported.\nPlease use the secRMM MMC.");
                return;
            }
            if (m_boolIsMMC == true)
            {
                bool boolProceed = true;
                {
                    // These checks match the ones that enable the button, because the fields may
                    // have changed since the last Leave event.
                    if (this.textBoxDxlConfigFile.Text.Trim().Length == 0)
                    {
                        MessageBox.Show("Please specify a Dxl Config File.");
                        boolProceed = false;
                        return;
                    }
                }
                if (boolProceed == true)
                {
                    if (this.comboBoxEventFormat.Text.Trim().Length == 0)
                    {
                        MessageBox.Show("Please specify a data format.");
                        boolProceed = false;
                        return;
                    }
                }
                // Sending a test OpenDxl message.
                if (boolProceed == true)
                {
                    // Write current settings out as required by the exe; the test starts only
                    // when that save succeeded.
                    if (UpdateSecRMMOpenDxlProperties() == (uint)SecRMMPropertiesBaseDataSource.Result.SUCCESS)
                    {
                        SendTestOpenDxlEvent();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the path installation directory\AdminUtils\OpenDxl\secRMMOpenDxl.cmd and checks
        /// each level in turn. A missing level shows the path built up to that point.
        /// </summary>
        private void SendTestOpenDxlEvent()
        {
            String stringCmdFileName = null;

            String stringInstallationDirectory = secRMMInstallationDirectory;
            
            String stringWindowTitle = "OpenDxl Connection Test";

            #region Check secRMM exists somewhere
            if (System.IO.Directory.Exists(stringInstallationDirectory))
            {
                stringCmdFileName = stringInstallationDirectory + @"\AdminUtils\";
                if (System.IO.Directory.Exists(stringCmdFileName))
                {
                    stringCmdFileName += @"OpenDxl\";
                    if (System.IO.Directory.Exists(stringCmdFileName))
                    {
                        // The script leaves its result in this file, which sits next to the
                        // script.
                        String stringTestResultsFile = stringCmdFileName + "secRMMOpenDxlTest.txt";
                        if (System.IO.File.Exists(stringTestResultsFile))
                        {
                            // Deleting a results file left by an earlier run means that any file
                            // read after this run was written by it.
                            System.IO.File.Delete(stringTestResultsFile);
                        }
                        stringCmdFileName += "secRMMOpenDxl.cmd";
                        if (System.IO.File.Exists(stringCmdFileName))
                        {
                            try
                            {
                                System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo();
                                // With /c, cmd.exe runs the quoted script and exits. The full line
                                // reads: /c "<dir>\AdminUtils\OpenDxl\secRMMOpenDxl.cmd"
                                // SendTestMessage -1 -1 secRMM.
                                String stringArguments = " /c \"" + stringCmdFileName + "\" ";
                                stringArguments += GetTestOpenDxlParameters();

                                // No console window is shown, and output is not captured; results
                                // come only through the text file.
                                processStartInfo.CreateNoWindow = true;
                                processStartInfo.UseShellExecute = false;
                                processStartInfo.RedirectStandardOutput = false;
                                processStartInfo.FileName = "cmd.exe";
                                processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                                processStartInfo.Arguments = stringArguments;

                                using (System.Diagnostics.Process process = new System.Diagnostics.Process())
                                {
                                    process.StartInfo = processStartInfo;

                                    labelStatusMessage.Text = "Test in progress, please wait...";
                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                    // start the test
                                    process.Start();

                                    // This runs on the UI thread, which is blocked in waits of up
                                    // to 20 seconds each until the script exits; there is no
                                    // overall time limit.
                                    do
                                    {
                                        if (!process.HasExited)
                                        {
                                            process.Refresh();
                                        }
                                    }
                                    // wait in steps of 20 seconds until it completes
                                    while (process.WaitForExit(20000) == false);
                                }

                                // and retreive some results
                                String stringTestResults = null;
                                // The file is deleted after reading, so each run starts without
                                // one.
                                if (System.IO.File.Exists(stringTestResultsFile))
                                {
                                    stringTestResults = System.IO.File.ReadAllText(stringTestResultsFile);
                                    System.IO.File.Delete(stringTestResultsFile);
                                }

                                if (stringTestResults != null)
                                {
                                    MessageBoxIcon messageBoxIcon = MessageBoxIcon.Asterisk;
                                    // A result that contains "succeeded!" gets the information
                                    // icon; any other text gets the error icon.
                                    if (stringTestResults.IndexOf("succeeded!") == -1)
                                    {
                                        messageBoxIcon = MessageBoxIcon.Hand;
                                    }
                                    MessageBox.Show(stringTestResults,
                                        stringWindowTitle,
                                        MessageBoxButtons.OK,
                                        messageBoxIcon,
                                        MessageBoxDefaultButton.Button1);
                                }
                                else
                                {
                                    // Reached when the script exits without writing the results
                                    // file.
                                    MessageBox.Show("Error, could not get test results",
                                        stringWindowTitle,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand,
                                        MessageBoxDefaultButton.Button1);
                                }
                            }
                            catch (Exception e)
                            {
                                // Catches failures in starting the process and in reading or
                                // deleting the results file, and reports them in the same window
                                // title.
                                MessageBox.Show("Error\n" + e.Message,
                                    stringWindowTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand,
                                    MessageBoxDefaultButton.Button1);
                            }
                            finally
                            {
                                // Runs on success and on failure, so the status text and wait
                                // cursor never stay set after a test.
                                labelStatusMessage.Text = "";
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            }

                        }
                        else
                        {
                            MessageBox.Show(stringCmdFileName + " not found.",
                                stringWindowTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand,
                                MessageBoxDefaultButton.Button1);

                        }
                    }
                    else
                    {
                        // stringCmdFileName here still ends in "OpenDxl\", so the message shows
                        // the missing directory rather than the script.
                        MessageBox.Show(stringCmdFileName + " not found.",
                        stringWindowTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand,
                                MessageBoxDefaultButton.Button1);

                    }
                }
                else
                {
                    // Here the path ends in "AdminUtils\", the first directory found missing.
                    MessageBox.Show(stringCmdFileName + " not found.",
                        stringWindowTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand,
                                MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                MessageBox.Show(stringInstallationDirectory + " not found.");
            }
            #endregion Check secRMM exists somewhere

        }

        /// <summary>
        /// Returns the fixed text "SendTestMessage -1 -1 secRMM", added after the quoted script
        /// path.
        /// </summary>
        private String GetTestOpenDxlParameters()
        {
            String stringArguments = "";
            stringArguments += "SendTestMessage";
            stringArguments += " ";
            stringArguments += "-1"; // timeout
            stringArguments += " ";
            stringArguments += "-1"; // number of events
            stringArguments += " ";
            stringArguments += "secRMM"; // topic

            return stringArguments;

        }

        /// <summary>
        /// The form closes through DialogResult OK only after a successful save. If Apply is
        /// disabled, nothing changed since the last successful save, so the form closes without
        /// saving.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (buttonApply.Enabled)
            {
                //update OpenDxl properties
                uint uintResult = UpdateSecRMMOpenDxlProperties();
                if (uintResult != (uint)SecRMMPropertiesBaseDataSource.Result.SUCCESS)
                {
                    //keep form open if error
                    this.DialogResult = DialogResult.None;
                }
                else
                {
                    this.DialogResult = DialogResult.OK; // closes the form
                }
            }
            else
            {
                this.DialogResult = DialogResult.OK;//closes the form
            }
        }

        /// <summary>
        /// Closes without saving; anything already written by Apply stays saved.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close(); // the form
        }

        /// <summary>
        /// Any edit only marks the form as changed; the Send test state is updated on Leave
        /// instead.
        /// </summary>
        private void textBoxDxlConfigFile_TextChanged(object sender, EventArgs e)
        {
            this.buttonApply.Enabled = true;
        }

        private void comboBoxEventFormat_TextChanged(object sender, EventArgs e)
        {
            this.buttonApply.Enabled = true;
        }

        /// <summary>
        /// Checking events does not call CheckTestButton, because that check ignores the event
        /// list.
        /// </summary>
        private void checkedListBoxSecRMMEvents_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            this.buttonApply.Enabled = true;
        }

        /// <summary>
        /// Updating only when focus leaves avoids running the check on every keystroke.
        /// </summary>
        private void textBoxDxlConfigFile_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        private void comboBoxEventFormat_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        /// <summary>
        /// Called by Initialize, Apply, Clear and the Leave handlers. Send test is enabled whenever
        /// the path and format are non-blank, whether or not any event is checked.
        /// </summary>
        private void CheckTestButton()
        {
            String stringDxlConfigValue = textBoxDxlConfigFile.Text.Trim();
            String stringFormatValue = this.comboBoxEventFormat.Text.Trim();
            String stringEventTypes = GetSecRMMEvents();

            if (ValidateValues(stringDxlConfigValue, stringFormatValue, stringEventTypes, false))
            {
                this.buttonSendTestEvent.Enabled = true;
            }
            else
            {
                this.buttonSendTestEvent.Enabled = false;
            }

        }

        #endregion private

        #endregion Methods
    }
}
