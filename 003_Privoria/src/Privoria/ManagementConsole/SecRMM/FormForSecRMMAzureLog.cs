/*
 * Provides a WinForms dialog that edits one secRMM property holding Azure log settings as a single
 * newline-separated string, and can run a local connection test. Initialize splits the stored
 * string into a cloud host, workspace id, shared key and a comma list of event names, and loads
 * them into the controls. UpdateSecRMMAzureLogProperties validates the controls and writes the
 * same layout back through the data source, or writes null when the id, key and events are all
 * empty. Edits enable Apply, and Apply or OK saves only while it is enabled. CheckTestButton
 * enables Test once an id and key are present, and PerformTest runs a script from the installation
 * folder and shows the result file it writes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Diagnostics;

namespace Privoria.ManagementConsole.SecRMM
{
    public partial class FormForSecRMMAzureLog : SecRMMFormBaseClass
    {
        /// <summary>
        /// Property under which UpdateSecRMMAzureLogProperties stores the combined settings string.
        /// </summary>
        const string m_stringPropertyName = "SendToAzureLog";
        /// <summary>
        /// Maps the name shown in the cloud combo box to the host domain that is stored as the
        /// first field and passed to the test script. Initialize matches a stored domain back to an
        /// entry by position, so the combo box must list entries in this dictionary's enumeration
        /// order.
        /// </summary>
        Dictionary<string, string> m_DictionaryOfClouds = new Dictionary<string, string>
        {
            { "Commercial", "ods.opinsights.azure.com" },
            { "Government (USA only)", "ods.opinsights.azure.us" },
        };


        public FormForSecRMMAzureLog(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
        {
            // Controls are built first; the data source is only stored here, and the fields stay
            // empty until Initialize is called with the stored value.
            InitializeComponent();
            m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
        }



        public void Initialize(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
        {
            SetLabelEditModeText(labelEditMode);
            // Binding to the dictionary replaces the designer's plain string items, so each combo
            // item is a KeyValuePair whose Key is displayed and whose Value is the domain;
            // GetCloudValueFromComboBoxControl depends on that item type.
            comboBoxCloud.DataSource = new System.Windows.Forms.BindingSource(m_DictionaryOfClouds, null);
            comboBoxCloud.DisplayMember = "Key";
            comboBoxCloud.ValueMember = "Value";
            // The designer gives this label placeholder text, so it is cleared until a test runs.
            labelStatusMessage.Text = "";

            // stringSecRMMPropertyValue_in contains:
            // cloud value
            // \n
            // Azure Workspace Id name
            // \n
            // Azure Workspace Id key
            // \n
            // secRMM events to send to Azure
            // \n
            if (stringSecRMMPropertyValue_in != null)
            {
                if (stringSecRMMPropertyValue_in.Length > 0)
                {
                    // Each field ends with "\n", so a full value splits into one more element than
                    // there are fields: "ods.opinsights.azure.com\nWS\nKEY\nONLINE\n" gives five,
                    // the last empty and ignored. A shorter value fills only the fields it has,
                    // because every read below is guarded by an index check.
                    string[] astringLines = stringSecRMMPropertyValue_in.Split(new string[] { "\n" }, StringSplitOptions.None);

                    // Shared by all four reads and shown in the error box if parsing throws; it
                    // then holds the position after the last field read.
                    int index = 0;

                    try
                    {
                        if (index < astringLines.Length)
                        {
                            string value = astringLines[index++];
                            // Counts dictionary entries to produce the combo index: a stored
                            // "ods.opinsights.azure.us" matches the second entry, so i is 1 and
                            // "Government (USA only)" is selected. Case is ignored, and a value
                            // that matches no entry leaves the selection unchanged.
                            int i = 0;
                            foreach(KeyValuePair<string,string> kvp in m_DictionaryOfClouds)
                            {
                                if(String.Equals(value, kvp.Value, StringComparison.OrdinalIgnoreCase))
                                {
                                    comboBoxCloud.SelectedIndex = i;
                                    break;
                                }
                                i++;
                            }
                        }

                        if (index < astringLines.Length)
                        {
                            // Assigning Text raises TextChanged, whose handler enables Apply, so
                            // loading a non-empty saved value leaves Apply enabled.
                            textBoxWorkspaceId.Text = astringLines[index++];
                        }
                        if (index < astringLines.Length)
                        {
                            textBoxSharedKey.Text = astringLines[index++];
                        }
                        if (index < astringLines.Length)
                        {
                            // Tokens are trimmed and compared to item text without regard to case,
                            // so "online, write success" checks ONLINE and WRITE SUCCESS, and
                            // names matching no item are skipped. SetItemChecked raises ItemCheck,
                            // which also enables Apply.
                            string[] events = (astringLines[index++].Split(new string[] { "," }, StringSplitOptions.None));
                            for (int i = 0; i < events.Length; i++)
                            {
                                for (int j = 0; j < checkedListBoxSecRMMEvents.Items.Count; j++)
                                {
                                    if (checkedListBoxSecRMMEvents.Items[j].ToString().Equals(events[i].Trim(), StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        checkedListBoxSecRMMEvents.SetItemChecked(j, true);
                                    }
                                }
                            }
                        }
                    }
                    catch(Exception exception_in)
                    {
                        // Parsing stops at the first exception; fields loaded before it keep their
                        // values.
                        System.Windows.Forms.MessageBox.Show(exception_in.Message + "\nIndex=" + index);
                    }
                }
            }
            // Runs after loading so the Test button reflects the loaded workspace id and key.
            CheckTestButton();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Only a zero return disables Apply; a validation failure returns 1 and leaves Apply
            // enabled so the user can correct the form and retry.
            if (UpdateSecRMMAzureLogProperties() == 0)
            {
                buttonApply.Enabled = false;
            }
            CheckTestButton();
        }

        private bool AllValuesCleared()
        {
            // Becomes 1 at the first checked event and the loop stops, since only whether any
            // event is checked matters.
            int iCheckedCount = 0;

            for (int i = 0; i < checkedListBoxSecRMMEvents.Items.Count; i++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(i) == System.Windows.Forms.CheckState.Checked)
                {
                    iCheckedCount++;
                    break;
                }
            }
            // The cloud selection is not considered, so a form with only a cloud chosen still
            // counts as cleared.
            return (textBoxWorkspaceId.Text == "" && textBoxSharedKey.Text == "" && iCheckedCount == 0);
        }

        private uint UpdateSecRMMAzureLogProperties()
        {
            uint uiReturnCode = 0;
            // Stays null when everything is cleared, so the property is then set to null rather
            // than to an empty layout.
            string stringValue = null;
            bool boolSaveThis = true;

            if (!AllValuesCleared())
            {
                // Values are trimmed here, so surrounding spaces are never saved.
                string stringCloud = GetCloudValueFromComboBoxControl();
                string stringWorkspaceId = textBoxWorkspaceId.Text.Trim();
                string stringSharedKey = textBoxSharedKey.Text.Trim();
                string stringSecRMMEvents = GetSecRMMEvents();

                // Validate
                if (ValidateValues(stringWorkspaceId, stringSharedKey, stringSecRMMEvents, true))
                {
                    // Appending to null behaves like appending to an empty string. With ONLINE and
                    // OFFLINE checked the result is
                    // "ods.opinsights.azure.com\nID\nKEY\nONLINE,OFFLINE\n", the layout Initialize
                    // parses.
                    stringValue += stringCloud;
                    stringValue += "\n";
                    stringValue += stringWorkspaceId;
                    stringValue += "\n";
                    stringValue += stringSharedKey;
                    stringValue += "\n";
                    stringValue += stringSecRMMEvents;
                    stringValue += "\n";
                }
                else
                {
                    // ValidateValues has already shown its message; nothing is written and 1 is
                    // returned.
                    boolSaveThis = false;
                }
            }
            if (boolSaveThis)
            {
                // The data source's return code is passed straight back to Apply and OK, which
                // treat zero as success.
                uiReturnCode = m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(m_stringPropertyName, stringValue);
            }
            else
            {
                uiReturnCode = 1;
            }
            return uiReturnCode;
        }

        /// <summary>
        /// Checks the workspace id, then the shared key, then the events, stopping at the first
        /// failure so only one message appears. With boolSaving_in false it shows no message, moves
        /// no focus and skips the event check, so an empty event list passes; CheckTestButton
        /// relies on this.
        /// </summary>
        private bool ValidateValues(string stringWorkspaceId_in, string stringSharedKey_in, string stringSecRMMEvents_in, bool boolSaving_in)
        {
            bool boolOK = true;

            if (boolOK && stringWorkspaceId_in.Trim().Length == 0)
            {
                if (boolSaving_in)
                {
                    textBoxWorkspaceId.Focus();
                    System.Windows.Forms.MessageBox.Show("Please specify a Workspace Id.");
                }
                boolOK = false;
            }
            if (boolOK && stringSharedKey_in.Trim().Length == 0)
            {
                if (boolSaving_in)
                {
                    textBoxSharedKey.Focus();
                    System.Windows.Forms.MessageBox.Show("Please specify a Shared Key.");
                }
                boolOK = false;
            }
            if (boolOK)
            {
                if (boolSaving_in && stringSecRMMEvents_in.Trim().Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Please select at least one secRMM event.");
                    boolOK = false;
                }
            }
            return boolOK;
        }

        private string GetSecRMMEvents()
        {
            // Joins checked item texts with commas in list order and no spaces: ONLINE and WRITE
            // FAILURE checked give "ONLINE,WRITE FAILURE", and nothing checked gives an empty
            // string.
            string stringRetValue = "";

            for (int i = 0; i < checkedListBoxSecRMMEvents.Items.Count; i++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(i) == System.Windows.Forms.CheckState.Checked)
                {
                    if (stringRetValue.Length != 0)
                    {
                        stringRetValue += ",";
                    }
                    stringRetValue += checkedListBoxSecRMMEvents.Items[i].ToString();
                }
            }
            return stringRetValue;
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged and unchecking raises ItemCheck, both enabling
            // Apply; nothing is stored until Apply or OK, where an all-empty form saves null. The
            // cloud selection is left as it is.
            textBoxWorkspaceId.Text = "";
            textBoxSharedKey.Text = "";

            for (int i = 0; i < checkedListBoxSecRMMEvents.Items.Count; i++)
            {
                if (checkedListBoxSecRMMEvents.GetItemCheckState(i) == System.Windows.Forms.CheckState.Checked)
                {
                    checkedListBoxSecRMMEvents.SetItemChecked(i, false);
                }
            }
            CheckTestButton();
        }

        private void buttonTestAzureLog_Click(object sender, EventArgs e)
        {
            // The flags come from the base class and are tested in this order; only the MMC host
            // runs the test, and if no flag is set the click does nothing.
            if (m_boolIsSCCMConsoleExtension)
            {
                System.Windows.Forms.MessageBox.Show("Sending an Azure test in the SCCM\nconsole is not supported.\nPlease use the secRMM MMC.");
            }
            else if (m_boolIsGPOEditor)
            {
                System.Windows.Forms.MessageBox.Show("Sending an Azure test in the GPO\neditor is not supported.\nPlease use the secRMM MMC.");
            }
            else if (m_boolIsMMC)
            {
                bool boolOk = true;

                // The else-if reports only the first missing field, and no event needs to be
                // checked for a test.
                if (textBoxWorkspaceId.Text.Trim().Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Please specify a 'Azure Workspace Id'.");
                    boolOk = false;
                }
                else if (textBoxSharedKey.Text.Trim().Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Please specify a 'Azure Shared Key'.");
                    boolOk = false;
                }
                if (boolOk)
                {
                    PerformTest();
                }
            }
        }

        private void PerformTest()
        {
            // Requires the installation folder, its AdminUtils subfolder and AdminUtils\Azure\Log
            // to exist, then the script inside; each missing step shows which path was absent.
            string stringInstallationDirectory = secRMMInstallationDirectory;
            string stringTestResultsBoxTitle = "Azure Log Connection Test";

            if (Directory.Exists(stringInstallationDirectory))
            {
                string stringUtilsFolder = stringInstallationDirectory + "\\AdminUtils\\";

                if (Directory.Exists(stringUtilsFolder))
                {
                    // Make sure Azure folder exists
                    stringUtilsFolder += "Azure\\Log\\";
                    if (Directory.Exists(stringUtilsFolder))
                    {
                        // Delete log file if exists
                        string stringAzureLogTestFile = stringUtilsFolder + "secRMMAzureLogAnalyticsTest.txt";
                        // Removes the result of any earlier run, so a file found after the script
                        // ends can only come from this run.
                        if (File.Exists(stringAzureLogTestFile))
                        {
                            File.Delete(stringAzureLogTestFile);
                        }

                        string stringPathToAzureLogScript = stringUtilsFolder + "secRMMAzureLogAnalytics.cmd";
                        if (File.Exists(stringPathToAzureLogScript))
                        {
                            try
                            {
                                // Instantiate a process to run the test script
                                ProcessStartInfo processStartInfoPowerShell = new ProcessStartInfo();
                                // With the commercial cloud the arguments read: /c
                                // "<install>\AdminUtils\Azure\Log\secRMMAzureLogAnalytics.cmd"
                                // SendTest -1 -1 secRMM ods.opinsights.azure.com.
                                string stringCmdArguments = " /c " + "\"" + stringPathToAzureLogScript + "\" " + GetTestParameters();

                                processStartInfoPowerShell.CreateNoWindow = true;
                                // CreateNoWindow only takes effect when UseShellExecute is false.
                                processStartInfoPowerShell.UseShellExecute = false;
                                processStartInfoPowerShell.RedirectStandardOutput = false;
                                processStartInfoPowerShell.FileName = "cmd.exe";
                                processStartInfoPowerShell.WindowStyle = ProcessWindowStyle.Hidden;
                                processStartInfoPowerShell.Arguments = stringCmdArguments;
                                using (Process process = new Process())
                                {
                                    process.StartInfo = processStartInfoPowerShell;

                                    labelStatusMessage.Text = "Test in progress, please wait...";
                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                                    process.Start();
                                    // Waits for the script in 20-second rounds with no overall
                                    // limit; this runs on the UI thread, so the dialog stays
                                    // unresponsive until the script ends.
                                    do
                                    {
                                        if (!process.HasExited)
                                        {
                                            // Refreshes the properties of the associated process component, allowing HasExited check.
                                            process.Refresh();
                                        }
                                    } while (!process.WaitForExit(20000));
                                }

                                // Check the test results
                                string stringTestResults = null;
                                // The script is expected to write its outcome to the result file;
                                // the contents are shown as-is and the file is deleted, while a
                                // missing file is reported as an error.
                                if (File.Exists(stringAzureLogTestFile))
                                {
                                    stringTestResults = File.ReadAllText(stringAzureLogTestFile);
                                    // Delete the test results file
                                    File.Delete(stringAzureLogTestFile);
                                }
                                if (stringTestResults != null)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        stringTestResults,
                                        stringTestResultsBoxTitle,
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Asterisk,
                                        System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        "Error, could not get test results",
                                        stringTestResultsBoxTitle,
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Error,
                                        System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                }
                            }
                            catch (Exception exception)
                            {
                                // Failures from starting the process or from reading or deleting
                                // the result file end up here.
                                System.Windows.Forms.MessageBox.Show(
                                    "Error\n" + exception.Message,
                                    stringTestResultsBoxTitle,
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error,
                                    System.Windows.Forms.MessageBoxDefaultButton.Button1);

                            }
                            finally
                            {
                                // Runs after success or error alike, restoring the label and
                                // cursor set before the process started.
                                labelStatusMessage.Text = "";
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(
                                stringPathToAzureLogScript + " not found.",
                                stringTestResultsBoxTitle,
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error,
                                System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        }
                    }
                    else
                    {
                        // By this point stringUtilsFolder has Azure\Log\ appended, so this message
                        // names the deeper folder, while the next one names AdminUtils itself.
                        System.Windows.Forms.MessageBox.Show(
                            stringUtilsFolder + " not found.",
                            stringTestResultsBoxTitle,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(
                        stringUtilsFolder + " not found.",
                        stringTestResultsBoxTitle,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(stringInstallationDirectory + " not found.");
            }
        }

        private string GetTestParameters()
        {
            // Fixed arguments, labelled by their trailing comments; only the cloud host from the
            // combo box is appended, so the workspace id and key are not on the command line.
            string stringParameters =
                "SendTest" + " " + // mode
                "-1" + " " + // max pending count
                "-1" + " " + // send interval suspend
                "secRMM"; // log name

            string stringCloud = GetCloudValueFromComboBoxControl();
            stringParameters = stringParameters + " " + stringCloud;

            return stringParameters; 
        }

        private string GetCloudValueFromComboBoxControl()
        {
            // SelectedItem is a KeyValuePair because of the binding in Initialize; a null
            // SelectedItem cannot be unboxed and throws.
            return ((KeyValuePair<string, string>)comboBoxCloud.SelectedItem).Value;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // An enabled Apply marks unsaved edits, so OK saves first; with Apply disabled the
            // dialog closes without writing.
            if (buttonApply.Enabled)
            {
                if (UpdateSecRMMAzureLogProperties() != 0)
                {
                    // None keeps a modal dialog open after a failed save.
                    DialogResult = System.Windows.Forms.DialogResult.None;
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
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving, so edits not yet applied are discarded.
            this.Close();
        }

        private void textBoxWorkspaceId_TextChanged(object sender, EventArgs e)
        {
            buttonApply.Enabled = true;
            CheckTestButton();
        }

        private void textBoxSharedKey_TextChanged(object sender, EventArgs e)
        {
            // Also wired to the cloud combo box's SelectedIndexChanged, so changing the cloud
            // enables Apply too.
            buttonApply.Enabled = true;
        }

        private void checkedListBoxSecRMMEvents_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            buttonApply.Enabled = true;
        }

        private void textBoxWorkspaceId_Leave(object sender, EventArgs e)
        {
            // Leaving either text box rechecks Test; for the shared key this is the only recheck,
            // since its TextChanged handler does not call CheckTestButton.
            CheckTestButton();
        }

        private void textBoxSharedKey_Leave(object sender, EventArgs e)
        {
            CheckTestButton();
        }

        private void CheckTestButton()
        {
            // Test is enabled when the trimmed workspace id and key are both non-empty; the event
            // list is built but has no effect, because ValidateValues runs in non-saving mode.
            string stringWorkspaceId = textBoxWorkspaceId.Text.Trim();
            string stringSharedKey = textBoxSharedKey.Text.Trim();
            string stringSecRMMEvents = GetSecRMMEvents();


            // Validate
            if (ValidateValues(stringWorkspaceId, stringSharedKey, stringSecRMMEvents, false))
            {
                buttonTest.Enabled = true;
            }
            else
            {
                buttonTest.Enabled = false;
            }
        }
    }
}
