/*
 * Edits the RequireAzureVC setting in a WinForms dialog, and can run an external helper to test or
 * issue an Azure credential. Initialize fills the method list, then SetFormControlValues loads the
 * stored newline-separated value into the controls through ParsePropertyValue. OK takes one of two
 * paths: if every field is cleared it writes a null value, otherwise it validates the fields and
 * writes them back through UpdateSecRMMAzureVCProperties. That method skips the write when
 * UIValuesEqualWMIValues finds the stored value already matches. Test and Issue build a quoted
 * argument line and run secRMMGetAzureVC.exe, whose output comes back through two message fields
 * that CallSecRMMGetAzureVC shows and then resets.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Management;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;


namespace Privoria.ManagementConsole.SecRMM
{
    /// <summary>
    /// Dialog for one property. The password, secret or certificate text is stored encrypted and
    /// decrypted when read back, using the inherited Encrypt and Decrypt.
    /// </summary>
    public class FormForSecRMMRequireAzureVC : SecRMMFormBaseClass
    {
        /// <summary>
        /// Key passed to both GetSecRMMProperty and SetSecRMMProperty, so every read and write in
        /// this form addresses the same setting.
        /// </summary>
        public const string m_stringPropertyName = "RequireAzureVC";
        string m_stringSecRMMPropertyName;
        string m_stringSecRMMPropertyValue;
        /// <summary>
        /// Filled by CallSecRMMGetAzureVC2 with the helper's trimmed output (exit code 0) or with
        /// an error text. CallSecRMMGetAzureVC reads it, then sets it back to null after each run;
        /// the error field below works the same way.
        /// </summary>
        string m_stringTestConnectionSucceededMessage;
        string m_stringTestConnectionErrorMessage;
        /// <summary>
        /// Always written as the second stored line and compared case-insensitively with it in
        /// UIValuesEqualWMIValues; no control edits it.
        /// </summary>
        private const string m_stringDataSourceAzure = "Azure";
        /// <summary>
        /// These three strings are both the combo box items and the values stored on the third
        /// line, so a stored method must match one exactly for FindStringExact to reselect it.
        /// </summary>
        public const string m_stringAuthorizationUserIdPassword = "UserIdPassword";
        public const string m_stringAuthorizationApplicationSecret = "AppSecret";
        public const string m_stringAuthorizationCertificate = "Certificate";
        /// <summary>
        /// Set by the Test and Issue click handlers just before CallSecRMMGetAzureVC, which reads
        /// it to pick the helper's first argument and to decide whether a result box is shown.
        /// </summary>
        _enumExecutionMode m_enumExecutionMode;
        private Label labelEditMode;
        private IContainer components = null;
        private CheckBox checkBoxSecRMMPropertyValue;
        private GroupBox groupBox2;
        private Label labelConnectionMethod;
        private ComboBox comboBoxAuthorizationMethod;
        private TextBox textBoxTenantID;
        private Label labelStatusMessage;
        private TextBox textBoxApplicationID;
        private Label labelApplicationID;
        private Label labelTenantID;
        private TextBox textBoxUserID;
        private Label labelUserID;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonTestConnectionAzureVC;
        private Button buttonClear;
        private Button buttonCancel;
        private Button buttonOK;
        private Label labelDID;
        private TextBox textBoxDID;
        private Button buttonIssueCredential;
        private TextBox textBoxManifest;
        private Label labelManifest;

       

        /// <summary>
        /// Keeps the data source that UpdateSecRMMAzureVCProperties and UIValuesEqualWMIValues use to
        /// write and read the property.
        /// </summary>
        public FormForSecRMMRequireAzureVC(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
        {
            // Must run first: every control field is null until the designer code creates it.
            InitializeComponent();
            m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
        }

        /// <summary>
        /// Items are added before SetFormControlValues because FindStringExact there searches this
        /// list; with an empty list every lookup would return -1.
        /// </summary>
        public void Initialize(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
        {
            // The status label starts with designer placeholder text, so it is emptied here before
            // anything is shown.
            SetLabelEditModeText(labelEditMode);
            labelStatusMessage.Text = "";

            m_stringSecRMMPropertyName = stringSecRMMPropertyName_in;
            m_stringSecRMMPropertyValue = stringSecRMMPropertyValue_in;
            comboBoxAuthorizationMethod.Items.Add(m_stringAuthorizationUserIdPassword);
            comboBoxAuthorizationMethod.Items.Add(m_stringAuthorizationApplicationSecret);
            comboBoxAuthorizationMethod.Items.Add(m_stringAuthorizationCertificate);

            SetFormControlValues();
        }
       
        private void SetFormControlValues()
        {
            // Defaults used when no value is stored: unchecked box and empty fields, with the
            // method falling back to AppSecret below.
            bool l_boolRequireAzureVC = false;
            string l_stringRequireAzureVCDataSourceValue = null;
            string l_stringAuthorizationMethodValue = null;
            string l_stringTenantIdValue = null;
            string l_stringApplicationIdValue = null;
            string l_stringDIDValue = null;
            string l_stringManifestValue = null;
            string l_stringUserIdValue = null;
            string l_stringPasswordValue = null;



            // Set the check box rights depending upon the string value
            if (!string.IsNullOrEmpty(m_stringSecRMMPropertyValue))
            {
                // ParsePropertyValue assigns the same defaults itself, so skipping it on an empty
                // value gives the same result as calling it.
                ParsePropertyValue(m_stringSecRMMPropertyValue, out l_boolRequireAzureVC, out l_stringRequireAzureVCDataSourceValue, out l_stringAuthorizationMethodValue, out l_stringTenantIdValue, out l_stringApplicationIdValue, out l_stringDIDValue, out l_stringManifestValue, out l_stringUserIdValue, out l_stringPasswordValue);
                }
            if (l_boolRequireAzureVC)
            {
                checkBoxSecRMMPropertyValue.Checked = true;
            }
            if (!string.IsNullOrEmpty(l_stringAuthorizationMethodValue))
            {
                // Setting the index raises comboBoxAuthorizationMethod_SelectedIndexChanged, which
                // empties the password box, so the password has to be filled after this step, as
                // it is below. A stored method that is not in the list gives -1, which leaves
                // nothing selected.
                comboBoxAuthorizationMethod.SelectedIndex = comboBoxAuthorizationMethod.FindStringExact(l_stringAuthorizationMethodValue);
            }
            else
            {
                // Default to Application Secret
                comboBoxAuthorizationMethod.SelectedIndex = comboBoxAuthorizationMethod.FindStringExact(m_stringAuthorizationApplicationSecret);
            }
            if (!string.IsNullOrEmpty(l_stringTenantIdValue))
            {
                // Tenant and application IDs are trimmed on load. The other fields are shown as
                // stored, and UpdateSecRMMAzureVCProperties already trimmed them when it saved
                // them.
                textBoxTenantID.Text = l_stringTenantIdValue.Trim();
            }
            if (!string.IsNullOrEmpty(l_stringApplicationIdValue))
            {
                textBoxApplicationID.Text = l_stringApplicationIdValue.Trim();
            }
            if (!string.IsNullOrEmpty(l_stringDIDValue))
            {
                textBoxDID.Text = l_stringDIDValue;
            }
            if (!string.IsNullOrEmpty(l_stringManifestValue))
            {
                textBoxManifest.Text = l_stringManifestValue;
            }
            if (!string.IsNullOrEmpty(l_stringUserIdValue))
            {
                textBoxUserID.Text = l_stringUserIdValue;
            }
            if (!string.IsNullOrEmpty(l_stringPasswordValue))
            {
                // This is already the decrypted text from ParsePropertyValue, or the raw stored
                // text when Decrypt gave null.
                textBoxPassword.Text = l_stringPasswordValue;
            }
            checkBoxSecRMMPropertyValue.Focus();
        }
        private int ParsePropertyValue(string stringSecRMMPropertyValue_in, out bool boolRequireAzureVC_out, out string stringRequireAzureVCDataSource_out , out string stringAuthorizationMethod_out, out string stringTenantId_out, out string stringApplicationId_out, out string stringDID_out, out string stringManifest_out, out string stringUserId_out, out string stringPassword_out)
        {
            int intValueParsed = 0;

            // Every out parameter is assigned first, so a null or empty input still returns all
            // defaults.
            boolRequireAzureVC_out = false;
            stringRequireAzureVCDataSource_out = null;
            stringAuthorizationMethod_out = null;
            stringTenantId_out = null;
            stringApplicationId_out = null;
            stringDID_out = null;
            stringManifest_out = null;
            stringUserId_out = null;
            stringPassword_out = null;
            // Set the check box rights depending upon the string value
            if (stringSecRMMPropertyValue_in != null && stringSecRMMPropertyValue_in.Length > 0)
            {
                // StringSplitOptions.None keeps empty lines, so positions stay fixed even when a
                // middle field is blank.
                string[] stringArray1 = stringSecRMMPropertyValue_in.Split(new string[] { "\n" }, StringSplitOptions.None);
                int l_intCount = 0;
                if (stringArray1.Length > 0)
                {
                    // A substring test, not an exact match: "on", "On" and "-1" all set the flag,
                    // and an empty first line leaves it false.
                    if (stringArray1[l_intCount].IndexOf("on", StringComparison.InvariantCultureIgnoreCase) != -1
                    || stringArray1[l_intCount].IndexOf("-1", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        boolRequireAzureVC_out = true;
                    }
                }
                // Each field moves the index on by one and checks the array length first, so a
                // value with fewer lines just stops filling outputs instead of indexing past the
                // end.
                l_intCount++;
                if (stringArray1.Length > 1 && !string.IsNullOrEmpty(stringArray1[l_intCount]))
                {
                    stringRequireAzureVCDataSource_out = stringArray1[l_intCount];
                    intValueParsed++;
                }
                l_intCount++;
                if (stringArray1.Length > 2 && !string.IsNullOrEmpty(stringArray1[l_intCount]))
                {
                    stringAuthorizationMethod_out = stringArray1[l_intCount];
                    intValueParsed++;
                }
                l_intCount++;
                if (stringArray1.Length > 3 && !string.IsNullOrEmpty(stringArray1[l_intCount]))
                {
                    stringTenantId_out = stringArray1[l_intCount];
                    intValueParsed++;
                }
                l_intCount++;
                if (stringArray1.Length > 4 && !string.IsNullOrEmpty(stringArray1[l_intCount]))
                {
                    stringApplicationId_out = stringArray1[l_intCount];
                    intValueParsed++;
                }
                l_intCount++;
                if (stringArray1.Length > 5 && !string.IsNullOrEmpty(stringArray1[l_intCount]))
                {
                    stringDID_out = stringArray1[l_intCount];
                    intValueParsed++;
                }
                l_intCount++;
                if (stringArray1.Length > 6 && !string.IsNullOrEmpty(stringArray1[l_intCount]))
                {
                    stringManifest_out = stringArray1[l_intCount];
                    intValueParsed++;
                }
                l_intCount++;
                if (stringArray1.Length > 7 && !string.IsNullOrEmpty(stringArray1[l_intCount]))
                {
                    stringUserId_out = stringArray1[l_intCount];
                    intValueParsed++;
                }
                l_intCount++;
                if (stringArray1.Length > 8 && !string.IsNullOrEmpty(stringArray1[l_intCount]))
                {
                    // The ninth line holds the Encrypt output written by
                    // UpdateSecRMMAzureVCProperties.
                    string stringPasswordValue2 = Decrypt(stringArray1[l_intCount]);
                    if (stringPasswordValue2 == null)
                    {
                        // Must be prior to encrypted password piece, so just pass it back raw
                        stringPasswordValue2 = stringArray1[l_intCount];
                    }
                    stringPassword_out = stringPasswordValue2;

                    intValueParsed++;
                }
            }
            return intValueParsed;
        }
        private void FormForSecRMMRequireAzureVC_SizeChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// With every text box blank and the box unchecked, the setting is written without
        /// validation. Otherwise buttonOK_SetValue runs the full validation, which also requires
        /// the box to be checked.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (AllValuesCleared())
            {
                // UpdateSecRMMAzureVCProperties writes null here when the stored value differs.
                // Its return is not checked, so the dialog closes either way.
                UpdateSecRMMAzureVCProperties();
                DialogResult = DialogResult.OK;
            }
            else
            {
                buttonOK_SetValue();
            }
        }
        private void buttonOK_SetValue()
        {
            // false marks a save rather than a test, so ValidateMainCheckBox also demands the ON
            // box.
            if (ValidateValues(false) == true)
            {
                // A nonzero result comes from SetSecRMMProperty. 0 also covers the case where
                // nothing was written because the stored value already matched.
                if (UpdateSecRMMAzureVCProperties() != 0)
                {
                    // DialogResult is not set on this path, so the dialog stays open after the
                    // message.
                    MessageBox.Show("Failed.");
                }
                else
                {

                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // None keeps the dialog open so the user can correct the field that failed
                // validation.
                DialogResult = DialogResult.None;
            }
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing anything from the current fields.
            Close();
        }


        private void buttonClear_Click(object sender, EventArgs e)
        {
            // After this every text box is empty and the box unchecked, so AllValuesCleared is
            // true and OK writes null instead of validating.
            checkBoxSecRMMPropertyValue.CheckState = CheckState.Unchecked;
            comboBoxAuthorizationMethod.Text = "";
            textBoxTenantID.Text = "";
            textBoxApplicationID.Text = "";
            textBoxDID.Text = "";
            textBoxManifest.Text = "";
            textBoxUserID.Text = "";
            textBoxPassword.Text = "";
        }
        /// <summary>
        /// The combo box is not tested, so a selected method with empty text boxes and an unchecked
        /// box still counts as cleared. Text made only of whitespace counts as empty.
        /// </summary>
        private bool AllValuesCleared()
        {
            if((checkBoxSecRMMPropertyValue.CheckState == CheckState.Checked) ||
                (textBoxTenantID.Text.Trim() != "") || (textBoxApplicationID.Text.Trim() != "") || (textBoxDID.Text.Trim() != "")
                || (textBoxManifest.Text.Trim() != "") || (textBoxUserID.Text.Trim() != "") || (textBoxPassword.Text.Trim() != ""))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns 0 when nothing needed writing, otherwise the SetSecRMMProperty result. What it
        /// writes is either null (all cleared) or the nine-line text that ParsePropertyValue reads.
        /// </summary>
        private uint UpdateSecRMMAzureVCProperties()
        {
            // Stays 0 when the stored value already matches the UI, in which case no write
            // happens.
            uint uintReturn = 0;

            if (UIValuesEqualWMIValues() == false)
            {
                // Remains null when every field is cleared, and that null is what gets written to
                // the property.
                string l_stringValue = null;
            // Build the message
            if(AllValuesCleared() == false)
            {
                string stringAuthorizationMethodValue = comboBoxAuthorizationMethod.Text.Trim();
                string stringTenantIdValue = textBoxTenantID.Text.Trim();
                string stringApplicationIdValue = textBoxApplicationID.Text.Trim();
                string stringDIDValue = textBoxDID.Text.Trim();
                string stringManifestValue =  textBoxManifest.Text.Trim();
                string stringUserIdValue = textBoxUserID.Text.Trim();
                string stringPasswordValue = textBoxPassword.Text.Trim();  
                string l_stringEncryptedPassword = "";
                // An empty password stores an empty ninth line rather than the Encrypt output for
                // an empty string.
                if (stringPasswordValue.Length > 0)
                {
                    l_stringEncryptedPassword = Encrypt(stringPasswordValue);
                }

                // Lines follow ParsePropertyValue's order, and the flag line is either "on" or
                // empty. Example: checked box, AppSecret, tenant t, app a, DID d, manifest m, user
                // NA and secret s give "on\nAzure\nAppSecret\nt\na\nd\nm\nNA\n" followed by
                // Encrypt("s").
                l_stringValue = "";
                if (checkBoxSecRMMPropertyValue.CheckState == CheckState.Checked)
                {
                    l_stringValue += "on";
                }
                l_stringValue += "\n";
                l_stringValue += m_stringDataSourceAzure;
                l_stringValue += "\n";
                l_stringValue += stringAuthorizationMethodValue;
                l_stringValue += "\n";
                l_stringValue += stringTenantIdValue;
                l_stringValue += "\n";
                l_stringValue += stringApplicationIdValue;
                l_stringValue += "\n";
                l_stringValue += stringDIDValue;
                l_stringValue += "\n";
                l_stringValue += stringManifestValue;
                l_stringValue += "\n";
                l_stringValue += stringUserIdValue;
                l_stringValue += "\n";
                l_stringValue += l_stringEncryptedPassword;
            }

            // Runs both for a built value and for the null of a cleared form; the result goes back
            // to buttonOK_SetValue.
            uintReturn = m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(m_stringPropertyName, l_stringValue);
            }
            return uintReturn;
        }


        /// <summary>
        /// Compares the values in the UI fields to the values in WMI
        /// If there is a match then this function will return true
        /// </summary>
        /// <returns>BOOL (true if values match)</returns>
        private bool UIValuesEqualWMIValues()
        {
            // Starts false, so a missing or empty stored value always reports a difference and
            // forces a write.
            bool boolReturn = false;

            // Get UI values
            bool bCheckBoxChecked = checkBoxSecRMMPropertyValue.Checked;
            string l_stringDataSourceAzure = m_stringDataSourceAzure;
            // Not trimmed, unlike the text boxes; the drop-down list style only allows the three
            // exact method names.
            string l_stringAuthorizationMethodValue = comboBoxAuthorizationMethod.Text;
            string l_stringTenantIdValue = textBoxTenantID.Text.Trim();
            string l_stringApplicationIdValue = textBoxApplicationID.Text.Trim();
            string l_stringDIDValue = textBoxDID.Text.Trim();
            string l_stringManifestValue = textBoxManifest.Text.Trim();
            string l_stringUserIdValue = textBoxUserID.Text.Trim();
            string l_stringPasswordValue = textBoxPassword.Text.Trim();
            // Mirrors the "NA" that ValidValues2 writes for the other methods, so an AppSecret or
            // Certificate setup compares by that placeholder, whatever the hidden user box holds.
            if (l_stringAuthorizationMethodValue != m_stringAuthorizationUserIdPassword)
            {
                l_stringUserIdValue = "NA";
            }

            // Get WMI values
            string l_stringWMIValue = m_SecRMMPropertiesBaseDataSource.GetSecRMMProperty(m_stringPropertyName );

            if (!string.IsNullOrEmpty(l_stringWMIValue))
            {
               
                bool boolRequireAzureVCValue2 = false;
                string l_stringRequireAzureVCDataSourceValue2 = null;
                string l_stringAuthorizationMethodValue2 = null;
                string l_stringTenantIdValue2 = null;
                string l_stringApplicationIdValue2 = null;
                string l_stringDIDValue2 = null;
                string l_stringManifestValue2 = null;
                string l_stringUserIdValue2 = null;
                string l_stringPasswordValue2 = null;

                ParsePropertyValue(l_stringWMIValue, out boolRequireAzureVCValue2, out l_stringRequireAzureVCDataSourceValue2, out l_stringAuthorizationMethodValue2, out l_stringTenantIdValue2, out l_stringApplicationIdValue2, out l_stringDIDValue2, out l_stringManifestValue2, out l_stringUserIdValue2, out l_stringPasswordValue2);
                // If the UI and WMI values match then return true and don't push again to WMI
                if ((bCheckBoxChecked == boolRequireAzureVCValue2) && l_stringDataSourceAzure.Equals(l_stringRequireAzureVCDataSourceValue2, StringComparison.InvariantCultureIgnoreCase) && l_stringAuthorizationMethodValue.Equals(l_stringAuthorizationMethodValue2, StringComparison.InvariantCultureIgnoreCase) &&
                    l_stringTenantIdValue.Equals(l_stringTenantIdValue2, StringComparison.InvariantCultureIgnoreCase) && l_stringApplicationIdValue.Equals(l_stringApplicationIdValue2, StringComparison.InvariantCultureIgnoreCase) &&
                    l_stringDIDValue.Equals(l_stringDIDValue2, StringComparison.InvariantCultureIgnoreCase) && l_stringManifestValue.Equals(l_stringManifestValue2, StringComparison.InvariantCultureIgnoreCase) &&
                    l_stringUserIdValue.Equals(l_stringUserIdValue2, StringComparison.InvariantCultureIgnoreCase) && l_stringPasswordValue.Equals(l_stringPasswordValue2))
                {
                    boolReturn = true;
                }

            }
            return boolReturn;
        }
        /// <summary>
        /// Issue and Test share one path; the mode only decides the first argument and whether a
        /// result box is shown.
        /// </summary>
        private void buttonIssueCredential_Click(object sender, EventArgs e)
        {
            m_enumExecutionMode = _enumExecutionMode.Issue;
            CallSecRMMGetAzureVC();            
        }
        private void buttonTestConnectionAzureVC_Click(object sender, EventArgs e)
        {
            m_enumExecutionMode = _enumExecutionMode.Test;
            CallSecRMMGetAzureVC();
        }
        private void CallSecRMMGetAzureVC()
        {
            // true skips the ON checkbox requirement, so a test or issue can run before the
            // setting is turned on.
            if (ValidateValues(true) == true)
            {
                try
                {
                    // Only the test shows a status text and a wait cursor; Invalidate asks for the
                    // label to repaint before the helper blocks this thread.
                    if (m_enumExecutionMode == _enumExecutionMode.Test)
                    {
                        labelStatusMessage.Text = "Azure VC test in progress, please wait...";
                        labelStatusMessage.Invalidate();
                        Cursor.Current = Cursors.WaitCursor;
                    }

                    // The password box holds a password, secret or certificate text depending on
                    // the method, and it is passed here as typed, not encrypted.
                    string stringAuthorizationMethodValue = comboBoxAuthorizationMethod.Text;
                    string stringTenantIdValue = textBoxTenantID.Text.Trim();
                    string stringApplicationIdValue = textBoxApplicationID.Text.Trim();
                    string stringDIDValue = textBoxDID.Text.Trim();
                    string stringManifestValue = textBoxManifest.Text.Trim();
                    string stringUserIdValue = textBoxUserID.Text.Trim();
                    string stringPasswordValue = textBoxPassword.Text.Trim();

                    if (stringAuthorizationMethodValue != m_stringAuthorizationUserIdPassword)
                    {
                        stringUserIdValue = "NA";
                    }


                    // The current Windows account name, its SID string from NTAccount.Translate
                    // and this process ID are all handed to the helper as arguments.
                    string strUserIdentity = WindowsIdentity.GetCurrent().Name;
                    string strSecurityIdentifier = (new NTAccount(strUserIdentity)).Translate(typeof(SecurityIdentifier)).ToString();
                    string strProcessId = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
                    string stringHTTPTimeout = "0";
                    // Seven fields joined with "~" into one argument. Example: AppSecret, t, a, d,
                    // m, NA, s gives "AppSecret~t~a~d~m~NA~s".
                    string stringAzureVCValues = stringAuthorizationMethodValue + "~" + stringTenantIdValue + "~" + stringApplicationIdValue + "~" + stringDIDValue + "~" + stringManifestValue + "~" + stringUserIdValue + "~" + stringPasswordValue;
                    string stringArguments = null;
                    if (m_enumExecutionMode == _enumExecutionMode.Issue)
                    {
                        stringArguments = "\"Issue\"";
                    }
                    else // Otherwise a test
                    {
                        stringArguments = "\"Test\"";
                    }

                    // The final line holds eight quoted arguments: mode, "z:", user name, SID,
                    // process ID, timeout "0", "1" and the joined values. Only the user name and
                    // the joined values pass through EscapeArgument.
                    stringArguments += " \"z:\" \"" + EscapeArgument(strUserIdentity) + "\" \"" + strSecurityIdentifier + "\" \"" + strProcessId +
                    "\" \"" + stringHTTPTimeout + "\" \"1\" \"" + EscapeArgument(stringAzureVCValues) + "\"";
               


                    // Runs synchronously and reports only through the two message fields.
                    CallSecRMMGetAzureVC2(stringArguments);
                }
                finally
                {
                    // Runs even if building the arguments or running the helper throws, so the
                    // wait cursor and status text are always reset.
                    labelStatusMessage.Text = "";
                    Cursor.Current = Cursors.Default;
                }
                // In Issue mode the helper's output and any error are not shown; both fields are
                // still reset below.
                if (m_enumExecutionMode == _enumExecutionMode.Test)
                {
                    // The success text is checked first, so it is the one shown if both fields are
                    // set. An empty success output from exit code 0 shows no box.
                    if (!string.IsNullOrEmpty(m_stringTestConnectionSucceededMessage))
                    {
                        MessageBox.Show(m_stringTestConnectionSucceededMessage, "Microsoft AzureVC connection test", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                    else if (!string.IsNullOrEmpty(m_stringTestConnectionErrorMessage))
                    {
                        MessageBox.Show(m_stringTestConnectionErrorMessage, "Microsoft AzureVC connection test", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
                // Reset strings
                m_stringTestConnectionSucceededMessage = null;
                // Resetting both fields keeps a later run from showing this run's result.
                m_stringTestConnectionErrorMessage = null;
            }
        }
        /// <summary>
        /// Escapes a value for use inside double quotes on a Windows command line. Backslashes
        /// right before a quote are doubled and the quote gets one more. Other backslash runs pass
        /// unchanged, and trailing ones are doubled so the caller's closing quote stays a
        /// delimiter. Example: a\"b becomes a\\\"b, and C:\d\ becomes C:\d\\.
        /// </summary>
        private static string EscapeArgument(string stringValue_in)
        {
            if (string.IsNullOrEmpty(stringValue_in))
            {
                // Null or empty is returned unchanged; inside the caller's quotes either one
                // becomes an empty argument.
                return stringValue_in;
            }
            StringBuilder l_StringBuilderEscaped = new StringBuilder();
            int l_intBackslashCount = 0;
            foreach (char l_char in stringValue_in)
            {
                // Backslashes are held back until the next character shows whether they precede a
                // quote.
                if (l_char == '\\')
                {
                    l_intBackslashCount++;
                    continue;
                }
                if (l_char == '"')
                {
                    l_StringBuilderEscaped.Append('\\', l_intBackslashCount * 2 + 1);
                }
                else
                {
                    l_StringBuilderEscaped.Append('\\', l_intBackslashCount);
                }
                l_intBackslashCount = 0;
                l_StringBuilderEscaped.Append(l_char);
            }
            // Trailing backslashes precede the closing quote
            l_StringBuilderEscaped.Append('\\', l_intBackslashCount * 2);
            return l_StringBuilderEscaped.ToString();
        }
        /// <summary>
        /// Runs UserUtils\secRMMGetAzureVC.exe under the inherited installation directory with the
        /// given arguments. A missing directory, folder or file sets the error field instead of
        /// throwing, and results reach the caller only through the two message fields.
        /// </summary>
        private void CallSecRMMGetAzureVC2(string stringArguments_in)
        {
            string stringInstallationDirectory = this.secRMMInstallationDirectory;
            if (Directory.Exists(stringInstallationDirectory))
            {
                string stringUserUtilsDirectory = stringInstallationDirectory + "\\UserUtils\\";
                if (Directory.Exists(stringUserUtilsDirectory))
                {
                    string stringSecRMMGetAzureVCExePath = stringUserUtilsDirectory + "secRMMGetAzureVC.exe";
                    if (File.Exists(stringSecRMMGetAzureVCExePath))
                    {
                        try
                        {
                            System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
                            System.Diagnostics.ProcessStartInfo myProcessStartInfo = new System.Diagnostics.ProcessStartInfo();
                            // UseShellExecute false is needed for RedirectStandardOutput, which
                            // captures the helper's text as the message.
                            myProcessStartInfo.CreateNoWindow = true; // to make no window opened
                            myProcessStartInfo.UseShellExecute = false;
                            myProcessStartInfo.RedirectStandardOutput = true;
                            myProcessStartInfo.FileName = stringSecRMMGetAzureVCExePath;

                            myProcessStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

                            myProcessStartInfo.Arguments = stringArguments_in;
                            StringBuilder l_StringBuilderOutput = new StringBuilder();
                            using (myProcess)
                            using (AutoResetEvent outputWaitHandle = new AutoResetEvent(false))
                            {
                                // Output events arrive on another thread; a null Data marks the
                                // end of the stream and releases the wait handle.
                                myProcess.OutputDataReceived += (sender, e) => {
                                    if (e.Data == null)
                                    {
                                        outputWaitHandle.Set();
                                    }
                                    else
                                    {
                                        // Lines keep their breaks through AppendLine and are only
                                        // trimmed at the ends when turned into a message.
                                        l_StringBuilderOutput.AppendLine(e.Data);
                                    }
                                };

                                myProcess.StartInfo = myProcessStartInfo;
                                myProcess.Start();
                                myProcess.BeginOutputReadLine();

                                // Up to 30 seconds for the exit, then up to 30 more for the end of
                                // the output; the read is stopped before the wait handle is
                                // disposed. ExitCode throws while the tool still runs, and the
                                // catch below turns that into the error message.
                                int timeout = 30000;
                                if (myProcess.WaitForExit(timeout))
                                {
                                    outputWaitHandle.WaitOne(timeout);
                                }
                                myProcess.CancelOutputRead();
                                try
                                {
                                    // The exit code alone decides which field gets the output, so
                                    // a nonzero exit with no output gives an empty error and no
                                    // message box.
                                    if (myProcess.ExitCode == 0)
                                    {
                                        m_stringTestConnectionSucceededMessage = l_StringBuilderOutput.ToString().Trim();
                                    }
                                    else
                                    {
                                        m_stringTestConnectionErrorMessage = l_StringBuilderOutput.ToString().Trim();
                                    }
                                }
                                finally
                                {
                                    // A helper that has not exited within the waits is stopped.
                                    if (!myProcess.HasExited)
                                    {
                                        myProcess.Kill();
                                    }
                                }
                            }

                            
                        }
                        catch (Exception exception)
                        {
                            // Start failures and any other exception in this block become the
                            // error text, prefixed with the helper path.
                            m_stringTestConnectionErrorMessage = stringSecRMMGetAzureVCExePath + " " + exception.Message;
                        }
                    }
                    else
                    {
                        m_stringTestConnectionErrorMessage = "Error: Program " + stringSecRMMGetAzureVCExePath + " does not exist.\n'Cannot proceed.";
                    }
                }
                else
                {
                    m_stringTestConnectionErrorMessage = "Error: Directory " + stringUserUtilsDirectory + " does not exist.\nCannot proceed.";
                }
            }
            else
            {
                m_stringTestConnectionErrorMessage = "This function requires secRMM to be installed.\nCannot proceed.";
            }
        }
        /// <summary>
        /// Shows at most one message box, for the first empty field in this order: method, tenant,
        /// application ID, DID, manifest, user ID (UserIdPassword only), then password, secret or
        /// certificate. Focus moves to that field.
        /// </summary>
        private bool ValidateValues(bool boolIsTestConnection_in)
        {
            bool l_boolValid = ValidValues2();
            bool l_messageBoxPresented = false;
                     

            // These checks run only after ValidValues2 has failed, so their job is to choose which
            // message to show.
            if (l_boolValid == false)
            {                
                
               
                if (comboBoxAuthorizationMethod.Text.Trim().Length == 0)
                {
                    l_boolValid = false;
                    comboBoxAuthorizationMethod.Focus();
                    MessageBox.Show("Please specify a value for the Authorization method.");
                    l_messageBoxPresented = true;
                }
                if ((textBoxTenantID.Text.Trim().Length == 0) && (l_messageBoxPresented == false))
                {
                    l_boolValid = false;
                    textBoxTenantID.Focus();
                    MessageBox.Show("Please specify a value for the TenantID.");
                    l_messageBoxPresented = true;
                }
                if ((textBoxApplicationID.Text.Trim().Length == 0) && (l_messageBoxPresented == false))
                {
                    l_boolValid = false;
                    textBoxApplicationID.Focus();
                    MessageBox.Show("Please specify a value for the ApplicationID.");
                    l_messageBoxPresented = true;
                }
                if ((textBoxDID.Text.Trim().Length == 0) && (l_messageBoxPresented == false))
                {
                    l_boolValid = false;
                    textBoxDID.Focus();
                    MessageBox.Show("Please specify a value for the Decentralized ID.");
                    l_messageBoxPresented = true;
                }
                if ((textBoxManifest.Text.Trim().Length == 0) && (l_messageBoxPresented == false))
                {
                    l_boolValid = false;
                    textBoxManifest.Focus();
                    MessageBox.Show("Please specify a value for the Manifest URL.");
                    l_messageBoxPresented = true;
                }                     
                if ((comboBoxAuthorizationMethod.Text.Trim() == m_stringAuthorizationUserIdPassword) && (textBoxUserID.Text.Trim().Length == 0) && (l_messageBoxPresented == false))
                {
                    l_boolValid = false;
                    textBoxUserID.Focus();
                    MessageBox.Show("Please specify a value for the UserID.");
                    l_messageBoxPresented = true;
                }
                // The password box is labelled by method, so the message wording follows the
                // selected method too.
                if ((textBoxPassword.Text.Trim().Length == 0) && (l_messageBoxPresented == false))
                {
                    l_boolValid = false;
                    textBoxPassword.Focus();
                    if (comboBoxAuthorizationMethod.Text.Trim() == m_stringAuthorizationUserIdPassword)
                    {
                        MessageBox.Show("Please specify a value for the Password.");
                    }
                    else if(comboBoxAuthorizationMethod.Text.Trim() == m_stringAuthorizationApplicationSecret)
                    {
                        MessageBox.Show("Please specify a value for the application secret.");
                    }
                    else if (comboBoxAuthorizationMethod.Text.Trim() == m_stringAuthorizationCertificate)
                    {
                        MessageBox.Show("Please specify a value for the certificate.");
                    }
                    l_messageBoxPresented = true;
                }
            }
            if (l_boolValid == true)
            {
                l_boolValid = ValidateMainCheckBox(boolIsTestConnection_in);
            }
            return l_boolValid;
        }
        /// <summary>
        /// Checks that every field the method needs is filled. UserIdPassword also needs the user
        /// ID; the other two methods do not.
        /// </summary>
        private bool ValidValues2()
        {
            bool l_boolValid = false;
            if (comboBoxAuthorizationMethod.Text.Trim() == m_stringAuthorizationUserIdPassword)
            {
                if ((comboBoxAuthorizationMethod.Text.Trim().Length > 0) && (textBoxTenantID.Text.Trim().Length > 0)
                    && (textBoxApplicationID.Text.Trim().Length > 0) && (textBoxDID.Text.Trim().Length > 0)
                    && (textBoxManifest.Text.Trim().Length > 0) && (textBoxUserID.Text.Trim().Length > 0)
                    && (textBoxPassword.Text.Trim().Length > 0))
                {
                    l_boolValid = true;
                }
            }
            else
            {
                // Writing "NA" into the hidden user ID box is a side effect of validation.
                // UpdateSecRMMAzureVCProperties then stores it in the user ID line, and it matches the
                // "NA" substituted in UIValuesEqualWMIValues and CallSecRMMGetAzureVC.
                textBoxUserID.Text = "NA";
                // For these methods the password box holds the application secret or the
                // certificate text.
                if ((comboBoxAuthorizationMethod.Text.Trim().Length > 0) && (textBoxTenantID.Text.Trim().Length > 0) 
                    && (textBoxApplicationID.Text.Trim().Length > 0) && (textBoxPassword.Text.Trim().Length > 0)  
                    && (textBoxDID.Text.Trim().Length > 0)
                    && (textBoxManifest.Text.Trim().Length > 0)
                    )
                {
                    l_boolValid = true;
                }
            }
            return l_boolValid;
        }
        /// <summary>
        /// Applies only to saving. With the box unchecked the OK path is refused, so turning the
        /// setting off is done by clearing all fields.
        /// </summary>
        private bool ValidateMainCheckBox(bool boolIsTestConnection_in)
        {
            bool l_boolValid = true;

            if (boolIsTestConnection_in == false)
            {
                
                if (checkBoxSecRMMPropertyValue.Checked == false)
                {
                    l_boolValid = false;
                    checkBoxSecRMMPropertyValue.Focus();
                    MessageBox.Show("Please check the ON checkbox.");
                }

                if ((l_boolValid == true) && (!checkBoxSecRMMPropertyValue.Checked))
                {
                    l_boolValid = false;
                    checkBoxSecRMMPropertyValue.Focus();
                    MessageBox.Show("Please check the ON checkbox.");
                }
            }
            return l_boolValid;
        }
        /// <summary>
        /// Relabels the password field, shows or hides the user ID box for the method, and empties
        /// the password box on every change, since one box holds a password, secret or certificate.
        /// </summary>
        private void comboBoxAuthorizationMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disable or enable UserID
            if (string.Compare(comboBoxAuthorizationMethod.Text, m_stringAuthorizationUserIdPassword, true) == 0)
            {
                // Enable
                labelUserID.Enabled = true;
                labelUserID.Text = "UserID:";
                labelPassword.Text = "Password:";
                textBoxUserID.Visible = true;
                // This clearing also fires when SetFormControlValues selects the stored method,
                // which is why it loads the password afterwards.
                textBoxPassword.Text = "";

            }
            else if (string.Compare(comboBoxAuthorizationMethod.Text, m_stringAuthorizationApplicationSecret, true) == 0)
            {
                // Application Secret
                labelUserID.Enabled = false;
                labelUserID.Text = "";
                labelPassword.Text = "AppSecret:";
                textBoxUserID.Visible = false;
                textBoxPassword.Text = "";

            }
            else if (string.Compare(comboBoxAuthorizationMethod.Text, m_stringAuthorizationCertificate, true) == 0)
            {
                // Certificate
                labelUserID.Enabled = false;
                labelUserID.Text = "";
                labelPassword.Text = "Certificate:";
                textBoxUserID.Visible = false;
                textBoxPassword.Text = "";
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created non-control components; base.Dispose handles the
            // controls themselves.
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
            System.ComponentModel.ComponentResourceManager l_resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMRequireAzureVC));
            this.labelEditMode = new System.Windows.Forms.Label();
            this.checkBoxSecRMMPropertyValue = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonIssueCredential = new System.Windows.Forms.Button();
            this.labelConnectionMethod = new System.Windows.Forms.Label();
            this.comboBoxAuthorizationMethod = new System.Windows.Forms.ComboBox();
            this.textBoxTenantID = new System.Windows.Forms.TextBox();
            this.labelStatusMessage = new System.Windows.Forms.Label();
            this.textBoxApplicationID = new System.Windows.Forms.TextBox();
            this.labelApplicationID = new System.Windows.Forms.Label();
            this.labelTenantID = new System.Windows.Forms.Label();
            this.textBoxUserID = new System.Windows.Forms.TextBox();
            this.labelUserID = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonTestConnectionAzureVC = new System.Windows.Forms.Button();
            this.labelDID = new System.Windows.Forms.Label();
            this.textBoxDID = new System.Windows.Forms.TextBox();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelManifest = new System.Windows.Forms.Label();
            this.textBoxManifest = new System.Windows.Forms.TextBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelEditMode
            // 
            this.labelEditMode.AutoSize = true;
            this.labelEditMode.Location = new System.Drawing.Point(12, 9);
            this.labelEditMode.Name = "labelEditMode";
            this.labelEditMode.Size = new System.Drawing.Size(35, 13);
            this.labelEditMode.TabIndex = 15;
            this.labelEditMode.Text = "label1";
            // 
            // checkBoxSecRMMPropertyValue
            // 
            this.checkBoxSecRMMPropertyValue.AutoSize = true;
            this.checkBoxSecRMMPropertyValue.Location = new System.Drawing.Point(33, 35);
            this.checkBoxSecRMMPropertyValue.Name = "checkBoxSecRMMPropertyValue";
            this.checkBoxSecRMMPropertyValue.Size = new System.Drawing.Size(40, 17);
            this.checkBoxSecRMMPropertyValue.TabIndex = 1;
            this.checkBoxSecRMMPropertyValue.Text = "On";
            this.checkBoxSecRMMPropertyValue.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxManifest);
            this.groupBox2.Controls.Add(this.labelManifest);
            this.groupBox2.Controls.Add(this.buttonIssueCredential);
            this.groupBox2.Controls.Add(this.labelConnectionMethod);
            this.groupBox2.Controls.Add(this.comboBoxAuthorizationMethod);
            this.groupBox2.Controls.Add(this.textBoxTenantID);
            this.groupBox2.Controls.Add(this.labelStatusMessage);
            this.groupBox2.Controls.Add(this.textBoxApplicationID);
            this.groupBox2.Controls.Add(this.labelApplicationID);
            this.groupBox2.Controls.Add(this.labelTenantID);
            this.groupBox2.Controls.Add(this.textBoxUserID);
            this.groupBox2.Controls.Add(this.labelUserID);
            this.groupBox2.Controls.Add(this.labelPassword);
            this.groupBox2.Controls.Add(this.textBoxPassword);
            this.groupBox2.Controls.Add(this.buttonTestConnectionAzureVC);
            this.groupBox2.Location = new System.Drawing.Point(33, 67);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(1);
            this.groupBox2.Size = new System.Drawing.Size(327, 266);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Azure Connection Credentials";
            // 
            // buttonIssueCredential
            // 
            this.buttonIssueCredential.Location = new System.Drawing.Point(110, 210);
            this.buttonIssueCredential.Name = "buttonIssueCredential";
            this.buttonIssueCredential.Size = new System.Drawing.Size(75, 23);
            this.buttonIssueCredential.TabIndex = 8;
            this.buttonIssueCredential.Text = "Issue";
            this.buttonIssueCredential.UseVisualStyleBackColor = true;
            this.buttonIssueCredential.Click += new System.EventHandler(this.buttonIssueCredential_Click);
            // 
            // labelConnectionMethod
            // 
            this.labelConnectionMethod.AutoSize = true;
            this.labelConnectionMethod.Location = new System.Drawing.Point(10, 25);
            this.labelConnectionMethod.Name = "labelConnectionMethod";
            this.labelConnectionMethod.Size = new System.Drawing.Size(46, 13);
            this.labelConnectionMethod.TabIndex = 30;
            this.labelConnectionMethod.Text = "Method:";
            // 
            // comboBoxAuthorizationMethod
            // 
            this.comboBoxAuthorizationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAuthorizationMethod.FormattingEnabled = true;
            this.comboBoxAuthorizationMethod.Location = new System.Drawing.Point(93, 22);
            this.comboBoxAuthorizationMethod.Name = "comboBoxAuthorizationMethod";
            this.comboBoxAuthorizationMethod.Size = new System.Drawing.Size(216, 21);
            this.comboBoxAuthorizationMethod.TabIndex = 2;
            this.comboBoxAuthorizationMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxAuthorizationMethod_SelectedIndexChanged);
            // 
            // textBoxTenantID
            // 
            this.textBoxTenantID.Location = new System.Drawing.Point(93, 50);
            this.textBoxTenantID.Name = "textBoxTenantID";
            this.textBoxTenantID.Size = new System.Drawing.Size(218, 20);
            this.textBoxTenantID.TabIndex = 3;
            // 
            // labelStatusMessage
            // 
            this.labelStatusMessage.AutoSize = true;
            this.labelStatusMessage.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelStatusMessage.Location = new System.Drawing.Point(11, 243);
            this.labelStatusMessage.Name = "labelStatusMessage";
            this.labelStatusMessage.Size = new System.Drawing.Size(75, 13);
            this.labelStatusMessage.TabIndex = 28;
            this.labelStatusMessage.Text = "one, two three";
            // 
            // textBoxApplicationID
            // 
            this.textBoxApplicationID.Location = new System.Drawing.Point(93, 76);
            this.textBoxApplicationID.Name = "textBoxApplicationID";
            this.textBoxApplicationID.Size = new System.Drawing.Size(218, 20);
            this.textBoxApplicationID.TabIndex = 4;
            // 
            // labelApplicationID
            // 
            this.labelApplicationID.AutoSize = true;
            this.labelApplicationID.Location = new System.Drawing.Point(10, 79);
            this.labelApplicationID.Name = "labelApplicationID";
            this.labelApplicationID.Size = new System.Drawing.Size(73, 13);
            this.labelApplicationID.TabIndex = 17;
            this.labelApplicationID.Text = "ApplicationID:";
            // 
            // labelTenantID
            // 
            this.labelTenantID.AutoSize = true;
            this.labelTenantID.Location = new System.Drawing.Point(10, 52);
            this.labelTenantID.Name = "labelTenantID";
            this.labelTenantID.Size = new System.Drawing.Size(55, 13);
            this.labelTenantID.TabIndex = 16;
            this.labelTenantID.Text = "TenantID:";
            // 
            // textBoxUserID
            // 
            this.textBoxUserID.Location = new System.Drawing.Point(93, 158);
            this.textBoxUserID.Name = "textBoxUserID";
            this.textBoxUserID.Size = new System.Drawing.Size(218, 20);
            this.textBoxUserID.TabIndex = 6;
            // 
            // labelUserID
            // 
            this.labelUserID.AutoSize = true;
            this.labelUserID.Location = new System.Drawing.Point(10, 162);
            this.labelUserID.Name = "labelUserID";
            this.labelUserID.Size = new System.Drawing.Size(43, 13);
            this.labelUserID.TabIndex = 1;
            this.labelUserID.Text = "UserID:";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(10, 189);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(93, 184);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(218, 20);
            this.textBoxPassword.TabIndex = 7;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // buttonTestConnectionAzureVC
            // 
            this.buttonTestConnectionAzureVC.Location = new System.Drawing.Point(205, 210);
            this.buttonTestConnectionAzureVC.Name = "buttonTestConnectionAzureVC";
            this.buttonTestConnectionAzureVC.Size = new System.Drawing.Size(75, 23);
            this.buttonTestConnectionAzureVC.TabIndex = 9;
            this.buttonTestConnectionAzureVC.Text = "Test";
            this.buttonTestConnectionAzureVC.UseVisualStyleBackColor = true;
            this.buttonTestConnectionAzureVC.Click += new System.EventHandler(this.buttonTestConnectionAzureVC_Click);
            // 
            // labelDID
            // 
            this.labelDID.AutoSize = true;
            this.labelDID.Location = new System.Drawing.Point(45, 172);
            this.labelDID.Name = "labelDID";
            this.labelDID.Size = new System.Drawing.Size(29, 13);
            this.labelDID.TabIndex = 31;
            this.labelDID.Text = "DID:";
            // 
            // textBoxDID
            // 
            this.textBoxDID.Location = new System.Drawing.Point(127, 169);
            this.textBoxDID.Name = "textBoxDID";
            this.textBoxDID.Size = new System.Drawing.Size(218, 20);
            this.textBoxDID.TabIndex = 5;
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(243, 347);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 12;
            this.buttonClear.Text = "Clear All";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(162, 347);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(81, 347);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelManifest
            // 
            this.labelManifest.AutoSize = true;
            this.labelManifest.Location = new System.Drawing.Point(12, 130);
            this.labelManifest.Name = "labelManifest";
            this.labelManifest.Size = new System.Drawing.Size(75, 13);
            this.labelManifest.TabIndex = 32;
            this.labelManifest.Text = "Manifest URL:";
            // 
            // textBoxManifest
            // 
            this.textBoxManifest.Location = new System.Drawing.Point(94, 130);
            this.textBoxManifest.Name = "textBoxManifest";
            this.textBoxManifest.Size = new System.Drawing.Size(215, 20);
            this.textBoxManifest.TabIndex = 33;
            // 
            // FormForSecRMMRequireAzureVC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 382);
            this.Controls.Add(this.textBoxDID);
            this.Controls.Add(this.labelDID);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.checkBoxSecRMMPropertyValue);
            this.Controls.Add(this.labelEditMode);
            this.Icon = ((System.Drawing.Icon)(l_resources.GetObject("$this.Icon")));
            this.Name = "FormForSecRMMRequireAzureVC";
            this.Text = "SecRMM - Require Azure VC";
            this.SizeChanged += new System.EventHandler(this.FormForSecRMMRequireAzureVC_SizeChanged);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Chooses the helper's first argument in CallSecRMMGetAzureVC: Issue sends "Issue", and
        /// any other value sends "Test".
        /// </summary>
        enum _enumExecutionMode : int
        {
            NotSet = 0,
            Test = 1,
            Live = 2,
            Issue = 3,
        }
    }
}
