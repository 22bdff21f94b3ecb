/*
 * Manages console folders of one object type through the view controller's shared WQL connection.
 * A subclass sets m_intDCMObjectTypeId in its constructor and overrides Delete and
 * WalkDCMFolderItems. Folders are found by name and type, and an ID of 0 means "not found or
 * failed" throughout. MoveToProperLocationInConsoleFolderHierarchy drives the main path: it
 * deletes any same-named folder through the subclass's Delete (which calls WalkDCMFolder), creates
 * a fresh folder under the given parent, and moves the listed instances into it. Errors are shown
 * in a message box and become 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.ConfigurationManagement.ManagementProvider;
using System.Globalization;
using System.ComponentModel;
using System.Linq;

namespace secRMMSCCM2012ConsoleExtension
{
    public class secRMMSCCMDCMFolderBase
    {
        /// <summary>
        /// These values are sent as ObjectType in every folder query, creation and move.
        /// </summary>
        protected enum _enumSCCMFolderObjectTypeIds : int
        {
            SCCMDCMFolderConfigurationItem = 6001,
            SCCMDCMFolderConfigurationBaseline = 2011,
        }
        /// <summary>
        /// Chooses whether a folder walk deletes items or only reads them. WalkDCMFolder and its
        /// overrides branch on it.
        /// </summary>
        public enum DCMFunction : int
        {
            Delete = 0,
            GetProperties = 1,
        }
        /// <summary>
        /// Stays at the enum default of 0 unless a subclass constructor assigns it, so the base
        /// class alone queries with ObjectType 0.
        /// </summary>
        protected _enumSCCMFolderObjectTypeIds m_intDCMObjectTypeId;
        protected static string EscapeWqlString(string stringValue_in)
        {
            string stringRet = stringValue_in;
            if (!String.IsNullOrEmpty(stringRet))
            {
                // Backslashes are doubled before quotes are escaped, because the reverse order
                // would double the backslash just added for each quote. For input O'Neil\x the
                // result is O\'Neil\\x. Null or empty input is returned unchanged.
                stringRet = stringRet.Replace("\\", "\\\\").Replace("'", "\\'");
            }
            return (stringRet);
        }
        /// <summary>
        /// Returns the existing folder's ID, or creates one with parent ID 0 when the lookup gives
        /// 0. A lookup that failed with an error also gives 0, so a create is attempted then too.
        /// </summary>
        public int CreateIfNotExists(string stringFolderName_in)
        {
            int intContainerNodeIDRet = Get(stringFolderName_in);
            if (intContainerNodeIDRet == 0)
            {
                intContainerNodeIDRet = Create(stringFolderName_in, 0);
            }
            return (intContainerNodeIDRet);
        }
        public int Get(string stringFolderName_in)
        {
            int intContainerNodeIDRet = 0;

            try
            {
                // The query matches on name and type only, never on parent, so same-named folders
                // anywhere of this type are all candidates.
                string queryString = String.Format(
                    CultureInfo.InvariantCulture,
                    "Select * from SMS_ObjectContainerNode Where Name='{0}' and ObjectType={1}",
                    EscapeWqlString(stringFolderName_in),
                    (int)m_intDCMObjectTypeId);

                IResultObject resultObjectCollection = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.ExecuteQuery(queryString);

                if (resultObjectCollection != null)
                {
                    // Takes the first returned row and stops. When several folders share the name,
                    // the provider's row order decides which ID comes back.
                    foreach (IResultObject resultObjectInstance in resultObjectCollection)
                    {
                        intContainerNodeIDRet = resultObjectInstance["ContainerNodeID"].IntegerValue;
                        resultObjectInstance.Dispose();
                        break;
                    }
                    resultObjectCollection.Dispose();
                }
            }
            catch (SmsException SmsException)
            {
                MessageBox.Show("Failed to get folder " + stringFolderName_in + " in Compliance Settings->Configuration Items.  Error:\n" + SmsException.Message + "\n" + SmsException.Details + "\nsecRMMSCCMDCMFolderBase.Get, SmsException");
            }
            catch (Exception Exception)
            {
                MessageBox.Show("Failed to get folder " + stringFolderName_in + " in Compliance Settings->Configuration Items.  Error:\n" + Exception.Message + "\nsecRMMSCCMDCMFolderBase.Get, Exception");
            }
            return (intContainerNodeIDRet);
        }
        /// <summary>
        /// Creates the folder row, then reads the new ID back through Get. The result is 0 if
        /// anything throws.
        /// </summary>
        public int Create(string stringFolderName_in, int intParentContainerNodeID_in)
        {
            int intContainerNodeIDRet = 0;
            try
            {
                IResultObject objectContainerNode = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.CreateInstance("SMS_ObjectContainerNode");

                if (objectContainerNode != null)
                {
                    objectContainerNode["Name"].StringValue = stringFolderName_in;
                    objectContainerNode["ObjectType"].IntegerValue = (int)m_intDCMObjectTypeId;
                    objectContainerNode["ParentContainerNodeID"].IntegerValue = intParentContainerNodeID_in;

                    secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.Put(objectContainerNode);

                    // Because this lookup ignores the parent, an older same-named folder's ID may
                    // be returned instead of the new one.
                    intContainerNodeIDRet = Get(stringFolderName_in);
                }
            }
            catch (SmsException SmsException)
            {
                MessageBox.Show("Failed to create folder " + stringFolderName_in + " in Compliance Settings->Configuration Items.  Error:\n" + SmsException.Message + "\n" + SmsException.Details + "\nsecRMMSCCMDCMFolderBase.Create, SmsException");
            }
            catch (Exception Exception)
            {
                MessageBox.Show("Failed to create folder " + stringFolderName_in + " in Compliance Settings->Configuration Items.  Error:\n" + Exception.Message + "\nsecRMMSCCMDCMFolderBase.Create, Exception");
            }
            return (intContainerNodeIDRet);
        }
        /// <summary>
        /// The base versions do nothing and return 0; the subclasses override both.
        /// </summary>
        public virtual int Delete(string stringFolderName_in, int intContainerNodeID_in)
        {
            return (0);
        }
        public virtual int WalkDCMFolderItems(string stringFolderName_in, int intContainerNodeID_in, DCMFunction intFunction_in, ref Dictionary<string, string> DictionaryOfProperties_out)
        {
            return (0);
        }
        /// <summary>
        /// Resolves the folder ID, looking it up by name when 0 is passed, and lets the subclass
        /// handle the items inside. In Delete mode it then deletes the folder node. Finally it
        /// returns a fresh name lookup: 0 once a deleted folder is gone, or the same ID in
        /// GetProperties mode. An unknown folder returns 0 and nothing is touched.
        /// </summary>
        public int WalkDCMFolder(string stringFolderName_in, int intContainerNodeID_in, DCMFunction intFunction_in, ref Dictionary<string, string> DictionaryOfProperties_out)
        {
            int intContainerNodeIDRet = 0;
            if (intContainerNodeID_in == 0)
            {
                intContainerNodeIDRet = Get(stringFolderName_in);
            }
            else
            {
                intContainerNodeIDRet = intContainerNodeID_in;
            }

            if (intContainerNodeIDRet != 0)
            {
                try
                {
                    // This is the key-path form passed to GetInstance; for ID 42 it reads
                    // SMS_ObjectContainerNode.ContainerNodeID=42.
                    string wqlQuery = "SMS_ObjectContainerNode.ContainerNodeID=" + intContainerNodeIDRet;

                    IResultObject objectContainerNode = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.GetInstance(wqlQuery);
                    if (objectContainerNode != null)
                    {
                        // Items are handled before the folder so they are removed first. The
                        // dictionary is passed by ref so the override can allocate and fill it.
                        WalkDCMFolderItems(stringFolderName_in, intContainerNodeIDRet, intFunction_in, ref DictionaryOfProperties_out);

                        if (intFunction_in == DCMFunction.Delete)
                        {
                            objectContainerNode.Delete();
                        }
                        objectContainerNode.Dispose();
                    }
                    // Looking the name up again lets a successful delete report 0 to the caller.
                    intContainerNodeIDRet = Get(stringFolderName_in);
                }
                catch (SmsException SmsException)
                {
                    string stringFunction = null;
                    if (intFunction_in == DCMFunction.Delete)
                    {
                        stringFunction = "delete";
                    }
                    else
                    {
                        stringFunction = "get";
                    }
                    MessageBox.Show("Failed to " + stringFunction + " folder " + stringFolderName_in + " in Compliance Settings->Configuration Items.  Error:\n" + SmsException.Message + "\n" + SmsException.Details + "\nsecRMMSCCMDCMFolderConfigurationItem.WalkDCMFolder, SmsException");
                }
                catch (Exception Exception)
                {
                    string stringFunction = null;
                    if (intFunction_in == DCMFunction.Delete)
                    {
                        stringFunction = "delete";
                    }
                    else
                    {
                        stringFunction = "get";
                    }
                    MessageBox.Show("Failed to " + stringFunction + " folder " + stringFolderName_in + " in Compliance Settings->Configuration Items.  Error:\n" + Exception.Message + "\nsecRMMSCCMDCMFolderConfigurationItem.WalkDCMFolder, Exception");
                }
            }
            return (intContainerNodeIDRet);
        }
        /// <summary>
        /// Replaces the named folder with a fresh one under intContainerNodeIDRoot_in, moves the
        /// given instance keys into it, and returns the new folder ID or 0.
        /// DictionaryChildCI_Ids_in only picks the wording of the progress text: non-null gives
        /// "items", null gives "baseline". Progress is reported at 0 percent each time, so the
        /// worker must have progress reporting enabled.
        /// </summary>
        public int MoveToProperLocationInConsoleFolderHierarchy(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, string stringSecRMMPolicySetDescription_in, int intContainerNodeIDRoot_in, uint uintCI_IDParent_in, Dictionary<string, uint> DictionaryChildCI_Ids_in, Dictionary<string, string> DictionaryInstanceKeys_in, BackgroundWorker BackgroundWorker_in)
        {
            int containerNodeIdFound = Get( stringSecRMMPolicySetName_in);
            if (containerNodeIdFound != 0)
            {
                BackgroundWorker_in.ReportProgress(0, String.Format(
                    "Saving {0}, removing old folder...",
                    DictionaryChildCI_Ids_in != null ? "items" : "baseline"));
                // Delete returns the post-delete lookup. If the old folder survives, the result
                // stays non-zero, no new folder is made, and the items are moved into the old
                // folder.
                containerNodeIdFound = Delete( stringSecRMMPolicySetName_in, containerNodeIdFound);
            }

            if (containerNodeIdFound == 0)
            {
                BackgroundWorker_in.ReportProgress(0, String.Format(
                    "Saving {0}, creating new folder...",
                    DictionaryChildCI_Ids_in != null ? "items" : "baseline"));
                containerNodeIdFound = Create(stringSecRMMPolicySetName_in, intContainerNodeIDRoot_in);
            }

            if (containerNodeIdFound != 0)
            {
                BackgroundWorker_in.ReportProgress(0, String.Format(
                    "Saving {0}, moving into folder...",
                    DictionaryChildCI_Ids_in != null ? "items" : "baseline"));
                // The folder ID is returned whether or not this move succeeds; the move's own
                // result is not used.
                MoveConsoleFolderItems(stringSecRMMPolicySetName_in, DictionaryInstanceKeys_in, 0, containerNodeIdFound);
            }
            return (containerNodeIdFound);
        }

        /// <summary>
        /// Sends all instance keys in one MoveMembers call on SMS_ObjectContainerItem. The
        /// dictionary's values are what get sent, and its keys are ignored. A null dictionary
        /// returns false with no call made, and an empty one sends an empty array. True means only
        /// that no exception was thrown.
        /// </summary>
        protected bool MoveConsoleFolderItems( string stringSecRMMPolicySetName_in, Dictionary<string,string> DictionaryInstanceKeys_in, int Int32SourceContainerID_in, int Int32TargetContainerID_in)
        {
            bool boolRet = false;
            if (DictionaryInstanceKeys_in != null)
            {
                try
                {
                    Dictionary<string, object> DictionaryParameters = new Dictionary<string, object>();

                    string[] stringaInstanceKeys = new string[DictionaryInstanceKeys_in.Count];

                    Int32 Int32Index = 0;
                    foreach (KeyValuePair<string, string> KeyValuePair in DictionaryInstanceKeys_in)
                    {
                        // A null value would throw here, and the general catch below would report
                        // it.
                        stringaInstanceKeys[Int32Index++] = KeyValuePair.Value.ToString();
                    }

                    DictionaryParameters.Add("InstanceKeys", stringaInstanceKeys);
                    DictionaryParameters.Add("ContainerNodeID", Int32SourceContainerID_in);
                    DictionaryParameters.Add("TargetContainerNodeID", Int32TargetContainerID_in);
                    DictionaryParameters.Add("ObjectType", (int)m_intDCMObjectTypeId);


                    secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.ExecuteMethod("SMS_ObjectContainerItem",
                        "MoveMembers",
                        DictionaryParameters);

                    boolRet = true;
                }
                catch (SmsException SmsException)
                {
                    MessageBox.Show("Failed to move configuration items for " + stringSecRMMPolicySetName_in + " in Compliance Settings->Configuration Items.  Error:\n" + SmsException.Message + "\n" + SmsException.Details + "\nsecRMMSCCMDCMFolderBase.MoveConsoleFolderItem, SmsException");
                }
                catch (Exception Exception)
                {
                    MessageBox.Show("Failed to move configuration items for " + stringSecRMMPolicySetName_in + " in Compliance Settings->Configuration Items.  Error:\n" + Exception.Message + "\nsecRMMSCCMDCMFolderBase.MoveConsoleFolderItem, Exception");

                }
            }
            return (boolRet);
        }

    }
}
