namespace secRMMSCCM2012ConsoleExtension
{
    using Privoria.ManagementConsole.SecRMM;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Management;
    using System.ComponentModel;
    using SCCM = Microsoft.ConfigurationManagement.ManagementProvider;

    public class secRMMPropertiesSCCMDataSource : SecRMMPropertiesBaseDataSource
    {
        private string m_stringSecRMMPolicySetName;
        private string m_stringSecRMMPolicySetType;
        private SCCMTechnology m_SCCMTechnology;
        private secRMMSCCMTechnologyInterface m_secRMMSCCMTechnologyInterface;

        public enum SCCMTechnology { DCM, PackageProgram, GPO };

        public secRMMPropertiesSCCMDataSource(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, SCCMTechnology SCCMTechnology_in)
            : base()
        {
            m_enumDataSource = enumDataSource.SCCM;
            m_stringSecRMMPolicySetName = stringSecRMMPolicySetName_in;
            m_stringSecRMMPolicySetType = stringSecRMMPolicySetType_in;
            // Any type string other than exactly "User" (case-sensitive, including null) is
            // treated as a computer policy set.
            if (m_stringSecRMMPolicySetType == "User")
            {
                m_enumComputerOrUser = enumComputerOrUser.User;
            }
            else
            {
                m_enumComputerOrUser = enumComputerOrUser.Computer;
            }
            m_SCCMTechnology = SCCMTechnology_in;
            // Only DCM gets a technology implementation; for PackageProgram or GPO the interface
            // stays null and every method that calls through it would throw a
            // NullReferenceException.
            if (m_SCCMTechnology == SCCMTechnology.DCM)
            {
                m_secRMMSCCMTechnologyInterface = new secRMMSCCMDCM();
            }
        }

        /// <summary>
        /// Creates a dictionary of all the secRMM properties of the policy set
        /// and fills in the missing ones.
        /// </summary>
        /// <returns>number of properties created</returns>
        public override uint GetSecRMMProperties()
        {
            // With a null policy set name nothing is loaded, but defaults are still filled in
            // below, so a new policy set starts from defaults only.
            if (m_stringSecRMMPolicySetName != null)
            {
                Dictionary<string, string> Dictionary = m_secRMMSCCMTechnologyInterface.GetsecRMMPolicySetProperties(m_stringSecRMMPolicySetName, m_stringSecRMMPolicySetType);
                if (Dictionary != null && Dictionary.Count > 0)
                {
                    // The sorted dictionary may already hold values from an earlier call; it is
                    // reused so loaded values are merged over existing entries rather than
                    // replacing the whole set.
                    if (m_OrderedDictionaryOfProperties == null)
                    {
                        m_OrderedDictionaryOfProperties = new SortedDictionary<string, string>();
                    }
                    // Add all the properties of the policy set to m_OrderedDictionaryOfProperties
                    foreach (KeyValuePair<string, string> Entry in Dictionary)
                    {
                        // Values from the server overwrite any existing entry with the same key;
                        // keys already present but absent from the server are kept.
                        if (m_OrderedDictionaryOfProperties.ContainsKey(Entry.Key))
                        {
                            m_OrderedDictionaryOfProperties[Entry.Key] = Entry.Value;
                        }
                        else
                        {
                            m_OrderedDictionaryOfProperties.Add(Entry.Key, Entry.Value);
                        }
                    }
                }
            }
            // Runs after the merge so that only properties still missing get defaults and loaded
            // values are not overwritten.
            FillInMissingProperties();
            // Assumes the dictionary exists after filling in defaults; if nothing was loaded, it
            // must be created there or this throws.
            return (uint)m_OrderedDictionaryOfProperties.Count;
        }

        /// <summary>
        /// Gets the secRMM policy property
        /// </summary>
        /// <param name="stringPropertyName_in">The property name</param>
        /// <returns>string; the property value</returns>
        public override string GetSecRMMProperty(string stringPropertyName_in)
        {
            string result = null;
            // Returns null for an unknown property name rather than throwing.
            if (m_OrderedDictionaryOfProperties.ContainsKey(stringPropertyName_in))
            {
                result = m_OrderedDictionaryOfProperties[stringPropertyName_in];
            }
            return result;
        }

        /// <summary>
        /// Sets a secRMM policy property
        /// </summary>
        /// <param name="stringSecRMMPropertyName_in">the property name</param>
        /// <param name="stringSecRMMPropertyValue_in">The property value</param>
        /// <returns>Value indicating whether the operation was successful</returns>
        public override uint SetSecRMMProperty(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
        {
            int result = 0;
            // The indexer adds the property if it is absent and replaces it otherwise; the result
            // is always 0.
            m_OrderedDictionaryOfProperties[stringSecRMMPropertyName_in] = stringSecRMMPropertyValue_in;
            return (uint)result;
        }

        /// <summary>
        /// Sends an SNMP test trap.
        /// </summary>
        /// <param name="stringTestSNMPTrapText_in">The text to send in the SNMP test trap</param>
        /// <returns>String; error code message</returns>
        public override string TestSNMPTrap(string stringTestSNMPTrapText_in)
        {
            // Shows a message box on the calling thread and reports no error text, so callers get
            // null rather than an error message.
            MessageBox.Show("Sending a SNMP test trap in the SCCM \nconsole is not supported.");
            return null;
        }

        /// <summary>
        /// Exposes the live dictionary, not a copy; changes made through it are what SaveToSCCM
        /// saves.
        /// </summary>
        public SortedDictionary<string, string> OrderedDictionaryOfProperties
        {
            get { return m_OrderedDictionaryOfProperties; }
        }

        /// <summary>
        /// Save the policy setting.
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in">The name of the policy setting to save</param>
        /// <param name="stringSecRMMPolicySetType_in">The type of the policy setting to save</param>
        /// <param name="stringSecRMMPolicySetDescription_in">The localized description of the policy setting</param>
        /// <param name="boolIsExistingPolicySet_in">Is the policy setting already saved in SCCM?</param>
        /// <param name="boolPromptUserAboutDeployment_in">Should the user be asked about the deployment if not saved?</param>
        /// <param name="BackgroundWorker_in">The background worker, required to do the work asynchronous</param>
        /// <returns>Whether successful</returns>
        public bool SaveToSCCM(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, string stringSecRMMPolicySetDescription_in, bool boolIsExistingPolicySet_in, bool boolPromptUserAboutDeployment_in, BackgroundWorker BackgroundWorker_in)
        {
            // Passes the current property set, including filled-in defaults, so the saved baseline
            // holds every property rather than only the loaded ones.
            return m_secRMMSCCMTechnologyInterface.SaveToSCCM(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, stringSecRMMPolicySetDescription_in, OrderedDictionaryOfProperties, boolIsExistingPolicySet_in, boolPromptUserAboutDeployment_in, BackgroundWorker_in);
        }
    }

    public class secRMMPolicySetRecord
    {
        public string m_stringLocalizedDescription;
        public int m_intCIVersion;
    }

    class secRMMSCCM
    {
        private secRMMSCCMTechnologyInterface m_secRMMSCCMTechnologyInterface;

        public secRMMSCCM()
        {
            // The technology is taken from the view controller's static setting when constructed;
            // changing that setting later does not affect an existing instance.
            if (secRMMPropertiesSCCMDataSource.SCCMTechnology.DCM == secRMMSCCM2012ConsoleExtensionViewController.g_SCCMTechnology)
            {
                m_secRMMSCCMTechnologyInterface = new secRMMSCCMDCM();
            }
        }

        public void InitializeSCCMFrameworkForSecRMM()
        {
            m_secRMMSCCMTechnologyInterface.CreateRemovableMediaPolicyRootFolders();
        }

        public Dictionary<string, secRMMPolicySetRecord> GetsecRMMPolicySets()
        {
            return m_secRMMSCCMTechnologyInterface.GetsecRMMPolicySets();
        }

        public bool DeleteSecRMMPolicySet(string stringFolderName_in)
        {
            // The policy set is removed by deleting its console folder under the Devices folder
            // type; the result is always true because failures are not reported here.
            m_secRMMSCCMTechnologyInterface.DeleteSCCMConsoleFolder(stringFolderName_in, secRMMSCCMTechnologyInterface.enumConfigManFolderType.Devices);
            return true;
        }

    }

}
