/*
 * Lets the user edit one configuration property named "SNMP", stored as fourteen newline-separated
 * values, through a dialog with separate v1/v2c and v3 sections. The constructor must run first,
 * then Initialize loads an existing value into the controls by fixed position. Every edit handler
 * sets buttonApply.Enabled, which serves as the unsaved-changes flag for Apply and OK.
 * UpdateSecRMMSNMPProperties writes the controls back in the same order Initialize reads them. Two
 * extra actions work from the current controls: one sends a test trap through the data source, the
 * other opens a matching snmptrap command line in Notepad.
 */
using System;
using System.Windows.Forms;
using System.Management;

using System.IO;
using System.Security.Principal;
using System.Text;
using System.Diagnostics;

namespace Privoria.ManagementConsole.SecRMM
{
public class FormForSecRMMSNMP : SecRMMFormBaseClass
{
  /// <summary>
  /// Container disposed in Dispose when it is non-null.
  /// </summary>
  private System.ComponentModel.IContainer components;
  private CheckBox checkBoxEnableSecRMMSNMP;
  private ComboBox comboBoxSNMPVersion;
  private Label labelSNMPVersion;
  private Label labelSNMPWriteCommunityName;
  private TextBox textBoxSNMPWriteCommunityName;
  private Label labelTrapDestination;
  private TextBox textBoxTrapDestination;
  private GroupBox groupBoxSNMPv3;
  private Label labelSecurityEngineId;
  private Label labelSecurityName;
  private Label labelSecurityLevel;
  private Label labelPrivacyProtocolPassPhrase;
  private Label labelPrivacyProtocol;
  private Label labelAuthenticationProtocolPassPhrase;
  private Label labelAuthenticationProtocol;
  private Label labelSNMPv3ContextName;
  private GroupBox groupBoxSNMPv1v2c;
  private Button buttonClear;
  private Button buttonCancel;
  private Button buttonOK;
  /// <summary>
  /// Enabled only while the controls hold saved, non-empty values and the data source is not GPO;
  /// every edit handler except the checkbox one disables it.
  /// </summary>
  private Button buttonSendTestTrap;
  private TextBox textBoxSNMPv3SecurityEngineId;
  private TextBox textBoxSNMPv3SecurityUserName;
  private ComboBox comboBoxSNMPv3SecurityLevel;
  private TextBox textBoxSNMPv3PrivacyProtocolPassPhrase;
  private ComboBox comboBoxSNMPv3PrivacyProtocol;
  private TextBox textBoxSNMPv3AuthenticationProtocolPassPhrase;
  private ComboBox comboBoxSNMPv3AuthenticationProtocol;
  private TextBox textBoxSNMPv3ContextName;
  private Label labelTypeOfNotification;
  private ComboBox comboBoxTypeOfNotification;
  /// <summary>
  /// Its Enabled state is the unsaved-changes flag: buttonOK_Click saves only when it is true, and
  /// a successful Apply sets it back to false.
  /// </summary>
  private Button buttonApply;
  private TextBox textBoxSNMPv3ContextEngineId;
  /// <summary>
  /// Caption for textBoxSNMPv3ContextEngineId, which shows the -E flag.
  /// </summary>
  private Label label1;
  private Button buttonShowCommand;
  private Label labelEditMode;

  /// <summary>
  /// InitializeComponent runs first so the controls exist before Initialize fills them; the data
  /// source kept here is used for saving, testing and the GPO check.
  /// </summary>
  public FormForSecRMMSNMP(SecRMMPropertiesBaseDataSource SecRMMPropertiesBaseDataSource_in)
  {
    this.InitializeComponent();
    m_SecRMMPropertiesBaseDataSource = SecRMMPropertiesBaseDataSource_in;
  }
  
  /// <summary>
  /// Must be called after construction and before the form is shown. An empty or null value leaves
  /// the designer defaults in place. Otherwise each line fills one control, in the same order
  /// UpdateSecRMMSNMPProperties writes them.
  /// </summary>
  public void Initialize(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
  {
    SetLabelEditModeText(labelEditMode);

    if (
      (stringSecRMMPropertyValue_in != null)
      &&
      (stringSecRMMPropertyValue_in.Length > 0)
    )
    {
      // A saved value ends in "\n", so the split yields a fifteenth, empty element that is never
      // read. A value with fewer lines fills only the leading controls; each index guard below
      // stops reading once the lines run out.
      string[] stringSecRMMPropertyValueParsed =
        stringSecRMMPropertyValue_in.Split(
          new[] { "\n" }, StringSplitOptions.None);

      int stringSecRMMPropertyValueParsedIndex = 0;

      try
      {
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          // The index advances whether or not the line is "true". Any other text, such as "false",
          // leaves the checkbox in its current state.
          if(stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++] == "true")
          {
                checkBoxEnableSecRMMSNMP.Checked = true;
          }
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          // Setting Text on these controls raises their TextChanged or SelectedIndexChanged
          // handlers, which enable Apply; that is why Apply is turned off again after loading. A
          // single-space placeholder written for an empty field comes back as " " in the text
          // boxes.
          comboBoxSNMPVersion.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          textBoxTrapDestination.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          comboBoxTypeOfNotification.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          textBoxSNMPWriteCommunityName.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          textBoxSNMPv3ContextName.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          comboBoxSNMPv3AuthenticationProtocol.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          textBoxSNMPv3AuthenticationProtocolPassPhrase.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          comboBoxSNMPv3PrivacyProtocol.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          textBoxSNMPv3PrivacyProtocolPassPhrase.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          comboBoxSNMPv3SecurityLevel.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          textBoxSNMPv3SecurityUserName.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          textBoxSNMPv3SecurityEngineId.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
        if (stringSecRMMPropertyValueParsedIndex <
          stringSecRMMPropertyValueParsed.Length)
        {
          textBoxSNMPv3ContextEngineId.Text =
            stringSecRMMPropertyValueParsed[stringSecRMMPropertyValueParsedIndex++];
        }
      }
      catch(Exception e)
      {
        // Reports the exception together with the index that had been reached, which tells how far
        // loading got.
        MessageBox.Show(
          e.Message + "\n" +
          "Index=" + stringSecRMMPropertyValueParsedIndex);
      }
    }

    checkBoxEnableSecRMMSNMP.Focus();
    // Resets the dirty flag set by the change events raised while the loaded values were assigned.
    buttonApply.Enabled = false;
    // A reloaded " " placeholder is not "", so AllValuesCleared treats it as a value and leaves
    // the test button enabled.
    buttonSendTestTrap.Enabled = !AllValuesCleared();
    if(m_SecRMMPropertiesBaseDataSource.DataSource ==
      SecRMMPropertiesBaseDataSource.enumDataSource.GPO)
    {
      buttonSendTestTrap.Enabled = false;
    }

  }

  /// <summary>
  /// Saves only when there are unsaved edits; with nothing pending, OK just closes.
  /// </summary>
  void buttonOK_Click(object sender, EventArgs e)
  {
    //Write back the new data
    if (buttonApply.Enabled)
    {
      uint uint_result = UpdateSecRMMSNMPProperties();
      if (uint_result != 0)
      {
        // buttonOK carries DialogResult OK; None keeps the form open after the failed save.
        this.DialogResult = DialogResult.None;
        MessageBox.Show("Failed.");
        return;
      }
      this.Close();
    }
    else
    {
      this.Close();
    }
  }

  void buttonApply_Click(object sender, EventArgs e)
  {
    // Shares the save path with OK. On failure Apply stays enabled, so a later OK tries to save
    // again.
    uint uint_result = UpdateSecRMMSNMPProperties();
    if(uint_result != 0)
    {
      MessageBox.Show("Failed.");
      return;
    }
    buttonApply.Enabled = false;
    // Uses the same rule as Initialize, because the saved state now matches the controls.
    buttonSendTestTrap.Enabled = !AllValuesCleared() &&
      (m_SecRMMPropertiesBaseDataSource.DataSource != SecRMMPropertiesBaseDataSource.enumDataSource.GPO);
  }

  /// <summary>
  /// Returns true only when the checkbox is unchecked and all thirteen text values are exactly
  /// empty. Nothing is trimmed, so a single space counts as a value.
  /// </summary>
  private bool AllValuesCleared()
  {
    if(
      (checkBoxEnableSecRMMSNMP.Checked)
      ||
      (comboBoxSNMPVersion.Text != "" )
      ||
      (textBoxTrapDestination.Text != "" )
      ||
      (comboBoxTypeOfNotification.Text != "" )
      ||
      (textBoxSNMPWriteCommunityName.Text != "" )
      ||
      (textBoxSNMPv3ContextName.Text != "" )
      ||
      (comboBoxSNMPv3AuthenticationProtocol.Text != "" )
      ||
      (textBoxSNMPv3AuthenticationProtocolPassPhrase.Text != "" )
      ||
      (comboBoxSNMPv3PrivacyProtocol.Text != "" )
      ||
      (textBoxSNMPv3PrivacyProtocolPassPhrase.Text != "" )
      ||
      (comboBoxSNMPv3SecurityLevel.Text != "" )
      ||
      (textBoxSNMPv3SecurityUserName.Text != "" )
      ||
      (textBoxSNMPv3SecurityEngineId.Text != "" )
      ||
      (textBoxSNMPv3ContextEngineId.Text != "" )
    )
    {
      return(false);
    }
    return(true);
  }

  /// <summary>
  /// Serializes the controls into the property value and returns the data source's result, which
  /// callers treat as success only when it is 0. When every control is cleared, null is passed in
  /// place of a value.
  /// </summary>
  private uint UpdateSecRMMSNMPProperties()
  {
    string stringSecRMMPropertyValue = null;
    if (!AllValuesCleared())
    {
      string snmpVersion_in = comboBoxSNMPVersion.Text.Trim();
      string trapDestination_in = textBoxTrapDestination.Text.Trim();
      string typeOfNotification_in = comboBoxTypeOfNotification.Text.Trim();
      string snmpWriteCommunityName_in = textBoxSNMPWriteCommunityName.Text.Trim();
      string snmpv3contextName_in = textBoxSNMPv3ContextName.Text.Trim();
      string snmpv3authenticationProtocol_in = comboBoxSNMPv3AuthenticationProtocol.Text.Trim();
      string snmpv3authenticationProtocolPassPhrase_in = textBoxSNMPv3AuthenticationProtocolPassPhrase.Text.Trim();
      string snmpv3privacyProtocol_in = comboBoxSNMPv3PrivacyProtocol.Text.Trim();
      string snmpv3privacyProtocolPassPhrase_in = textBoxSNMPv3PrivacyProtocolPassPhrase.Text.Trim();
      string snmpv3securityLevel_in = comboBoxSNMPv3SecurityLevel.Text.Trim();
      string snmpv3securityName_in = textBoxSNMPv3SecurityUserName.Text.Trim();
      string snmpv3securityEngineId_in = textBoxSNMPv3SecurityEngineId.Text.Trim();
      string snmpv3contextEngineId_in = textBoxSNMPv3ContextEngineId.Text.Trim();
      // Defaults for empty fields: version "1", destination "localhost" and notification "Trap".
      // Only the destination default is also written back into its text box.
      if (snmpVersion_in.Length == 0)
      {
        snmpVersion_in = "1";
      }
      if (trapDestination_in.Length == 0)
      {
        trapDestination_in = "localhost";
        // This assignment raises textBoxTrapDestination_TextChanged, which re-enables Apply and
        // disables the test button; after a successful save, buttonApply_Click resets both.
        textBoxTrapDestination.Text = trapDestination_in;
      }
      if (typeOfNotification_in.Length == 0)
      {
        typeOfNotification_in = "Trap";
      }
      if (snmpWriteCommunityName_in.Length == 0)
      {
        snmpWriteCommunityName_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      if (snmpv3contextName_in.Length == 0)
      {
        snmpv3contextName_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      if (snmpv3authenticationProtocol_in.Length == 0)
      {
        snmpv3authenticationProtocol_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      if (snmpv3authenticationProtocolPassPhrase_in.Length == 0)
      {
        snmpv3authenticationProtocolPassPhrase_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      if (snmpv3privacyProtocol_in.Length == 0)
      {
        snmpv3privacyProtocol_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      if (snmpv3privacyProtocolPassPhrase_in.Length == 0)
      {
        snmpv3privacyProtocolPassPhrase_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      if (snmpv3securityLevel_in.Length == 0)
      {
        snmpv3securityLevel_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      if (snmpv3securityName_in.Length == 0)
      {
        snmpv3securityName_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      if (snmpv3securityEngineId_in.Length == 0)
      {
        snmpv3securityEngineId_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      if (snmpv3contextEngineId_in.Length == 0)
      {
        snmpv3contextEngineId_in = " ";  //Looks strange, I know, but an empty string in each and every position will cause the received string to have its beginning and ending characters to be cropped (i.e. 1 character cut off in each end) for some reason.
      }
      // Worked example: with the box checked, version "2c" and every other field empty, the value
      // is "true\n2c\nlocalhost\nTrap\n" followed by nine " \n" lines. The order of these lines
      // must stay in step with the reads in Initialize.
      stringSecRMMPropertyValue =
        (checkBoxEnableSecRMMSNMP.Checked) ? "true" : "false";
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpVersion_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += trapDestination_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += typeOfNotification_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpWriteCommunityName_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpv3contextName_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpv3authenticationProtocol_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpv3authenticationProtocolPassPhrase_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpv3privacyProtocol_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpv3privacyProtocolPassPhrase_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpv3securityLevel_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpv3securityName_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpv3securityEngineId_in;
      stringSecRMMPropertyValue += "\n";
      stringSecRMMPropertyValue += snmpv3contextEngineId_in;
      stringSecRMMPropertyValue += "\n";
    }
    // The property name "SNMP" is fixed here, so the name passed to Initialize plays no part in
    // saving.
    return(
        m_SecRMMPropertiesBaseDataSource.SetSecRMMProperty(
          @"SNMP",
          stringSecRMMPropertyValue)
      );
  }

  /// <summary>
  /// Empties every control but does not save; the cleared state is stored as null only through
  /// Apply or OK. Apply is enabled here explicitly, because controls that were already empty raise
  /// no change event.
  /// </summary>
  void buttonClear_Click(object sender, EventArgs e)
  {
    checkBoxEnableSecRMMSNMP.Checked = false;
    comboBoxSNMPVersion.Text = "";
    textBoxTrapDestination.Text = "";
    comboBoxTypeOfNotification.Text = "";
    textBoxSNMPWriteCommunityName.Text = "";
    textBoxSNMPv3ContextName.Text = "";
    comboBoxSNMPv3AuthenticationProtocol.Text = "";
    textBoxSNMPv3AuthenticationProtocolPassPhrase.Text = "";
    comboBoxSNMPv3PrivacyProtocol.Text = "";
    textBoxSNMPv3PrivacyProtocolPassPhrase.Text = "";
    comboBoxSNMPv3SecurityLevel.Text = "";
    textBoxSNMPv3SecurityUserName.Text = "";
    textBoxSNMPv3SecurityEngineId.Text = "";
    textBoxSNMPv3ContextEngineId.Text = "";

    buttonApply.Enabled = true;
    // Kept off because a cleared form has nothing to test.
    buttonSendTestTrap.Enabled = false;

  }

  void buttonCancel_Click(object sender, EventArgs e)
  {
    // Closes without saving, so pending edits are discarded.
    this.Close();
  }

  void buttonSendTestTrap_Click(object sender, EventArgs e)
  {
    // The data source sends the trap. This form supplies only a message built from the current
    // Windows account name, the machine name and the destination text.
    m_SecRMMPropertiesBaseDataSource.TestSNMPTrap(
      "SNMP test trap generated by user " + WindowsIdentity.GetCurrent().Name + " on computer " + Environment.MachineName + 
      " sent to " + textBoxTrapDestination.Text);
    MessageBox.Show("Test trap sent to " + textBoxTrapDestination.Text, "SNMP");
  }

  /// <summary>
  /// Builds an snmptrap command line from the current controls, saved or not, writes it to a temp
  /// file and opens it in Notepad. Empty fields get no default here, except the destination, which
  /// becomes "localhost". Each flag matches the one shown in its control's label.
  /// </summary>
  private void buttonShowCommand_Click(object sender, EventArgs e)
  {
    StringBuilder snmpTrap_in = new StringBuilder("snmptrap");
    //Notification type
    string typeOfNotification = "-Ci";
    //Version
    string version = "-v";
    //Write Community Name
    string communityName = "-c";
    //Destination
    string trapDestination = "-d";
    //sysUptime.0
    string trapHeartbeatInterval = "0";
    //secRMMTrapHeartbeat
    string secRMMTrapHeartbeat = ".1.3.6.1.4.1.38865.0.301";
    // Ensures -d is appended at most once, because both the v1/v2c branch and the final v3 branch
    // can add it.
    bool destinationParameterConsumed = false;
    //Context name
    string snmpv3contextName = "-n";
    //Authentication protocol
    string snmpv3authenticationProtocol = "-a";
    //Authentication protocol pass phrase
    string snmpv3authenticationProtocolPassPhrase = "-A";
    //Privacy protocol
    string snmpv3privacyProtocol = "-x";
    //Privacy protocol pass phrase
    string snmpv3privacyProtocolPassPhrase = "-X";
    //Security level
    string snmpv3securityLevel = "-l";
    //Security name
    string snmpv3securityName = "-u";
    //Security engine id
    string snmpv3securityEngineId = "-e";
    //Context engine id
    string snmpv3contextEngineId = "-E";

    // Adds -Ci only for "Inform"; "Trap" or an empty choice adds no flag.
    if (
      (comboBoxTypeOfNotification.Text.Trim().Length > 0) &&
      (comboBoxTypeOfNotification.Text != "Trap")
    )
    {
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(typeOfNotification);
    }
    string snmpVersion_in = comboBoxSNMPVersion.Text.Trim();
    if (snmpVersion_in.Length > 0)
    {
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(version);
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(snmpVersion_in.Trim());
    }
    string trapDestination_in = textBoxTrapDestination.Text.Trim();
    if (trapDestination_in.Length == 0)
    {
      trapDestination_in = "localhost";
    }
    // This test and the chain below do not line up. An empty version is not "3", so it gets -c and
    // -d here, and it is not "1" or "2c", so it also takes the v3 branch. Worked trace for an
    // empty version: "snmptrap -c <community> -d localhost", then any v3 options, then "0" and the
    // heartbeat OID. The consumed flag stops a second -d.
    if (snmpVersion_in != "3")
    {
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(communityName);
      snmpTrap_in.Append(" ");
      // Appended even when the community is empty; the resulting double space is collapsed before
      // writing.
      snmpTrap_in.Append(textBoxSNMPWriteCommunityName.Text.Trim());
      if (!destinationParameterConsumed)
      {
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(trapDestination);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(trapDestination_in);
        destinationParameterConsumed = true;
      }
    }
    if (snmpVersion_in == "1")
    {
      // The v1 form appends the enterprise OID, the agent address, the generic and specific trap
      // numbers and the uptime, in that order. Version 2c instead puts the uptime before the OID.
      string agentaddr = "127.0.0.1";
      string snmpv1traptype = "6";
      string snmpv1specific = "0";
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(secRMMTrapHeartbeat);
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(agentaddr);
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(snmpv1traptype);
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(snmpv1specific);
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(trapHeartbeatInterval);
    }
    else if (snmpVersion_in == "2c")
    {
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(trapHeartbeatInterval);
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(secRMMTrapHeartbeat);
    }
    else
    {
      string snmpv3contextName_in = textBoxSNMPv3ContextName.Text.Trim();

      if (snmpv3contextName_in.Length > 0)
      {
          // Only the context name and the two pass phrases are wrapped in double quotes when they
          // contain a space. The user name and the engine ids are appended as typed.
          if (snmpv3contextName_in.IndexOf(" ") != -1)
          {
              snmpv3contextName_in = "\"" + snmpv3contextName_in + "\"";
          }

          snmpTrap_in.Append(" ");
          snmpTrap_in.Append(snmpv3contextName);
          snmpTrap_in.Append(" ");
          snmpTrap_in.Append(snmpv3contextName_in);
      }

      string snmpv3authenticationProtocol_in =
        comboBoxSNMPv3AuthenticationProtocol.Text.Trim();
      if (snmpv3authenticationProtocol_in.Length > 0)
      {
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3authenticationProtocol);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3authenticationProtocol_in);
      }

      string snmpv3authenticationProtocolPassPhrase_in =
        textBoxSNMPv3AuthenticationProtocolPassPhrase.Text.Trim();
      if (snmpv3authenticationProtocolPassPhrase_in.Length > 0)
      {
          if (snmpv3authenticationProtocolPassPhrase_in.IndexOf(" ") != -1)
          {
              snmpv3authenticationProtocolPassPhrase_in = "\"" + snmpv3authenticationProtocolPassPhrase_in + "\"";
          }
          
          snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3authenticationProtocolPassPhrase);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3authenticationProtocolPassPhrase_in);
      }

      string snmpv3privacyProtocol_in = comboBoxSNMPv3PrivacyProtocol.Text.Trim();
      if (snmpv3privacyProtocol_in.Length > 0)
      {
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3privacyProtocol);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3privacyProtocol_in);
      }

      string snmpv3privacyProtocolPassPhrase_in =
        textBoxSNMPv3PrivacyProtocolPassPhrase.Text.Trim();
      if (snmpv3privacyProtocolPassPhrase_in.Length > 0)
      {
          if (snmpv3privacyProtocolPassPhrase_in.IndexOf(" ") != -1)
          {
              snmpv3privacyProtocolPassPhrase_in = "\"" + snmpv3privacyProtocolPassPhrase_in + "\"";
          }

          snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3privacyProtocolPassPhrase);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3privacyProtocolPassPhrase_in);
      }

      string snmpv3securityLevel_in = comboBoxSNMPv3SecurityLevel.Text.Trim();
      if (snmpv3securityLevel_in.Length > 0)
      {
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3securityLevel);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3securityLevel_in);
      }

      string snmpv3securityName_in = textBoxSNMPv3SecurityUserName.Text.Trim();
      if (snmpv3securityName_in.Length > 0)
      {
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3securityName);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3securityName_in);
      }

      string snmpv3securityEngineId_in = textBoxSNMPv3SecurityEngineId.Text.Trim();
      if (snmpv3securityEngineId_in.Length > 0)
      {
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3securityEngineId);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3securityEngineId_in);
      }

      string snmpv3contextEngineId_in = textBoxSNMPv3ContextEngineId.Text.Trim();
      if (snmpv3contextEngineId_in.Length > 0)
      {
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3contextEngineId);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(snmpv3contextEngineId_in);
      }

      // Places -d after all v3 options when the v1/v2c branch has not already added it.
      if (!destinationParameterConsumed)
      {
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(trapDestination);
        snmpTrap_in.Append(" ");
        snmpTrap_in.Append(trapDestination_in);
        destinationParameterConsumed = true;
      }
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(trapHeartbeatInterval);
      snmpTrap_in.Append(" ");
      snmpTrap_in.Append(secRMMTrapHeartbeat);
    }
    // Every version ends with the same fixed OID, type and value.
    string stringEventlogEventIdPropertyValue = "s";
    string stringEventlogAlertOID = ".1.3.6.1.4.1.38865.0.1.0";
    string stringEventlogEventIdParamName = "EXTERNAL";

    snmpTrap_in.Append(" ");
    snmpTrap_in.Append(stringEventlogAlertOID);
    snmpTrap_in.Append(" ");
    snmpTrap_in.Append(stringEventlogEventIdPropertyValue);
    snmpTrap_in.Append(" ");
    snmpTrap_in.Append(stringEventlogEventIdParamName);

    // Path.GetTempFileName creates a uniquely named empty file; the writer then replaces its
    // contents with the command.
    string tempFile = Path.GetTempFileName();
    using (StreamWriter outfile = new StreamWriter(tempFile))
    {
        var stringOutString = snmpTrap_in.ToString();
        // Removes the double spaces left by empty fields. Each Replace pass shortens a run, and
        // the loop repeats until no pair remains; for example, four spaces become two after one
        // pass and one after the next.
        var iPosition = stringOutString.IndexOf("  ");
        while (iPosition != -1)
        {
            stringOutString = stringOutString.Replace("  ", " ");
            iPosition = stringOutString.IndexOf("  ");
        }
        outfile.Write(stringOutString);
    }

    CallNotepad(tempFile);
  }

  /// <summary>
  /// Starts notepad.exe from the Windows system folder with the given path as its argument.
  /// </summary>
  void CallNotepad(string string_in)
  {
      string stringExecutable = Environment.GetFolderPath(Environment.SpecialFolder.System) 
          + "\\notepad.exe";

      Process p = new Process();
      try
      {
          p.StartInfo.FileName = stringExecutable;
          p.StartInfo.Arguments = string_in;
          p.StartInfo.CreateNoWindow = true;
          p.Start();
      }
      catch(System.ComponentModel.Win32Exception wn32e)
      {
          // Only native error codes 2 and 5 produce a message; with any other code the failure
          // shows nothing to the user.
          if (wn32e.NativeErrorCode == 2)
          {
              MessageBox.Show(wn32e.Message + wn32e.InnerException);
          }
          else if (wn32e.NativeErrorCode == 5)
          {
              MessageBox.Show(wn32e.Message + ". You do not have permission to run this program.");
          }
      }
  }

  /// <summary>
  /// Enables Apply but, unlike the other edit handlers, leaves the test button as it is.
  /// </summary>
  private void checkBoxEnableSecRMMSNMP_CheckedChanged(object sender,
    EventArgs e)
  {
    buttonApply.Enabled = true;
  }

  /// <summary>
  /// Like each handler below it, this one marks the form as changed and keeps the test button off
  /// until Apply succeeds. These handlers also run while Initialize loads values and while Clear
  /// resets the fields.
  /// </summary>
  private void comboBoxSNMPVersion_SelectedIndexChanged(object sender,
    EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void textBoxTrapDestination_TextChanged(object sender, EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }
  
  private void comboBoxTypeOfNotification_SelectedIndexChanged(
    object sender, EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void textBoxSNMPWriteCommunityName_TextChanged(object sender,
    EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void textBoxSNMPv3ContextName_TextChanged(object sender,
    EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void comboBoxSNMPv3AuthenticationProtocol_SelectedIndexChanged(
    object sender, EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void textBoxSNMPv3AuthenticationProtocolPassPhrase_TextChanged(
    object sender, EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void comboBoxSNMPv3PrivacyProtocol_SelectedIndexChanged(
    object sender, EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void textBoxSNMPv3PrivacyProtocolPassPhrase_TextChanged(object sender,
    EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void comboBoxSNMPv3SecurityLevel_SelectedIndexChanged(object sender,
    EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  /// <summary>
  /// InitializeComponent wires this handler to textBoxSNMPv3SecurityUserName's TextChanged event.
  /// </summary>
  private void textBoxSNMPv3SecurityName_TextChanged(object sender,
    EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void textBoxSNMPv3SecurityEngineId_TextChanged(object sender,
    EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }

  private void textBoxSNMPv3ContextEngineId_TextChanged(object sender,
    EventArgs e)
  {
    buttonApply.Enabled = true;
    buttonSendTestTrap.Enabled = false;
  }



  /// <summary>
  /// Disposes the components container only when called with disposing true, then hands off to the
  /// base class.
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

	/// <summary>
	/// Creates and lays out the controls and wires each edit control to its change handler. Every
	/// dropdown list starts with an empty item, which stands for an unset field. buttonOK is the
	/// AcceptButton and carries DialogResult OK, so pressing Enter runs buttonOK_Click.
	/// </summary>
	private void InitializeComponent()
	{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormForSecRMMSNMP));
            this.checkBoxEnableSecRMMSNMP = new System.Windows.Forms.CheckBox();
            this.comboBoxSNMPVersion = new System.Windows.Forms.ComboBox();
            this.labelSNMPVersion = new System.Windows.Forms.Label();
            this.labelSNMPWriteCommunityName = new System.Windows.Forms.Label();
            this.textBoxSNMPWriteCommunityName = new System.Windows.Forms.TextBox();
            this.labelTrapDestination = new System.Windows.Forms.Label();
            this.textBoxTrapDestination = new System.Windows.Forms.TextBox();
            this.labelTypeOfNotification = new System.Windows.Forms.Label();
            this.comboBoxTypeOfNotification = new System.Windows.Forms.ComboBox();
            this.groupBoxSNMPv3 = new System.Windows.Forms.GroupBox();
            this.textBoxSNMPv3ContextEngineId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSNMPv3SecurityEngineId = new System.Windows.Forms.TextBox();
            this.textBoxSNMPv3SecurityUserName = new System.Windows.Forms.TextBox();
            this.comboBoxSNMPv3SecurityLevel = new System.Windows.Forms.ComboBox();
            this.textBoxSNMPv3PrivacyProtocolPassPhrase = new System.Windows.Forms.TextBox();
            this.comboBoxSNMPv3PrivacyProtocol = new System.Windows.Forms.ComboBox();
            this.textBoxSNMPv3AuthenticationProtocolPassPhrase = new System.Windows.Forms.TextBox();
            this.comboBoxSNMPv3AuthenticationProtocol = new System.Windows.Forms.ComboBox();
            this.textBoxSNMPv3ContextName = new System.Windows.Forms.TextBox();
            this.labelSecurityEngineId = new System.Windows.Forms.Label();
            this.labelSecurityName = new System.Windows.Forms.Label();
            this.labelSecurityLevel = new System.Windows.Forms.Label();
            this.labelPrivacyProtocolPassPhrase = new System.Windows.Forms.Label();
            this.labelPrivacyProtocol = new System.Windows.Forms.Label();
            this.labelAuthenticationProtocolPassPhrase = new System.Windows.Forms.Label();
            this.labelAuthenticationProtocol = new System.Windows.Forms.Label();
            this.labelSNMPv3ContextName = new System.Windows.Forms.Label();
            this.groupBoxSNMPv1v2c = new System.Windows.Forms.GroupBox();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonSendTestTrap = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonShowCommand = new System.Windows.Forms.Button();
            this.labelEditMode = new System.Windows.Forms.Label();
            this.groupBoxSNMPv3.SuspendLayout();
            this.groupBoxSNMPv1v2c.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxEnableSecRMMSNMP
            // 
            this.checkBoxEnableSecRMMSNMP.AutoSize = true;
            this.checkBoxEnableSecRMMSNMP.Location = new System.Drawing.Point(251, 27);
            this.checkBoxEnableSecRMMSNMP.Name = "checkBoxEnableSecRMMSNMP";
            this.checkBoxEnableSecRMMSNMP.Size = new System.Drawing.Size(59, 17);
            this.checkBoxEnableSecRMMSNMP.TabIndex = 0;
            this.checkBoxEnableSecRMMSNMP.Text = "Enable";
            this.checkBoxEnableSecRMMSNMP.UseVisualStyleBackColor = true;
            this.checkBoxEnableSecRMMSNMP.CheckedChanged += new System.EventHandler(this.checkBoxEnableSecRMMSNMP_CheckedChanged);
            // 
            // comboBoxSNMPVersion
            // 
            this.comboBoxSNMPVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSNMPVersion.FormattingEnabled = true;
            this.comboBoxSNMPVersion.Items.AddRange(new object[] {
            "",
            "1",
            "2c",
            "3"});
            this.comboBoxSNMPVersion.Location = new System.Drawing.Point(249, 50);
            this.comboBoxSNMPVersion.Name = "comboBoxSNMPVersion";
            this.comboBoxSNMPVersion.Size = new System.Drawing.Size(48, 21);
            this.comboBoxSNMPVersion.TabIndex = 1;
            this.comboBoxSNMPVersion.SelectedIndexChanged += new System.EventHandler(this.comboBoxSNMPVersion_SelectedIndexChanged);
            // 
            // labelSNMPVersion
            // 
            this.labelSNMPVersion.AutoSize = true;
            this.labelSNMPVersion.Location = new System.Drawing.Point(19, 56);
            this.labelSNMPVersion.Name = "labelSNMPVersion";
            this.labelSNMPVersion.Size = new System.Drawing.Size(97, 13);
            this.labelSNMPVersion.TabIndex = 23;
            this.labelSNMPVersion.Text = "SNMP Version: [-v]";
            // 
            // labelSNMPWriteCommunityName
            // 
            this.labelSNMPWriteCommunityName.AutoSize = true;
            this.labelSNMPWriteCommunityName.Location = new System.Drawing.Point(17, 25);
            this.labelSNMPWriteCommunityName.Name = "labelSNMPWriteCommunityName";
            this.labelSNMPWriteCommunityName.Size = new System.Drawing.Size(138, 13);
            this.labelSNMPWriteCommunityName.TabIndex = 5;
            this.labelSNMPWriteCommunityName.Text = "Write Community Name: [-c]";
            // 
            // textBoxSNMPWriteCommunityName
            // 
            this.textBoxSNMPWriteCommunityName.Location = new System.Drawing.Point(230, 20);
            this.textBoxSNMPWriteCommunityName.Name = "textBoxSNMPWriteCommunityName";
            this.textBoxSNMPWriteCommunityName.Size = new System.Drawing.Size(128, 20);
            this.textBoxSNMPWriteCommunityName.TabIndex = 4;
            this.textBoxSNMPWriteCommunityName.TextChanged += new System.EventHandler(this.textBoxSNMPWriteCommunityName_TextChanged);
            // 
            // labelTrapDestination
            // 
            this.labelTrapDestination.AutoSize = true;
            this.labelTrapDestination.Location = new System.Drawing.Point(19, 80);
            this.labelTrapDestination.Name = "labelTrapDestination";
            this.labelTrapDestination.Size = new System.Drawing.Size(141, 13);
            this.labelTrapDestination.TabIndex = 22;
            this.labelTrapDestination.Text = "Send secRMM Traps to: [-d]";
            // 
            // textBoxTrapDestination
            // 
            this.textBoxTrapDestination.Location = new System.Drawing.Point(249, 77);
            this.textBoxTrapDestination.Name = "textBoxTrapDestination";
            this.textBoxTrapDestination.Size = new System.Drawing.Size(128, 20);
            this.textBoxTrapDestination.TabIndex = 2;
            this.textBoxTrapDestination.TextChanged += new System.EventHandler(this.textBoxTrapDestination_TextChanged);
            // 
            // labelTypeOfNotification
            // 
            this.labelTypeOfNotification.AutoSize = true;
            this.labelTypeOfNotification.Location = new System.Drawing.Point(20, 106);
            this.labelTypeOfNotification.Name = "labelTypeOfNotification";
            this.labelTypeOfNotification.Size = new System.Drawing.Size(121, 13);
            this.labelTypeOfNotification.TabIndex = 18;
            this.labelTypeOfNotification.Text = "Type of notification: [-Ci]";
            // 
            // comboBoxTypeOfNotification
            // 
            this.comboBoxTypeOfNotification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTypeOfNotification.FormattingEnabled = true;
            this.comboBoxTypeOfNotification.Items.AddRange(new object[] {
            "",
            "Trap",
            "Inform"});
            this.comboBoxTypeOfNotification.Location = new System.Drawing.Point(252, 106);
            this.comboBoxTypeOfNotification.Name = "comboBoxTypeOfNotification";
            this.comboBoxTypeOfNotification.Size = new System.Drawing.Size(121, 21);
            this.comboBoxTypeOfNotification.TabIndex = 3;
            this.comboBoxTypeOfNotification.SelectedIndexChanged += new System.EventHandler(this.comboBoxTypeOfNotification_SelectedIndexChanged);
            // 
            // groupBoxSNMPv3
            // 
            this.groupBoxSNMPv3.Controls.Add(this.textBoxSNMPv3ContextEngineId);
            this.groupBoxSNMPv3.Controls.Add(this.label1);
            this.groupBoxSNMPv3.Controls.Add(this.textBoxSNMPv3SecurityEngineId);
            this.groupBoxSNMPv3.Controls.Add(this.textBoxSNMPv3SecurityUserName);
            this.groupBoxSNMPv3.Controls.Add(this.comboBoxSNMPv3SecurityLevel);
            this.groupBoxSNMPv3.Controls.Add(this.textBoxSNMPv3PrivacyProtocolPassPhrase);
            this.groupBoxSNMPv3.Controls.Add(this.comboBoxSNMPv3PrivacyProtocol);
            this.groupBoxSNMPv3.Controls.Add(this.textBoxSNMPv3AuthenticationProtocolPassPhrase);
            this.groupBoxSNMPv3.Controls.Add(this.comboBoxSNMPv3AuthenticationProtocol);
            this.groupBoxSNMPv3.Controls.Add(this.textBoxSNMPv3ContextName);
            this.groupBoxSNMPv3.Controls.Add(this.labelSecurityEngineId);
            this.groupBoxSNMPv3.Controls.Add(this.labelSecurityName);
            this.groupBoxSNMPv3.Controls.Add(this.labelSecurityLevel);
            this.groupBoxSNMPv3.Controls.Add(this.labelPrivacyProtocolPassPhrase);
            this.groupBoxSNMPv3.Controls.Add(this.labelPrivacyProtocol);
            this.groupBoxSNMPv3.Controls.Add(this.labelAuthenticationProtocolPassPhrase);
            this.groupBoxSNMPv3.Controls.Add(this.labelAuthenticationProtocol);
            this.groupBoxSNMPv3.Controls.Add(this.labelSNMPv3ContextName);
            this.groupBoxSNMPv3.Location = new System.Drawing.Point(19, 188);
            this.groupBoxSNMPv3.Name = "groupBoxSNMPv3";
            this.groupBoxSNMPv3.Size = new System.Drawing.Size(397, 277);
            this.groupBoxSNMPv3.TabIndex = 21;
            this.groupBoxSNMPv3.TabStop = false;
            this.groupBoxSNMPv3.Text = "SNMP v3";
            // 
            // textBoxSNMPv3ContextEngineId
            // 
            this.textBoxSNMPv3ContextEngineId.Location = new System.Drawing.Point(231, 248);
            this.textBoxSNMPv3ContextEngineId.Name = "textBoxSNMPv3ContextEngineId";
            this.textBoxSNMPv3ContextEngineId.Size = new System.Drawing.Size(128, 20);
            this.textBoxSNMPv3ContextEngineId.TabIndex = 13;
            this.textBoxSNMPv3ContextEngineId.TextChanged += new System.EventHandler(this.textBoxSNMPv3ContextEngineId_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 251);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Context Engine Id: [-E]";
            // 
            // textBoxSNMPv3SecurityEngineId
            // 
            this.textBoxSNMPv3SecurityEngineId.Location = new System.Drawing.Point(230, 220);
            this.textBoxSNMPv3SecurityEngineId.Name = "textBoxSNMPv3SecurityEngineId";
            this.textBoxSNMPv3SecurityEngineId.Size = new System.Drawing.Size(128, 20);
            this.textBoxSNMPv3SecurityEngineId.TabIndex = 12;
            this.textBoxSNMPv3SecurityEngineId.TextChanged += new System.EventHandler(this.textBoxSNMPv3SecurityEngineId_TextChanged);
            // 
            // textBoxSNMPv3SecurityUserName
            // 
            this.textBoxSNMPv3SecurityUserName.Location = new System.Drawing.Point(230, 193);
            this.textBoxSNMPv3SecurityUserName.Name = "textBoxSNMPv3SecurityUserName";
            this.textBoxSNMPv3SecurityUserName.Size = new System.Drawing.Size(128, 20);
            this.textBoxSNMPv3SecurityUserName.TabIndex = 11;
            this.textBoxSNMPv3SecurityUserName.TextChanged += new System.EventHandler(this.textBoxSNMPv3SecurityName_TextChanged);
            // 
            // comboBoxSNMPv3SecurityLevel
            // 
            this.comboBoxSNMPv3SecurityLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSNMPv3SecurityLevel.FormattingEnabled = true;
            this.comboBoxSNMPv3SecurityLevel.Items.AddRange(new object[] {
            "",
            "noAuthNoPriv",
            "authNoPriv",
            "authPriv"});
            this.comboBoxSNMPv3SecurityLevel.Location = new System.Drawing.Point(230, 165);
            this.comboBoxSNMPv3SecurityLevel.Name = "comboBoxSNMPv3SecurityLevel";
            this.comboBoxSNMPv3SecurityLevel.Size = new System.Drawing.Size(128, 21);
            this.comboBoxSNMPv3SecurityLevel.TabIndex = 10;
            this.comboBoxSNMPv3SecurityLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxSNMPv3SecurityLevel_SelectedIndexChanged);
            // 
            // textBoxSNMPv3PrivacyProtocolPassPhrase
            // 
            this.textBoxSNMPv3PrivacyProtocolPassPhrase.Location = new System.Drawing.Point(230, 138);
            this.textBoxSNMPv3PrivacyProtocolPassPhrase.Name = "textBoxSNMPv3PrivacyProtocolPassPhrase";
            this.textBoxSNMPv3PrivacyProtocolPassPhrase.Size = new System.Drawing.Size(128, 20);
            this.textBoxSNMPv3PrivacyProtocolPassPhrase.TabIndex = 9;
            this.textBoxSNMPv3PrivacyProtocolPassPhrase.TextChanged += new System.EventHandler(this.textBoxSNMPv3PrivacyProtocolPassPhrase_TextChanged);
            // 
            // comboBoxSNMPv3PrivacyProtocol
            // 
            this.comboBoxSNMPv3PrivacyProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSNMPv3PrivacyProtocol.FormattingEnabled = true;
            this.comboBoxSNMPv3PrivacyProtocol.Items.AddRange(new object[] {
            "",
            "AES",
            "DES"});
            this.comboBoxSNMPv3PrivacyProtocol.Location = new System.Drawing.Point(230, 110);
            this.comboBoxSNMPv3PrivacyProtocol.Name = "comboBoxSNMPv3PrivacyProtocol";
            this.comboBoxSNMPv3PrivacyProtocol.Size = new System.Drawing.Size(128, 21);
            this.comboBoxSNMPv3PrivacyProtocol.TabIndex = 8;
            this.comboBoxSNMPv3PrivacyProtocol.SelectedIndexChanged += new System.EventHandler(this.comboBoxSNMPv3PrivacyProtocol_SelectedIndexChanged);
            // 
            // textBoxSNMPv3AuthenticationProtocolPassPhrase
            // 
            this.textBoxSNMPv3AuthenticationProtocolPassPhrase.Location = new System.Drawing.Point(230, 83);
            this.textBoxSNMPv3AuthenticationProtocolPassPhrase.Name = "textBoxSNMPv3AuthenticationProtocolPassPhrase";
            this.textBoxSNMPv3AuthenticationProtocolPassPhrase.Size = new System.Drawing.Size(128, 20);
            this.textBoxSNMPv3AuthenticationProtocolPassPhrase.TabIndex = 7;
            this.textBoxSNMPv3AuthenticationProtocolPassPhrase.TextChanged += new System.EventHandler(this.textBoxSNMPv3AuthenticationProtocolPassPhrase_TextChanged);
            // 
            // comboBoxSNMPv3AuthenticationProtocol
            // 
            this.comboBoxSNMPv3AuthenticationProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSNMPv3AuthenticationProtocol.FormattingEnabled = true;
            this.comboBoxSNMPv3AuthenticationProtocol.Items.AddRange(new object[] {
            "",
            "MD5",
            "SHA"});
            this.comboBoxSNMPv3AuthenticationProtocol.Location = new System.Drawing.Point(230, 55);
            this.comboBoxSNMPv3AuthenticationProtocol.Name = "comboBoxSNMPv3AuthenticationProtocol";
            this.comboBoxSNMPv3AuthenticationProtocol.Size = new System.Drawing.Size(128, 21);
            this.comboBoxSNMPv3AuthenticationProtocol.TabIndex = 6;
            this.comboBoxSNMPv3AuthenticationProtocol.SelectedIndexChanged += new System.EventHandler(this.comboBoxSNMPv3AuthenticationProtocol_SelectedIndexChanged);
            // 
            // textBoxSNMPv3ContextName
            // 
            this.textBoxSNMPv3ContextName.Location = new System.Drawing.Point(230, 28);
            this.textBoxSNMPv3ContextName.Name = "textBoxSNMPv3ContextName";
            this.textBoxSNMPv3ContextName.Size = new System.Drawing.Size(128, 20);
            this.textBoxSNMPv3ContextName.TabIndex = 5;
            this.textBoxSNMPv3ContextName.TextChanged += new System.EventHandler(this.textBoxSNMPv3ContextName_TextChanged);
            // 
            // labelSecurityEngineId
            // 
            this.labelSecurityEngineId.AutoSize = true;
            this.labelSecurityEngineId.Location = new System.Drawing.Point(20, 223);
            this.labelSecurityEngineId.Name = "labelSecurityEngineId";
            this.labelSecurityEngineId.Size = new System.Drawing.Size(114, 13);
            this.labelSecurityEngineId.TabIndex = 15;
            this.labelSecurityEngineId.Text = "Security Engine Id: [-e]";
            // 
            // labelSecurityName
            // 
            this.labelSecurityName.AutoSize = true;
            this.labelSecurityName.Location = new System.Drawing.Point(20, 196);
            this.labelSecurityName.Name = "labelSecurityName";
            this.labelSecurityName.Size = new System.Drawing.Size(122, 13);
            this.labelSecurityName.TabIndex = 16;
            this.labelSecurityName.Text = "Security User Name: [-u]";
            // 
            // labelSecurityLevel
            // 
            this.labelSecurityLevel.AutoSize = true;
            this.labelSecurityLevel.Location = new System.Drawing.Point(20, 168);
            this.labelSecurityLevel.Name = "labelSecurityLevel";
            this.labelSecurityLevel.Size = new System.Drawing.Size(91, 13);
            this.labelSecurityLevel.TabIndex = 17;
            this.labelSecurityLevel.Text = "Security Level: [-l]";
            // 
            // labelPrivacyProtocolPassPhrase
            // 
            this.labelPrivacyProtocolPassPhrase.AutoSize = true;
            this.labelPrivacyProtocolPassPhrase.Location = new System.Drawing.Point(20, 142);
            this.labelPrivacyProtocolPassPhrase.Name = "labelPrivacyProtocolPassPhrase";
            this.labelPrivacyProtocolPassPhrase.Size = new System.Drawing.Size(168, 13);
            this.labelPrivacyProtocolPassPhrase.TabIndex = 18;
            this.labelPrivacyProtocolPassPhrase.Text = "Privacy Protocol Pass Phrase: [-X]";
            // 
            // labelPrivacyProtocol
            // 
            this.labelPrivacyProtocol.AutoSize = true;
            this.labelPrivacyProtocol.Location = new System.Drawing.Point(20, 115);
            this.labelPrivacyProtocol.Name = "labelPrivacyProtocol";
            this.labelPrivacyProtocol.Size = new System.Drawing.Size(104, 13);
            this.labelPrivacyProtocol.TabIndex = 19;
            this.labelPrivacyProtocol.Text = "Privacy Protocol: [-x]";
            // 
            // labelAuthenticationProtocolPassPhrase
            // 
            this.labelAuthenticationProtocolPassPhrase.AutoSize = true;
            this.labelAuthenticationProtocolPassPhrase.Location = new System.Drawing.Point(20, 89);
            this.labelAuthenticationProtocolPassPhrase.Name = "labelAuthenticationProtocolPassPhrase";
            this.labelAuthenticationProtocolPassPhrase.Size = new System.Drawing.Size(201, 13);
            this.labelAuthenticationProtocolPassPhrase.TabIndex = 20;
            this.labelAuthenticationProtocolPassPhrase.Text = "Authentication Protocol Pass Phrase: [-A]";
            // 
            // labelAuthenticationProtocol
            // 
            this.labelAuthenticationProtocol.AutoSize = true;
            this.labelAuthenticationProtocol.Location = new System.Drawing.Point(20, 62);
            this.labelAuthenticationProtocol.Name = "labelAuthenticationProtocol";
            this.labelAuthenticationProtocol.Size = new System.Drawing.Size(138, 13);
            this.labelAuthenticationProtocol.TabIndex = 21;
            this.labelAuthenticationProtocol.Text = "Authentication Protocol: [-a]";
            // 
            // labelSNMPv3ContextName
            // 
            this.labelSNMPv3ContextName.AutoSize = true;
            this.labelSNMPv3ContextName.Location = new System.Drawing.Point(20, 35);
            this.labelSNMPv3ContextName.Name = "labelSNMPv3ContextName";
            this.labelSNMPv3ContextName.Size = new System.Drawing.Size(95, 13);
            this.labelSNMPv3ContextName.TabIndex = 22;
            this.labelSNMPv3ContextName.Text = "Context Name: [-n]";
            // 
            // groupBoxSNMPv1v2c
            // 
            this.groupBoxSNMPv1v2c.Controls.Add(this.textBoxSNMPWriteCommunityName);
            this.groupBoxSNMPv1v2c.Controls.Add(this.labelSNMPWriteCommunityName);
            this.groupBoxSNMPv1v2c.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSNMPv1v2c.Location = new System.Drawing.Point(22, 132);
            this.groupBoxSNMPv1v2c.Name = "groupBoxSNMPv1v2c";
            this.groupBoxSNMPv1v2c.Size = new System.Drawing.Size(394, 50);
            this.groupBoxSNMPv1v2c.TabIndex = 20;
            this.groupBoxSNMPv1v2c.TabStop = false;
            this.groupBoxSNMPv1v2c.Text = "SNMP v1 and 2c";
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(120, 471);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 15;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(220, 500);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 19;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(139, 500);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 18;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonSendTestTrap
            // 
            this.buttonSendTestTrap.Location = new System.Drawing.Point(200, 471);
            this.buttonSendTestTrap.Name = "buttonSendTestTrap";
            this.buttonSendTestTrap.Size = new System.Drawing.Size(94, 23);
            this.buttonSendTestTrap.TabIndex = 16;
            this.buttonSendTestTrap.Text = "Send test trap";
            this.buttonSendTestTrap.UseVisualStyleBackColor = true;
            this.buttonSendTestTrap.Click += new System.EventHandler(this.buttonSendTestTrap_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(40, 471);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 14;
            this.buttonApply.Text = "&Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonShowCommand
            // 
            this.buttonShowCommand.Location = new System.Drawing.Point(299, 471);
            this.buttonShowCommand.Name = "buttonShowCommand";
            this.buttonShowCommand.Size = new System.Drawing.Size(95, 23);
            this.buttonShowCommand.TabIndex = 17;
            this.buttonShowCommand.Text = "Show command";
            this.buttonShowCommand.UseVisualStyleBackColor = true;
            this.buttonShowCommand.Click += new System.EventHandler(this.buttonShowCommand_Click);
            // 
            // labelEditMode
            // 
            this.labelEditMode.AutoSize = true;
            this.labelEditMode.Location = new System.Drawing.Point(12, 9);
            this.labelEditMode.Name = "labelEditMode";
            this.labelEditMode.Size = new System.Drawing.Size(35, 13);
            this.labelEditMode.TabIndex = 0;
            this.labelEditMode.Text = "label1";
            // 
            // FormForSecRMMSNMP
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 529);
            this.Controls.Add(this.labelEditMode);
            this.Controls.Add(this.buttonShowCommand);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.comboBoxTypeOfNotification);
            this.Controls.Add(this.labelTypeOfNotification);
            this.Controls.Add(this.buttonSendTestTrap);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxSNMPv1v2c);
            this.Controls.Add(this.groupBoxSNMPv3);
            this.Controls.Add(this.textBoxTrapDestination);
            this.Controls.Add(this.labelTrapDestination);
            this.Controls.Add(this.labelSNMPVersion);
            this.Controls.Add(this.comboBoxSNMPVersion);
            this.Controls.Add(this.checkBoxEnableSecRMMSNMP);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormForSecRMMSNMP";
            this.Text = "SecRMM SNMP";
            this.groupBoxSNMPv3.ResumeLayout(false);
            this.groupBoxSNMPv3.PerformLayout();
            this.groupBoxSNMPv1v2c.ResumeLayout(false);
            this.groupBoxSNMPv1v2c.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

	}
	#endregion
}


}
