/*
 * Holds the secRMM settings of one data source as a name-to-value map sorted by name, with virtual
 * load, read, write and SNMP test methods that return neutral results here and are meant to be
 * overridden by concrete sources. FillInMissingProperties keeps a fixed set of keys present in the
 * map and drops retired ones. The license helpers work on the same map and write their changes
 * back through SetSecRMMProperty, so an override of that method decides where those changes are
 * stored. The map is created lazily by several members, but ProcessLicenseTypeFreeware assumes it
 * already exists and already holds the keys it reads.
 */
#region usings
using System;
using System.Collections.Generic;
using System.Windows.Forms;
#endregion usings

namespace Privoria.ManagementConsole.SecRMM
{
    public class SecRMMPropertiesBaseDataSource
    {
        #region private / protected variables

        /// <summary>
        /// Left for derived classes to set; the DataSource property only reads it.
        /// </summary>
        protected enumDataSource m_enumDataSource;
        /// <summary>
        /// Starts at UNINITIALIZED until assigned or first read through
        /// UserOrComputerSecuritySetting.
        /// </summary>
        protected enumComputerOrUser m_enumComputerOrUser;
        /// <summary>
        /// Shared by every member: filled by derived loaders, completed by FillInMissingProperties,
        /// and edited by the license helpers. The sorted dictionary keeps keys in ordinal-free
        /// default string order, so enumeration is alphabetical rather than insertion order.
        /// </summary>
        protected SortedDictionary<string, string> m_OrderedDictionaryOfProperties;

        #endregion

        #region public properties

        /// <summary>
        /// The setter has no body, so outside code cannot change the source; only derived classes
        /// can, through the field.
        /// </summary>
        public enumDataSource DataSource
        {
            get
            {
                return m_enumDataSource;
            }
            private set
            {
            }
        }

        /// <summary>
        /// A first read while the value is UNINITIALIZED stores Computer, so later reads return
        /// Computer unless the setter has assigned another value.
        /// </summary>
        public enumComputerOrUser UserOrComputerSecuritySetting
        {
            get
            {
                // Only the UNINITIALIZED state triggers the default, so a value set explicitly is
                // never overwritten.
                if (m_enumComputerOrUser == enumComputerOrUser.UNINITIALIZED)
                {
                    try
                    {
                        enumDataSource enumCurrentlyViewingDataSource = DataSource;
                        m_enumComputerOrUser = enumComputerOrUser.Computer;
                    }
                    catch (Exception)
                    {
                    }
                }
                return m_enumComputerOrUser;
            }
            set
            {
                m_enumComputerOrUser = value;
            }
        }

        #endregion public Properties

        #region public methods

        /// <summary>
        /// Get the secRMM properties
        /// </summary>
        /// <returns>0 on success, nonzero upon failure</returns>
        public virtual UInt32 GetSecRMMProperties()
        {
            // The base class performs no load and reports success, which derived sources change by
            // overriding.
            return 0;
        }

        /// <summary>
        /// The base returns null for every name; it does not read the dictionary.
        /// </summary>
        public virtual string GetSecRMMProperty(string stringPropertyName_in)
        {
            return null;
        }

        /// <summary>
        /// The base reports success without storing anything, so the license helpers change only
        /// the in-memory map unless a derived class overrides this.
        /// </summary>
        public virtual UInt32 SetSecRMMProperty(string stringSecRMMPropertyName_in, string stringSecRMMPropertyValue_in)
        {
            return 0;
        }

        /// <summary>
        /// The base produces no SNMP test result; a derived source supplies one.
        /// </summary>
        public virtual string TestSNMPTrap(string stringTestSNMPTrapText_in)
        {
            return null;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so changes made by callers are seen by every
        /// other member; it can be null until something creates it.
        /// </summary>
        public SortedDictionary<string, string> OrderedDictionaryOfProperties
        {
            get { return m_OrderedDictionaryOfProperties; }
        }

        /// <summary>
        /// Adds each expected property with an empty value when it is absent and removes retired
        /// ones, returning the number of keys added minus one when AllowRMSFilesOnly was removed.
        /// On a null or empty dictionary all 31 keys are added and 31 is returned; on a complete
        /// dictionary it returns 0.
        /// </summary>
        protected UInt32 FillInMissingProperties()
        {
            UInt32 cProperties = 0;

            // Creating the map here lets the method be called before any load has filled it.
            if (m_OrderedDictionaryOfProperties == null)
            {
                m_OrderedDictionaryOfProperties = new SortedDictionary<string, string>();
            }
            // Existing values are never overwritten; only missing keys get an empty string.
            if (!m_OrderedDictionaryOfProperties.ContainsKey("MonitorCDROMAndDVD"))
            {
                m_OrderedDictionaryOfProperties.Add("MonitorCDROMAndDVD", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("BlockCDROMAndDVDWrites"))
            {
                m_OrderedDictionaryOfProperties.Add("BlockCDROMAndDVDWrites", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("BlockProgramsOnDevice"))
            {
                m_OrderedDictionaryOfProperties.Add("BlockProgramsOnDevice", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("BlockOfficeMacrosOnDevice"))
            {
                m_OrderedDictionaryOfProperties.Add("BlockOfficeMacrosOnDevice", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("MonitorFloppyDrive"))
            {
                m_OrderedDictionaryOfProperties.Add("MonitorFloppyDrive", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("LogWriteDetails"))
            {
                m_OrderedDictionaryOfProperties.Add("LogWriteDetails", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("LogSecurityEventsAsFailures"))
            {
                m_OrderedDictionaryOfProperties.Add("LogSecurityEventsAsFailures", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("AllowedUsers"))
            {
                m_OrderedDictionaryOfProperties.Add("AllowedUsers", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("AllowedPrograms"))
            {
                m_OrderedDictionaryOfProperties.Add("AllowedPrograms", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("AllowedSerialNumbers"))
            {
                m_OrderedDictionaryOfProperties.Add("AllowedSerialNumbers", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("AllowedDirectories"))
            {
                m_OrderedDictionaryOfProperties.Add("AllowedDirectories", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("AllowedFileExtensions"))
            {
                m_OrderedDictionaryOfProperties.Add("AllowedFileExtensions", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("FailWriteIfSourceFileUnknown"))
            {
                m_OrderedDictionaryOfProperties.Add("FailWriteIfSourceFileUnknown", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("SCCMConnection"))
            {
                m_OrderedDictionaryOfProperties.Add("SCCMConnection", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("SNMP"))
            {
                m_OrderedDictionaryOfProperties.Add("SNMP", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("PreApproveSafeCopy"))
            {
                m_OrderedDictionaryOfProperties.Add("PreApproveSafeCopy", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("RequireSmartPhoneLogin"))
            {
                m_OrderedDictionaryOfProperties.Add("RequireSmartPhoneLogin", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("RequireMDMEnrollment"))
            {
                m_OrderedDictionaryOfProperties.Add("RequireMDMEnrollment", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("AllowedInternalIds"))
            {
                m_OrderedDictionaryOfProperties.Add("AllowedInternalIds", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("AllowBitLockerOnly"))
            {
                m_OrderedDictionaryOfProperties.Add("AllowBitLockerOnly", "");
                cProperties++;
            }
            if (!m_OrderedDictionaryOfProperties.ContainsKey("ScanDevice"))
            {
                m_OrderedDictionaryOfProperties.Add("ScanDevice", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("EnableRMS"))
            {
                m_OrderedDictionaryOfProperties.Add("EnableRMS", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("HashAlgorithm"))
            {
                m_OrderedDictionaryOfProperties.Add("HashAlgorithm", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("SendEmail"))
            {
                m_OrderedDictionaryOfProperties.Add("SendEmail", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("Syslog"))
            {
                m_OrderedDictionaryOfProperties.Add("Syslog", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("SendToAzureLog"))
            {
                m_OrderedDictionaryOfProperties.Add("SendToAzureLog", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("RequireSmartCard"))
            {
                m_OrderedDictionaryOfProperties.Add("RequireSmartCard", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("RequireFingerPrint"))
            {
                m_OrderedDictionaryOfProperties.Add("RequireFingerPrint", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("RequireAzureVC"))
            {
                m_OrderedDictionaryOfProperties.Add("RequireAzureVC", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("SendToTeams"))
            {
                m_OrderedDictionaryOfProperties.Add("SendToTeams", "");
                cProperties++;
            }

            if (!m_OrderedDictionaryOfProperties.ContainsKey("SendToOpenDxl"))
            {
                m_OrderedDictionaryOfProperties.Add("SendToOpenDxl", "");
                cProperties++;
            }

            // This removal lowers the returned count by one, while the two removals below leave
            // the count unchanged.
            if (m_OrderedDictionaryOfProperties.ContainsKey("AllowRMSFilesOnly"))
            {
                m_OrderedDictionaryOfProperties.Remove("AllowRMSFilesOnly");
                cProperties--;
            }

            // Removed silently so it does not show up in the property list; the count does not
            // change.
            if (m_OrderedDictionaryOfProperties.ContainsKey("DebugSecRMM"))
            {
                m_OrderedDictionaryOfProperties.Remove("DebugSecRMM");
            }

            if (m_OrderedDictionaryOfProperties.ContainsKey("SlowComputer"))
            {
                m_OrderedDictionaryOfProperties.Remove("SlowComputer");
            }


            // The count is unsigned, so callers see only how many keys were added, adjusted for
            // the AllowRMSFilesOnly removal.
            return cProperties;
        }

        /// <summary>
        /// Returns the trimmed LicenseType value, or null when the key is absent; it also creates
        /// an empty map if none exists yet.
        /// </summary>
        public string GetLicenseTypeProperty()
        {
            string stringLicenseTypeProperty = null;

            if (m_OrderedDictionaryOfProperties == null)
            {
                m_OrderedDictionaryOfProperties = new SortedDictionary<string, string>();
            }
            if (m_OrderedDictionaryOfProperties.ContainsKey("LicenseType"))
            {
                // Only the value is trimmed; a key with an empty value returns an empty string
                // rather than null.
                stringLicenseTypeProperty = m_OrderedDictionaryOfProperties["LicenseType"].Trim();
            }
            return stringLicenseTypeProperty;
        }

        /// <summary>
        /// Stores the given ids in AllowedInternalIds only when the argument is non-empty and both
        /// AllowedInternalIds and AllowedSerialNumbers are currently empty. Returns true only when
        /// it wrote the value.
        /// </summary>
        public bool ProcessLicenseTypeFreeware(string stringAllowedInternalIds_in)
        {
            bool boolDidSomething = false;
            if (!String.IsNullOrEmpty(stringAllowedInternalIds_in))
            {
                // Both keys must already be present, as FillInMissingProperties ensures, because
                // the indexer throws on a missing key; the map must also already exist.
                string stringAllowedInternalIds = m_OrderedDictionaryOfProperties["AllowedInternalIds"];
                string stringAllowedSerialNumbers = m_OrderedDictionaryOfProperties["AllowedSerialNumbers"];

                // Either list already holding a value blocks the write, so existing settings are
                // never replaced by the supplied ids.
                if (String.IsNullOrEmpty(stringAllowedInternalIds) && String.IsNullOrEmpty(stringAllowedSerialNumbers))
                {
                    // The map is updated first and then the same value is written through the
                    // virtual setter, so the in-memory view and the store stay in step.
                    m_OrderedDictionaryOfProperties["AllowedInternalIds"] = stringAllowedInternalIds_in;
                    SetSecRMMProperty("AllowedInternalIds", stringAllowedInternalIds_in);
                    boolDidSomething = true;
                }
            }

            return boolDidSomething;
        }

        /// <summary>
        /// Flips a leading '!' on the LicenseType value: removing it asks for confirmation first,
        /// adding it does not. Returns true only when the '!' was removed after a Yes answer;
        /// adding it returns false even though the value changes. Nothing happens when LicenseType
        /// is absent.
        /// </summary>
        public bool ToggleLicenseTypeFreeware()
        {
            bool boolDidSomething = false;
            if (m_OrderedDictionaryOfProperties == null)
            {
                m_OrderedDictionaryOfProperties = new SortedDictionary<string, string>();
            }
            if (m_OrderedDictionaryOfProperties.ContainsKey("LicenseType"))
            {
                // Reading the first character below requires the trimmed value to be non-empty.
                string stringLicenseType = m_OrderedDictionaryOfProperties["LicenseType"].Trim();

                DialogResult dialogresultAreUSureYouWantToChangeFromTrialMode = System.Windows.Forms.DialogResult.Yes;
                // For example, "!X" shows the warning and becomes "X" only after Yes; with No, the
                // result stays not-Yes and nothing is written.
                if (stringLicenseType[0] == '!')
                {
                    dialogresultAreUSureYouWantToChangeFromTrialMode = System.Windows.Forms.MessageBox.Show(null, "Changing to 'Freeware Mode' is going to clear\nthe properties that are not available in Freeware Mode.\n\nAre you sure you want to continue to go into Freeware Mode?", "secRMM Trial Mode Toggle", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dialogresultAreUSureYouWantToChangeFromTrialMode == System.Windows.Forms.DialogResult.Yes)
                    {
                        boolDidSomething = true;
                        stringLicenseType = stringLicenseType.Substring(1); //get the actual license type now...
                    }
                }
                else
                {
                    // For example, "X" becomes "!X"; the result stays at its initial Yes, so the
                    // write below happens without a prompt.
                    stringLicenseType = "!" + stringLicenseType;
                }
                // Reached with Yes both after a confirmed removal and in the add case, and the
                // value is then stored in the map and written through SetSecRMMProperty.
                if (dialogresultAreUSureYouWantToChangeFromTrialMode == DialogResult.Yes)
                {
                    m_OrderedDictionaryOfProperties["LicenseType"] = stringLicenseType;
                    SetSecRMMProperty("LicenseType", stringLicenseType);
                }
            }
            return boolDidSomething;
        }

        #endregion public methods

        #region enums

        /// <summary>
        /// UNINITIALIZED is the zero value, so a fresh field holds it until the property getter
        /// defaults it.
        /// </summary>
        public enum enumComputerOrUser
        {
            UNINITIALIZED = 0,
            Computer,
            User
        }

        /// <summary>
        /// UNINITIALIZED is the zero value, so m_enumDataSource reports it until a derived class
        /// assigns a source.
        /// </summary>
        public enum enumDataSource
        {
            UNINITIALIZED = 0,
            WMI,
            GPO,
            SCCM
        }

        // What SetSecRMMProperty returns: 0 is success.
        public enum Result
        {
            SUCCESS = 0,
            FAILURE
        }

        #endregion enums
    }
}
