/*
 * Lets an administrator edit one named secRMM property as a single line of text and writes it back
 * through the data source passed to the constructor. Initialize must run before the form is shown:
 * it shows or hides helpers by property name, fills the variable list, and splits a leading
 * enforce-when-plugged-in marker off the value into the check box. The property name stays in
 * labelSecRMMPropertyName, and every later handler (OK, the dialog helper, insert,
 * SafeCopy/Lockdown, the advanced editor) reads it back from there to decide what to do. Helpers
 * insert folders, programs, users or variables as semicolon-separated entries, and OK validates
 * the value, puts the marker back and saves it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Privoria.ManagementConsole.SecRMM;

namespace Privoria.ManagementConsole.SecRMM
{   
    public partial class FormForTextBoxSecRMMProperties : SecRMMFormBaseClass
    {

        /// <summary>
        /// Info level passed to WNetGetUniversalName so that the buffer it fills starts with a
        /// UNIVERSAL_NAME_INFO structure.
        /// </summary>
        private const int UNIVERSAL_NAME_INFO_LEVEL = 1;
        private const int REMOTE_NAME_INFO_LEVEL = 2;
        /// <summary>
        /// Win32 error code returned when the buffer passed is too small; the required size then
        /// comes back through the size argument.
        /// </summary>
        private const int ERROR_MORE_DATA = 234;
        private const int NOERROR = 0;
        /// <summary>
        /// Marker kept at the very start of some property values. The check box shows it, the text
        /// box never does, and OK adds or removes it when saving.
        /// </summary>
        private const string m_stringEnforceWhenPluggedIn = "[EnforceWhenPluggedIn]";

        public FormForTextBoxSecRMMProperties(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
        {
            InitializeComponent();
            this.textBoxSecRMMPropertyValue.Focus();
            // The data source is kept so buttonOK_Click can write the edited value through
            // SetSecRMMProperty.
            this.m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
            
        }

        public void Initialize(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
        {
            // label with edit mode
            SetLabelEditModeText(this.labelEditMode);
            

            // dialog helper button
            if (stringSecRMMPropertyName_in != "AllowedUsers" &&
                stringSecRMMPropertyName_in != "AllowedPrograms" &&
                stringSecRMMPropertyName_in != "AllowedDirectories" &&
                stringSecRMMPropertyName_in != "SNMP")
            {
                // The "..." helper stays visible only for the four names that
                // buttonDialogHelper_Click can dispatch on.
                this.buttonDialogHelper.Visible = false;
            }

            // variables's group box and buttons
            if (stringSecRMMPropertyName_in != "AllowedDirectories" &&
                stringSecRMMPropertyName_in != "AllowedUsers" &&
                stringSecRMMPropertyName_in != "AllowedSerialNumbers")
            {
                // Hidden and disabled for all names except the three with variables; the
                // HashAlgorithm block further down shows them again, so it has to stay after this
                // one.
                this.groupBoxVariables.Visible = false;
                this.buttonInsertVariable.Visible = false;
                this.buttonInsertVariable.Enabled = false;
                this.comboBoxVariables.Visible = false;
                this.comboBoxVariables.Enabled = false;
            }

            if (stringSecRMMPropertyName_in == "AllowedDirectories")
            {
                // These are added after the designer's items ("", UserId, Domain, Computer), so
                // AllowedDirectories offers both sets. The "?" is a placeholder that OK refuses to
                // save until it is replaced.
                this.comboBoxVariables.Items.Add("AD:User:?");
                this.comboBoxVariables.Items.Add("AD:Computer:?");

                this.comboBoxVariables.Items.Add("Az:User:?");
                this.comboBoxVariables.Items.Add("Az:Computer:?");
            }

            if (stringSecRMMPropertyName_in == "AllowedUsers")
            {
                // For AllowedUsers the designer's items are dropped. The blank " " entry takes the
                // place of the empty first item and is ignored by buttonInsertVariable_Click.
                this.comboBoxVariables.Items.Clear();
                this.comboBoxVariables.Items.Add(" ");

                this.comboBoxVariables.Items.Add("AD:Group:?");
                                
                comboBoxVariables.Items.Add("Local:Group:?");

                this.comboBoxVariables.Items.Add("Az:Group:?");
            }


            if (stringSecRMMPropertyName_in == "AllowedSerialNumbers")
            {
                this.comboBoxVariables.Items.Clear();
                this.comboBoxVariables.Items.Add(" ");

                // Unlike the directory and group entries, these are complete and contain no "?"
                // placeholder.
                this.comboBoxVariables.Items.Add("AD:User:SerialNumber");
                this.comboBoxVariables.Items.Add("AD:Computer:SerialNumber");

                this.comboBoxVariables.Items.Add("Az:User:SerialNumber");
                this.comboBoxVariables.Items.Add("Az:Computer:SerialNumber");
            }

            // safecopy or lockdown button
            if (stringSecRMMPropertyName_in == "AllowedPrograms")
            {
                // One button serves both purposes. buttonSafeCopyOrLockdown_Click chooses its
                // action from the Text set here, so the two strings must match the ones it
                // compares against.
                this.buttonSafeCopyOrLockDown.Visible = true;
                this.buttonSafeCopyOrLockDown.Text = "SafeCopy";
            }
            else if (stringSecRMMPropertyName_in == "AllowedSerialNumbers") {
                this.buttonSafeCopyOrLockDown.Visible = true;
                this.buttonSafeCopyOrLockDown.Text = "Lockdown";
            }


            // Copy that is shown in the text box. It differs from the input only when the marker
            // is removed below.
            string stringSecRMMPropertyValue = stringSecRMMPropertyValue_in;

            // initialize 'enforce when plugged in' checkbox
            if (stringSecRMMPropertyName_in == "AllowedSerialNumbers" ||
                stringSecRMMPropertyName_in == "AllowedInternalIds" ||
                stringSecRMMPropertyName_in == "AllowedUsers" ||
                stringSecRMMPropertyName_in == "AllowBitLockerOnly")
            {
                this.checkBoxEnforceWhenPluggedIn.Visible = true;

                // The input must be non-null for these four names. A match ignores case, so
                // "[enforcewhenpluggedin]abc" checks the box and shows "abc".
                if (stringSecRMMPropertyValue_in.StartsWith(m_stringEnforceWhenPluggedIn, StringComparison.CurrentCultureIgnoreCase) == true) {
                    this.checkBoxEnforceWhenPluggedIn.Checked = true;

                    stringSecRMMPropertyValue = stringSecRMMPropertyValue_in.Substring(m_stringEnforceWhenPluggedIn.Length);
                }
                else {
                    this.checkBoxEnforceWhenPluggedIn.Checked = false;
                }
            }

            // initialize 'hash algorithm string combobox with text'
            if (stringSecRMMPropertyName_in == "HashAlgorithm")
            {
                // HashAlgorithm reuses the variables group as a picker for the three accepted
                // algorithms. The advanced editor is hidden for this property.
                this.groupBoxVariables.Visible = true;
                this.buttonInsertVariable.Visible = true;
                this.buttonInsertVariable.Enabled = true;
                this.comboBoxVariables.Visible = true;
                this.comboBoxVariables.Enabled = true;
                this.buttonAdvancedEditor.Visible = false;

                this.comboBoxVariables.Items.Clear();
                this.comboBoxVariables.Items.Add(" ");
                this.comboBoxVariables.Items.Add("MD5");
                this.comboBoxVariables.Items.Add("SHA256");
                this.comboBoxVariables.Items.Add("SHA384");
            }
            
            // The label is the form's record of which property is being edited; the handlers
            // compare against its Text instead of keeping a separate field.
            this.labelSecRMMPropertyName.Text = stringSecRMMPropertyName_in;
            this.textBoxSecRMMPropertyValue.Text = stringSecRMMPropertyValue;

            this.textBoxSecRMMPropertyValue.Focus();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Stays null when the box is empty or only whitespace, and null is what
            // SetSecRMMProperty receives in that case.
            string stringPropertyValue = null;

            bool boolAllGood = true;

            if (this.textBoxSecRMMPropertyValue.Text.Trim().Length != 0)
            {
                stringPropertyValue = this.textBoxSecRMMPropertyValue.Text.Trim();
            }

            // replace "?" with property name
            if (stringPropertyValue != null)
            {
                // Inserted variables look like "<AD:User:?>". In that string ":?>" is found at
                // index 8, and the increment moves to 9, so exactly the "?" is selected for the
                // user to overwrite.
                int intIndexOfPlaceholder = this.textBoxSecRMMPropertyValue.Text.IndexOf(":?>");
                if (intIndexOfPlaceholder != -1)
                {
                    intIndexOfPlaceholder++;

                    // Keeps the selection visible while the message box has the focus.
                    this.textBoxSecRMMPropertyValue.HideSelection = false;
                    this.textBoxSecRMMPropertyValue.Select(intIndexOfPlaceholder, 1);
                    boolAllGood = false;
                    // Setting None keeps the modal form open so the value can be corrected.
                    this.DialogResult = DialogResult.None;
                    MessageBox.Show("Please replace the '?' with a property name.");
                    this.textBoxSecRMMPropertyValue.Focus();
                }
            }

            // 'Enforce When Plugged In'

            if (boolAllGood == true && stringPropertyValue != null)
            {                
                // Same four names as in Initialize. The marker is added only when the box is
                // checked and the value lacks it, and removed only when unchecked, so text that
                // already starts with it is neither doubled nor kept by mistake.
                if (this.labelSecRMMPropertyName.Text == "AllowedSerialNumbers" ||
                    this.labelSecRMMPropertyName.Text == "AllowedInternalIds" ||
                    this.labelSecRMMPropertyName.Text == "AllowedUsers" ||
                    this.labelSecRMMPropertyName.Text == "AllowBitLockerOnly") {
                    if (checkBoxEnforceWhenPluggedIn.Checked ==  true) {
                        if (stringPropertyValue.StartsWith(m_stringEnforceWhenPluggedIn, StringComparison.CurrentCultureIgnoreCase) == false)
                        {
                            stringPropertyValue = m_stringEnforceWhenPluggedIn + stringPropertyValue;
                        }
                    }
                    else
                    {
                        if (stringPropertyValue.StartsWith(m_stringEnforceWhenPluggedIn, StringComparison.CurrentCultureIgnoreCase) == true)
                        {
                            stringPropertyValue = stringPropertyValue.Substring(m_stringEnforceWhenPluggedIn.Length);
                        }
                    }
                }                
            }

            // 'HashAlgorithm'

            if (boolAllGood == true && stringPropertyValue != null)
            {
                if (this.labelSecRMMPropertyName.Text == "HashAlgorithm")
                {
                    // Case is ignored in the comparison, but the value is saved as typed, so
                    // "sha256" is stored in lower case.
                    if (stringPropertyValue.Equals("MD5", StringComparison.CurrentCultureIgnoreCase) == false &&
                        stringPropertyValue.Equals("SHA256", StringComparison.CurrentCultureIgnoreCase) == false &&
                        stringPropertyValue.Equals("SHA384", StringComparison.CurrentCultureIgnoreCase) == false)
                    {
                        this.DialogResult = DialogResult.None;
                        MessageBox.Show("Please specify one of: MD5, SHA256 or SHA384");
                        this.textBoxSecRMMPropertyValue.Focus();
                        boolAllGood = false;
                    }
                }
            }

            if (boolAllGood == true)
            {
                // A non-zero return shows "Failed." and leaves DialogResult unset, so the form
                // stays open with the text intact. Zero closes the form with OK.
                uint res = m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(this.labelSecRMMPropertyName.Text, stringPropertyValue);
                if (res != 0)
                {
                    MessageBox.Show("Failed.");
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {                        
            // Because the designer gives this button DialogResult.Cancel, a modal caller gets
            // Cancel back.
            this.Close();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Only the text is cleared. The enforce check box keeps its state, so a cleared value
            // is saved as null whatever the box shows.
            this.textBoxSecRMMPropertyValue.Text = "";
        }

        private void buttonDialogHelper_Click(object sender, EventArgs e)
        {
            // The label text picks the helper. Any other name does nothing here, because
            // Initialize hides the button for it.
            if (this.labelSecRMMPropertyName.Text == "AllowedUsers") {
                buttonDialogHelper_Click_AllowedUsers(sender, e);
                return;
            }

            if (this.labelSecRMMPropertyName.Text == "AllowedPrograms") {
                buttonDialogHelper_Click_AllowedPrograms(sender, e);
                return;
            }

            if (this.labelSecRMMPropertyName.Text == "AllowedDirectories") {
                buttonDialogHelper_Click_AllowedDirectories(sender, e);
                return;
            }

            if (this.labelSecRMMPropertyName.Text == "SNMP") {
                buttonDialogHelper_Click_SNMP(sender, e);
                return;
            }
        }

        private void buttonDialogHelper_Click_AllowedUsers(object sender, EventArgs e)
        {
            // A null name leaves the text unchanged. Otherwise an empty box takes the name, a
            // selection is replaced by it, and in all other cases it is appended after a ";".
            SecRMMGetUserData secRMMGetUserData = new SecRMMGetUserData(SecRMMGetUserData._enumPurpose.AllowedUsers);
            string stringUserName = secRMMGetUserData.buttonDialogHelper_Click_AllowedUsers(false);
            if (stringUserName != null)
            {
                if (this.textBoxSecRMMPropertyValue.Text.Length == 0)
                {
                    this.textBoxSecRMMPropertyValue.Text = stringUserName;
                }
                else
                {
                    if (this.textBoxSecRMMPropertyValue.SelectionLength != 0)
                    {
                        string stringSelection = this.textBoxSecRMMPropertyValue.Text.Substring(this.textBoxSecRMMPropertyValue.SelectionStart, this.textBoxSecRMMPropertyValue.SelectionLength);
                        // Only the selected span is replaced, not other occurrences of its text.
                        this.textBoxSecRMMPropertyValue.Text = this.textBoxSecRMMPropertyValue.Text.Remove(this.textBoxSecRMMPropertyValue.SelectionStart, stringSelection.Length).Insert(this.textBoxSecRMMPropertyValue.SelectionStart, stringUserName);
                    }
                    else
                    {
                        this.textBoxSecRMMPropertyValue.Text += (";" + stringUserName);
                    }
                }
            }
        }

        private void buttonDialogHelper_Click_AllowedPrograms(object sender, EventArgs e)
        {
            // A selected file is merged into the text by the same rules as the user helper: set,
            // replace the selection, or append after ";".
            this.openFileDialog1.CheckFileExists = true;
            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (this.textBoxSecRMMPropertyValue.Text.Length == 0)
                {
                    this.textBoxSecRMMPropertyValue.Text = this.openFileDialog1.FileName;
                }
                else
                {
                    if (this.textBoxSecRMMPropertyValue.SelectionLength != 0)
                    {
                        string stringSelection = this.textBoxSecRMMPropertyValue.Text.Substring(this.textBoxSecRMMPropertyValue.SelectionStart, this.textBoxSecRMMPropertyValue.SelectionLength);
                        this.textBoxSecRMMPropertyValue.Text = this.textBoxSecRMMPropertyValue.Text.Remove(this.textBoxSecRMMPropertyValue.SelectionStart, stringSelection.Length).Insert(this.textBoxSecRMMPropertyValue.SelectionStart, this.openFileDialog1.FileName);
                    }
                    else
                    {
                        this.textBoxSecRMMPropertyValue.Text += (";" + this.openFileDialog1.FileName);
                    }
                }
            }
        }

        private string GetPathFromUser()
        {
            // Null is returned when the folder dialog is cancelled or the chosen path is blank.
            string stringPath = null;
            if (this.folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (this.folderBrowserDialog1.SelectedPath.Trim().Length != 0)
                {
                    stringPath = this.folderBrowserDialog1.SelectedPath.Trim();

                    DirectoryInfo directoryInfo = null;

                    // A trailing backslash is added first, so "D:\data" becomes "D:\data\" both in
                    // the value and in the DirectoryInfo built from it.
                    if ( !(stringPath.EndsWith(@"\") == true))
                    {
                        stringPath += @"\";
                    }

                    try
                    {
                        directoryInfo = new DirectoryInfo(stringPath);
                    }
                    catch (Exception e)
                    {
                        // A path DirectoryInfo rejects leaves directoryInfo null, and the trimmed
                        // path is returned without the drive checks.
                        String str = e.Message;
                    }

                    if (directoryInfo != null)
                    {
                        if (System.IO.Path.IsPathRooted(directoryInfo.FullName) == true)
                        {
                            try
                            {
                                // The drive is looked up from the path's root, for example "Z:\"
                                // for "Z:\share\". Only a network drive has its mapped letter
                                // turned into a UNC path.
                                System.IO.DriveInfo driveInfo = new System.IO.DriveInfo(System.IO.Path.GetPathRoot(directoryInfo.FullName));                                
                                if (driveInfo.DriveType == System.IO.DriveType.Network)
                                {
                                    // GetUniversalName returns null on failure after showing its
                                    // own message, and the caller then inserts nothing.
                                    stringPath = GetUniversalName(stringPath);                                    
                                }
                            }
                            catch (Exception e)
                            {
                                // Any failure while looking up the drive keeps the local path as
                                // it is.
                                String str = e.Message;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Please specify a complete path.");
                        }
                    }
                }
            }
            return stringPath;
        }

        private void buttonDialogHelper_Click_AllowedDirectories(object sender, EventArgs e)
        {
            // A chosen folder is set as the whole text when the box is empty, or replaces the
            // selection.
            string stringPath = GetPathFromUser();
            if (stringPath != null)
            {
                if (stringPath != null)
                {
                    if (this.textBoxSecRMMPropertyValue.Text.Length == 0)
                    {
                        this.textBoxSecRMMPropertyValue.Text = stringPath;
                    }
                    else
                    {
                        if (this.textBoxSecRMMPropertyValue.SelectionLength != 0)
                        {
                            string stringSelection = this.textBoxSecRMMPropertyValue.Text.Substring(this.textBoxSecRMMPropertyValue.SelectionStart, this.textBoxSecRMMPropertyValue.SelectionLength);
                            this.textBoxSecRMMPropertyValue.Text = this.textBoxSecRMMPropertyValue.Text.Remove(this.textBoxSecRMMPropertyValue.SelectionStart, stringSelection.Length).Insert(this.textBoxSecRMMPropertyValue.SelectionStart, stringPath);
                        }
                        else
                        {
                            // Appending adds a ";" only when the text does not already end in one,
                            // so "C:\a\;" plus "D:\b\" gives "C:\a\;D:\b\".
                            if (this.textBoxSecRMMPropertyValue.Text.EndsWith(";") == false)
                            {
                                this.textBoxSecRMMPropertyValue.Text += (";");
                            }

                            this.textBoxSecRMMPropertyValue.Text += (stringPath);
                        }
                    }
                }
            }
        }

        private string GetUniversalName(string localPath)
        {
            // Stays null unless the second call succeeds, which is how the caller tells the mapped
            // path was not resolved.
            string result = null;

            IntPtr ptr = IntPtr.Zero;
            int error = 0;
            try
            {
                int bufferSize = 0;
                // First call, to learn the required size. ERROR_MORE_DATA means bufferSize now
                // holds it, and any other result skips the second call.
                error = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, (IntPtr)IntPtr.Size, ref bufferSize);
                if (error == ERROR_MORE_DATA)
                {
                    // The buffer is allocated at the reported size, and the finally block frees it
                    // on every path, including when ptr is still zero.
                    ptr = Marshal.AllocCoTaskMem(bufferSize);
                    error = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, ptr, ref bufferSize);
                    if (error == NOERROR)
                    {
                        // The string is read from just past the structure's leading pointer field.
                        // Its length is capped at bufferSize and cut at the first NUL, which drops
                        // the padding that follows.
                        result = Marshal.PtrToStringAnsi(new IntPtr(ptr.ToInt64() + Marshal.SizeOf(typeof(IntPtr))), bufferSize);
                        int index = result.IndexOf('\0');
                        if (index >= 0)
                        {
                            result = result.Substring(0, index);
                        }
                    }
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(ptr);
            }

            // show error message
            if (result == null && error != NOERROR)
            {
                // Win32Exception turns the stored error code into the system's message text.
                MessageBox.Show(new Win32Exception(error).Message);
            }
            return result;
        }

        /// <summary>
        /// No CharSet is given, so the string argument is marshalled as ANSI, which matches the
        /// ANSI read of the result above.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetGetUniversalName", CallingConvention = CallingConvention.Winapi)]
        [return: MarshalAs(UnmanagedType.U4)]
        private static extern int WNetGetUniversalName(

            string lpLocalPath,
            [MarshalAs(UnmanagedType.U4)] int dwInfoLevel,
            IntPtr lpBuffer,
            [MarshalAs(UnmanagedType.U4)] ref int lpBufferSize
        );

        private void buttonDialogHelper_Click_SNMP(object sender, EventArgs e) {
            // Only a message box is shown; the text box is not changed.
            MessageBox.Show("call SNMP helper dialog");
        }

        /// <summary>
        /// The designer's "" item and the blank " " item both trim to empty, so picking either
        /// inserts nothing.
        /// </summary>
        private void buttonInsertVariable_Click(object sender, EventArgs e) {

            // This filters out the designer's empty item and the blank " " item.
            if (comboBoxVariables.SelectedItem != null && comboBoxVariables.SelectedItem.ToString().Trim().Length != 0) {

                string stringText = null;

                // Variables are wrapped in angle brackets, for example "<AD:Group:?>", while
                // algorithm names go in bare so OK's exact match accepts them.
                if (this.labelSecRMMPropertyName.Text != "HashAlgorithm") {
                    stringText = "<" + comboBoxVariables.SelectedItem.ToString() + ">";
                }
                else {
                    stringText = comboBoxVariables.SelectedItem.ToString();
                }
                InsertTextIntoTextBox(stringText);
            }
        }

        private void buttonSafeCopyOrLockdown_Click(object sender, EventArgs e) {
            if (buttonSafeCopyOrLockDown.Text == "SafeCopy") {
                buttonSafeCopy_Click(sender, e);
            }
            else if (buttonSafeCopyOrLockDown.Text == "Lockdown") {
                // Selecting all text goes with the AllowedSerialNumbers branch of
                // InsertTextIntoTextBox, which clears the box, so the result is the lock-down word
                // alone.
                this.textBoxSecRMMPropertyValue.Select(0, this.textBoxSecRMMPropertyValue.Text.Length);
                InsertTextIntoTextBox("secRMM_is_locked_down");
            }
        }

        private void buttonSafeCopy_Click(object sender, EventArgs e) {

            // The helper program is looked for first in a UserUtils folder next to the running
            // assembly.
            string stringAssemblyLocationPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                        
            string stringSafeCopyPath = stringAssemblyLocationPath + @"\" + "UserUtils" + @"\";

            string stringSafeCopyExeFileName = "secRMMSafeCopy.exe";

            string stringSafeCopyCompletePath = stringSafeCopyPath + stringSafeCopyExeFileName;

            if (System.IO.File.Exists(stringSafeCopyCompletePath) == false)
            {
                // The fixed install path is used whenever the file is not found next to the
                // assembly; whether that path exists is not checked.
                stringSafeCopyCompletePath = @"C:\Program Files\secRMM\UserUtils\secRMMSafeCopy.exe";
            }
            
            InsertTextIntoTextBox(stringSafeCopyCompletePath);
        }

        private void InsertTextIntoTextBox(string stringText_in) {

            // work-around for 'AllowedSerialNumbers' and 'secRMM_is_locked_down'
            if (this.labelSecRMMPropertyName.Text == "AllowedSerialNumbers" &&
                stringText_in == "secRMM_is_locked_down") {
                // A locked-down serial list holds only this word, so any earlier entries are
                // discarded.
                this.textBoxSecRMMPropertyValue.Text = "";
            }

            // work-around for 'HashAlgorithm'
            if (this.labelSecRMMPropertyName.Text == "HashAlgorithm") {
                // HashAlgorithm holds a single name, so each insert replaces the old one.
                this.textBoxSecRMMPropertyValue.Text = "";
            }

            // Text already present is not inserted again; its first occurrence is selected
            // instead.
            int intIndexOfText = this.textBoxSecRMMPropertyValue.Text.IndexOf(stringText_in);
            if (intIndexOfText == -1)
            {
                int selectionStart = this.textBoxSecRMMPropertyValue.SelectionStart;
                bool boolNeedSemicolonUpFront = false;
                bool boolNeedSemicolonAfterwards = false;

                // Separators are added for every property but AllowedDirectories. For example,
                // with text "a;b" and the caret at 1, the character before is 'a' so a leading ";"
                // is needed, the character at 1 is ';' so no trailing one is, and "X" gives
                // "a;X;b".
                if (this.labelSecRMMPropertyName.Text != "AllowedDirectories") {

                    // At position 0, or in an empty box, no leading separator is added.
                    if (selectionStart != 0 &&
                        this.textBoxSecRMMPropertyValue.Text.Length != 0 && this.textBoxSecRMMPropertyValue.Text[selectionStart - 1] != ';') {
                        boolNeedSemicolonUpFront = true;
                    }

                    if (selectionStart < this.textBoxSecRMMPropertyValue.Text.Length && this.textBoxSecRMMPropertyValue.Text[selectionStart] != ';') {
                        boolNeedSemicolonAfterwards = true;
                    }
                }

                this.textBoxSecRMMPropertyValue.Text = this.textBoxSecRMMPropertyValue.Text.Insert(this.textBoxSecRMMPropertyValue.SelectionStart, (boolNeedSemicolonUpFront==true? ";":"")  + stringText_in + (boolNeedSemicolonAfterwards == true ? ";" : ""));
            }
            else
            {
                this.textBoxSecRMMPropertyValue.HideSelection = false;
                this.textBoxSecRMMPropertyValue.Select(intIndexOfText, stringText_in.Length);
            }
        }

        private void buttonAdvancedEditor_Click(object sender, EventArgs e) {
            // dialog inputs
            string stringCategory = this.labelEditMode.Text;
            string stringPropertyName = this.labelSecRMMPropertyName.Text;
            string stringPropertyValueInput = null;

            if (this.textBoxSecRMMPropertyValue.Text.Trim().Length != 0) {
                stringPropertyValueInput = this.textBoxSecRMMPropertyValue.Text.Trim();
            }
            else {
                stringPropertyValueInput = "";
            }

            // remove "[EnforceWhenPluggedIn]" if it's there
            if (stringPropertyValueInput.StartsWith(m_stringEnforceWhenPluggedIn, StringComparison.CurrentCultureIgnoreCase) == true) {
                stringPropertyValueInput = stringPropertyValueInput.Substring(m_stringEnforceWhenPluggedIn.Length);
            }

            // ah, but important to clean it ('De-duplicate')
            stringPropertyValueInput = FormForAdvancedEditor.CleanInputStringByDeduplicating(stringPropertyValueInput);

            FormForAdvancedEditor dlg = new FormForAdvancedEditor(stringCategory, stringPropertyName, stringPropertyValueInput);


            if (dlg.ShowDialog(this) == DialogResult.OK) {
                // Only OK writes the edited value back. Cancelling leaves the text box as it was,
                // and Finished is called in both cases.
                this.textBoxSecRMMPropertyValue.Text = dlg.m_stringPropertyValueAfter;
            }

            dlg.Finished();
        }
    }
}
