/*
 * Edits a single stored setting, RequireMDMEnrollment, which is kept as one string of nine
 * newline-separated fields. Initialize hands the current value to SetFormControlValues, which
 * parses it with ParsePropertyValue and loads the fields into the controls. OK validates the
 * Intune or SCCM inputs. UpdateSecRMMMDMProperties then rebuilds the string from the controls and
 * writes it through the data source, but only when UIValuesEqualWMIValues finds it differs from
 * the stored value. The password field is stored encrypted and decrypted on reading. The Test
 * button runs an external Intune helper program with the form's values as command-line arguments
 * and reports its outcome through two message fields, which the test methods show and then reset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Privoria.ManagementConsole.SecRMM
{
    public partial class FormForSecRMMMDM : SecRMMFormBaseClass
    {
        /// <summary>
        /// Name of the stored setting. Both GetSecRMMProperty and SetSecRMMProperty receive it, so
        /// reads and writes address the same value.
        /// </summary>
        private const string m_stringPropertyName = "RequireMDMEnrollment"; // Do not localize!  Must match registry.

        /// <summary>
        /// Written at the start of the first line when the enforce box is checked.
        /// ParsePropertyValue detects it there with a case-insensitive StartsWith.
        /// </summary>
        private const string m_stringEnforceWhenPluggedIn = "[EnforceWhenPluggedIn]"; // Do not localize!  Must match registry.

        /// <summary>
        /// These three strings are the only items added to the authorization combo box. They are
        /// stored verbatim as field 3, so SetFormControlValues can find them again with
        /// FindStringExact. Only UserIdPassword keeps a real user ID; the other two methods store
        /// "NA" in the user ID field.
        /// </summary>
        public const string m_stringAuthorizationUserIdPassword = "UserIdPassword"; // Do not localize!  Must match registry.
        public const string m_stringAuthorizationApplicationSecret = "AppSecret"; // Do not localize!  Must match registry.
        public const string m_stringAuthorizationCertificate = "Certificate"; // Do not localize!  Must match registry.

        private string m_stringSecRMMPropertyName = null;
        private string m_stringSecRMMPropertyValue = null;

        /// <summary>
        /// Set by TestIntuneOrSCCMConnection from the helper's output or from an error text, then
        /// shown and reset to null by TestIntuneConnection or TestSCCMConnection. When both are
        /// non-empty, the success message is the one shown.
        /// </summary>
        private string m_stringTestConnectionSucceededMessage;
        private string m_stringTestConnectionErrorMessage;

        // -----------------------------------------------
        // Constructor.
        // -----------------------------------------------
        public FormForSecRMMMDM(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
        {
            // The designer starts with Use Intune checked and disabled, and with the SCCM box and
            // the cache controls hidden, so Intune is the only data source a user can select on
            // this form.
            InitializeComponent();

            // Kept in the field that UpdateSecRMMMDMProperties and UIValuesEqualWMIValues use to
            // write and read the stored setting.
            m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
        }

        // -----------------------------------------------
        // Initialize.
        // -----------------------------------------------
        public void Initialize(
            string stringSecRMMPropertyName_in,
            string stringSecRMMPropertyValue_in)
        {
            SetLabelEditModeText(labelEditMode);

            // Remove other tab, since this currently does nothing.
            tabControl1.TabPages.Remove(tabPageOther);

            // Clear status message.
            labelStatusMessage.Text = "";

            m_stringSecRMMPropertyName = stringSecRMMPropertyName_in;
            // SetFormControlValues parses this value, not a fresh read from the data source, to
            // fill the controls. A null or empty value leaves every control at its designer
            // default.
            m_stringSecRMMPropertyValue = stringSecRMMPropertyValue_in;

            // These must be added before SetFormControlValues runs. Its FindStringExact lookup
            // returns -1 for text that is not yet in the list, which would leave the combo box
            // with no selection.
            comboBoxAuthorizationMethod.Items.Add(m_stringAuthorizationUserIdPassword);
            comboBoxAuthorizationMethod.Items.Add(m_stringAuthorizationApplicationSecret);
            comboBoxAuthorizationMethod.Items.Add(m_stringAuthorizationCertificate);

            SetFormControlValues();
        }

        // -----------------------------------------------
        // SetFormControlValues.
        // -----------------------------------------------
        private void SetFormControlValues()
        {
            // Defaults.
            bool boolControlOn = false;
            bool boolEnforceWhenPlugged = false;
            string stringRequiredState = null;
            string stringMDMDataSource = null; // Unknown, Intune, MicrosoftSCCM, None
            string stringAuthorizationMethod = null; // UserIDPassword, ApplicationSecret, Certificate
            string stringTenantId = null;
            string stringApplicationId = null;
            string stringUserId = null;
            string stringPassword = null;
            string stringCache = null;

            // Parse current property value.
            if (!string.IsNullOrEmpty(m_stringSecRMMPropertyValue))
            {
                // Returns the password already decrypted and returns null for every field that is
                // missing or empty, so the blocks below skip those controls.
                ParsePropertyValue(m_stringSecRMMPropertyValue,
                    out boolControlOn,
                    out boolEnforceWhenPlugged,
                    out stringRequiredState,
                    out stringMDMDataSource,
                    out stringAuthorizationMethod,
                    out stringTenantId,
                    out stringApplicationId,
                    out stringUserId,
                    out stringPassword,
                    out stringCache);
            }

            // Set default values.
            if (boolControlOn)
            {
                // Boxes are only ever turned on here, never off. A false flag leaves the
                // designer's unchecked default in place.
                checkBoxSecRMMPropertyValue.Checked = true;
            }

            if (boolEnforceWhenPlugged)
            {
                checkBoxEnforceWhenPluggedIn.Checked = true;
            }

            if (!string.IsNullOrEmpty(stringRequiredState))
            {
                // FindStringExact ignores case and returns -1 when the stored text is neither
                // Enrolled nor Compliant; -1 leaves the list with no selection.
                comboBoxRequiredState.SelectedIndex =
                    comboBoxRequiredState.FindStringExact(stringRequiredState);
            }

            // Set Intune or SCCM.
            if (!string.IsNullOrEmpty(stringMDMDataSource))
            {
                // Compared ignoring case, so the "Intune" written by UpdateSecRMMMDMProperties
                // matches. Any other value leaves both checkboxes as the designer set them.
                if (string.Compare(stringMDMDataSource, "InTune", true) == 0)
                {
                    // Setting Checked raises CheckStateChanged only when the state actually
                    // changes. With the designer default already checked, nothing fires here and
                    // the Intune fields stay enabled.
                    checkBoxUseIntune.Checked = true;
                    checkBoxUseSCCM.Checked = false;
                }
                else if (string.Compare(stringMDMDataSource, "SCCM", true) == 0)
                {
                    // Unchecking Intune fires its handler, which ignores the unchecked state.
                    // Checking SCCM then fires checkBoxUseSCCM_CheckStateChanged, which disables
                    // the Intune credential controls and the Test button.
                    checkBoxUseIntune.Checked = false;
                    checkBoxUseSCCM.Checked = true;
                }
            }

            // Set authorization method.
            if (!string.IsNullOrEmpty(stringAuthorizationMethod))
            {
                // This must run before the password is loaded. Changing the selection fires
                // comboBoxAuthorizationMethod_SelectedIndexChanged, which clears textBoxPassword,
                // so loading the password first would wipe it.
                comboBoxAuthorizationMethod.SelectedIndex =
                    comboBoxAuthorizationMethod.FindStringExact(stringAuthorizationMethod);
            }

            // Set Intune values.
            if (!string.IsNullOrEmpty(stringTenantId))
            {
                // The tenant and application IDs are trimmed on load; the user ID, password and
                // cache are loaded exactly as stored.
                textBoxTenantID.Text = stringTenantId.Trim();
            }

            if (!string.IsNullOrEmpty(stringApplicationId))
            {
                textBoxApplicationID.Text = stringApplicationId.Trim();
            }

            if (!string.IsNullOrEmpty(stringUserId))
            {
                textBoxUserID.Text = stringUserId;
            }

            if (!string.IsNullOrEmpty(stringPassword))
            {
                // The plain password from ParsePropertyValue; the designer's password settings
                // mask it on screen.
                textBoxPassword.Text = stringPassword;
            }

            if (!string.IsNullOrEmpty(stringCache))
            {
                // Replaces the designer's initial text in the hidden cache box only when the
                // stored cache field is non-empty; otherwise that initial text stays in place.
                textBoxCache.Text = stringCache;
            }
        }

        // -----------------------------------------------
        // ParsePropertyValue.
        // -----------------------------------------------
        private int ParsePropertyValue(
            string stringSecRMMPropertyValue_in,
            out bool boolControlOn_out,
            out bool boolEnforceWhenPlugged_out,
            out string stringRequiredState_out,
            out string stringMDMDataSource_out, // Unknown, Intune, MicrosoftSCCM, None
            out string stringAuthorizationMethod_out, // UserIDPassword, ApplicationSecret, Certificate
            out string stringTenantId_out,
            out string stringApplicationId_out,
            out string stringUserId_out,
            out string stringPassword_out,
            out string stringCache_out)
        {
            int rVal = 0;

            // Setup parameter defaults.
            boolControlOn_out = false;
            boolEnforceWhenPlugged_out = false;
            stringRequiredState_out = null;
            stringMDMDataSource_out = null; // Unknown, Intune, MicrosoftSCCM, None
            stringAuthorizationMethod_out = null; // UserIDPassword, ApplicationSecret
            stringTenantId_out = null;
            stringApplicationId_out = null;
            stringUserId_out = null;
            stringPassword_out = null;
            stringCache_out = null;

            // A null or empty input returns 0 with every output left at its default.
            if ((stringSecRMMPropertyValue_in != null) && (stringSecRMMPropertyValue_in.Length > 0))
            {
                // First, split into lines.
                string[] stringArrayLines = stringSecRMMPropertyValue_in.Split(
                    new string[] { "\n" },
                    StringSplitOptions.None);

                // The stored layout is nine fields joined by "\n" and read by position: 0 enforce
                // flag and on/off, 1 required state, 2 data source, 3 authorization method, 4
                // tenant ID, 5 application ID, 6 user ID, 7 encrypted password, 8 cache. For
                // example
                // "[EnforceWhenPluggedIn]on\nCompliant\nIntune\nAppSecret\nT\nA\nNA\nE\nC". Only
                // "\n" splits, matching what UpdateSecRMMMDMProperties writes. Missing trailing
                // lines and empty lines leave their outputs null.
                int i = 0;

                // First line holds [EnforceWhenPluggedIn] and the on/off setting.

                if (stringArrayLines.Length > 0)
                {
                    // Only the prefix is checked here, using the current culture and ignoring
                    // case. The on/off test below scans the same line on its own.
                    if (stringArrayLines[i].StartsWith(m_stringEnforceWhenPluggedIn,
                        StringComparison.CurrentCultureIgnoreCase))
                    {
                        boolEnforceWhenPlugged_out = true;
                    }

                    // Checking 'Contains -1' for backwards compatiblity.
                    if (stringArrayLines[i].IndexOf("on", StringComparison.InvariantCultureIgnoreCase) != -1 ||
                        stringArrayLines[i].IndexOf("-1", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        // 'On' must have been specified for 'Enabled'.
                        boolControlOn_out = true;
                    }
                }
                // Every field has its own length check before it is indexed. A value with fewer
                // than nine lines therefore stops filling outputs where it ends instead of
                // throwing, while i still advances by one per field.
                i++;

                // Required state line.
                if ((stringArrayLines.Length > 1) && (!string.IsNullOrEmpty(stringArrayLines[i])))
                {
                    // Returned as written, for example "Compliant"; SetFormControlValues matches
                    // it against the combo box list.
                    stringRequiredState_out = stringArrayLines[i];
                    rVal++;
                }
                // The index and the length checks move in step: field n is read only when the
                // array has more than n entries.
                i++;

                // Intune or SCCM line.
                if ((stringArrayLines.Length > 2) && (!string.IsNullOrEmpty(stringArrayLines[i])))
                {
                    // UpdateSecRMMMDMProperties writes "Intune", "SCCM" or an empty field here; an
                    // empty field leaves this output null.
                    stringMDMDataSource_out = stringArrayLines[i];
                    rVal++;
                }
                i++;

                // Authorization method line.
                if ((stringArrayLines.Length > 3) && (!string.IsNullOrEmpty(stringArrayLines[i])))
                {
                    // Expected to be one of the three authorization constants, although nothing
                    // here enforces that.
                    stringAuthorizationMethod_out = stringArrayLines[i];
                    rVal++;
                }
                i++;

                // Intune tenant ID line.
                if ((stringArrayLines.Length > 4) && (!string.IsNullOrEmpty(stringArrayLines[i])))
                {
                    // The tenant and application IDs are returned untrimmed; SetFormControlValues
                    // trims them when it fills the boxes.
                    stringTenantId_out = stringArrayLines[i];
                    rVal++;
                }
                i++;

                // Intune application ID line.
                if ((stringArrayLines.Length > 5) && (!string.IsNullOrEmpty(stringArrayLines[i])))
                {
                    stringApplicationId_out = stringArrayLines[i];
                    rVal++;
                }
                i++;

                // Intune user ID line.
                if ((stringArrayLines.Length > 6) && (!string.IsNullOrEmpty(stringArrayLines[i])))
                {
                    // Holds "NA" whenever an Intune setting was saved with a method other than
                    // UserIdPassword.
                    stringUserId_out = stringArrayLines[i];
                    rVal++;
                }
                i++;

                // Intune password ID line.
                if ((stringArrayLines.Length > 7) && (!string.IsNullOrEmpty(stringArrayLines[i])))
                {
                    // This is the only field transformed on reading: the stored text is passed to
                    // Decrypt, mirroring the Encrypt call in UpdateSecRMMMDMProperties.
                    string stringEncryptedPassword = stringArrayLines[i];
                    stringPassword_out = Decrypt(stringEncryptedPassword);
                    rVal++;
                }
                i++;

                // Data dir.
                if ((stringArrayLines.Length > 8) && (!string.IsNullOrEmpty(stringArrayLines[i])))
                {
                    // Field 8 is the last one read; any lines after it are ignored.
                    stringCache_out = stringArrayLines[i];
                    rVal++;
                }
            }

            // Counts the non-empty fields after the first line, so the range is 0 to 8. The
            // callers ignore it.
            return rVal;
        }

        // -----------------------------------------------
        // FormForSecRMMMDM_SizeChanged.
        // -----------------------------------------------
        private void FormForSecRMMMDM_SizeChanged(object sender, EventArgs e)
        {
            // Position tab control.
            tabControl1.Top = checkBoxSecRMMPropertyValue.Bottom + 10;

            // Position listbox on 'other' tab.
            listBox1TabOther.Top = label1TabOther.Bottom + 10;
        }

        // -----------------------------------------------
        // buttonOK_Click.
        // -----------------------------------------------
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Intune takes precedence. Checking either box unchecks the other through their
            // handlers, so at most one of these branches normally applies.
            if (checkBoxUseIntune.CheckState == CheckState.Checked)
            {
                buttonOK_ClickIntune();
            }
            else if (checkBoxUseSCCM.CheckState == CheckState.Checked)
            {
                buttonOK_ClickSCCM();
            }
            else
            {
                // With neither source checked, the form closes with OK either way. The setting is
                // written only when every checkbox and text box is empty; in that case
                // UpdateSecRMMMDMProperties passes a null value to SetSecRMMProperty. The combo
                // boxes are not part of this test.
                if (AllValuesCleared())
                {
                    UpdateSecRMMMDMProperties();
                }
                DialogResult = DialogResult.OK;
            }
        }

        // -----------------------------------------------
        // buttonOK_ClickIntune.
        // -----------------------------------------------
        private void buttonOK_ClickIntune()
        {
            // Passing false selects save validation, so ValidateMainCheckBox also requires the ON
            // checkbox and a required state.
            if (ValidateIntuneValues(false))
            {
                // A non-zero code from SetSecRMMProperty counts as failure. The result is also 0
                // when nothing changed and no write was made.
                if (UpdateSecRMMMDMProperties() != 0)
                {
                    // DialogResult is left unset here, so the form stays open and the user can
                    // retry or cancel.
                    MessageBox.Show("Failed.");
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // Form will not close and show the invalid input.
                DialogResult = DialogResult.None;
            }
        }

        // -----------------------------------------------
        // buttonOK_ClickSCCM.
        // -----------------------------------------------
        private void buttonOK_ClickSCCM()
        {
            // Besides the ON checkbox and required state, an SCCM save needs only a cache path.
            if (ValidateSCCMValues(false))
            {
                if (UpdateSecRMMMDMProperties() != 0)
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
                // Form will not close and show the invalid input.
                DialogResult = DialogResult.None;
            }
        }

        // -----------------------------------------------
        // buttonCancel_Click.
        // -----------------------------------------------
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing anything, so edits made on the form are discarded.
            Close();
        }

        // -----------------------------------------------
        // buttonClear_Click.
        // -----------------------------------------------
        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Clear out all values.
            checkBoxSecRMMPropertyValue.CheckState = CheckState.Unchecked;
            checkBoxEnforceWhenPluggedIn.CheckState = CheckState.Unchecked;

            // Unchecking fires both CheckStateChanged handlers, which act only on a checked state,
            // so the Intune credential controls keep their enabled state.
            checkBoxUseIntune.Checked = false;
            checkBoxUseSCCM.Checked = false;

            comboBoxRequiredState.Text = "";

            comboBoxAuthorizationMethod.Text = "";
            textBoxTenantID.Text = "";
            textBoxApplicationID.Text = "";
            textBoxUserID.Text = "";
            textBoxPassword.Text = "";
            // The cache box has to be emptied too. It otherwise keeps the designer's initial text,
            // and AllValuesCleared could then never return true.
            textBoxCache.Text = "";
        }

        // -----------------------------------------------
        // AllValuesCleared.
        // -----------------------------------------------
        private bool AllValuesCleared()
        {
            // Returns true only when every checkbox is unchecked and every text box is blank after
            // trimming. The required-state and authorization combo boxes are not checked, so their
            // selections do not count.
            bool rBoolReturn = false;

            if (checkBoxSecRMMPropertyValue.CheckState != CheckState.Checked &&
                checkBoxEnforceWhenPluggedIn.CheckState != CheckState.Checked &&
                checkBoxUseIntune.CheckState != CheckState.Checked &&
                checkBoxUseSCCM.CheckState != CheckState.Checked &&
                textBoxTenantID.Text.Trim() == "" &&
                textBoxApplicationID.Text.Trim() == "" &&
                textBoxUserID.Text.Trim() == "" &&
                textBoxPassword.Text.Trim() == "" &&
                textBoxCache.Text.Trim() == "")
            {
                rBoolReturn = true;
            }

            return rBoolReturn;
        }

        // -----------------------------------------------
        // UpdateSecRMMMDMProperties.
        // -----------------------------------------------
        private uint UpdateSecRMMMDMProperties()
        {
            // Stays 0 when the form already matches the stored value, so callers treat an
            // unchanged setting as a successful save.
            uint returnCode = 0;

            // Set value in registry.
            if (!UIValuesEqualWMIValues())
            {
                // Stays null when AllValuesCleared is true, and that null is what
                // SetSecRMMProperty receives.
                string stringNewValue = null;

                if (!AllValuesCleared())
                {
                    // Every field is trimmed before it is written; UIValuesEqualWMIValues trims
                    // the text boxes the same way.
                    string stringNewRequiredState = comboBoxRequiredState.Text.Trim();
                    string stringNewAuthorizationMethod = comboBoxAuthorizationMethod.Text.Trim();
                    string stringNewTenantId = textBoxTenantID.Text.Trim();
                    string stringNewApplicationId = textBoxApplicationID.Text.Trim();
                    string stringNewUserId = textBoxUserID.Text.Trim();
                    string stringNewPassword = textBoxPassword.Text.Trim();
                    string stringNewEncryptedPassword = "";
                    string stringNewCache = textBoxCache.Text.Trim();

                    // An empty password writes an empty field without calling Encrypt, so reading
                    // it back yields a null password.
                    if (stringNewPassword.Length > 0)
                    {
                        stringNewEncryptedPassword = Encrypt(stringNewPassword);
                    }

                    // Make sure primary enabled or disabled setting parses correctly.
                    stringNewValue = "";

                    // Check if primary enable/disable should be enforced even when
                    // computer is plugged in.
                    if (checkBoxEnforceWhenPluggedIn.CheckState == CheckState.Checked)
                    {
                        // Checking Enforce also ticks the ON box. The first line then becomes
                        // "[EnforceWhenPluggedIn]on", which parses back with both flags set.
                        checkBoxSecRMMPropertyValue.CheckState = CheckState.Checked;
                        stringNewValue += m_stringEnforceWhenPluggedIn;
                    }

                    if (checkBoxSecRMMPropertyValue.CheckState == CheckState.Checked)
                    {
                        // Writes plain "on". ParsePropertyValue also accepts "-1" in this
                        // position, but this method never writes it.
                        stringNewValue += "on";
                    }

                    stringNewValue += "\n";

                    // Field 1; an empty required state writes an empty line.
                    stringNewValue += stringNewRequiredState;
                    stringNewValue += "\n";

                    if (checkBoxUseIntune.CheckState == CheckState.Checked)
                    {
                        stringNewValue += "Intune";

                        // For any method other than UserIdPassword, the user ID field is replaced
                        // by "NA". UIValuesEqualWMIValues and TestIntuneConnection apply the same
                        // substitution.
                        if (stringNewAuthorizationMethod != m_stringAuthorizationUserIdPassword)
                        {
                            stringNewUserId = "NA";
                        }
                    }
                    else if (checkBoxUseSCCM.CheckState == CheckState.Checked)
                    {
                        // For SCCM every credential field is blanked, so a saved value looks like
                        // "on\nEnrolled\nSCCM\n\n\n\n\n\nC". Only the on flag, the required state,
                        // the source and cache C carry data.
                        stringNewValue += "SCCM";

                        stringNewAuthorizationMethod = "";
                        stringNewTenantId = "";
                        stringNewApplicationId = "";
                        stringNewUserId = "";
                        stringNewEncryptedPassword = "";
                    }
                    else
                    {
                        // With neither source checked, field 2 is left empty while the credential
                        // fields are still written from the form.
                        stringNewValue = stringNewValue ?? "";
                    }

                    stringNewValue += "\n";

                    stringNewValue += stringNewAuthorizationMethod;
                    stringNewValue += "\n";

                    stringNewValue += stringNewTenantId;
                    stringNewValue += "\n";

                    stringNewValue += stringNewApplicationId;
                    stringNewValue += "\n";

                    // Field 6 holds the real user ID only for UserIdPassword under Intune; it
                    // holds "NA" for the other Intune methods and is empty for SCCM.
                    stringNewValue += stringNewUserId;
                    stringNewValue += "\n";

                    // The encrypted password occupies field 7; it is empty when the password is
                    // empty or the source is SCCM.
                    stringNewValue += stringNewEncryptedPassword;
                    stringNewValue += "\n";

                    // The cache ends the string with no trailing newline, giving nine fields and
                    // eight separators.
                    stringNewValue += stringNewCache;
                }

                // Set registry value.
                returnCode = m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(m_stringPropertyName,
                    stringNewValue);
            }

            return returnCode;
        }

        // -----------------------------------------------
        // UIValuesEqualWMIValues.
        // -----------------------------------------------
        private bool UIValuesEqualWMIValues()
        {
            // Starts false, so an empty or missing stored value always counts as different and
            // leads to a write.
            bool rBoolReturn = false;

            // Get values in UI.
            bool boolUIControlOn = checkBoxSecRMMPropertyValue.Checked;
            bool boolUIEnforceWhenPluggedIn = checkBoxEnforceWhenPluggedIn.Checked;

            // The required state and authorization method are read untrimmed, unlike the text
            // boxes below.
            string stringUIRequiredState = comboBoxRequiredState.Text;
            string stringUIMDMDataSource = null; // Unknown, Intune, MicrosoftSCCM, None
            string stringUIAuthorizationMethod = comboBoxAuthorizationMethod.Text; // UserIDPassword, ApplicationSecret, Certificate
            string stringUITenantId = textBoxTenantID.Text.Trim();
            string stringUIApplicationId = textBoxApplicationID.Text.Trim();
            string stringUIUserId = textBoxUserID.Text.Trim();
            // The plain password is compared with the decrypted stored one; that comparison is the
            // only case-sensitive one.
            string stringUIPassword = textBoxPassword.Text.Trim();
            string stringUICache = textBoxCache.Text.Trim();

            // Get MDM data source.
            if (stringUIAuthorizationMethod != m_stringAuthorizationUserIdPassword)
            {
               // Applied for every method other than UserIdPassword, whatever the data source, to
               // mirror the "NA" written by UpdateSecRMMMDMProperties.
               stringUIUserId = "NA";
            }

            // These data source names match the words UpdateSecRMMMDMProperties writes, so an
            // unchanged form compares equal.
            if (checkBoxUseIntune.CheckState == CheckState.Checked)
            {
                stringUIMDMDataSource = "Intune";
            }
            else if (checkBoxUseSCCM.CheckState == CheckState.Checked)
            {
                stringUIMDMDataSource = "SCCM";
            }
            else
            {
                // With no source checked, the UI value is an empty string. An empty stored field
                // parses as null, and a string never equals null, so this case always reads as
                // different.
                stringUIMDMDataSource = "";
            }

            // Get WMI values.
            string stringWMIValue = m_SecRMMPropertiesBaseDataSource.GetSecRMMProperty(m_stringPropertyName);

            if (!string.IsNullOrEmpty(stringWMIValue))
            {
                // Defaults.
                bool boolWMIControlOn = false;
                bool boolWMIEnforceWhenPluggedIn = false;
                string stringWMIRequiredState = null;
                string stringWMIMDMDataSource = null; // Unknown, Intune, MicrosoftSCCM, None
                string stringWMIAuthorizationMethod = null; // UserIDPassword, ApplicationSecret, Certificate
                string stringWMITenantId = null;
                string stringWMIApplicationId = null;
                string stringWMIUserId = null;
                string stringWMIPassword = null;
                string stringWMICache = null;

                // Parsing decrypts the stored password so it can be compared with the plain text
                // in the password box.
                ParsePropertyValue(stringWMIValue,
                    out boolWMIControlOn,
                    out boolWMIEnforceWhenPluggedIn,
                    out stringWMIRequiredState,
                    out stringWMIMDMDataSource,
                    out stringWMIAuthorizationMethod,
                    out stringWMITenantId,
                    out stringWMIApplicationId,
                    out stringWMIUserId,
                    out stringWMIPassword,
                    out stringWMICache);

                // Every field must match. An empty stored field parses to null, and Equals with
                // null returns false, so it differs even from an empty UI field. For example, an
                // SCCM value stores its credential fields empty and never compares equal, so each
                // OK on it writes again.
                if ((boolUIControlOn == boolWMIControlOn) &&
                    (boolUIEnforceWhenPluggedIn == boolWMIEnforceWhenPluggedIn) &&
                    (stringUIRequiredState.Equals(stringWMIRequiredState,
                        StringComparison.InvariantCultureIgnoreCase)) &&
                    (stringUIMDMDataSource.Equals(stringWMIMDMDataSource,
                        StringComparison.InvariantCultureIgnoreCase)) &&
                    (stringUIAuthorizationMethod.Equals(stringWMIAuthorizationMethod,
                        StringComparison.InvariantCultureIgnoreCase)) &&
                    (stringUITenantId.Equals(stringWMITenantId,
                        StringComparison.InvariantCultureIgnoreCase)) &&
                    (stringUIApplicationId.Equals(stringWMIApplicationId,
                        StringComparison.InvariantCultureIgnoreCase)) &&
                    (stringUIUserId.Equals(stringWMIUserId,
                        StringComparison.InvariantCultureIgnoreCase)) &&
                    (stringUIPassword.Equals(stringWMIPassword)) &&
                    (stringUICache.Equals(stringWMICache,
                        StringComparison.InvariantCultureIgnoreCase)))
                {
                    rBoolReturn = true;
                }
            }

            return rBoolReturn;
        }

        // -----------------------------------------------
        // buttonTestConnectionIntune_Click.
        // -----------------------------------------------
        private void buttonTestConnectionIntune_Click(object sender, EventArgs e)
        {
            // This prompt is reached after Clear All has unchecked the box.
            if (checkBoxUseIntune.CheckState == CheckState.Checked)
            {
                TestIntuneConnection();
            }
            else
            {
                checkBoxUseIntune.Focus();
                MessageBox.Show("Please check the 'Use Intune' checkbox.");
            }
        }

        // -----------------------------------------------
        // TestIntuneConnection.
        // -----------------------------------------------
        private void TestIntuneConnection()
        {
            // Passing true selects test validation, which skips the save-only checks in
            // ValidateMainCheckBox. ValidIntuneValues still requires every field it lists, the
            // required state included.
            if (ValidateIntuneValues(true))
            {
                // The finally restores the status label and the cursor even if building the
                // arguments or running the helper throws.
                try
                {
                    labelStatusMessage.Text = "Intune test in progress, please wait...";
                    labelStatusMessage.Invalidate();
                    Cursor.Current = Cursors.WaitCursor;

                    string dataSourceAuthMethod = comboBoxAuthorizationMethod.Text;
                    string dataSourceTenantId = textBoxTenantID.Text.Trim();
                    string dataSourceApplicationId = textBoxApplicationID.Text.Trim();
                    string dataSourceUserId = textBoxUserID.Text.Trim();
                    string dataSourcePassword = textBoxPassword.Text.Trim();

                    // The same "NA" substitution as the save path, so the helper receives the user
                    // ID that would be stored.
                    if (dataSourceAuthMethod != m_stringAuthorizationUserIdPassword)
                    {
                        dataSourceUserId = "NA";
                    }

                    // Note: Last value of 1 is to indicate run as UI. (Do not localize).
                    string intuneArguments = "INTUNE_TESTCONNECTION2 " +
                        QuoteArgument(dataSourceAuthMethod) + " " +
                        QuoteArgument(dataSourceTenantId) + " " +
                        QuoteArgument(dataSourceApplicationId) + " " +
                        QuoteArgument(dataSourceUserId) + " " +
                        QuoteArgument(dataSourcePassword) + " 1";

                    // With method AppSecret, tenant T, application A and secret s, the command
                    // line reads INTUNE_TESTCONNECTION2 AppSecret T A NA s 1. A value containing a
                    // space is wrapped in quotes by QuoteArgument.
                    TestIntuneOrSCCMConnection(intuneArguments);
                }
                finally
                {
                    labelStatusMessage.Text = "";
                    Cursor.Current = Cursors.Default;
                }

                // A helper that exits with 0 but prints nothing yields an empty success text and
                // no error text, so no message box appears.
                if (!string.IsNullOrEmpty(m_stringTestConnectionSucceededMessage))
                {
                    MessageBox.Show(m_stringTestConnectionSucceededMessage,
                        "Microsoft Intune connection test",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                }
                else if (!string.IsNullOrEmpty(m_stringTestConnectionErrorMessage))
                {
                    MessageBox.Show(m_stringTestConnectionErrorMessage,
                        "Microsoft Intune connection test",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                }

                // Reset values.
                m_stringTestConnectionSucceededMessage = null;
                // Both fields are cleared so that the next test does not show this run's outcome.
                m_stringTestConnectionErrorMessage = null;
            }
        }

        // -----------------------------------------------
        // QuoteArgument.
        // -----------------------------------------------
        private static string QuoteArgument(string stringArgument_in)
        {
            // Builds one argument for a Windows command line so that the helper's parser splits it
            // back into the same text. A null or empty argument becomes a pair of quotes, which
            // keeps its position among the fixed-order arguments.
            if (string.IsNullOrEmpty(stringArgument_in))
            {
                return "\"\"";
            }

            // Text with no space, tab or quote is passed bare. Its backslashes need no escaping,
            // because they only matter when they come before a quote.
            if (stringArgument_in.IndexOfAny(new char[] { ' ', '\t', '"' }) == -1)
            {
                return stringArgument_in;
            }

            StringBuilder stringBuilderQuoted = new StringBuilder("\"");
            // Counts a run of backslashes that has not been written yet, because how many to emit
            // depends on the character that follows the run.
            int intBackslashes = 0;

            foreach (char charCurrent in stringArgument_in)
            {
                if (charCurrent == '\\')
                {
                    intBackslashes++;
                    continue;
                }

                if (charCurrent == '"')
                {
                    // Backslashes before a quote are doubled, plus one more to escape the quote
                    // itself: a\"b becomes "a\\\"b".
                    stringBuilderQuoted.Append('\\', intBackslashes * 2 + 1);
                }
                else
                {
                    // Backslashes before any other character are literal and are written
                    // unchanged.
                    stringBuilderQuoted.Append('\\', intBackslashes);
                }

                stringBuilderQuoted.Append(charCurrent);
                intBackslashes = 0;
            }

            // Trailing backslashes are doubled so that the closing quote is not escaped: my dir\
            // becomes "my dir\\".
            stringBuilderQuoted.Append('\\', intBackslashes * 2);
            stringBuilderQuoted.Append('"');

            return stringBuilderQuoted.ToString();
        }

        // -----------------------------------------------
        // TestIntuneOrSCCMConnection.
        // -----------------------------------------------
        private void TestIntuneOrSCCMConnection(string stringArguments_in)
        {
            // Check if secRMM is installed.
            string stringSecRMMInstallationDirectory = secRMMInstallationDirectory;

            // Runs the helper only when the install directory from secRMMInstallationDirectory
            // exists. A missing directory or program sets an error text instead of throwing, and
            // the calling test method shows that text.
            if (System.IO.Directory.Exists(stringSecRMMInstallationDirectory))
            {
                // Check for MDM dir.
                string stringMDMDir =
                    stringSecRMMInstallationDirectory + @"\AdminUtils\MDM\Intune\";

                // The same helper program serves both the Intune and the SCCM tests; only the
                // arguments differ.
                if (System.IO.Directory.Exists(stringMDMDir))
                {
                    // Check for executable.
                    string stringMDMExe = stringMDMDir + "secRMMMDMIntune.exe";

                    if (System.IO.File.Exists(stringMDMExe))
                    {
                        try
                        {
                            // Any exception from here on, such as a failure to start, is caught
                            // below and turned into an error text that names the program.
                            Process oProcess = new Process();
                            ProcessStartInfo oStartInfo = new ProcessStartInfo();
                            // No console window is created for the helper; its output reaches the
                            // form only through the redirected stream.
                            oStartInfo.CreateNoWindow = true;
                            // UseShellExecute must be false for standard output to be redirected.
                            oStartInfo.UseShellExecute = false;
                            // Output is read asynchronously, line by line, into a buffer, so the
                            // helper cannot block on a full output pipe while this thread waits
                            // for it to exit.
                            oStartInfo.RedirectStandardOutput = true;
                            oStartInfo.FileName = stringMDMExe;
                            oStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            oStartInfo.Arguments = stringArguments_in;

                            StringBuilder l_StringBuilderOutput = new StringBuilder();

                            using (oProcess)
                            using (AutoResetEvent outputWaitHandle = new AutoResetEvent(false))
                            {
                                // The handler runs on another thread. A null Data marks the end of
                                // the output stream and signals the wait handle; every other line
                                // is appended to the buffer.
                                oProcess.OutputDataReceived += (sender, e) =>
                                {
                                    if (e.Data == null)
                                    {
                                        outputWaitHandle.Set();
                                    }
                                    else
                                    {
                                        l_StringBuilderOutput.AppendLine(e.Data);
                                    }
                                };

                                oProcess.StartInfo = oStartInfo;

                                oProcess.Start();

                                // Must follow Start, because no output stream exists before the
                                // process is running.
                                oProcess.BeginOutputReadLine();

                                // Wait 30 seconds for exit.
                                int timeout = 30000;
                                // WaitForExit with a timeout can return before all redirected
                                // output has been delivered. The second wait, up to 30000 ms on
                                // the handle, lets the last lines arrive, so the total wait can
                                // reach 60 seconds.
                                if (oProcess.WaitForExit(timeout))
                                {
                                    outputWaitHandle.WaitOne(timeout);
                                }
                                // A helper still running, or its output not yet at its end, would
                                // call the handler after the wait handle is disposed below.
                                oProcess.CancelOutputRead();

                                try
                                {
                                    // Exit code 0 files the collected output as the success text;
                                    // any other code files it as the error text. If the helper is
                                    // still running, reading ExitCode throws; the finally then
                                    // kills the helper and the outer catch records the exception
                                    // message.
                                    if (oProcess.ExitCode == 0)
                                    {
                                        // No error.
                                        m_stringTestConnectionSucceededMessage = l_StringBuilderOutput.ToString().Trim();
                                    }
                                    else
                                    {
                                        // Error.
                                        m_stringTestConnectionErrorMessage = l_StringBuilderOutput.ToString().Trim();
                                    }
                                }
                                finally
                                {
                                    // A helper that has not exited within the waits is stopped.
                                    if (!oProcess.HasExited)
                                    {
                                        oProcess.Kill();
                                    }
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            // The error text is the program path followed by the exception
                            // message.
                            m_stringTestConnectionErrorMessage =
                                stringMDMExe + " " + err.Message;
                        }
                    }
                    else
                    {
                        // A missing program, a missing MDM directory and a missing install
                        // directory each get their own error text, checked in that nesting order
                        // from the inside out.
                        m_stringTestConnectionErrorMessage =
                            "Error: Program " + stringMDMExe + " does not exist." +
                            "\n" + "'Test connection' cannot proceed.";

                        return;
                    }
                }
                else
                {
                    m_stringTestConnectionErrorMessage =
                        "Error: Directory " + stringMDMDir + " does not exist." +
                        "\n" + "'Test connection' cannot proceed.";

                    return;
                }
            }
            else
            {
                m_stringTestConnectionErrorMessage =
                    "The 'Test connection' function requires secRMM to be installed." +
                    "\n" + "'Test connection' cannot proceed.";
            }
        }

        // -----------------------------------------------
        // TestSCCMConnection.
        // -----------------------------------------------
        private void TestSCCMConnection()
        {
            // Follows the same flow as TestIntuneConnection, with a fixed argument and no
            // credentials; test validation here only needs a cache path.
            if (ValidateSCCMValues(true))
            {
                try
                {
                    labelStatusMessage.Text = "SCCM test in progress, please wait...";
                    labelStatusMessage.Invalidate();
                    Cursor.Current = Cursors.WaitCursor;

                    // Do not localize.
                    string stringArguments = "SCCM_TESTCONNECTION";

                    // Passes the single SCCM_TESTCONNECTION argument to the same helper program
                    // the Intune test runs.
                    TestIntuneOrSCCMConnection(stringArguments);
                }
                finally
                {
                    labelStatusMessage.Text = "";
                    Cursor.Current = Cursors.Default;
                }

                if (!string.IsNullOrEmpty(m_stringTestConnectionSucceededMessage))
                {
                    MessageBox.Show(m_stringTestConnectionSucceededMessage,
                        "SCCM connection test",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                }
                else if (!string.IsNullOrEmpty(m_stringTestConnectionErrorMessage))
                {
                    MessageBox.Show(m_stringTestConnectionErrorMessage,
                        "Microsoft SCCM connection test",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                }

                // Reset values.
                m_stringTestConnectionSucceededMessage = null;
                m_stringTestConnectionErrorMessage = null;
            }
        }

        // -----------------------------------------------
        // ValidateIntuneValues.
        // -----------------------------------------------
        private bool ValidateIntuneValues(bool boolIsTestConnection_in)
        {
            // The quick check decides first. Only when it fails are the fields walked in order,
            // and only the first blank one gets focus and a message.
            bool rBoolReturn = ValidIntuneValues();
            // Stops later checks from stacking a second message box once one has been shown.
            bool boolShowedErrorMessage = false;

            if (!rBoolReturn)
            {
                // At least one value required for authentication method.
                if (comboBoxAuthorizationMethod.Text.Trim().Length == 0)
                {
                    rBoolReturn = false;
                    comboBoxAuthorizationMethod.Focus();
                    MessageBox.Show("Please specify a value for the Authorization method.");
                    boolShowedErrorMessage = true;
                }

                // TenantID is required.
                if ((textBoxTenantID.Text.Trim().Length == 0) && !boolShowedErrorMessage)
                {
                    // TenantID, ApplicationID and the password-like field are required for every
                    // method; UserID is required only for UserIdPassword.
                    rBoolReturn = false;
                    textBoxTenantID.Focus();
                    MessageBox.Show("Please specify a value for the TenantID.");
                    boolShowedErrorMessage = true;
                }

                // ApplicationID is required.
                if ((textBoxApplicationID.Text.Trim().Length == 0) && !boolShowedErrorMessage)
                {
                    rBoolReturn = false;
                    textBoxApplicationID.Focus();
                    MessageBox.Show("Please specify a value for the ApplicationID.");
                    boolShowedErrorMessage = true;
                }

                // UserID.
                if (comboBoxAuthorizationMethod.Text.Trim() == m_stringAuthorizationUserIdPassword &&
                    (textBoxUserID.Text.Trim().Length == 0) && !boolShowedErrorMessage)
                {
                    rBoolReturn = false;
                    textBoxUserID.Focus();
                    MessageBox.Show("Please specify a value for the UserID.");
                    boolShowedErrorMessage = true;
                }

                // Password.
                if ((textBoxPassword.Text.Trim().Length == 0) && !boolShowedErrorMessage)
                {
                    // The prompt is worded for the chosen method, because for the other two
                    // methods the password box holds the app secret or certificate text.
                    rBoolReturn = false;
                    textBoxPassword.Focus();

                    if (comboBoxAuthorizationMethod.Text.Trim() == m_stringAuthorizationUserIdPassword)
                    {
                        MessageBox.Show("Please specify a value for the Password.");
                    }
                    else if (comboBoxAuthorizationMethod.Text.Trim() ==
                        m_stringAuthorizationApplicationSecret)
                    {
                        MessageBox.Show("Please specify a value for the application secret.");
                    }
                    else if (comboBoxAuthorizationMethod.Text.Trim() ==
                        m_stringAuthorizationCertificate)
                    {
                        MessageBox.Show("Please specify a value for the certificate.");
                    }

                    boolShowedErrorMessage = true;
                }

                // Cache.
                if ((textBoxCache.Text.Trim().Length == 0) && !boolShowedErrorMessage)
                {
                    // The cache check comes last. The cache box keeps its designer text unless
                    // Clear All or a stored value emptied or changed it.
                    rBoolReturn = false;
                    textBoxCache.Focus();
                    MessageBox.Show("Please specify a value for the cache.");
                    boolShowedErrorMessage = true;
                }
            }

            // Also validate main checkbox.
            if (rBoolReturn)
            {
                // A save also needs the ON box and a required state; test validation passes
                // straight through.
                rBoolReturn = ValidateMainCheckBox(boolIsTestConnection_in);
            }

            return rBoolReturn;
        }

        // -----------------------------------------------
        // ValidIntuneValues.
        // -----------------------------------------------
        private bool ValidIntuneValues()
        {
            // Checks only for blanks after trimming; it does not check the format of the IDs.
            bool rBoolReturn = false;

            // Compared case-sensitively with the constant, whereas the combo box handler matches
            // case-insensitively; the list holds only the exact constants, so the two agree. For
            // any other method, this method also writes "NA" into the hidden user ID box, so later
            // reads of that box see "NA".
            if (comboBoxAuthorizationMethod.Text.Trim() == m_stringAuthorizationUserIdPassword)
            {
                // Check all values (user ID and password required).
                if ((comboBoxRequiredState.Text.Trim().Length > 0) &&
                    (comboBoxAuthorizationMethod.Text.Trim().Length > 0) &&
                    (textBoxTenantID.Text.Trim().Length > 0) &&
                    (textBoxApplicationID.Text.Trim().Length > 0) &&
                    (textBoxUserID.Text.Trim().Length > 0) &&
                    (textBoxPassword.Text.Trim().Length > 0) &&
                    (textBoxCache.Text.Trim().Length > 0))
                {
                    rBoolReturn = true;
                }
            }
            else
            {
                // Set user ID to 'NA' and do not check for user ID.
                textBoxUserID.Text = "NA";

                // Check all values (user ID not required).
                if ((comboBoxRequiredState.Text.Trim().Length > 0) &&
                    (comboBoxAuthorizationMethod.Text.Trim().Length > 0) &&
                    (textBoxTenantID.Text.Trim().Length > 0) &&
                    (textBoxApplicationID.Text.Trim().Length > 0) &&
                    (textBoxPassword.Text.Trim().Length > 0) &&
                    (textBoxCache.Text.Trim().Length > 0))
                {
                    rBoolReturn = true;
                }
            }

            return rBoolReturn;
        }

        // -----------------------------------------------
        // ValidateSCCMValues.
        // -----------------------------------------------
        private bool ValidateSCCMValues(bool boolIsTestConnection_in)
        {
            // Only the cache is required; when it is blank, the cache box gets focus and a
            // message.
            bool rBoolReturn = ValidSCCMValues();

            if (!rBoolReturn && (textBoxCache.Text.Trim().Length == 0))
            {
                rBoolReturn = false;
                textBoxCache.Focus();
                MessageBox.Show("Please specify a value for the cache.");
            }

            // Also validate main checkbox.
            if (rBoolReturn)
            {
                rBoolReturn = ValidateMainCheckBox(boolIsTestConnection_in);
            }

            return rBoolReturn;
        }

        // -----------------------------------------------
        // ValidSCCMValues.
        // -----------------------------------------------
        private bool ValidSCCMValues()
        {
            bool rBoolReturn = false;

            if (textBoxCache.Text.Trim().Length > 0)
            {
                rBoolReturn = true;
            }

            return rBoolReturn;
        }

        // -----------------------------------------------
        // ValidateMainCheckBox.
        // -----------------------------------------------
        private bool ValidateMainCheckBox(bool boolIsTestConnection_in)
        {
            // Set default.
            bool rBoolReturn = true;

            // A test connection skips every check here, so a test can run with the ON box
            // unchecked and no required state.
            if (!boolIsTestConnection_in)
            {
                if (checkBoxSecRMMPropertyValue.Checked == false)
                {
                    // A save requires the ON box; an unchecked box gets focus and a prompt, and
                    // the remaining checks are then skipped.
                    rBoolReturn = false;
                    checkBoxSecRMMPropertyValue.Focus();
                    MessageBox.Show("Please check the ON checkbox.");
                }

                if ((rBoolReturn == true) && (checkBoxSecRMMPropertyValue.Checked == false) &&
                    (checkBoxEnforceWhenPluggedIn.Checked == true))
                {
                    rBoolReturn = false;
                    checkBoxSecRMMPropertyValue.Focus();
                    MessageBox.Show("Please check the ON checkbox.");
                }

                // A required state must be chosen before a save; an empty combo box gets focus and
                // a prompt.
                if ((rBoolReturn == true) && (comboBoxRequiredState.Text.Trim().Length == 0))
                {
                    rBoolReturn = false;
                    comboBoxRequiredState.Focus();
                    MessageBox.Show("Please specify a value for the required state.");
                }
            }

            return rBoolReturn;
        }

        // -----------------------------------------------
        // buttonCallFolderBrowserDialog_Click.
        // -----------------------------------------------
        private void buttonCallFolderBrowserDialog_Click(object sender, EventArgs e)
        {
            // The browse button is hidden and disabled in the designer, so this handler runs only
            // once that button has been made visible and enabled.
            using (var folderDialog = new FolderBrowserDialog())
            {
                // Set some default properties.
                folderDialog.RootFolder = Environment.SpecialFolder.Desktop;
                folderDialog.Description = "Select Folder";

                // Show folder browser dialog.
                DialogResult result = folderDialog.ShowDialog();

                // Assign selected path to text box.
                if ((result == DialogResult.OK) && !string.IsNullOrEmpty(folderDialog.SelectedPath))
                {
                    // A cancelled dialog or an empty selection leaves the cache text unchanged.
                    textBoxCache.Text = folderDialog.SelectedPath;
                }
            }
        }

        // -----------------------------------------------
        // checkBoxUseSCCM_CheckStateChanged.
        // -----------------------------------------------
        private void checkBoxUseSCCM_CheckStateChanged(object sender, EventArgs e)
        {
            // Only the checked state does anything; unchecking SCCM does not re-enable the Intune
            // controls.
            if (checkBoxUseSCCM.CheckState == CheckState.Checked)
            {
                // This fires checkBoxUseIntune_CheckStateChanged, which ignores the unchecked
                // state, so the controls are disabled only by the lines below.
                checkBoxUseIntune.Checked = false;

                // The authorization method and every credential box are disabled together with the
                // Intune Test button; UpdateSecRMMMDMProperties blanks these fields for SCCM
                // anyway.
                comboBoxAuthorizationMethod.Enabled = false;
                textBoxTenantID.Enabled = false;
                textBoxApplicationID.Enabled = false;
                textBoxUserID.Enabled = false;
                textBoxPassword.Enabled = false;
                buttonTestConnectionIntune.Enabled = false;
            }
        }

        // -----------------------------------------------
        // checkBoxUseIntune_CheckStateChanged.
        // -----------------------------------------------
        private void checkBoxUseIntune_CheckStateChanged(object sender, EventArgs e)
        {
            // Only the checked state does anything, which keeps the two sources exclusive. Setting
            // Checked to its current value raises no further event.
            if (checkBoxUseIntune.CheckState == CheckState.Checked)
            {
                checkBoxUseSCCM.Checked = false;
                checkBoxUseIntune.Checked = true;

                // Re-enables the controls that the SCCM handler disabled.
                comboBoxAuthorizationMethod.Enabled = true;
                textBoxTenantID.Enabled = true;
                textBoxApplicationID.Enabled = true;
                textBoxUserID.Enabled = true;
                textBoxPassword.Enabled = true;
                buttonTestConnectionIntune.Enabled = true;
            }
        }

        // -----------------------------------------------
        // comboBoxRequiredState_SelectedIndexChanged.
        // -----------------------------------------------
        private void comboBoxRequiredState_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        // -----------------------------------------------
        // comboBoxAuthorizationMethod_SelectedIndexChanged.
        // -----------------------------------------------
        private void comboBoxAuthorizationMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matches case-insensitively against the three constants; any other text changes
            // nothing. Each branch clears the password box because its meaning changes between
            // password, app secret and certificate. SetFormControlValues therefore loads the
            // stored password only after this handler has run.
            if (string.Compare(comboBoxAuthorizationMethod.Text, m_stringAuthorizationUserIdPassword,
                true) == 0)
            {
                // User ID and password.

                labelUserID.Enabled = true;
                labelUserID.Text = "UserID:";
                labelPassword.Text = "Password:";

                textBoxUserID.Visible = true;
                textBoxPassword.Text = ""; // Allow value to be typed in.
            }
            else if (string.Compare(comboBoxAuthorizationMethod.Text,
                m_stringAuthorizationApplicationSecret, true) == 0)
            {
                // Application secret.

                labelUserID.Enabled = false;
                // The user ID label is blanked as well as disabled, so that row shows nothing.
                labelUserID.Text = "";
                labelPassword.Text = "AppSecret:";

                // The user ID box is hidden but not cleared; ValidIntuneValues writes "NA" into
                // it, and the save path substitutes "NA" in the stored value.
                textBoxUserID.Visible = false;
                textBoxPassword.Text = ""; // Allow value to be typed in.
            }
            else if (string.Compare(comboBoxAuthorizationMethod.Text,
                m_stringAuthorizationCertificate, true) == 0)
            {
                // Certificate.

                labelUserID.Enabled = false;
                labelUserID.Text = "";
                labelPassword.Text = "Certificate:";

                textBoxUserID.Visible = false;
                textBoxPassword.Text = ""; // Allow value to be typed in.
            }
        }
    }
}
