/*
 * Edits one stored setting, read and written under the key "EnableRMS" through the inherited
 * m_SecRMMPropertiesBaseDataSource, which holds an on/off state, an RMS template, and a user id
 * and password as newline-separated fields. Initialize takes the current stored text,
 * ParsePropertyValue splits it, and SetFormControlValues fills the check box, the template list
 * and the credential boxes. The template list comes either from the RMS client library in this
 * process or, for a 32-bit process on a 64-bit system, from a helper executable whose "name~id"
 * output lines are parsed. On OK, ValidateValues checks the inputs and UpdateSecRMMRMSProperties
 * rebuilds the text, writing it back only when it differs from what is stored. The Test button
 * writes a small file into a per-user cache folder and hands it, with the credentials and
 * template, to SecRMMWMISafeCopy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using Microsoft.InformationProtectionAndControl;
using AdminUI.UiBaseCommon;
using AdminUI.DialogFramework;

namespace Privoria.ManagementConsole.SecRMM
{
    /// <summary>
    /// Dialog form built on SecRMMFormBaseClass; construct it with a data source, then call
    /// Initialize before showing it so the controls and the template list are filled.
    /// </summary>
    public class FormForSecRMMRMS : SecRMMFormBaseClass
    {
        /// <summary>
        /// Platform path separator as a string; the paths built below use a literal backslash.
        /// </summary>
        public static string gslash = Path.DirectorySeparatorChar.ToString();
        /// <summary>
        /// Maps each template display name to its template id; filled by both population paths and
        /// read when saving or testing to append "(id)" to the chosen name.
        /// </summary>
        private Dictionary<string, string> m_DictionaryOfRMSTemplates = new Dictionary<string, string>();

        /// <summary>
        /// Trimmed standard output of the helper executable, set by GetRMSTemplatesX64 and then
        /// parsed by ProcessRMSTemplatesX64, so the pair must run in that order.
        /// </summary>
        String m_stringRMSTemplatesFromX64 = "";
        /// <summary>
        /// Message text shown when GetRMSTemplatesX64 returns 0: either a path-not-found notice or
        /// the helper's own output.
        /// </summary>
        String m_stringErrorFromX64 = "";

        /// <summary>
        /// Key of the single setting this form reads and writes through the data source.
        /// </summary>
        private const String m_stringPropertyName = "EnableRMS";
        /// <summary>
        /// Placeholder meaning no template: written as the template when RMS is off, and treated
        /// like an empty choice by validation, clearing and saving.
        /// </summary>
        private const String m_stringN_A = "N/A";
        private String m_stringSecRMMPropertyName;
        /// <summary>
        /// Stored text passed to Initialize and read only by SetFormControlValues; saving compares
        /// against a fresh read from the data source instead.
        /// </summary>
        private String m_stringSecRMMPropertyValue;
        /// <summary>
        /// Set once IpcInitialize succeeds, so later list rebuilds on this form skip it; it stays
        /// false after a failure, so the next rebuild tries again.
        /// </summary>
        private bool m_boolRMSInitialized = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The data source is kept for the read in UIValuesEqualWMIValues and the write in
        /// UpdateSecRMMRMSProperties; no values are loaded until Initialize runs.
        /// </summary>
        public FormForSecRMMRMS(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
        {
            InitializeComponent();

            m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
        }

        /// <summary>
        /// Splits the stored text on "\n" into state, template, user id and password, and returns
        /// how many of the four fields were non-empty. Missing trailing fields leave their outputs
        /// null; an empty template field yields "N/A" but is not counted. For
        /// "-1\nFinance({1})\nbob\nX" all four are set and 4 is returned. For "off" only the state
        /// is set and 1 is returned. For "-1\n\nbob\nX" the template is "N/A" and 3 is returned.
        /// </summary>
        private int ParsePropertyValue(String stringSecRMMPropertyValue_in, out String stringAuthorizationState_out,
                                                out String stringRMSTemplateName_out, out String stringUserId_out, out String stringPassword_out)
        {
            int iReturn = 0;
            stringAuthorizationState_out = null;
            stringRMSTemplateName_out = null;
            stringUserId_out = null;
            stringPassword_out = null;

            // Null or empty input returns 0 with all four outputs null.
            if (!String.IsNullOrEmpty(stringSecRMMPropertyValue_in))
            {
                String[] arrayValues = stringSecRMMPropertyValue_in.Split(new String[] { "\n" }, StringSplitOptions.None);
                Int32 i = 0;

                if (arrayValues.Length != 0)
                {
                    if (!String.IsNullOrEmpty(arrayValues[i]))
                    {
                        stringAuthorizationState_out = arrayValues[i];
                        iReturn++;
                    }
                }

                // The index advances whether or not a field was read, so each field keeps its
                // fixed position: 0 state, 1 template, 2 user id, 3 password.
                i++;
                if (arrayValues.Length > 1)
                {
                    if (!String.IsNullOrEmpty(arrayValues[i]))
                    {
                        stringRMSTemplateName_out = arrayValues[i];
                        iReturn++;
                    }
                    else
                    {
                        stringRMSTemplateName_out = m_stringN_A;
                    }
                }
                
                i++;
                if (arrayValues.Length > 2)
                {
                    if (!String.IsNullOrEmpty(arrayValues[i]))
                    {
                        stringUserId_out = arrayValues[i];
                        iReturn++;
                    }
                }

                i++;
                if (arrayValues.Length > 3)
                {
                    if (!String.IsNullOrEmpty(arrayValues[i]))
                    {
                        // Only the password field goes through Decrypt. Its result is what fills
                        // the password box and what UIValuesEqualWMIValues compares against.
                        stringPassword_out = Decrypt(arrayValues[i]);
                        iReturn++;
                    }
                }
            }

            return iReturn;
        }

        /// <summary>
        /// Records the property name and the stored value, then fills every control from that
        /// value; calling it again rebuilds the template list as well.
        /// </summary>
        public void Initialize(String stringSecRMMPropertyName_in, String stringSecRMMPropertyValue_in)
        {
            SetLabelEditModeText(labelEditMode);

            m_stringSecRMMPropertyName = stringSecRMMPropertyName_in;
            m_stringSecRMMPropertyValue = stringSecRMMPropertyValue_in;

            SetFormControlValues();
        }

        /// <summary>
        /// Fills the controls from m_stringSecRMMPropertyValue. The list must be populated before
        /// the template is selected, because selection looks the name up among the list entries.
        /// </summary>
        private void SetFormControlValues()
        {
            String stringAuthorizationState = null;
            String stringUserId = null;
            String stringPassword = null;
            String stringRMSTemplateName = null;

            if (!String.IsNullOrEmpty(m_stringSecRMMPropertyValue))
            {
                ParsePropertyValue(m_stringSecRMMPropertyValue, out stringAuthorizationState, out stringRMSTemplateName, out stringUserId, out stringPassword);
            }

            if (!String.IsNullOrEmpty(stringAuthorizationState))
            {
                // Only "-1" and "on" check the box. Any other state, such as "off", leaves the box
                // as it was, which is unchecked on a new form.
                if (stringAuthorizationState == "-1" || stringAuthorizationState == "on")
                {
                    checkBoxRMSAuthorization.CheckState = CheckState.Checked;
                }
            }

            PopulateRMSTemplateNamesIntoComboBox();

            if (!String.IsNullOrEmpty(stringRMSTemplateName))
            {
                if (stringRMSTemplateName.Trim().Length != 0)
                {
                    // A stored template may carry its id in parentheses, as written by
                    // UpdateSecRMMRMSProperties; cutting at "({" leaves the bare name. For
                    // "Finance({1})" IndexOf gives 7 and the name becomes "Finance". An index of 0
                    // is not cut.
                    int iIndexOf = stringRMSTemplateName.Trim().IndexOf("({");
                    if (iIndexOf > 0)
                    {
                        stringRMSTemplateName = stringRMSTemplateName.Trim().Substring(0, iIndexOf);
                    }

                    // FindStringExact returns -1 when no entry matches, which leaves no template
                    // selected, for example when the stored template is no longer offered.
                    comboBoxRMSTemplates.SelectedIndex = comboBoxRMSTemplates.FindStringExact(stringRMSTemplateName.Trim());
                }
            }

            // Setting CheckState raises the event only when the state changes, so with the box
            // left unchecked the handler would never run. Calling it directly brings the template
            // controls' enabled state in line with the box.
            checkBoxRMSAuthorization_CheckStateChanged(null, null);

            if (!String.IsNullOrEmpty(stringUserId))
            {
                textBoxUserID.Text = stringUserId;
            }

            if (!String.IsNullOrEmpty(stringPassword))
            {
                textBoxPassword.Text = stringPassword;
            }
        }

        /// <summary>
        /// Rebuilds the template list and the dictionary, choosing where templates come from by
        /// process and system bitness. The status label and wait cursor are reset in finally, so
        /// they are restored even when a population path throws.
        /// </summary>
        private void PopulateRMSTemplateNamesIntoComboBox()
        {
            try
            {
                labelStatusMessage.Text = "Retrieving RMS Templates, please wait...";

                Cursor.Current = Cursors.WaitCursor;

                // "N/A" is always the first entry, so a no-template choice exists even when
                // retrieval fails. The dictionary is cleared as well, so no id is left from an
                // earlier list.
                comboBoxRMSTemplates.Items.Clear();
                comboBoxRMSTemplates.Items.Add(m_stringN_A);

                m_DictionaryOfRMSTemplates.Clear();

                // Only when Is64BitOperatingSystem and Is32BitProcess both return true are
                // templates read through the helper executable; every other combination calls the
                // RMS library directly.
                if (Is64BitOperatingSystem())
                {
                    if (Is32BitProcess())
                    {
                        PopulateRMSTemplateNamesIntoComboBoxOutOfProcessX64();
                    }
                    else
                    {
                        PopulateRMSTemplateNamesIntoComboBoxInProcess();
                    }
                }
                else
                {
                    PopulateRMSTemplateNamesIntoComboBoxInProcess();
                }
            }
            finally
            {
                labelStatusMessage.Text = "";

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads templates through the RMS client library into the list and dictionary. An
        /// initialization failure is shown in a message box, and the list is then left holding only
        /// "N/A". A list failure of type InformationProtectionException shows its message, and the
        /// list keeps whatever entries were added before the failure.
        /// </summary>
        private void PopulateRMSTemplateNamesIntoComboBoxInProcess()
        {
            if (!m_boolRMSInitialized)
            {
                try
                {
                    SafeNativeMethods.IpcInitialize();

                    m_boolRMSInitialized = true;
                }
                catch (Exception exceptionThrown)
                {
                    String message = null;

                    // This exact message text selects the not-installed hint; any other message is
                    // shown as it is.
                    if (exceptionThrown.Message == @"SOFTWARE\Microsoft\MSIPC\CurrentVersion not found")
                    {
                        message = "RMS is not installed on this computer.\n";

                        message += exceptionThrown.Message;
                    }
                    else
                    {
                        message = exceptionThrown.Message;
                    }

                    MessageBox.Show(message,
                                    "Microsoft RMS connection error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error,
                                    MessageBoxDefaultButton.Button1);
                }
            }

            if (m_boolRMSInitialized)
            {
                try
                {
                    // The list is requested for the current culture, with descriptions, validity
                    // times, usage policies and extended properties included.
                    System.Collections.ObjectModel.Collection<TemplateInfo> listOfRMSTemplates
                                       = SafeNativeMethods.IpcGetTemplateList(null, // Application ID
                                                                             true, // Get descriptions
                                                                             true, // Get validaty time
                                                                             true, // Get usage policies
                                                                             true, // Get extended properties
                                                                             this, // Handle of owner window
                                                                             System.Globalization.CultureInfo.CurrentCulture,
                                                                             null);
                    if (listOfRMSTemplates.Count != 0)
                    {
                        foreach (TemplateInfo templateInfo in listOfRMSTemplates)
                        {
                            comboBoxRMSTemplates.Items.Add(templateInfo.Name);
                            // Template names key the dictionary, so of two templates sharing a
                            // name the later one's id is kept.
                            m_DictionaryOfRMSTemplates[templateInfo.Name] = templateInfo.TemplateId;
                        }
                    }
                }
                catch (InformationProtectionException exceptionInformationProtectionException)
                {
                    MessageBox.Show(exceptionInformationProtectionException.Message);
                }
            }
        }

        /// <summary>
        /// Lists templates through the helper executable with WOW64 file system redirection turned
        /// off for the calling thread, so system paths resolve to their 64-bit locations while it
        /// runs. A zero result shows m_stringErrorFromX64; otherwise the captured output is parsed
        /// into the list. Redirection is restored in finally only if disabling it succeeded, since
        /// ptr then holds the value to restore.
        /// </summary>
        private void PopulateRMSTemplateNamesIntoComboBoxOutOfProcessX64()
        {
            IntPtr ptr = new IntPtr();
            bool boolRedirectionDisabled = Wow64DisableWow64FsRedirection(ref ptr);

            try
            {
                if (GetRMSTemplatesX64() == 0)
                {
                    MessageBox.Show(m_stringErrorFromX64);
                }
                else
                {
                    ProcessRMSTemplatesX64();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (boolRedirectionDisabled)
                {
                    Wow64RevertWow64FsRedirection(ptr);
                }
            }
        }

        /// <summary>
        /// Runs secRMMRMSx32x64Shim.exe with "-w" from the AdminUtils\RMS folder under
        /// secRMMInstallationDirectory and captures its standard output. Returns the length of the
        /// trimmed output when the exit code is above 0; otherwise it returns 0 with
        /// m_stringErrorFromX64 set. For a missing folder or file the error names that path; for an
        /// exit code of 0 or less the error is the helper's output.
        /// </summary>
        private int GetRMSTemplatesX64()
        {
            int iReturn = 0;

            String stringFullPathToSecRMMRMSShim32Dir = secRMMInstallationDirectory + @"\AdminUtils\RMS\";
            String stringFileName = "secRMMRMSx32x64Shim.exe";

            if (Directory.Exists(stringFullPathToSecRMMRMSShim32Dir))
            {
                String stringFullPathToSecRMMRMSShim32 = stringFullPathToSecRMMRMSShim32Dir + stringFileName;

                if (File.Exists(stringFullPathToSecRMMRMSShim32))
                {
                    Process processSecRMMRMSx32x64Shim = new Process();

                    ProcessStartInfo piSecRMMRMSx32x64Shim = new ProcessStartInfo();
                    piSecRMMRMSx32x64Shim.CreateNoWindow = true;
                    piSecRMMRMSx32x64Shim.UseShellExecute = false;
                    piSecRMMRMSx32x64Shim.RedirectStandardOutput = true;
                    piSecRMMRMSx32x64Shim.FileName = stringFullPathToSecRMMRMSShim32;
                    piSecRMMRMSx32x64Shim.WindowStyle = ProcessWindowStyle.Hidden;
                    piSecRMMRMSx32x64Shim.Arguments = "-w";

                    System.Text.StringBuilder l_StringBuilderOutput = new System.Text.StringBuilder();

                    using (System.Threading.AutoResetEvent outputWaitHandle = new System.Threading.AutoResetEvent(false))
                    {
                        // Output arrives line by line on another thread. A null Data marks the end
                        // of the stream and signals the wait handle, so the code below knows every
                        // line is in the builder.
                        processSecRMMRMSx32x64Shim.OutputDataReceived += (sender, e) =>
                        {
                            if (e.Data == null)
                            {
                                outputWaitHandle.Set();
                            }
                            else
                            {
                                // AppendLine adds Environment.NewLine, so each line ends in
                                // "\r\n"; ProcessRMSTemplatesX64 splits on "\n" and trims, which
                                // removes the "\r".
                                l_StringBuilderOutput.AppendLine(e.Data);
                            }
                        };

                        processSecRMMRMSx32x64Shim.StartInfo = piSecRMMRMSx32x64Shim;
                        processSecRMMRMSx32x64Shim.Start();

                        // The handler is attached and Start has run before reading begins; reading
                        // asynchronously lets the helper keep writing while this thread waits.
                        processSecRMMRMSx32x64Shim.BeginOutputReadLine();

                        // Wait for Exit should fail on output from process stream too long, so let's do this:
                        bool boolExited = processSecRMMRMSx32x64Shim.WaitForExit(30000);
                        if (boolExited)
                        {
                            // After the exit, this waits up to another 30 seconds for the
                            // end-of-stream signal, so the builder is complete before it is read.
                            outputWaitHandle.WaitOne(30000);
                        }

                        // An exit code above 0 counts as success here, and the output then holds
                        // the template lines. Output "Finance~{1}" gives 11 as the return value.
                        if (processSecRMMRMSx32x64Shim.ExitCode > 0)
                        {
                            m_stringRMSTemplatesFromX64 = l_StringBuilderOutput.ToString().Trim();
                            iReturn = m_stringRMSTemplatesFromX64.Length;
                        }
                        else
                        {
                            m_stringErrorFromX64 = l_StringBuilderOutput.ToString().Trim();
                        }
                    }
                }
                else
                {
                    m_stringErrorFromX64 = stringFullPathToSecRMMRMSShim32 + " not found.";
                }
            }
            else
            {
                m_stringErrorFromX64 = stringFullPathToSecRMMRMSShim32Dir + " not found.";
            }

            return iReturn;
        }

        /// <summary>
        /// Parses m_stringRMSTemplatesFromX64, one "name~id" per line, into the list and the
        /// dictionary. Blank lines and lines that do not split into exactly two parts on "~" are
        /// skipped, so a name or id containing "~" drops that template.
        /// </summary>
        private void ProcessRMSTemplatesX64()
        {
            if (m_stringRMSTemplatesFromX64.Length != 0)
            {
                String[] arrayRMSTemplates = m_stringRMSTemplatesFromX64.Split(new String[] { "\n" }, StringSplitOptions.None);

                if (arrayRMSTemplates.Length != 0)
                {
                    for (int i = 0; i < arrayRMSTemplates.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(arrayRMSTemplates[i].Trim()))
                        {
                            String[] arrayKeyAndValue = arrayRMSTemplates[i].Trim().Split(new String[] { "~" }, StringSplitOptions.None);

                            if (arrayKeyAndValue.Length == 2)
                            {
                                // The list gets the name as split, while the dictionary key and id
                                // are trimmed: for "Finance ~ {1}" the entry is "Finance " and the
                                // key is "Finance". GetComboBoxRMSTemplateNamesValue trims the
                                // selected entry, so lookups still find the key.
                                comboBoxRMSTemplates.Items.Add(arrayKeyAndValue[0]);
                                m_DictionaryOfRMSTemplates[arrayKeyAndValue[0].Trim()] = arrayKeyAndValue[1].Trim();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the dialog with OK only when validation passes and the write returns 0. A
        /// non-zero result shows "Failed." and leaves the dialog open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (ValidateValues())
            {
                if (UpdateSecRMMRMSProperties() != 0)
                {
                    MessageBox.Show("Failed.");
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // None keeps the dialog open after a validation failure.
                DialogResult = DialogResult.None;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing a modally shown form this way gives it a Cancel result; nothing is written.
            Close();
        }

        /// <summary>
        /// True when nothing is set: the box is unchecked, user id and password are blank after
        /// trimming, and the template is empty or "N/A". UpdateSecRMMRMSProperties then stores null
        /// instead of a field string.
        /// </summary>
        private bool AllValuesCleared()
        {
            bool boolReturn = true;
            String stringComboBoxRMSTemplateNamesValue = GetComboBoxRMSTemplateNamesValue();

            if (checkBoxRMSAuthorization.CheckState != CheckState.Checked &&
                textBoxUserID.Text.Trim() == "" &&
                textBoxPassword.Text.Trim() == "" &&
                (stringComboBoxRMSTemplateNamesValue == "" || stringComboBoxRMSTemplateNamesValue == m_stringN_A))
            {
                // Do nothing.
            }
            else
            {
                boolReturn = false;
            }

            return boolReturn;
        }

        /// <summary>
        /// Only the template list and its label follow the box. The credential boxes stay enabled
        /// either way, so credentials can be entered while RMS is off.
        /// </summary>
        private void checkBoxRMSAuthorization_CheckStateChanged(object sender, EventArgs e)
        {
            if (checkBoxRMSAuthorization.CheckState == CheckState.Checked)
            {
                comboBoxRMSTemplates.Enabled = true;
                labelRMSTemplates.Enabled = true;
            }
            else
            {
                comboBoxRMSTemplates.Enabled = false;
                labelRMSTemplates.Enabled = false;
            }
        }

        /// <summary>
        /// Returns 0 without writing when the form matches the stored value; otherwise it returns
        /// the data source's result for the write. Unless all values are cleared, the text starts
        /// with the state. When a template or credentials are set, it goes on with "\n" and the
        /// template, "(id)" if the name is in the dictionary, "\n" and the user id, and "\n" and
        /// the Encrypt result.
        /// </summary>
        private UInt32 UpdateSecRMMRMSProperties()
        {
            uint iReturn = 0;
            String stringSecRMMPropertyValue = null;

            if(!UIValuesEqualWMIValues())
            {
                if (AllValuesCleared())
                {
                    stringSecRMMPropertyValue = null;
                }
                else
                {
                    // The stored state is "-1" for a checked box and "off" otherwise;
                    // SetFormControlValues reads "-1" back as checked.
                    String stringAuthorizationState = (checkBoxRMSAuthorization.CheckState == CheckState.Checked) ? "-1" : "off";
                    // With the box unchecked, the template is stored as "N/A" whatever the list
                    // shows.
                    String stringComboBoxRMSTemplateNamesValue = (stringAuthorizationState == "off") ? m_stringN_A : GetComboBoxRMSTemplateNamesValue();
                    String stringUserId = textBoxUserID.Text.Trim();
                    String stringPassword = textBoxPassword.Text.Trim();
                    String stringEncryptedPassword = "";
                    if (stringPassword.Length != 0)
                    {
                        // A blank password leaves its field empty; otherwise the Encrypt result is
                        // stored and is read back through Decrypt in ParsePropertyValue.
                        stringEncryptedPassword = Encrypt(stringPassword);
                    }

                    stringSecRMMPropertyValue = stringAuthorizationState;

                    // Box checked, "N/A" and no credentials gives "-1". Unchecked with a template
                    // still selected and no credentials gives "", because AllValuesCleared reads
                    // the list itself and returns false. Unchecked with bob and a password gives
                    // "off\nN/A\nbob\n" plus the encrypted password.
                    if (stringComboBoxRMSTemplateNamesValue == m_stringN_A || stringComboBoxRMSTemplateNamesValue.Length == 0)
                    {
                        if (stringUserId.Length == 0 && stringEncryptedPassword.Length == 0)
                        {
                            if (stringAuthorizationState == "off")
                            {
                                stringSecRMMPropertyValue = "";
                            }
                        }
                        else
                        {
                            if (stringComboBoxRMSTemplateNamesValue.Length == 0)
                            {
                                // An empty template with credentials is stored as a single space.
                                // ParsePropertyValue returns it as the template, and
                                // SetFormControlValues trims it away without selecting anything.
                                stringComboBoxRMSTemplateNamesValue = " ";
                            }

                            stringSecRMMPropertyValue += "\n";
                            stringSecRMMPropertyValue += stringComboBoxRMSTemplateNamesValue;

                            if (m_DictionaryOfRMSTemplates.Count != 0)
                            {
                                if (m_DictionaryOfRMSTemplates.ContainsKey(stringComboBoxRMSTemplateNamesValue))
                                {
                                    stringSecRMMPropertyValue += "(";
                                    stringSecRMMPropertyValue += m_DictionaryOfRMSTemplates[stringComboBoxRMSTemplateNamesValue];
                                    stringSecRMMPropertyValue += ")";
                                }
                            }

                            stringSecRMMPropertyValue += "\n";
                            stringSecRMMPropertyValue += stringUserId;

                            stringSecRMMPropertyValue += "\n";
                            stringSecRMMPropertyValue += stringEncryptedPassword;
                        }
                    }
                    else
                    {
                        if (stringComboBoxRMSTemplateNamesValue.Length == 0)
                        {
                            stringComboBoxRMSTemplateNamesValue = " ";
                        }

                        // For example, checked with "Finance" mapped to "{1}" and user bob gives
                        // "-1\nFinance({1})\nbob\n" plus the encrypted password.
                        // SetFormControlValues later cuts at "({" to reselect "Finance".
                        stringSecRMMPropertyValue += "\n";
                        stringSecRMMPropertyValue += stringComboBoxRMSTemplateNamesValue;

                        if (m_DictionaryOfRMSTemplates.Count != 0)
                        {
                            if (m_DictionaryOfRMSTemplates.ContainsKey(stringComboBoxRMSTemplateNamesValue))
                            {
                                stringSecRMMPropertyValue += "(";
                                stringSecRMMPropertyValue += m_DictionaryOfRMSTemplates[stringComboBoxRMSTemplateNamesValue];
                                stringSecRMMPropertyValue += ")";
                            }
                        }
                        
                        stringSecRMMPropertyValue += "\n";
                        stringSecRMMPropertyValue += stringUserId;

                        stringSecRMMPropertyValue += "\n";
                        stringSecRMMPropertyValue += stringEncryptedPassword;

                    }
                }

                // A null value here stands for all values cleared; what is stored for it is up to
                // SetSecRMMProperty.
                iReturn = m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(m_stringPropertyName, stringSecRMMPropertyValue);
            }

            return iReturn;
        }

        /// <summary>
        /// Resets the controls only, and nothing is stored until OK. Unchecking raises
        /// CheckStateChanged, which disables the template list, and setting Text to "N/A" on the
        /// drop-down list selects that entry.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            checkBoxRMSAuthorization.CheckState = CheckState.Unchecked;
            comboBoxRMSTemplates.Text = m_stringN_A;
            textBoxUserID.Text = "";
            textBoxPassword.Text = "";
        }

        /// <summary>
        /// Stops at the first failure and focuses the field to fix. User id and password must be
        /// both set or both blank, and any template other than "N/A" or empty needs both. The
        /// template rule applies even when the box is unchecked and the list is disabled.
        /// </summary>
        private bool ValidateValues()
        {
            bool boolReturn = true;

            if(textBoxUserID.Text.Trim().Length != 0 && textBoxPassword.Text.Trim().Length == 0)
            {
                boolReturn = false;
                textBoxPassword.Focus();

                MessageBox.Show("Please specify a value for the Password.");
            }

            if(boolReturn)
            {
                if (textBoxPassword.Text.Trim().Length != 0 && textBoxUserID.Text.Trim().Length == 0)
                {
                    boolReturn = false;
                    textBoxUserID.Focus();

                    MessageBox.Show("Please specify a value for the UserID.");
                }
            }

            if (boolReturn)
            {
                String stringComboBoxRMSTemplateNamesValue = GetComboBoxRMSTemplateNamesValue();
                if (stringComboBoxRMSTemplateNamesValue != m_stringN_A && stringComboBoxRMSTemplateNamesValue.Length != 0)
                {
                    if (textBoxUserID.Text.Trim().Length == 0)
                    {
                        boolReturn = false;
                        textBoxUserID.Focus();

                        MessageBox.Show("Please specify a value for the UserID.");
                    }

                    if (boolReturn)
                    {
                        if (textBoxPassword.Text.Trim().Length == 0)
                        {
                            boolReturn = false;
                            textBoxPassword.Focus();

                            MessageBox.Show("Please specify a value for the Password.");
                        }
                    }
                }
            }

            return boolReturn;
        }

        /// <summary>
        /// True only when user id and password are both non-blank after trimming; the Test button
        /// uses it because the test needs credentials even with "N/A".
        /// </summary>
        private bool ValidValues()
        {
            bool boolReturn = false;

            if( textBoxUserID.Text.Trim().Length != 0 && textBoxPassword.Text.Trim().Length != 0)
            {
                boolReturn = true;
            }

            return boolReturn;
        }

        /// <summary>
        /// Prepares a test file and runs SecRMMWMISafeCopy.TestRMSConnection with it. The
        /// installation folder and its AdminUtils\RMS\Cache folder must exist, and a subfolder
        /// named by the current Windows user's SID string is created if needed. Any earlier
        /// RMSTestConnection.txt and .ptxt are deleted and a three-line .txt is written, so each
        /// run starts fresh. Each failed precondition shows its own message and returns false
        /// without running the test.
        /// </summary>
        private bool TestRMSConnection()
        {
            bool boolReturn = true;
            String stringTestFilePath = null;
            String stringUserId = null;

            String stringInstallationDirectoryName = secRMMInstallationDirectory;
            if (Directory.Exists(stringInstallationDirectoryName))
            {
                String stringRMSCacheDirectoryName = stringInstallationDirectoryName + @"\AdminUtils\RMS\Cache\";
                if (Directory.Exists(stringRMSCacheDirectoryName))
                {
                    // The SID string, not the typed user id, names the cache folder and is passed
                    // as the third argument of the test call.
                    stringUserId = System.Security.Principal.WindowsIdentity.GetCurrent().User.ToString();

                    stringRMSCacheDirectoryName = stringRMSCacheDirectoryName + stringUserId;

                    if (!Directory.Exists(stringRMSCacheDirectoryName))
                    {
                        Directory.CreateDirectory(stringRMSCacheDirectoryName);
                    }

                    // The check repeats after creation, so a folder that still does not exist is
                    // reported instead of written to.
                    if (Directory.Exists(stringRMSCacheDirectoryName))
                    {
                        stringTestFilePath = stringRMSCacheDirectoryName + @"\" + "RMSTestConnection.txt";
                        String stringTestFilePathEncrypted = stringRMSCacheDirectoryName + @"\" + "RMSTestConnection.ptxt";

                        if (File.Exists(stringTestFilePath))
                        {
                            File.Delete(stringTestFilePath);
                        }

                        if (File.Exists(stringTestFilePathEncrypted))
                        {
                            File.Delete(stringTestFilePathEncrypted);
                        }
                        
                        String[] stringLines = { "First line", "Second line", "Third line" };
                        File.WriteAllLines(stringTestFilePath, stringLines);

                        if (!File.Exists(stringTestFilePath))
                        {
                            MessageBox.Show("File " + stringTestFilePath + " was not found.  Test cannot run.",
                                    "secRMM test RMS connection", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            boolReturn = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Directory " + stringRMSCacheDirectoryName + " was not found.  Test cannot run.",
                                    "secRMM test RMS connection", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        boolReturn = false;
                    }
                }
                else
                {
                    MessageBox.Show("Directory " + stringRMSCacheDirectoryName + " was not found.  Test cannot run.",
                                    "secRMM test RMS connection", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    boolReturn = false;
                }
            }
            else
            {
                MessageBox.Show("Directory " + stringInstallationDirectoryName + " was not found.  Test cannot run.",
                                    "secRMM test RMS connection", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                boolReturn = false;
            }

            if (boolReturn)
            {
                String stringErrorMessage = null;

                String stringComboBoxRMSTemplateNamesValue = GetComboBoxRMSTemplateNamesValue();
                // As when saving, the template name gets "(id)" appended when it is in the
                // dictionary, so "Finance" becomes "Finance({1})". A name not in the dictionary,
                // such as "N/A", is passed unchanged.
                if (m_DictionaryOfRMSTemplates.Count != 0)
                {
                    if (m_DictionaryOfRMSTemplates.ContainsKey(stringComboBoxRMSTemplateNamesValue))
                    {
                        String stringGuid = m_DictionaryOfRMSTemplates[stringComboBoxRMSTemplateNamesValue];
                        stringComboBoxRMSTemplateNamesValue += "(";
                        stringComboBoxRMSTemplateNamesValue += stringGuid;
                        stringComboBoxRMSTemplateNamesValue += ")";
                    }
                }

                SecRMMWMISafeCopy safeCopy = new SecRMMWMISafeCopy();

                boolReturn = safeCopy.TestRMSConnection(textBoxUserID.Text.Trim(),
                                                        textBoxPassword.Text.Trim(),
                                                        stringUserId,
                                                        stringComboBoxRMSTemplateNamesValue,
                                                        stringTestFilePath, out stringErrorMessage);

                // A false result shows an error icon. A true result is also shown as an error when
                // the message contains "Could not", or when it is empty, in which case "Could not
                // execute test." replaces it.
                MessageBoxIcon icon = MessageBoxIcon.Information;
                if (!boolReturn)
                {
                    icon = MessageBoxIcon.Error;
                }
                else
                {
                    if (!String.IsNullOrEmpty(stringErrorMessage))
                    {
                        if (stringErrorMessage.IndexOf("Could not") != -1)
                        {
                            icon = MessageBoxIcon.Error;
                        }
                    }
                    else
                    {
                        icon = MessageBoxIcon.Error;
                        stringErrorMessage = "Could not execute test.";
                    }
                }

                MessageBox.Show(stringErrorMessage,
                                        "secRMM test RMS connection", MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
            }

            return boolReturn;
        }

        /// <summary>
        /// Reports whether the form matches the stored value, read fresh from the data source. The
        /// box maps to "on" or "" and is compared case-insensitively with the stored state, as are
        /// the template and the user id. The password is compared ordinally with the decrypted
        /// stored one. An empty or null stored value returns false, so saving then always writes.
        /// </summary>
        private bool UIValuesEqualWMIValues()
        {
            bool boolReturn = false;

            String stringFormRMSAuthorization = (checkBoxRMSAuthorization.CheckState == CheckState.Checked) ? "on" : "";
            String stringFormRMSTemplate = GetComboBoxRMSTemplateNamesValue();
            String stringFormRMSUserID = textBoxUserID.Text.Trim();
            String stringFormRMSPassword = textBoxPassword.Text.Trim();

            String stringFullSecRMMPropertyValue = m_SecRMMPropertiesBaseDataSource.GetSecRMMProperty(m_stringPropertyName);
            if (!String.IsNullOrEmpty(stringFullSecRMMPropertyValue))
            {
                String stringSettingsAuthorization = null;
                String stringSettingsRMSTemplate = null;
                String stringSettingsUserId = null;
                String stringSettingsPassword = null;

                ParsePropertyValue(stringFullSecRMMPropertyValue, out stringSettingsAuthorization,
                                                                  out stringSettingsRMSTemplate, 
                                                                  out stringSettingsUserId, 
                                                                  out stringSettingsPassword);

                if (stringFormRMSAuthorization.Equals(stringSettingsAuthorization, StringComparison.InvariantCultureIgnoreCase) &&
                    stringFormRMSTemplate.Equals(stringSettingsRMSTemplate, StringComparison.InvariantCultureIgnoreCase) &&
                     stringFormRMSUserID.Equals(stringSettingsUserId, StringComparison.InvariantCultureIgnoreCase) &&
                      stringFormRMSPassword.Equals(stringSettingsPassword))
                {
                    boolReturn = true;
                }
            }

            return boolReturn;
        }

        /// <summary>
        /// Returns the selected entry's text, or the list's Text when nothing is selected, trimmed;
        /// a null turns into "N/A". An empty result is treated like "N/A" by AllValuesCleared,
        /// ValidateValues and UpdateSecRMMRMSProperties.
        /// </summary>
        private String GetComboBoxRMSTemplateNamesValue()
        {
            String stringReturn = "";

            if(comboBoxRMSTemplates.SelectedItem != null)
            {
                stringReturn = comboBoxRMSTemplates.SelectedItem.ToString();
            }
            else
            {
                stringReturn = comboBoxRMSTemplates.Text;
            }

            if(stringReturn == null)
            {
                stringReturn = m_stringN_A;
            }
            
            return stringReturn.Trim();
        }

        /// <summary>
        /// Runs the test only when both credentials are set, validation passes and some template
        /// text is present; "N/A" counts as present. The status label and cursor are restored in
        /// finally.
        /// </summary>
        private void buttonTestConnection_Click(object sender, EventArgs e)
        {
            if(ValidValues() && ValidateValues())
            {
                if (GetComboBoxRMSTemplateNamesValue().Length != 0)
                {
                    try
                    {
                        labelStatusMessage.Text = "Test in progress, please wait...";

                        Cursor.Current = Cursors.WaitCursor;

                        TestRMSConnection();
                    }
                    finally
                    {
                        labelStatusMessage.Text = "";

                        Cursor.Current = Cursors.Default;
                    }
                }
                else
                {
                    comboBoxRMSTemplates.Focus();
                    MessageBox.Show("Please specify a RMS template to use for the test.");
                }
            }
            else
            {
                // When ValidValues passed but ValidateValues failed, ValidateValues has already
                // shown its message, and both checks below find text, so nothing more is shown.
                if(textBoxUserID.Text.Trim().Length == 0)
                {
                    textBoxUserID.Focus();

                    MessageBox.Show("Please specify a value for the UserID.");
                }
                else if (textBoxPassword.Text.Trim().Length == 0)
                {
                    textBoxPassword.Focus();
                    MessageBox.Show("Please specify a value for the Password.");
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
           
            // The components container is disposed only when disposing and non-null; base.Dispose
            // then handles the form and its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Wow64DisableWow64FsRedirection stores the previous redirection state in ptr, and that
        /// same value must be passed to Wow64RevertWow64FsRedirection to restore it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support. 
        /// Do not change the content of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMRMS));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelEditMode = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelRMSTemplates = new System.Windows.Forms.Label();
            this.comboBoxRMSTemplates = new System.Windows.Forms.ComboBox();
            this.checkBoxRMSAuthorization = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxUserID = new System.Windows.Forms.TextBox();
            this.labelUserID = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonTestConnection = new System.Windows.Forms.Button();
            this.labelStatusMessage = new System.Windows.Forms.Label();
            this.buttonClear = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(115, 279);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(34, 279);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 12;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelEditMode
            // 
            this.labelEditMode.AutoSize = true;
            this.labelEditMode.Location = new System.Drawing.Point(12, 9);
            this.labelEditMode.Name = "labelEditMode";
            this.labelEditMode.Size = new System.Drawing.Size(35, 13);
            this.labelEditMode.TabIndex = 18;
            this.labelEditMode.Text = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelRMSTemplates);
            this.groupBox1.Controls.Add(this.comboBoxRMSTemplates);
            this.groupBox1.Controls.Add(this.checkBoxRMSAuthorization);
            this.groupBox1.Location = new System.Drawing.Point(12, 34);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(1);
            this.groupBox1.Size = new System.Drawing.Size(285, 104);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Allow RMS Files Only";
            // 
            // labelRMSTemplates
            // 
            this.labelRMSTemplates.AutoSize = true;
            this.labelRMSTemplates.Location = new System.Drawing.Point(15, 49);
            this.labelRMSTemplates.Name = "labelRMSTemplates";
            this.labelRMSTemplates.Size = new System.Drawing.Size(259, 13);
            this.labelRMSTemplates.TabIndex = 2;
            this.labelRMSTemplates.Text = "Use RMS Template if file not already RMS encrypted:";
            // 
            // comboBoxRMSTemplates
            // 
            this.comboBoxRMSTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRMSTemplates.Location = new System.Drawing.Point(14, 68);
            this.comboBoxRMSTemplates.Margin = new System.Windows.Forms.Padding(1);
            this.comboBoxRMSTemplates.Name = "comboBoxRMSTemplates";
            this.comboBoxRMSTemplates.Size = new System.Drawing.Size(260, 21);
            this.comboBoxRMSTemplates.TabIndex = 0;
            // 
            // checkBoxRMSAuthorization
            // 
            this.checkBoxRMSAuthorization.AutoSize = true;
            this.checkBoxRMSAuthorization.Location = new System.Drawing.Point(14, 23);
            this.checkBoxRMSAuthorization.Name = "checkBoxRMSAuthorization";
            this.checkBoxRMSAuthorization.Size = new System.Drawing.Size(40, 17);
            this.checkBoxRMSAuthorization.TabIndex = 1;
            this.checkBoxRMSAuthorization.Text = "On";
            this.checkBoxRMSAuthorization.UseVisualStyleBackColor = true;
            this.checkBoxRMSAuthorization.CheckStateChanged += new System.EventHandler(this.checkBoxRMSAuthorization_CheckStateChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxUserID);
            this.groupBox2.Controls.Add(this.labelUserID);
            this.groupBox2.Controls.Add(this.labelPassword);
            this.groupBox2.Controls.Add(this.textBoxPassword);
            this.groupBox2.Controls.Add(this.buttonTestConnection);
            this.groupBox2.Location = new System.Drawing.Point(13, 150);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(1);
            this.groupBox2.Size = new System.Drawing.Size(284, 108);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "RMS Server Connection Credentials";
            // 
            // textBoxUserID
            // 
            this.textBoxUserID.Location = new System.Drawing.Point(74, 17);
            this.textBoxUserID.Name = "textBoxUserID";
            this.textBoxUserID.Size = new System.Drawing.Size(199, 20);
            this.textBoxUserID.TabIndex = 1;
            // 
            // labelUserID
            // 
            this.labelUserID.AutoSize = true;
            this.labelUserID.Location = new System.Drawing.Point(12, 20);
            this.labelUserID.Name = "labelUserID";
            this.labelUserID.Size = new System.Drawing.Size(43, 13);
            this.labelUserID.TabIndex = 1;
            this.labelUserID.Text = "UserID:";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(12, 49);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(74, 46);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(199, 20);
            this.textBoxPassword.TabIndex = 2;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.Location = new System.Drawing.Point(109, 75);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(75, 23);
            this.buttonTestConnection.TabIndex = 15;
            this.buttonTestConnection.Text = "Test";
            this.buttonTestConnection.UseVisualStyleBackColor = true;
            this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
            // 
            // labelStatusMessage
            // 
            this.labelStatusMessage.AutoSize = true;
            this.labelStatusMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelStatusMessage.Location = new System.Drawing.Point(16, 262);
            this.labelStatusMessage.Name = "labelStatusMessage";
            this.labelStatusMessage.Size = new System.Drawing.Size(75, 13);
            this.labelStatusMessage.TabIndex = 20;
            this.labelStatusMessage.Text = "one, two three";
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(196, 279);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 25;
            this.buttonClear.Text = "Clear All";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // FormForSecRMMRMS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(309, 311);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.labelStatusMessage);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.labelEditMode);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormForSecRMMRMS";
            this.Text = "SecRMM RMS";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Controls created in InitializeComponent. The template list is a drop-down list, so only
        /// its entries can be chosen, and the password box masks its text.
        /// </summary>
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelEditMode;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxRMSAuthorization;
        private System.Windows.Forms.Label labelRMSTemplates;
        private System.Windows.Forms.ComboBox comboBoxRMSTemplates;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxUserID;
        private System.Windows.Forms.Label labelUserID;
        private System.Windows.Forms.Label labelStatusMessage;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button buttonTestConnection;
        private System.Windows.Forms.Button buttonClear;
    }
}
