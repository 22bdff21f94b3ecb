using System.Collections.Generic;
using System.ComponentModel;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// How policy sets are kept in SCCM; secRMMPropertiesSCCMDataSource and secRMMSCCM pick the
    /// implementation by secRMMPropertiesSCCMDataSource.SCCMTechnology (DCM: secRMMSCCMDCM).
    /// </summary>
    public interface secRMMSCCMTechnologyInterface
    {
        /// <summary>
        /// The console folders a policy set is filed in.
        /// </summary>
        enum enumConfigManFolderType
        {
            Devices,
        }

        /// <summary>
        /// The saved properties of the policy set, or null when none were found.
        /// </summary>
        Dictionary<string, string> GetsecRMMPolicySetProperties(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in);

        bool SaveToSCCM(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, string stringSecRMMPolicySetDescription_in, SortedDictionary<string, string> SortedDictionary_in, bool boolIsExistingPolicySet_in, bool boolPromptUserAboutDeployment_in, BackgroundWorker BackgroundWorker_in);

        bool CreateRemovableMediaPolicyRootFolders();

        /// <summary>
        /// The policy sets by name.
        /// </summary>
        Dictionary<string, secRMMPolicySetRecord> GetsecRMMPolicySets();

        bool DeleteSCCMConsoleFolder(string stringFolderName_in, enumConfigManFolderType enumConfigManFolderType_in);
    }
}
