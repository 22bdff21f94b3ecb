using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using Microsoft.ConfigurationManagement.ManagementProvider;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// Keeps policy sets as DCM objects: a parent configuration item plus one child item per
    /// property, and a baseline over them that is deployed. Items and baseline are filed in a
    /// console folder named after the policy set, under m_stringRootFolderName.
    /// </summary>
    public class secRMMSCCMDCM : secRMMSCCMTechnologyInterface
    {
        /// <summary>
        /// Root folder of the policy set folders, under Configuration Items and under Configuration Baselines
        /// </summary>
        private const string m_stringRootFolderName = "Removable Media Policies";

        /// <summary>
        /// Reads the property values from the child configuration items in the policy set's folder
        /// </summary>
        public Dictionary<string, string> GetsecRMMPolicySetProperties(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in)
        {
            Dictionary<string, string> l_DictionaryOfProperties = null;

            secRMMSCCMDCMFolderConfigurationItem l_secRMMSCCMDCMFolderConfigurationItem = new secRMMSCCMDCMFolderConfigurationItem();
            l_secRMMSCCMDCMFolderConfigurationItem.WalkDCMFolder(stringSecRMMPolicySetName_in, 0, secRMMSCCMDCMFolderBase.DCMFunction.GetProperties, ref l_DictionaryOfProperties);

            return l_DictionaryOfProperties;
        }

        /// <summary>
        /// Saves the items and a baseline over them as a new version, files both in the policy
        /// set's folders (replacing the earlier version there), redeploys the baseline where the
        /// earlier one was deployed, and raises a status message.
        /// </summary>
        public bool SaveToSCCM(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, string stringSecRMMPolicySetDescription_in, SortedDictionary<string, string> SortedDictionary_in, bool boolIsExistingPolicySet_in, bool boolPromptUserAboutDeployment_in, BackgroundWorker BackgroundWorker_in)
        {
            bool l_bool_Saved = false;

            secRMMSCCMDCMConfigurationItem l_secRMMSCCMDCMConfigurationItem = new secRMMSCCMDCMConfigurationItem();
            secRMMSCCMDCMConfigurationBaseline l_secRMMSCCMDCMConfigurationBaseline = new secRMMSCCMDCMConfigurationBaseline();

            // The baseline gets the same description as the items: the list reads the type from it
            // and Deploy finds the baseline by it.
            string l_stringDescription = l_secRMMSCCMDCMConfigurationItem.ProcessDescription(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, stringSecRMMPolicySetDescription_in);

            int l_int_Version = 1;
            int l_int_Deployments = 0;

            if (boolIsExistingPolicySet_in)
            {
                l_int_Version = secRMMSCCMDCMConfigurationBaseline.GetVersion(stringSecRMMPolicySetName_in) + 1;

                // Read before the earlier baseline is replaced, to be redeployed to the new one.
                BackgroundWorker_in.ReportProgress(0, "Reading deployments...");
                l_int_Deployments = l_secRMMSCCMDCMConfigurationBaseline.GetsecRMMPolicyExistingDeployments(stringSecRMMPolicySetName_in);
            }

            uint l_uint_CI_IDParent = 0;
            string l_stringParentGUID = null;
            Dictionary<string, uint> l_DictionaryChildCI_Ids = null;
            Dictionary<string, string> l_DictionaryInstanceKeys = null;
            Dictionary<string, string> l_DictionaryChildGUIDs = null;

            int l_int_ItemsSaved = l_secRMMSCCMDCMConfigurationItem.SaveConfigurationItems(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, stringSecRMMPolicySetDescription_in, SortedDictionary_in, l_int_Version, BackgroundWorker_in, out l_uint_CI_IDParent, out l_stringParentGUID, out l_DictionaryChildCI_Ids, out l_DictionaryInstanceKeys, out l_DictionaryChildGUIDs);

            if (l_int_ItemsSaved > 0)
            {
                BackgroundWorker_in.ReportProgress(0, "Saving baseline...");

                Dictionary<string, string> l_DictionaryBaselineInstanceKeys = null;
                uint l_uint_CI_IDBaseline = l_secRMMSCCMDCMConfigurationBaseline.SaveConfigurationBaseline(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, l_stringDescription, l_stringParentGUID, l_DictionaryChildGUIDs, false, l_int_Version, out l_DictionaryBaselineInstanceKeys);

                if (l_uint_CI_IDBaseline != 0)
                {
                    // The baseline folder first: the earlier baseline goes before the earlier
                    // items it refers to.
                    secRMMSCCMDCMFolderConfigurationBaseline l_secRMMSCCMDCMFolderConfigurationBaseline = new secRMMSCCMDCMFolderConfigurationBaseline();
                    l_secRMMSCCMDCMFolderConfigurationBaseline.MoveToProperLocationInConsoleFolderHierarchy(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, l_stringDescription, l_secRMMSCCMDCMFolderConfigurationBaseline.CreateIfNotExists(m_stringRootFolderName), l_uint_CI_IDBaseline, null, l_DictionaryBaselineInstanceKeys, BackgroundWorker_in);

                    secRMMSCCMDCMFolderConfigurationItem l_secRMMSCCMDCMFolderConfigurationItem = new secRMMSCCMDCMFolderConfigurationItem();
                    l_secRMMSCCMDCMFolderConfigurationItem.MoveToProperLocationInConsoleFolderHierarchy(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, l_stringDescription, l_secRMMSCCMDCMFolderConfigurationItem.CreateIfNotExists(m_stringRootFolderName), l_uint_CI_IDParent, l_DictionaryChildCI_Ids, l_DictionaryInstanceKeys, BackgroundWorker_in);

                    if (l_int_Deployments > 0)
                    {
                        l_secRMMSCCMDCMConfigurationBaseline.SetsecRMMPolicyExistingDeployments(stringSecRMMPolicySetName_in, l_stringDescription, BackgroundWorker_in);
                    }

                    l_bool_Saved = true;

                    secRMMSCCMStatusMessage.Create(string.Format(CultureInfo.InvariantCulture, "Removable Media Policy {0} ({1}) version {2} saved.", stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, l_int_Version));

                    if (boolPromptUserAboutDeployment_in && l_int_Deployments == 0)
                    {
                        if (MessageBox.Show("Removable Media Policy " + stringSecRMMPolicySetName_in + " is saved but not deployed.\nDeploy it now?", "Removable Media Policy", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                        {
                            // The deployment dialog belongs to the console's thread, not this background worker's.
                            secRMMSCCM2012ConsoleExtensionViewController.m_secRMMSCCM2012ConsoleExtensionUserControl.Dispatcher.Invoke(new Action(() => l_secRMMSCCMDCMConfigurationBaseline.CallDeploymentDialog(stringSecRMMPolicySetName_in, l_stringDescription)));
                        }
                    }
                }
            }

            return l_bool_Saved;
        }

        /// <summary>
        /// Creates m_stringRootFolderName under Configuration Items and under Configuration Baselines when missing
        /// </summary>
        public bool CreateRemovableMediaPolicyRootFolders()
        {
            int l_int_ConfigurationItemRoot = new secRMMSCCMDCMFolderConfigurationItem().CreateIfNotExists(m_stringRootFolderName);
            int l_int_ConfigurationBaselineRoot = new secRMMSCCMDCMFolderConfigurationBaseline().CreateIfNotExists(m_stringRootFolderName);

            return (l_int_ConfigurationItemRoot != 0 && l_int_ConfigurationBaselineRoot != 0);
        }

        /// <summary>
        /// The policy sets are the baselines whose description ends in m_stringRemovableMediaPolicy
        /// (see secRMMSCCMDCMBase.ProcessDescription), by name
        /// </summary>
        public Dictionary<string, secRMMPolicySetRecord> GetsecRMMPolicySets()
        {
            Dictionary<string, secRMMPolicySetRecord> l_DictionaryPolicySets = new Dictionary<string, secRMMPolicySetRecord>();

            try
            {
                string l_stringQuery = "Select LocalizedDisplayName, LocalizedDescription, CIVersion from SMS_ConfigurationBaselineInfo Where LocalizedDescription like '%" + secRMMSCCMDCMBase.m_stringRemovableMediaPolicy + "'";
                IResultObject l_SMS_ConfigurationBaselineInfoCollection = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.ExecuteQuery(l_stringQuery);

                if (l_SMS_ConfigurationBaselineInfoCollection != null)
                {
                    foreach (IResultObject l_SMS_ConfigurationBaselineInfo in l_SMS_ConfigurationBaselineInfoCollection)
                    {
                        secRMMPolicySetRecord l_secRMMPolicySetRecord = new secRMMPolicySetRecord();
                        l_secRMMPolicySetRecord.m_stringLocalizedDescription = l_SMS_ConfigurationBaselineInfo["LocalizedDescription"].StringValue;
                        l_secRMMPolicySetRecord.m_intCIVersion = l_SMS_ConfigurationBaselineInfo["CIVersion"].IntegerValue;

                        l_DictionaryPolicySets[l_SMS_ConfigurationBaselineInfo["LocalizedDisplayName"].StringValue] = l_secRMMPolicySetRecord;
                        l_SMS_ConfigurationBaselineInfo.Dispose();
                    }
                }
            }
            catch (SmsException SMSe)
            {
                MessageBox.Show("Failed to list the policies in Compliance Settings->Configuration Baselines->" + m_stringRootFolderName + ".\nError:\n" + SMSe.Message + "\n" + SMSe.Details + "\nsecRMMSCCMDCM.GetsecRMMPolicySets");
            }

            return l_DictionaryPolicySets;
        }

        /// <summary>
        /// Deletes the policy set's baseline folder, then its configuration item folder, each with
        /// what is filed in it. Returns true when neither folder is left.
        /// </summary>
        public bool DeleteSCCMConsoleFolder(string stringFolderName_in, secRMMSCCMTechnologyInterface.enumConfigManFolderType enumConfigManFolderType_in)
        {
            int l_int_BaselineFolderLeft = new secRMMSCCMDCMFolderConfigurationBaseline().Delete(stringFolderName_in, 0);
            int l_int_ConfigurationItemFolderLeft = new secRMMSCCMDCMFolderConfigurationItem().Delete(stringFolderName_in, 0);

            bool l_bool_Deleted = (l_int_BaselineFolderLeft == 0 && l_int_ConfigurationItemFolderLeft == 0);

            if (l_bool_Deleted)
            {
                secRMMSCCMStatusMessage.Create(string.Format(CultureInfo.InvariantCulture, "Removable Media Policy {0} deleted.", stringFolderName_in));
            }

            return l_bool_Deleted;
        }
    }
}
