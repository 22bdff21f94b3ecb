/*
 * Handles folders of configuration items with the same walk as the baseline class, plus two
 * differences. First, unique IDs are shortened before the folder-membership check. Second, in
 * GetProperties mode each matched item's SDMPackageXML is scanned for one property name and value.
 * The value passes twice through secRMMEncoderHelper.Decoder and is then stored in the caller's
 * dictionary. Delete runs WalkDCMFolder in Delete mode, so items are removed before their folder
 * node.
 */
using Microsoft.ConfigurationManagement.AdminConsole.AdminUI.DataBoundControls;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;


namespace secRMMSCCM2012ConsoleExtension
{
    public class secRMMSCCMDCMFolderConfigurationItem : secRMMSCCMDCMFolderBase
    {
        const _enumSCCMFolderObjectTypeIds m_intDCMConfigurationItemObjectTypeId = _enumSCCMFolderObjectTypeIds.SCCMDCMFolderConfigurationItem;
        public secRMMSCCMDCMFolderConfigurationItem()
        {
            m_intDCMObjectTypeId = _enumSCCMFolderObjectTypeIds.SCCMDCMFolderConfigurationItem;
        }
        /// <summary>
        /// No properties are collected when deleting, hence the null dictionary. The result is 0
        /// once the folder is gone.
        /// </summary>
        public override int Delete(string stringFolderName_in, int intContainerNodeID_in)
        {
            Dictionary<string, string> Dictionary = null;
            return (WalkDCMFolder(stringFolderName_in, intContainerNodeID_in, DCMFunction.Delete, ref Dictionary));
        }
        /// <summary>
        /// Returns the count of matched items that were handled. When any item matches, the out
        /// dictionary is replaced by a new one, so whatever the caller passed in is dropped.
        /// </summary>
        public override int WalkDCMFolderItems(string stringFolderName_in, int intContainerNodeID_in, DCMFunction intFunction_in, ref Dictionary<string, string> DictionaryOfProperties_out)
        {
            int intItemCount = 0;

            try
            {
                // Any display name beginning with the folder name is a candidate, so folder Policy
                // also picks up Policy-USB.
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
                        // Only IDs with two or more slashes lose their last segment: A/B/3 becomes
                        // A/B, while A/B stays as it is. The shortened form is the one compared
                        // with the container's instance keys.
                        if (stringCI_UniqueID.Count(c => c == '/') > 1)
                        {
                            int Int32DelimiterPos = stringCI_UniqueID.LastIndexOf('/');
                            if (Int32DelimiterPos != -1)
                            {
                                stringCI_UniqueID = stringCI_UniqueID.Substring(0, Int32DelimiterPos);
                            }
                        }

                        DictionaryID_to_CI_UniqueID.Add(intCI_ID, stringCI_UniqueID);
                        resultObject.Dispose();
                    }
                    resultObjectCollection.Dispose();
                }




                // A copy is pruned because the dictionary being enumerated cannot be changed.
                Dictionary<int, string> DictionaryConfigurationItems_to_remove = new Dictionary<int, string>(DictionaryID_to_CI_UniqueID);
                foreach (KeyValuePair<int, string> KeyValuePairCI_id_to_CI_UniqueID in DictionaryID_to_CI_UniqueID)
                {
                    string stringSQL = String.Format(
                       CultureInfo.InvariantCulture,
                       "Select MemberID from SMS_ObjectContainerItem Where ContainerNodeID={0} And InstanceKey='{1}'",
                       intContainerNodeID_in,
                       EscapeWqlString(KeyValuePairCI_id_to_CI_UniqueID.Value));

                    // Any returned row proves membership in this container; the remaining rows are
                    // not read.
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


                // From here on the out dictionary is non-null whenever the loop below runs.
                // GetPropertyAndValueFromSDMPackageXML relies on that when it writes by indexer.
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

                    // The full item is fetched again by key path because the first query selected
                    // only CI_ID and CI_UniqueID, not SDMPackageXML.
                    IResultObject objectCI = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.GetInstance(strQuery);

                    if (objectCI != null)
                    {
                        if (intFunction_in == DCMFunction.Delete)
                        {
                            objectCI.Delete();
                        }
                        else
                        {
                            // Only one property per item is read. A second item with the same
                            // property name replaces the value of the one read before it.
                            GetPropertyAndValueFromSDMPackageXML(objectCI["SDMPackageXML"].StringValue, ref DictionaryOfProperties_out);
                        }
                        objectCI.Dispose();

                        intItemCount++;
                    }
                }
            }
            catch (SmsException SmsException)
            {
                // Errors other than SmsException propagate to WalkDCMFolder's general catch.
                string stringFunction = null;
                if (intFunction_in == DCMFunction.Delete)
                {
                    stringFunction = "delete";
                }
                else
                {
                    stringFunction = "get";
                }
                MessageBox.Show("Failed to " + stringFunction + " configuration item  in Compliance Settings->Configuration Items.  Error:\n" + SmsException.Message + "\n" + SmsException.Details + "\nsecRMMSCCMDCMFolderConfigurationItem.WalkDCMFolderItems");
            }
            return (intItemCount);
        }
        /// <summary>
        /// Finds the first name marker and the first value marker independently and takes each
        /// string up to its next double quote. Given var l_strPropertyName = "Enabled" and var
        /// l_strPropertyValue = "1", it stores Enabled with the decoded form of 1. Nothing is
        /// written if either marker or its closing quote is missing. A value containing a double
        /// quote is cut short at that quote.
        /// </summary>
        static private bool GetPropertyAndValueFromSDMPackageXML(string stringSDMPackageXML_in, ref Dictionary<string, string> DictionaryOfProperties_out)
        {
            bool boolFound = false;
            string stringPropertyKeySearch = "var l_strPropertyName = \"";
            int intIndex_startPropertyKey = stringSDMPackageXML_in.IndexOf(stringPropertyKeySearch);
            if (intIndex_startPropertyKey != -1)
            {
                // There may not be a '\n' at the end of the line so just look for "_strPropertyValue = \"".
                string stringPropertyValueSearch = "var l_strPropertyValue = \"";
                int intIndex_startPropertyValue = stringSDMPackageXML_in.IndexOf(stringPropertyValueSearch);

                if (intIndex_startPropertyValue != -1)
                {
                    // Get the name of the property.
                    intIndex_startPropertyKey += stringPropertyKeySearch.Length;
                    int intIndex_endPropertyKey = stringSDMPackageXML_in.IndexOf('\"', intIndex_startPropertyKey);

                    if (intIndex_endPropertyKey != -1)
                    {
                        // Get the value of the property.
                        intIndex_startPropertyValue += stringPropertyValueSearch.Length;
                        int intIndex_endPropertyValue = stringSDMPackageXML_in.IndexOf('\"', intIndex_startPropertyValue);

                        if (intIndex_endPropertyValue != -1)
                        {
                            // We found a property name and value.
                            Int32 Int32KeyLength = (intIndex_endPropertyKey - intIndex_startPropertyKey);
                            string stringKey = stringSDMPackageXML_in.Substring(intIndex_startPropertyKey, Int32KeyLength);

                            Int32 Int32ValueLength = (intIndex_endPropertyValue - intIndex_startPropertyValue);
                            string stringValue = stringSDMPackageXML_in.Substring(intIndex_startPropertyValue, Int32ValueLength);

                            // The raw value goes through Decoder twice, with the second call
                            // taking the first call's output. The two calls differ only in their
                            // third argument.
                            stringValue = secRMMEncoderHelper.Decoder(stringKey, stringValue, "secRMMSCCMDCMFolderConfigurationItem.GetPropertyAndValueFromSDMPackageXML(1)");
                            stringValue = secRMMEncoderHelper.Decoder(stringKey, stringValue, "secRMMSCCMDCMFolderConfigurationItem.GetPropertyAndValueFromSDMPackageXML(2)");
                            // Indexer assignment overwrites an existing key instead of throwing as
                            // Add would.
                            DictionaryOfProperties_out[stringKey] = stringValue;
                        }
                    }
                }
            }
            return (boolFound);
        }
    }
}
