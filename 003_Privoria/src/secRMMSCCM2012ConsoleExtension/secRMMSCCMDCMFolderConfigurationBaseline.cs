/*
 * Handles folders of configuration baselines: the constructor fixes the object type and both
 * overrides plug into the base class's walk. Delete runs WalkDCMFolder in Delete mode, which calls
 * WalkDCMFolderItems here before removing the folder node. The items pass first gathers
 * SMS_ConfigurationItem rows whose display name starts with the folder name. It keeps only those
 * whose CI_UniqueID is an instance key of the given container, and then deletes or merely counts
 * them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.ConfigurationManagement.ManagementProvider;
using System.Globalization;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using Microsoft.ConfigurationManagement.AdminConsole.AdminUI.DataBoundControls;

namespace secRMMSCCM2012ConsoleExtension
{
    public class secRMMSCCMDCMFolderConfigurationBaseline : secRMMSCCMDCMFolderBase
    {
        const _enumSCCMFolderObjectTypeIds m_intDCMConfigurationBaselineObjectTypeId = _enumSCCMFolderObjectTypeIds.SCCMDCMFolderConfigurationBaseline;
        public secRMMSCCMDCMFolderConfigurationBaseline()
        {
            m_intDCMObjectTypeId = _enumSCCMFolderObjectTypeIds.SCCMDCMFolderConfigurationBaseline;
        }
        /// <summary>
        /// Passes a null dictionary because deletion collects no properties. It returns the walk's
        /// result, which is 0 once the folder is gone.
        /// </summary>
        public override int Delete(string stringFolderName_in, int intContainerNodeID_in)
        {
            Dictionary<string, string> Dictionary = null;
            return (WalkDCMFolder(stringFolderName_in, intContainerNodeID_in, DCMFunction.Delete, ref Dictionary));
        }
        /// <summary>
        /// Returns how many matched items were found and, in Delete mode, deleted.
        /// DictionaryOfProperties_out is replaced by a new empty dictionary when any item matches,
        /// but nothing is ever added to it here.
        /// </summary>
        public override int WalkDCMFolderItems(string stringFolderName_in, int intContainerNodeID_in, DCMFunction intFunction_in, ref Dictionary<string, string> DictionaryOfProperties_out)
        {
            int intItemCount = 0;

            try
            {
                // A LIKE pattern with a trailing % selects every item whose display name begins
                // with the folder name. For example, folder Policy matches both Policy and
                // Policy-USB.
                string queryString = String.Format(
                    CultureInfo.InvariantCulture,
                    "Select CI_ID, CI_UniqueID from SMS_ConfigurationItem Where LocalizedDisplayName like '{0}%'",
                    EscapeWqlString(stringFolderName_in));


                IResultObject resultObjectCollection = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.ExecuteQuery(queryString);

                Dictionary<int, string> DictionaryID_to_CI_UniqueID = new Dictionary<int, string>();

                if (resultObjectCollection != null)
                {
                    foreach (IResultObject resultObject in resultObjectCollection)
                    {
                        int intCI_ID = resultObject["CI_ID"].IntegerValue;
                        string stringCI_UniqueID = resultObject["CI_UniqueID"].StringValue;
                        // Add throws on a repeated CI_ID. Only SmsException is caught below, so
                        // that error would reach WalkDCMFolder's general catch.
                        DictionaryID_to_CI_UniqueID.Add(intCI_ID, stringCI_UniqueID);
                        resultObject.Dispose();
                    }
                    resultObjectCollection.Dispose();
                }




                // A copy is pruned because a dictionary cannot be changed while it is being
                // enumerated.
                Dictionary<int, string> DictionaryConfigurationItems_to_remove = new Dictionary<int, string>(DictionaryID_to_CI_UniqueID);
                foreach (KeyValuePair<int, string> KeyValuePairCI_id_to_CI_UniqueID in DictionaryID_to_CI_UniqueID)
                {
                    string stringSQL = String.Format(
                       CultureInfo.InvariantCulture,
                       "Select MemberID from SMS_ObjectContainerItem Where ContainerNodeID={0} And InstanceKey='{1}'",
                       intContainerNodeID_in,
                       EscapeWqlString(KeyValuePairCI_id_to_CI_UniqueID.Value));

                    // Runs one query per candidate, and any returned row at all means the item
                    // sits in this container.
                    IResultObject resultObjectReturned = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.ExecuteQuery(stringSQL);


                    bool boolFound = false;
                    if (resultObjectReturned != null)
                    {
                        foreach (IResultObject resultObject in resultObjectReturned)
                        {
                            boolFound = true;
                            resultObject.Dispose();
                            break;
                        }
                        resultObjectReturned.Dispose();
                    }

                    if (!boolFound)
                    {
                        DictionaryConfigurationItems_to_remove.Remove(KeyValuePairCI_id_to_CI_UniqueID.Key);
                    }
                }


                // Allocated only when something matched, so the caller's dictionary stays
                // untouched when nothing does.
                if (DictionaryConfigurationItems_to_remove.Count > 0)
                {
                    DictionaryOfProperties_out = new Dictionary<string, string>();
                }

                foreach (KeyValuePair<int, string> KeyValuePair in DictionaryConfigurationItems_to_remove)
                {
                    int intCI_ID = KeyValuePair.Key;
                    String stringCI_UniqueID = KeyValuePair.Value;

                    string strQuery = String.Format(
                        CultureInfo.InvariantCulture,
                        "SMS_ConfigurationItem.CI_ID={0}",
                        intCI_ID);

                    // An item that vanished since the first query comes back null and is neither
                    // deleted nor counted.
                    IResultObject objectCI = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.GetInstance(strQuery);

                    if (objectCI != null)
                    {
                        if (intFunction_in == DCMFunction.Delete)
                        {
                            objectCI.Delete();
                        }
                        objectCI.Dispose();

                        intItemCount++;
                    }
                }
            }
            catch (SmsException SmsException)
            {
                // Only SmsException is turned into a message, and the count reached so far is
                // still returned.
                string stringFunction = null;
                if (intFunction_in == DCMFunction.Delete)
                {
                    stringFunction = "delete";
                }
                else
                {
                    stringFunction = "get";
                }
                MessageBox.Show("Failed to " + stringFunction + " configuration item  in Compliance Settings->Configuration Items.  Error:\n" + SmsException.Message + "\n" + SmsException.Details + "\nsecRMMSCCMDCMFolderConfigurationBaseline.WalkDCMFolderItems");
            }
            return (intItemCount);
        }
    }
}
