/*
 * Edits one on/off secRMM property in a dialog. Initialize, called after construction, fills the
 * name label and check boxes from the stored value string. The OK handler rebuilds a value string
 * from the boxes and writes it through the data source given to the constructor. For
 * BlockCDROMAndDVDWrites and AllowBitLockerOnly, two extra boxes appear that encode an option as a
 * bracketed prefix followed by "on", and the two CheckedChanged handlers stop both being checked
 * at once. The name label text is shared state: Initialize sets it and the OK handler reads it
 * back to pick the property and its encoding.
 */
using System;
using System.Windows.Forms;

namespace Privoria.ManagementConsole.SecRMM
{
    public partial class FormForCheckBoxSecRMMProperties : SecRMMFormBaseClass
    {
        // Extended functionality values use the form "[name]on".
        private const string m_stringEnforceWhenPluggedIn = "[EnforceWhenPluggedIn]";
        private const string m_stringPromptToBitLockerProtect = "[PromptToBitLockerProtect]";
        /// <summary>
        /// "[EnforceWhenPluggedInReads]" shares its first 21 characters with
        /// "[EnforceWhenPluggedIn]" but differs at the closing bracket, so
        /// "[EnforceWhenPluggedInReads]on" fails the EnforceWhenPluggedIn prefix test and the two
        /// options stay distinct.
        /// </summary>
        private const string m_stringEnforceWhenPluggedInReads = "[EnforceWhenPluggedInReads]";

        public FormForCheckBoxSecRMMProperties(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
            : base()
        {
            // Constructor.
            InitializeComponent();

            // The data source goes into a base-class field that buttonOK_Click later writes
            // through. InitializeComponent runs first, so the controls exist before Initialize is
            // called.
            m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
        }
        
        public void Initialize(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
        {            
            // Set label to indicate in what mode this form will be working.
            SetLabelEditModeText(labelEditMode);

            labelSecRMMPropertyName.Text = stringSecRMMPropertyName_in;

            // This only ever sets the box to true; for "" or "0" the box keeps its designer
            // default of unchecked. For example, "-1" and "[PromptToBitLockerProtect]on" both
            // check it.
            if ((stringSecRMMPropertyValue_in != "") &&
                (stringSecRMMPropertyValue_in != "0"))
            {
                // Everything but "" or "0" equals "On"
                checkBoxSecRMMPropertyValue.Checked = true;
            }

            // Only these two property names show the extra boxes. For any other name they stay
            // hidden, as the designer left them, and buttonOK_Click ignores their state.
            if ((stringSecRMMPropertyName_in == "BlockCDROMAndDVDWrites") ||
                (stringSecRMMPropertyName_in == "AllowBitLockerOnly"))
            {
                this.checkBoxEnforceWhenPluggedIn.Visible = true;
                // The prefix match ignores case, so "[enforcewhenpluggedin]on" also checks the
                // box.
                if (stringSecRMMPropertyValue_in.StartsWith(m_stringEnforceWhenPluggedIn,
                        StringComparison.CurrentCultureIgnoreCase))
                {
                    this.checkBoxEnforceWhenPluggedIn.Checked = true;
                }
                else
                {
                    this.checkBoxEnforceWhenPluggedIn.Checked = false;
                }

                this.checkBoxExtendedFunctionality1.Visible = true;

                // The same box stands for a different option per property. The caption and prefix
                // chosen here must match the branch for that name in buttonOK_Click.
                if (stringSecRMMPropertyName_in == "AllowBitLockerOnly")
                {
                    this.checkBoxExtendedFunctionality1.Text = "Prompt to BitLocker protect.";

                    if (stringSecRMMPropertyValue_in.StartsWith(m_stringPromptToBitLockerProtect,
                            StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Setting Checked here raises
                        // checkBoxExtendedFunctionality1_CheckedChanged, which clears the enforce
                        // box if it was checked.
                        this.checkBoxExtendedFunctionality1.Checked = true;
                    }
                    else
                    {
                        this.checkBoxExtendedFunctionality1.Checked = false;
                    }
                }
                else if (stringSecRMMPropertyName_in == "BlockCDROMAndDVDWrites")
                {
                    this.checkBoxExtendedFunctionality1.Text = "Block CD/DVD reads and writes.";

                    if (stringSecRMMPropertyValue_in.StartsWith(m_stringEnforceWhenPluggedInReads,
                            StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.checkBoxExtendedFunctionality1.Checked = true;
                    }
                    else
                    {
                        this.checkBoxExtendedFunctionality1.Checked = false;
                    }
                }
            }

            return;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Overwritten by SetSecRMMProperty before it is ever tested.
            UInt32 uiReturnCode = 1;
            // Stays null when the main box is unchecked, and null is then what gets passed to
            // SetSecRMMProperty.
            string stringSecRMMPropertyValue = null;

            if (checkBoxSecRMMPropertyValue.Checked == true)
            {
                stringSecRMMPropertyValue = "-1"; // -1 is used for true.

                // The name is read back from the label set by Initialize, so that label text must
                // stay exactly the property name.
                if ((labelSecRMMPropertyName.Text == "BlockCDROMAndDVDWrites") ||
                    (labelSecRMMPropertyName.Text == "AllowBitLockerOnly"))
                {
                    // The value is still "-1" here, so the prefix test passes and a checked
                    // enforce box yields "[EnforceWhenPluggedIn]on".
                    if ((checkBoxEnforceWhenPluggedIn.Checked) &&
                        (!(stringSecRMMPropertyValue.StartsWith(m_stringEnforceWhenPluggedIn,
                                StringComparison.CurrentCultureIgnoreCase))))
                    {
                        // Turn block on/off when device is plugged in.
                        // SecRMM Property value uses something in the form "[whatever]on.
                        stringSecRMMPropertyValue = m_stringEnforceWhenPluggedIn + "on";
                    }

                    if (labelSecRMMPropertyName.Text == "AllowBitLockerOnly")
                    {
                        // If both boxes were checked, this later assignment would replace the
                        // enforce value; the CheckedChanged handlers prevent that. For example,
                        // AllowBitLockerOnly with the prompt box checked stores
                        // "[PromptToBitLockerProtect]on".
                        if ((checkBoxExtendedFunctionality1.Checked) &&
                            (!(stringSecRMMPropertyValue.StartsWith(m_stringPromptToBitLockerProtect,
                                    StringComparison.CurrentCultureIgnoreCase))))
                        {
                            // Prompt to BitLocker protect.
                            // SecRMM Property value uses something in the form "[whatever]on.
                            stringSecRMMPropertyValue = m_stringPromptToBitLockerProtect + "on";
                        }
                    }
                    else if (labelSecRMMPropertyName.Text == "BlockCDROMAndDVDWrites")
                    {
                        // For example, BlockCDROMAndDVDWrites with this box checked stores
                        // "[EnforceWhenPluggedInReads]on" instead of "-1".
                        if ((checkBoxExtendedFunctionality1.Checked) &&
                            (!(stringSecRMMPropertyValue.StartsWith(m_stringEnforceWhenPluggedInReads,
                                    StringComparison.CurrentCultureIgnoreCase))))
                        {
                            // Block CD/DVD reads when device is plugged in.
                            // SecRMM Property value uses something in the form "[whatever]on.
                            stringSecRMMPropertyValue = m_stringEnforceWhenPluggedInReads + "on";
                        }
                    }
                }
            }

            // A return code of 0 counts as success; any other value keeps the dialog open so the
            // user can retry or cancel.
            uiReturnCode = m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(labelSecRMMPropertyName.Text,
                                                                                stringSecRMMPropertyValue);
            if (uiReturnCode != 0)
            {
                // Failed to Set property. buttonOK carries DialogResult OK; None keeps the form
                // open.
                this.DialogResult = DialogResult.None;
                MessageBox.Show("Failed.");
            }
            else
            {
                this.Close();
            }

            return;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written through the data source, so the stored property keeps its
            // previous value.
            this.Close();
        }

        /// <summary>
        /// Clearing the other box raises its CheckedChanged handler, which then sees itself
        /// unchecked and does nothing, so the two handlers do not call each other in a loop.
        /// </summary>
        private void checkBoxEnforceWhenPluggedIn_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxEnforceWhenPluggedIn.Checked == true)
            {
                if (this.checkBoxExtendedFunctionality1.Checked == true)
                {
                    // I.e., not allowed to have both the extended functionality and
                    // "Enforce when device is plugged in." checked at the same time...
                    this.checkBoxExtendedFunctionality1.Checked = false;
                }
            }

            return;
        }

        /// <summary>
        /// Mirror of checkBoxEnforceWhenPluggedIn_CheckedChanged: checking this box clears the
        /// enforce box.
        /// </summary>
        private void checkBoxExtendedFunctionality1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxExtendedFunctionality1.Checked == true)
            {
                if (this.checkBoxEnforceWhenPluggedIn.Checked == true)
                {
                    // I.e., not allowed to have both the extended functionality and
                    // "Enforce when device is plugged in." checked at the same time...
                    this.checkBoxEnforceWhenPluggedIn.Checked = false;
                }
            }

            return;
        }
    }
}
