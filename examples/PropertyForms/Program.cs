/*
 * Opens one secRMM property dialog on its own, outside the console, for the property named on the
 * command line. Main turns escaped \n pairs in the optional stored value into line breaks and
 * fills an in-memory data source, calling GetSecRMMProperties first and then setting the given
 * value. ShowPropertyDialog then picks a form class by property name, calls Initialize and then
 * ShowDialog on it. Any value a form stores through SetSecRMMProperty is printed with its line
 * breaks escaped again. The exit code is 2 when no property name is given and 0 otherwise, however
 * the dialog closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Privoria.ManagementConsole.SecRMM;

namespace PropertyForms
{
    /// <summary>
    /// The property store that the local console hands in (DataSource WMI), kept in memory:
    /// every value that SetSecRMMProperty receives is printed.
    /// </summary>
    public class InMemoryPropertiesDataSource : SecRMMPropertiesBaseDataSource
    {
        public InMemoryPropertiesDataSource()
        {
            // Both fields are inherited from SecRMMPropertiesBaseDataSource; they mark this store
            // as WMI and computer scope, as the local console's store is.
            m_enumDataSource = enumDataSource.WMI;
            m_enumComputerOrUser = enumComputerOrUser.Computer;
        }

        public override UInt32 GetSecRMMProperties()
        {
            // Reads nothing from anywhere: it only lets FillInMissingProperties complete the
            // dictionary, and it always returns 0.
            FillInMissingProperties();
            return 0;
        }

        public override string GetSecRMMProperty(string stringPropertyName_in)
        {
            // TryGetValue leaves stringValue null for an unknown name, so a property that is not
            // there reads as null instead of throwing.
            string stringValue = null;
            m_OrderedDictionaryOfProperties.TryGetValue(stringPropertyName_in, out stringValue);
            return stringValue;
        }

        public override UInt32 SetSecRMMProperty(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
        {
            // Assigning through the indexer adds a new name or replaces the old value, so after
            // repeated sets only the last value is kept.
            m_OrderedDictionaryOfProperties[stringSecRMMPropertyName_in] = stringSecRMMPropertyValue_in;
            // Line breaks are printed as \n so a value of several lines stays on one output line,
            // the reverse of what Main does to its argument. For example, a value of a, a line
            // break and b prints as "a\nb" in quotes, while null prints as (null) so that it can
            // be told apart from "".
            Console.WriteLine("SetSecRMMProperty " + stringSecRMMPropertyName_in + " = " +
                (stringSecRMMPropertyValue_in == null ? "(null)" : "\"" + stringSecRMMPropertyValue_in.Replace("\n", "\\n") + "\""));
            return 0;
        }
    }

    public static class Program
    {
        /// <summary>
        /// PropertyForms PropertyName [StoredValue]: a "\n" in the stored value separates its lines.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Without a property name there is no dialog to choose, so usage goes to standard
            // error with exit code 2.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: PropertyForms PropertyName [StoredValue]");
                return 2;
            }
            string stringPropertyName = args[0];
            // The shell passes \n as two characters, so each backslash-n pair becomes a real line
            // break; for example, the argument x\ny gives a value of two lines. When there is no
            // second argument the value is "", not null.
            string stringPropertyValue = (args.Length > 1) ? args[1].Replace("\\n", "\n") : "";

            // Visual styles must be enabled before any form or control is created, so this comes
            // ahead of the dialogs.
            Application.EnableVisualStyles();
            InMemoryPropertiesDataSource l_DataSource = new InMemoryPropertiesDataSource();
            // Runs before the assignment below, so the value given on the command line is the one
            // that stands over anything FillInMissingProperties put there.
            l_DataSource.GetSecRMMProperties();
            // The value goes straight into the dictionary, not through SetSecRMMProperty, so it is
            // not printed; only writes made while the dialog is open appear.
            l_DataSource.OrderedDictionaryOfProperties[stringPropertyName] = stringPropertyValue;

            DialogResult l_DialogResult = ShowPropertyDialog(l_DataSource, stringPropertyName, stringPropertyValue);
            // The result is only printed; Main returns 0 whether the dialog was accepted or
            // cancelled.
            Console.WriteLine("Dialog closed: " + l_DialogResult);
            return 0;
        }

        // The same property name to dialog mapping as the console's policy set editor.
        private static DialogResult ShowPropertyDialog(SecRMMPropertiesBaseDataSource DataSource_in, string stringName_in, string stringValue_in)
        {
            // Matching is exact and case-sensitive, so a name that is not listed, including one in
            // another casing, falls to the text box form.
            switch (stringName_in)
            {
                case "MonitorCDROMAndDVD":
                case "BlockCDROMAndDVDWrites":
                case "MonitorFloppyDrive":
                case "LogWriteDetails":
                case "LogSecurityEventsAsFailures":
                case "FailWriteIfSourceFileUnknown":
                case "PreApproveSafeCopy":
                case "RequireSmartPhoneLogin":
                case "AllowBitLockerOnly":
                case "BlockOfficeMacrosOnDevice":
                case "BlockProgramsOnDevice":
                case "ScanDevice":
                case "RequireSmartCard":
                case "RequireFingerPrint":
                case "DebugSecRMM":
                case "SlowComputer":
                    // The sixteen on/off properties above share the check-box form, which gets the
                    // name and the stored value through Initialize before it is shown.
                    FormForCheckBoxSecRMMProperties l_FormCheckBox = new FormForCheckBoxSecRMMProperties(DataSource_in);
                    l_FormCheckBox.Initialize(stringName_in, stringValue_in);
                    return l_FormCheckBox.ShowDialog();
                // Each property from here on has its own form, and every case follows the same
                // order: construct it with the data source, Initialize it with the name and value,
                // then show it modally and return its DialogResult.
                case "SCCMConnection":
                    FormForSecRMMSCCMConnection l_FormSCCMConnection = new FormForSecRMMSCCMConnection(DataSource_in);
                    l_FormSCCMConnection.Initialize(stringName_in, stringValue_in);
                    return l_FormSCCMConnection.ShowDialog();
                case "EnableRMS":
                    FormForSecRMMRMS l_FormRMS = new FormForSecRMMRMS(DataSource_in);
                    l_FormRMS.Initialize(stringName_in, stringValue_in);
                    return l_FormRMS.ShowDialog();
                case "SNMP":
                    FormForSecRMMSNMP l_FormSNMP = new FormForSecRMMSNMP(DataSource_in);
                    l_FormSNMP.Initialize(stringName_in, stringValue_in);
                    return l_FormSNMP.ShowDialog();
                case "SendEmail":
                    FormForSecRMMEmail l_FormEmail = new FormForSecRMMEmail(DataSource_in);
                    l_FormEmail.Initialize(stringName_in, stringValue_in);
                    return l_FormEmail.ShowDialog();
                case "Syslog":
                    FormForSecRMMSyslog l_FormSyslog = new FormForSecRMMSyslog(DataSource_in);
                    l_FormSyslog.Initialize(stringName_in, stringValue_in);
                    return l_FormSyslog.ShowDialog();
                case "RequireMDMEnrollment":
                    FormForSecRMMMDM l_FormMDM = new FormForSecRMMMDM(DataSource_in);
                    l_FormMDM.Initialize(stringName_in, stringValue_in);
                    return l_FormMDM.ShowDialog();
                case "SendToAzureLog":
                    FormForSecRMMAzureLog l_FormAzureLog = new FormForSecRMMAzureLog(DataSource_in);
                    l_FormAzureLog.Initialize(stringName_in, stringValue_in);
                    return l_FormAzureLog.ShowDialog();
                case "RequireAzureVC":
                    FormForSecRMMRequireAzureVC l_FormRequireAzureVC = new FormForSecRMMRequireAzureVC(DataSource_in);
                    l_FormRequireAzureVC.Initialize(stringName_in, stringValue_in);
                    return l_FormRequireAzureVC.ShowDialog();
                case "SendToTeams":
                    FormForSecRMMTeams l_FormTeams = new FormForSecRMMTeams(DataSource_in);
                    l_FormTeams.Initialize(stringName_in, stringValue_in);
                    return l_FormTeams.ShowDialog();
                case "SendToOpenDxl":
                    FormForSecRMMOpenDxl l_FormOpenDxl = new FormForSecRMMOpenDxl(DataSource_in);
                    l_FormOpenDxl.Initialize(stringName_in, stringValue_in);
                    return l_FormOpenDxl.ShowDialog();
                default:
                    // Any other name is edited as plain text, so a property with no dedicated form
                    // still opens a dialog.
                    FormForTextBoxSecRMMProperties l_FormTextBox = new FormForTextBoxSecRMMProperties(DataSource_in);
                    l_FormTextBox.Initialize(stringName_in, stringValue_in);
                    return l_FormTextBox.ShowDialog();
            }
        }
    }
}
