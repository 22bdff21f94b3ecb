/*
 * Publishes a removable-media policy set as a configuration baseline. The baseline template is
 * filled with a new GUID, the caller's text and an application reference for the parent item and
 * for each child item, then imported through the base class; the resulting instance key is handed
 * back. Before a save, GetsecRMMPolicyExistingDeployments copies the old baseline's deployments
 * into SMS_BaselineAssignments. SetsecRMMPolicyExistingDeployments later recreates them against
 * whatever CI_ID the name and description lookup returns, so both calls must use the same
 * instance, in that order. GetVersion scans the stored SDM package XML for the highest Baseline
 * version, and CallDeploymentDialog opens the console's deploy dialog on the baseline it finds.
 */
using System.Diagnostics;
using System;
using System.IO;
using System.Globalization;
using System.Windows;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.AdminConsole.Schema;
using Microsoft.ConfigurationManagement.AdminConsole.Views.Common;
using Microsoft.ConfigurationManagement.AdminConsole;
using System.Xml.Serialization;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// Class that inherits from secRMMSCCMDCMBase and encapsulates operations performed in relation to configuration baselines
    /// </summary>
    internal class secRMMSCCMDCMConfigurationBaseline : secRMMSCCMDCMBase
    {
        /// <summary>
        /// Filename of template that contains the configuration baseline contents
        /// </summary>
        private const string m_stringDCMTemplateName = "secRMM DCM Configuration Baseline Template.xml";

        /// <summary>
        /// String used to construct the instance key for configuration items contained within a configuration baseline the the same instance key prefix when in the xml when a policy is configured within secRMM
        /// </summary>
        private const string m_stringDCMInstanceKeyPrefix = "ScopeId_11CAA2C6-44E8-4B58-A773-86BC15DAA29E/Baseline_";




        /// <summary>
        /// Collection of SMS_BaselineAssignment objects
        /// </summary>
        public ObservableCollection<SMS_BaselineAssignment> _SMS_BaselineAssignments;

        /// <summary>
        /// Getter/setter of _SMS_BaselineAssignments
        /// </summary>
        public ObservableCollection<SMS_BaselineAssignment> SMS_BaselineAssignments
        {
            get { return _SMS_BaselineAssignments; }
            // Replacing the collection replaces what SetsecRMMPolicyExistingDeployments will
            // redeploy, because it iterates this property rather than a copy.
            set { _SMS_BaselineAssignments = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public secRMMSCCMDCMConfigurationBaseline()
        {
            m_UInt32CIType_ID = 2;

            // Starts empty, so a new instance redeploys nothing until GetDeployments has appended
            // the captured assignments.
            _SMS_BaselineAssignments = new ObservableCollection<SMS_BaselineAssignment>();
        }

        /// <summary>
        /// Escapes a value for use inside a single-quoted WQL string literal
        /// </summary>
        /// <param name="string_in"></param>
        /// <returns></returns>
        private static string EscapeWqlString(string string_in)
        {
            // Backslashes are doubled before quotes are escaped; in the other order the backslash
            // added in front of a quote would be doubled too and the quote would end the literal.
            // Example: a'b becomes a\'b, and c\d becomes c\\d. Null passes through, and
            // string.Format renders it as empty text inside the quotes.
            return string_in == null ? null : string_in.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Gets the highest baseline version found in SCCM for the configuration items with the specified name
        /// </summary>
        /// <returns></returns>
        public static int GetVersion(string stringSecRMMPolicySetName_in)
        {
            // Acts as the floor: the result stays 1 when nothing matches, when no item has a
            // parseable version or when a query fails, and only a larger parsed version replaces
            // it.
            int l_int_Version = 1;

            try
            {
                // The name is matched exactly, and the query selects only three columns, so the
                // SDM package XML has to be read from each instance fetched by path further down.
                string stringQuery = string.Format(CultureInfo.InvariantCulture, "Select CI_ID, CI_UniqueID, CIVersion from SMS_ConfigurationItem Where LocalizedDisplayName = '{0}'", EscapeWqlString(stringSecRMMPolicySetName_in));
                IResultObject SMS_ConfigurationItemCollection = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.ExecuteQuery(stringQuery);

                // The first pass only collects ids; the second pass fetches each item again to
                // read its XML.
                Dictionary<int, string> DictionaryCI_IDs = new Dictionary<int, string>();

                if (SMS_ConfigurationItemCollection != null)
                {
                    foreach (IResultObject SMS_ConfigurationItem in SMS_ConfigurationItemCollection)
                    {
                        Int32 l_Int32_CI_ID = SMS_ConfigurationItem["CI_ID"].IntegerValue;
                        string l_string_CI_UniqueID = SMS_ConfigurationItem["CI_UniqueID"].StringValue;
                        Int32 l_int_CIVersion = SMS_ConfigurationItem["CIVersion"].IntegerValue;

                        DictionaryCI_IDs.Add(l_Int32_CI_ID, l_string_CI_UniqueID);

                        // Each query row is released as soon as its values are copied out.
                        SMS_ConfigurationItem.Dispose();
                    }
                }

                foreach (KeyValuePair<int, string> kvp in DictionaryCI_IDs)
                {
                    int l_Int32_CI_ID = kvp.Key;
                    string l_string_CI_UniqueID = kvp.Value;

                    // Builds a WMI object path from the key, for example CI_ID 16777300 gives
                    // SMS_ConfigurationItem.CI_ID=16777300.
                    string l_string_WMIObjectPath = string.Format(CultureInfo.InvariantCulture, "SMS_ConfigurationItem.CI_ID={0}", l_Int32_CI_ID);
                    IResultObject l_SMS_ConfigurationItem = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.GetInstance(l_string_WMIObjectPath);

                    if (l_SMS_ConfigurationItem != null)
                    {
                        string l_string_SDMPackageXML = null;

                        // If the property cannot be read, the XML stays null and only this item is
                        // skipped; the scan goes on with the rest.
                        try
                        {
                            l_string_SDMPackageXML = l_SMS_ConfigurationItem["SDMPackageXML"].StringValue;
                        }
                        catch (Exception)
                        {
                        }

                        // Released before parsing because only the copied XML string is used after
                        // this point.
                        l_SMS_ConfigurationItem.Dispose();

                        if (l_string_SDMPackageXML != null)
                        {
                            XmlDocument l_XmlDocument = new XmlDocument();
                            l_XmlDocument.LoadXml(l_string_SDMPackageXML);
                            XmlNode l_xmlnode_Root = l_XmlDocument.DocumentElement;

                            //Create an xmlnamespace mangager to resolve the prefix
                            XmlNamespaceManager l_xmlnamespacemgr_DesiredConfiguration = new XmlNamespaceManager(l_XmlDocument.NameTable);
                            // The prefix name is arbitrary but must match the one used in the
                            // XPath; it is bound to the DesiredConfiguration namespace that the
                            // package's elements live in.
                            l_xmlnamespacemgr_DesiredConfiguration.AddNamespace("sccm", @"http://schemas.microsoft.com/SystemsCenterConfigurationManager/2009/07/10/DesiredConfiguration");

                            //Now let's make the xpath query to get at the nodes we want using the prefix :)
                            //Note that the prefix in the xpath query is mandatory as we want the namesapce qualified nodes !!
                            XmlNode l_xmlnodeBaseline = l_xmlnode_Root.SelectSingleNode("//sccm:Baseline", l_xmlnamespacemgr_DesiredConfiguration);

                            if (l_xmlnodeBaseline != null && l_xmlnodeBaseline.Attributes != null)
                            {
                                string l_string_Version = l_xmlnodeBaseline.Attributes["Version"].Value;

                                int l_int_ParsedVersion = 0;

                                // Non-numeric text is ignored rather than failing the scan.
                                // Example: stored versions "3" and "5" give 5, while "x" leaves
                                // the running value unchanged.
                                if (Int32.TryParse(l_string_Version, out l_int_ParsedVersion))
                                {
                                    if (l_int_ParsedVersion > l_int_Version)
                                    {
                                        l_int_Version = l_int_ParsedVersion;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (SmsException SMSe)
            {
                // After either message the method still returns the highest version found before
                // the failure, or 1.
                MessageBox.Show("Failed to get version for existing configuration item: " + stringSecRMMPolicySetName_in + "\nin Compliance Settings->Configuration Baselines->Removable Media Policies.\nError:\n" + SMSe.Message + "\n" + SMSe.Details + "\nsecRMMSCCMDCMConfigurationBaseline.GetVersion");
            }
            catch (Exception e)
            {
                MessageBox.Show("Failed to get version for existing configuration item: " + stringSecRMMPolicySetName_in + "\nin Compliance Settings->Configuration Baselines->Removable Media Policies.\nError:\n" + e.Message + "\nsecRMMSCCMDCMConfigurationBaseline.GetVersion");
            }

            return l_int_Version;
        }

        /// <summary>
        /// Imports the SecRMM policy as a configuration baseline
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in"></param>
        /// <param name="stringSecRMMPolicySetType_in"></param>
        /// <param name="stringSecRMMPolicySetDescription_in"></param>
        /// <param name="stringParentGUID_in"></param>
        /// <param name="DictionaryChildGUIDs_in"></param>
        /// <param name="boolReUseExistingBaseline_in"></param>
        /// <param name="intVersion_in"></param>
        /// <returns></returns>
        public uint SaveConfigurationBaseline(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, string stringSecRMMPolicySetDescription_in, string stringParentGUID_in, Dictionary<string, string> DictionaryChildGUIDs_in, bool boolReUseExistingBaseline_in, int intVersion_in, out Dictionary<string, string> DictionaryInstanceKeys_out)
        {
            // Zero means nothing was imported; callers test the result against zero.
            uint l_uint_CI_ID = 0;

            // An empty or missing template skips all work, so the method returns zero with an
            // empty instance-key dictionary.
            string l_stringXML = GetResourceFile(m_stringDCMTemplateName);

            // Assigned before any branch so the out dictionary is never null, even on failure.
            DictionaryInstanceKeys_out = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(l_stringXML))
            {
                // Each save gets a new GUID; the same value fills the template and the instance
                // key below, so the two always agree.
                string l_stringGUID = Guid.NewGuid().ToString();
                // Returns null if building the references threw, and the null check below then
                // reports it.
                string l_stringApplicationReferencesXML = GetApplicationReferencesXML(stringParentGUID_in, DictionaryChildGUIDs_in);

                bool l_bool_NullVariable = false;

                // Guid.ToString never returns null, so in practice this check covers the caller's
                // three strings and the references XML.
                if (l_stringGUID != null && stringSecRMMPolicySetName_in != null && stringSecRMMPolicySetDescription_in != null && stringSecRMMPolicySetType_in != null && l_stringApplicationReferencesXML != null)
                {
                    // Every occurrence of each placeholder is replaced. The version is written in
                    // decimal, for example 4 becomes "4".
                    l_stringXML = l_stringXML.Replace("{{GUID}}", l_stringGUID).Replace("{{NAME}}", stringSecRMMPolicySetName_in).Replace("{{DESCRIPTION}}", stringSecRMMPolicySetDescription_in).Replace("{{TYPE}}", stringSecRMMPolicySetType_in).Replace("{{APPLICATIONREFERENCES}}", l_stringApplicationReferencesXML).Replace("{{VERSION}}", intVersion_in.ToString());
                }
                else
                {
                    // Marks the failure so the import is skipped. The message below lists only the
                    // names of the null values; the method then returns zero.
                    l_bool_NullVariable = true;

                    string l_stringVariables = "";

                    if (l_stringGUID == null)
                    {
                        l_stringVariables += "l_stringGUID ";
                    }

                    if (stringSecRMMPolicySetName_in == null)
                    {
                        l_stringVariables += "stringSecRMMPolicySetName_in ";
                    }

                    if (stringSecRMMPolicySetDescription_in == null)
                    {
                        l_stringVariables += "stringSecRMMPolicySetDescription_in ";
                    }

                    if (stringSecRMMPolicySetType_in == null)
                    {
                        l_stringVariables += "stringSecRMMPolicySetType_in ";
                    }

                    if (l_stringApplicationReferencesXML == null)
                    {
                        l_stringVariables += "l_stringApplicationReferencesXML ";
                    }

                    MessageBox.Show("Error:\nvariable(s) " + l_stringVariables + " are null and should not be.\nsecRMMSCCMDCMConfigurationBaseline.SaveConfigurationBaseline");
                }

                if (!l_bool_NullVariable)
                {
                    // The reuse flag is passed straight to the base import, which returns the new
                    // CI_ID or zero.
                    l_uint_CI_ID = DCMImportBaselineOrCI(l_stringXML, stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, boolReUseExistingBaseline_in);

                    if (l_uint_CI_ID != 0)
                    {
                        // Replace on the literal simply yields the GUID, so the key is the fixed
                        // prefix followed by the same GUID that was placed in the template.
                        string stringInstanceKey = m_stringDCMInstanceKeyPrefix + "{{GUID}}".Replace("{{GUID}}", l_stringGUID);
                        // Only one entry is added, under the key "baseline", and only when the
                        // import returned a nonzero id.
                        DictionaryInstanceKeys_out.Add("baseline", stringInstanceKey);
                    }
                }
            }

            return l_uint_CI_ID;
        }

        /// <summary>
        /// Gets the configuration item application references xml
        /// </summary>
        /// <param name="stringParentGUID_in"></param>
        /// <param name="DictionaryChildGUIDs_in"></param>
        /// <returns></returns>
        private string GetApplicationReferencesXML(string stringParentGUID_in, Dictionary<string, string> DictionaryChildGUIDs_in)
        {
            // Null tells SaveConfigurationBaseline that building the references failed.
            string l_stringApplicationReferencesXML = null;

            try
            {
                // The closing quote and the self-closing tag are appended to the argument, so {0}
                // receives the GUID plus "\" />". Example: parent "abc" gives
                // LogicalName="Application_abc" />.
                string stringParentInstanceKey = string.Format(CultureInfo.InvariantCulture, "<ApplicationReference AuthoringScopeId=\"ScopeId_11CAA2C6-44E8-4B58-A773-86BC15DAA29E\" LogicalName=\"Application_{0}", stringParentGUID_in + "\" />");

                string stringChildInstanceKeys = "";
                // Only the values (child GUIDs) are used and the keys are ignored; elements follow
                // the dictionary's enumeration order. A null dictionary throws here, which is
                // caught below and turns into a null result.
                foreach (KeyValuePair<string, string> kvp in DictionaryChildGUIDs_in)
                {
                    stringChildInstanceKeys += string.Format(CultureInfo.InvariantCulture, "<ApplicationReference AuthoringScopeId=\"ScopeId_11CAA2C6-44E8-4B58-A773-86BC15DAA29E\" LogicalName=\"Application_{0}", kvp.Value + "\" />");
                }

                // The parent reference comes first, then the children, joined with no separator.
                l_stringApplicationReferencesXML = stringParentInstanceKey + stringChildInstanceKeys;
            }
            catch (Exception e)
            {
                // After the message the method returns null, so the caller reports the references
                // XML as null and imports nothing.
                MessageBox.Show("Error:\n" + e.Message + "\nsecRMMSCCMDCMConfigurationBaseline.GetApplicationReferencesXML");
            }

            return l_stringApplicationReferencesXML;
        }

        /// <summary>
        /// Gets list of all existing deployments for the configuration baseline with the specified name
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in"></param>
        /// <returns>number of deployments for configuration baseline is greater than zero, 0 otherwise</returns>
        public int GetsecRMMPolicyExistingDeployments(string stringSecRMMPolicySetName_in)
        {
            // Counts deployment-info rows for the target, not assignments captured; each row may
            // add zero or more entries through GetDeployments.
            int l_int_DeploymentsCount = 0;

            // Matches deployments whose target name equals the baseline's display name exactly.
            string stringQuery = string.Format(CultureInfo.InvariantCulture, "Select * from SMS_DeploymentInfo Where TargetName = '{0}'", EscapeWqlString(stringSecRMMPolicySetName_in));

            try
            {
                // For each deployment row, the full assignment is looked up again by name to get
                // every setting needed to recreate it.
                foreach (IResultObject SMS_DeploymentInfo in secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.ExecuteQuery(stringQuery))
                {
                    //AssignmentName also known as the Deployment name
                    string stringAssignmentName = SMS_DeploymentInfo["DeploymentName"].StringValue;
                    GetDeployments(stringAssignmentName);

                    l_int_DeploymentsCount++;
                }
            }
            catch (SmsException)
            {
                // Rethrown, so the save stops before the earlier baseline is replaced instead of
                // redeploying none or only some of its deployments.
                throw;
            }

            return l_int_DeploymentsCount;
        }

        /// <summary>
        /// Gets all information about the specified deploy
        /// </summary>
        /// <param name="stringAssignmentName_in"></param>
        /// <returns></returns>
        private void GetDeployments(string stringAssignmentName_in)
        {
            // Every assignment with this name matches, so one deployment name can add several
            // entries.
            string stringQuery = string.Format(CultureInfo.InvariantCulture, "Select * from  SMS_BaselineAssignment Where AssignmentName = '{0}'", EscapeWqlString(stringAssignmentName_in));
            // The query runs outside the try, so a failure here propagates without the trace line.
            IResultObject l_IResult = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.ExecuteQuery(stringQuery);

            try
            {
                foreach (IResultObject o in l_IResult)
                {
                    // The values are copied into a plain object, and CreateDeployment later
                    // receives them field by field.
                    SMS_BaselineAssignment l_SMS_BaselineAssignment = new SMS_BaselineAssignment();
                    l_SMS_BaselineAssignment.ApplyToSubTargets = o["ApplyToSubTargets"].BooleanValue;
                    l_SMS_BaselineAssignment.AssignmentAction = o["AssignmentAction"].IntegerValue;
                    l_SMS_BaselineAssignment.AssignmentID = o["AssignmentID"].IntegerValue;
                    l_SMS_BaselineAssignment.AssignmentName = o["AssignmentName"].StringValue;
                    l_SMS_BaselineAssignment.AssignmentDescription = o["AssignmentDescription"].StringValue;
                    l_SMS_BaselineAssignment.AssignmentUniqueID = o["AssignmentUniqueID"].StringValue;
                    l_SMS_BaselineAssignment.TargetCollectionID = o["TargetCollectionID"].StringValue;
                    l_SMS_BaselineAssignment.CreationTime = o["CreationTime"].DateTimeValue;
                    l_SMS_BaselineAssignment.DesiredConfigType = o["DesiredConfigType"].IntegerValue;
                    // WMI returns these as signed integers; Convert.ToUInt32 throws
                    // OverflowException for a negative value, and that exception is not caught
                    // here.
                    l_SMS_BaselineAssignment.DPLocality = Convert.ToUInt32(o["DPLocality"].IntegerValue);
                    l_SMS_BaselineAssignment.EvaluationSchedule = o["EvaluationSchedule"].StringValue;
                    l_SMS_BaselineAssignment.LogComplianceToWinEvent = o["LogComplianceToWinEvent"].BooleanValue;
                    l_SMS_BaselineAssignment.NotifyUser = o["NotifyUser"].BooleanValue;
                    l_SMS_BaselineAssignment.SendDetailedNonComplianceStatus = o["SendDetailedNonComplianceStatus"].BooleanValue;
                    l_SMS_BaselineAssignment.SourceSite = o["SourceSite"].StringValue;
                    l_SMS_BaselineAssignment.StartTime = o["StartTime"].DateTimeValue;
                    l_SMS_BaselineAssignment.SuppressReboot = Convert.ToUInt32(o["SuppressReboot"].IntegerValue);
                    l_SMS_BaselineAssignment.UseGMTTimes = o["UseGMTTimes"].BooleanValue;

                    // Copied for completeness only; on redeploy the new baseline's CI_ID is
                    // assigned instead of these ids.
                    l_SMS_BaselineAssignment.AssignedCIs = o["AssignedCIs"].IntegerArrayValue;

                    // Appends without checking for duplicates, so capturing the same deployments
                    // twice would redeploy each one twice.
                    SMS_BaselineAssignments.Add(l_SMS_BaselineAssignment);
                }
            }
            catch (SmsException e)
            {
                // The failure is traced first, then rethrown unchanged to the caller.
                Trace.WriteLine("Failed to list assignment properties. Error: "+e.Message);
                throw;
            }
        }

        /// <summary>
        /// Redeploys to the last set of assignments
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in"></param>
        /// <param name="stringSecRMMPolicySetDescription_in"></param>
        /// <param name="BackgroundWorker_in"></param>
        /// <returns></returns>
        public int SetsecRMMPolicyExistingDeployments(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetDescription_in, BackgroundWorker BackgroundWorker_in)
        {
            int l_int_DeploymentCount = 0;

            // An empty collection returns zero without looking up the baseline.
            if (SMS_BaselineAssignments.Count != 0)
            {
                // Finds the newly saved baseline by exact name and a description prefix; the
                // result is zero if none matches.
                uint l_uint_configure_ci_id = GetSMS_ConfigurationBaselineInfo_CI_ID(stringSecRMMPolicySetName_in, stringSecRMMPolicySetDescription_in);

                // Every recreated deployment targets this single id, whatever ids the original
                // assignment held.
                int[] l_int_arrCI_ID = new int[] { Convert.ToInt32(l_uint_configure_ci_id) };

                foreach (SMS_BaselineAssignment l_SMS_BaselineAssignment in SMS_BaselineAssignments)
                {
                    // The percentage is always zero; only the status text carries information.
                    BackgroundWorker_in.ReportProgress(0, string.Format("redeploying to {0}...", l_SMS_BaselineAssignment.AssignmentName));

                    // CreateDeployment either returns true or throws, so a normal return counts
                    // every captured assignment. One failure stops the loop and leaves later
                    // assignments unrecreated.
                    if (CreateDeployment(l_SMS_BaselineAssignment.ApplyToSubTargets,
                        l_SMS_BaselineAssignment.AssignmentAction,
                        l_SMS_BaselineAssignment.AssignmentName,
                        l_SMS_BaselineAssignment.AssignmentDescription,
                        l_SMS_BaselineAssignment.DesiredConfigType,
                        l_SMS_BaselineAssignment.DPLocality,
                        l_SMS_BaselineAssignment.EvaluationSchedule,
                        l_SMS_BaselineAssignment.LogComplianceToWinEvent,
                        l_SMS_BaselineAssignment.NotifyUser,
                        l_SMS_BaselineAssignment.SendDetailedNonComplianceStatus,
                        l_SMS_BaselineAssignment.StartTime,
                        l_SMS_BaselineAssignment.SuppressReboot,
                        l_SMS_BaselineAssignment.TargetCollectionID,
                        l_SMS_BaselineAssignment.UseGMTTimes,
                        l_int_arrCI_ID))
                    {
                        l_int_DeploymentCount++;
                    }
                }
            }

            return l_int_DeploymentCount;
        }

        /// <summary>
        /// Creates a deployment of a configuration item
        /// </summary>
        /// <returns></returns>
        private bool CreateDeployment(
            bool ApplyToSubTargets_in,
            int AssignmentAction_in,
            string AssignmentName_in,
            string AssignmentDescription_in,
            int DesiredConfigType_in,
            uint DPLocality_in,
            string EvaluationSchedule_in,
            bool LogComplianceToWinEvent_in,
            bool NotifyUser_in,
            bool SendDetailedNonComplianceStatus_in,
            DateTime StartTime_in,
            uint SuppressReboot_in,
            string TargetCollectionID_in,
            bool UseGMTTimes_in,
            int[] AssignedCIs_in)
        {
            bool l_retval = false;

            try
            {
                // A new instance that exists only locally until Put is called.
                IResultObject SMS_BaselineAssignment = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.CreateInstance("SMS_BaselineAssignment");

                SMS_BaselineAssignment["ApplyToSubTargets"].BooleanValue = ApplyToSubTargets_in;
                SMS_BaselineAssignment["AssignmentAction"].IntegerValue = AssignmentAction_in;
                SMS_BaselineAssignment["AssignmentName"].StringValue = AssignmentName_in;
                SMS_BaselineAssignment["AssignmentDescription"].StringValue = AssignmentDescription_in;
                SMS_BaselineAssignment["DesiredConfigType"].IntegerValue = DesiredConfigType_in;
                SMS_BaselineAssignment["DPLocality"].IntegerValue = Convert.ToInt32(DPLocality_in);
                // Enforcement and overriding service windows are always turned on; these two
                // settings are not copied from the original assignment.
                SMS_BaselineAssignment["EnforcementEnabled"].BooleanValue = true;
                SMS_BaselineAssignment["EvaluationSchedule"].StringValue = EvaluationSchedule_in;
                SMS_BaselineAssignment["LogComplianceToWinEvent"].BooleanValue = LogComplianceToWinEvent_in;
                SMS_BaselineAssignment["NotifyUser"].BooleanValue = NotifyUser_in;
                SMS_BaselineAssignment["OverrideServiceWindows"].BooleanValue = true;
                SMS_BaselineAssignment["SendDetailedNonComplianceStatus"].BooleanValue = SendDetailedNonComplianceStatus_in;
                SMS_BaselineAssignment["StartTime"].DateTimeValue = StartTime_in;
                SMS_BaselineAssignment["SuppressReboot"].IntegerValue = Convert.ToInt32(SuppressReboot_in);
                SMS_BaselineAssignment["TargetCollectionID"].StringValue = TargetCollectionID_in;
                SMS_BaselineAssignment["AssignedCIs"].IntegerArrayValue = AssignedCIs_in;
                SMS_BaselineAssignment["UseGMTTimes"].BooleanValue = UseGMTTimes_in;

                // Writes the assignment to the provider; none of the property assignments above is
                // stored before this call.
                SMS_BaselineAssignment.Put();

                l_retval = true;
            }
            catch (SmsException se)
            {
                // The failure is written to the console output and rethrown, so the false result
                // is never returned on this path.
                Console.WriteLine("Failed to create new assignment.\\n" + se.Message);
                throw;
            }

            return l_retval;
        }

        /// <summary>
        /// Get all the information for a specified configuration baseline
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in"></param>
        /// <param name="stringSecRMMPolicySetDescription_in"></param>
        /// <returns></returns>
        public IResultObject GetSMS_ConfigurationBaselineInfo(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetDescription_in)
        {
            IResultObject l_IResultObjectSMS_ConfigurationBaselineInfo = null;

            // The description is matched as a prefix and the name exactly. Example: description
            // "Policy" matches a stored "Policy (updated)".
            string stringQuery = string.Format(CultureInfo.InvariantCulture, "Select CI_ID, LocalizedDescription from SMS_ConfigurationBaselineInfo where LocalizedDescription like '{0}%' and LocalizedDisplayName = '{1}'", EscapeWqlString(stringSecRMMPolicySetDescription_in), EscapeWqlString(stringSecRMMPolicySetName_in));

            IResultObject SMS_ConfigurationBaseline = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.ExecuteQuery(stringQuery);

            if (SMS_ConfigurationBaseline != null)
            {
                foreach (IResultObject l_SMS_ConfigurationBaseline in SMS_ConfigurationBaseline)
                {
                    string l_string_LocalizedDescription = l_SMS_ConfigurationBaseline["LocalizedDescription"].StringValue;

                    // Rows with an empty description are skipped.
                    if (!string.IsNullOrEmpty(l_string_LocalizedDescription))
                    {
                        // The first row whose description contains the text is returned and the
                        // loop stops. The returned object is not disposed here; the caller owns
                        // it.
                        if (l_string_LocalizedDescription.Contains(stringSecRMMPolicySetDescription_in))
                        {
                            l_IResultObjectSMS_ConfigurationBaselineInfo = l_SMS_ConfigurationBaseline;
                            break;
                        }
                    }
                }
            }

            // Null when no row matches, or when the query returns nothing.
            return l_IResultObjectSMS_ConfigurationBaselineInfo;
        }

        /// <summary>
        /// Get the CI ID for a configuration baseline
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in"></param>
        /// <param name="stringSecRMMPolicySetDescription_in"></param>
        /// <returns></returns>
        private uint GetSMS_ConfigurationBaselineInfo_CI_ID(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetDescription_in)
        {
            // Zero is returned when no baseline matches.
            uint l_uint_CI_ID = 0;
            IResultObject SMS_ConfigurationBaseline = GetSMS_ConfigurationBaselineInfo(stringSecRMMPolicySetName_in, stringSecRMMPolicySetDescription_in);

            if (SMS_ConfigurationBaseline != null)
            {
                // The signed WMI integer is cast to uint for callers.
                l_uint_CI_ID = (uint)SMS_ConfigurationBaseline["CI_ID"].IntegerValue;
                // Released here because only the id is needed after this point.
                SMS_ConfigurationBaseline.Dispose();
            }

            return l_uint_CI_ID;
        }

        /// <summary>
        /// Invokes the external action to launch the deployment dialog
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in"></param>
        /// <param name="stringSecRMMPolicySetDescription_in"></param>
        /// <returns></returns>
        public bool CallDeploymentDialog(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetDescription_in)
        {
            bool l_bool_Succeeded = false;

            // Null when the dialog definition file is missing or cannot be read.
            ActionDescription l_action_ActionDescription = GetActionDescription();
            // The context and scope node come from static fields on the view controller; if either
            // is still null, no dialog is shown.
            object context = secRMMSCCM2012ConsoleExtensionViewController.m_Context;
            ScopeNode scopeNode = secRMMSCCM2012ConsoleExtensionViewController.m_ScopeNode;

            IResultObject l_SMS_ConfigurationBaselineInfo = GetSMS_ConfigurationBaselineInfo(stringSecRMMPolicySetName_in, stringSecRMMPolicySetDescription_in);

            // All four values must be present; if any one is missing, the method returns false
            // without showing a dialog.
            if (l_action_ActionDescription != null && context != null && scopeNode != null && l_SMS_ConfigurationBaselineInfo != null)
            {
                // True only means the dialog action was started, not that a deployment was
                // created.
                ViewUtility.ExecuteAction(l_action_ActionDescription, context, scopeNode, l_SMS_ConfigurationBaselineInfo);
                l_bool_Succeeded = true;
            }

            return l_bool_Succeeded;
        }


        /// <summary>
        /// Returns the action description of the deploy dialog xml so that this dialog can be launched
        /// </summary>
        /// <returns></returns>
        private ActionDescription GetActionDescription()
        {
            ActionDescription l_action_ActionDescription = null;

            // Both candidate folders are looked for under the parent of the extension's own
            // directory.
            DirectoryInfo l_DirectoryInfo_Parent = Directory.GetParent(secRMMAssemblyHelper.GetSecRMMSCCMConsoleExtensionDirectory());

            //Some actions will need service connection info from XmlStorage
            string l_GuidsubFolder = @"\Nodes\885e32a6-89e5-4030-839c-f81f1e8e6de9\";
            //SCCM 2012 (may not include R2)
            string l_XmlStorageSubFolderPath = string.Format(@"\XmlStorage\Extensions{0}", l_GuidsubFolder);
            // The first candidate places the node folder under XmlStorage\Extensions.
            string l_FolderPath = l_DirectoryInfo_Parent.FullName + l_XmlStorageSubFolderPath;

            // The second candidate places the same node folder directly under the parent
            // directory.
            if (!Directory.Exists(l_FolderPath))
            {
                //Temporary kludge for SCCM 2012 R2 and 2012 SP1
                l_FolderPath = string.Format(@"{0}{1}", l_DirectoryInfo_Parent.FullName, l_GuidsubFolder);
            }

            // If neither folder exists, the method returns null and CallDeploymentDialog reports
            // failure.
            if (Directory.Exists(l_FolderPath))
            {
                string l_strDeployDialogXmlFilename = l_FolderPath + "DeployDialog.xml";
                StreamReader inputStream = null;

                try
                {
                    inputStream = new StreamReader(l_strDeployDialogXmlFilename);
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ActionDescription));
                    l_action_ActionDescription = xmlSerializer.Deserialize(inputStream) as ActionDescription;
                    // The description is marked as an external action before it is handed to
                    // ViewUtility.ExecuteAction.
                    l_action_ActionDescription.IsExternalAction = true;
                }
                catch (FileNotFoundException FNFE)
                {
                    // These three exception types are only traced, and the result stays null; any
                    // other exception propagates to the caller.
                    ExceptionUtilities.TraceException(FNFE);
                }
                catch (XmlException xml)
                {
                    ExceptionUtilities.TraceException(xml);
                }
                catch (InvalidOperationException IOE)
                {
                    ExceptionUtilities.TraceException(IOE);
                }
                finally
                {
                    // The reader is closed whether or not deserialization succeeded; the null
                    // check covers a constructor that threw before the assignment.
                    inputStream?.Dispose();
                }
            }

            return l_action_ActionDescription;
        }

    }
}
