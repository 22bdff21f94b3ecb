using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.ConfigurationManagement.ManagementProvider;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// Class that inherits from secRMMSCCMDCMBase and encapsulates operations performed in relation to configuration items
    /// </summary>
    internal class secRMMSCCMDCMConfigurationItem : secRMMSCCMDCMBase
    {
        /// <summary>
        /// Filename of template that contains the configuration item parent contents
        /// </summary>
        private const string m_stringDCMParentTemplateName = "secRMM DCM Configuration Item Parent Template.xml";
        /// <summary>
        /// Filename of template that contains the configuration item child contents
        /// </summary>
        private const string m_stringDCMChildTemplateName = "secRMM DCM Configuration Item Child Template.xml";
        /// <summary>
        /// String used to construct the instance key for configuration items (app references used within the configuration item)
        /// </summary>
        private const string m_stringDCMInstanceKeyPrefix = "ScopeId_11CAA2C6-44E8-4B58-A773-86BC15DAA29E/Application_";

        /// <summary>
        /// Constructor
        /// </summary>
        public secRMMSCCMDCMConfigurationItem()
        {
            // CI type id used by the base class for configuration items; the baseline class sets
            // 2.
            m_UInt32CIType_ID = 5;
        }

        /// <summary>
        /// Saves the parent CI, then one child CI per dictionary entry, in key order. Returns the
        /// number of children saved, or 0 on any failure. DictionaryChildCI_Ids_out is non-null
        /// only when every child saved.
        /// </summary>
        public int SaveConfigurationItems(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, string stringSecRMMPolicySetDescription_in, SortedDictionary<string, string> SortedDictionary_in, int intVersion_in, BackgroundWorker BackgroundWorker_in, out uint uintCI_IDParent_out, out string stringParentGUID_out, out Dictionary<string, uint> DictionaryChildCI_Ids_out, out Dictionary<string, string> DictionaryInstanceKeys_out, out Dictionary<string, string> DictionaryChildGUIDs_out)
        {
            int l_int_ItemsSaved_Retval = 0;

            // The parent GUID is generated before saving and is returned even if the save fails,
            // so callers must check uintCI_IDParent_out.
            string l_stringParentGUID = Guid.NewGuid().ToString();
            string l_stringParentInstanceKey = null;

            DictionaryChildCI_Ids_out = null;
            DictionaryInstanceKeys_out = new Dictionary<string, string>();
            stringParentGUID_out = l_stringParentGUID;
            DictionaryChildGUIDs_out = new Dictionary<string, string>();

            //Save parent (at least 1 child is required)
            uintCI_IDParent_out = SaveParentConfigurationItemToSCCM(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, stringSecRMMPolicySetDescription_in, l_stringParentGUID, intVersion_in, out l_stringParentInstanceKey);

            //if parent saved then save children (at least 1 child)
            if (uintCI_IDParent_out != 0)
            {
                string l_stringXMLChild = GetResourceFile(m_stringDCMChildTemplateName);

                if (!string.IsNullOrEmpty(l_stringXMLChild))
                {
                    //Add parent instance key
                    DictionaryInstanceKeys_out.Add("parent", l_stringParentInstanceKey);

                    //Save each child
                    Dictionary<string, uint> l_DictionaryChildCI_Ids_out = new Dictionary<string, uint>();

                    bool l_bool_ExceptionOccurred = false;
                    foreach (KeyValuePair<string, string> kvp in SortedDictionary_in)
                    {
                        string l_stringPropertyValue = kvp.Value;

                        // A null value becomes an empty string so that Trim below cannot throw.
                        if (string.IsNullOrEmpty(l_stringPropertyValue))
                        {
                            l_stringPropertyValue = "";
                        }

                        string stringPropertyValueTrimmed = l_stringPropertyValue.Trim();

                        string l_string_ChildGUID = Guid.NewGuid().ToString();

                        string l_stringChildInstanceKey = null;

                        BackgroundWorker_in.ReportProgress(0, string.Format("Saving item {0}...", kvp.Key));

                        uint l_uint_CI_ID = SaveChildConfigurationItemToSCCM(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, stringSecRMMPolicySetDescription_in, l_stringParentGUID, l_string_ChildGUID, kvp.Key, stringPropertyValueTrimmed, l_stringXMLChild, intVersion_in, out l_stringChildInstanceKey);

                        if (l_uint_CI_ID != 0)
                        {
                            // Children saved before a failure remain in SCCM and in the
                            // instance-key and GUID outputs; only the CI-id dictionary is
                            // withheld.
                            l_DictionaryChildCI_Ids_out.Add(kvp.Key, l_uint_CI_ID);
                            DictionaryInstanceKeys_out.Add(kvp.Key, l_stringChildInstanceKey);
                            DictionaryChildGUIDs_out.Add(kvp.Key, l_string_ChildGUID);
                        }
                        else
                        {
                            // The first failed child stops the loop, and the remaining entries are
                            // not attempted.
                            l_bool_ExceptionOccurred = true;
                            break;
                        }
                    }

                    if (!l_bool_ExceptionOccurred)
                    {
                        DictionaryChildCI_Ids_out = l_DictionaryChildCI_Ids_out;

                        l_int_ItemsSaved_Retval = DictionaryChildCI_Ids_out.Count;
                    }
                }
            }

            return l_int_ItemsSaved_Retval;
        }

        /// <summary>
        /// Save the parent configuration item
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in"></param>
        /// <param name="stringSecRMMPolicySetType_in"></param>
        /// <param name="stringSecRMMPolicySetDescription_in"></param>
        /// <param name="stringParentGUID_in"></param>
        /// <param name="intVersion_in"></param>
        /// <param name="stringParentInstanceKey_out"></param>
        /// <returns></returns>
        private uint SaveParentConfigurationItemToSCCM(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, string stringSecRMMPolicySetDescription_in, string stringParentGUID_in, int intVersion_in, out string stringParentInstanceKey_out)
        {
            uint l_uint_ParentCIID = 0;

            string l_stringXML = GetResourceFile(m_stringDCMParentTemplateName);

            stringParentInstanceKey_out = null;

            if (!string.IsNullOrEmpty(l_stringXML))
            {
                //Let's fix the description
                string stringDescription = ProcessDescription(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, stringSecRMMPolicySetDescription_in);

                // NAME and TYPE appear twice in the template under different placeholders, so both
                // pairs are replaced with the same values.
                l_stringXML = l_stringXML.Replace("{{PARENTGUID}}", stringParentGUID_in).Replace("{{NAME}}", stringSecRMMPolicySetName_in).Replace("{{DESCRIPTION}}", stringDescription).Replace("{{TYPE}}", stringSecRMMPolicySetType_in).Replace("{{POLICYSETTYPE}}", stringSecRMMPolicySetType_in).Replace("{{POLICYSETNAME}}", stringSecRMMPolicySetName_in).Replace("{{VERSION}}", intVersion_in.ToString());

                //Create the instance key for the parent config item in case we need to use it for a file based dcm setting
                stringParentInstanceKey_out = m_stringDCMInstanceKeyPrefix + "{{PARENTGUID}}".Replace("{{PARENTGUID}}", stringParentGUID_in);

                l_uint_ParentCIID = DCMImportBaselineOrCI(l_stringXML, stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, false);
            }

            return l_uint_ParentCIID;
        }

        /// <summary>
        /// Save the child configuration item
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in"></param>
        /// <param name="stringSecRMMPolicySetType_in"></param>
        /// <param name="stringSecRMMPolicySetDescription_in"></param>
        /// <param name="stringParentGUID_in"></param>
        /// <param name="stringChildGUID_in"></param>
        /// <param name="stringPropertyName_in"></param>
        /// <param name="stringPropertyValue_in"></param>
        /// <param name="stringXMLContents_in"></param>
        /// <param name="intVersion_in"></param>
        /// <param name="stringChildInstanceKey_out"></param>
        /// <returns></returns>
        private uint SaveChildConfigurationItemToSCCM(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, string stringSecRMMPolicySetDescription_in, string stringParentGUID_in, string stringChildGUID_in, string stringPropertyName_in, string stringPropertyValue_in, string stringXMLContents_in, int intVersion_in, out string stringChildInstanceKey_out)
        {
            string l_stringXML = stringXMLContents_in;

            //Let's fix the description
            string stringDescription = ProcessDescription(stringSecRMMPolicySetName_in, stringSecRMMPolicySetType_in, stringSecRMMPolicySetDescription_in);

            //Deal with escape characters in our xml
            string escapedEscapedString = null;

            // The raw property value is encoded before being substituted into the XML, so special
            // characters cannot break the template.
            escapedEscapedString = secRMMEncoderHelper.Encoder(stringPropertyName_in, stringPropertyValue_in, "secRMMSCCMDCMConfigurationItem.SaveChildConfigurationItemToSCCM");

            stringChildInstanceKey_out = null;

            l_stringXML = l_stringXML.Replace("{{CHILDGUID}}", stringChildGUID_in).Replace("{{PARENTGUID}}", stringParentGUID_in).Replace("{{NAME}}", stringSecRMMPolicySetName_in).Replace("{{DESCRIPTION}}", stringDescription).Replace("{{TYPE}}", stringSecRMMPolicySetType_in).Replace("{{PROPERTYNAME}}", stringPropertyName_in).Replace("{{PROPERTYVALUE}}", escapedEscapedString).Replace("{{POLICYSETTYPE}}", stringSecRMMPolicySetType_in).Replace("{{POLICYSETNAME}}", stringSecRMMPolicySetName_in).Replace("{{VERSION}}", intVersion_in.ToString());

            //Replace "var l_strSID = \"{{SID}}\";" with "var l_strSID = \"\";" in XML of CI of type = Computer
            if (stringSecRMMPolicySetType_in == "Computer")
            {
                // Computer policies are not tied to a user, so the SID placeholder is emptied.
                // Other types leave {{SID}} in place.
                l_stringXML = l_stringXML.Replace("var l_strSID = \"{{SID}}\";", "var l_strSID = \"\";");
            }

            // Example: name "P" and property "X" give a CI name of "P - X".
            string l_string_PropertyName = "{{NAME}} - {{PROPERTYNAME}}".Replace("{{NAME}}", stringSecRMMPolicySetName_in).Replace("{{PROPERTYNAME}}", stringPropertyName_in);

            //Create the instance key for the configuration item in case we need to use when publishing the dcm configuration
            stringChildInstanceKey_out = m_stringDCMInstanceKeyPrefix + "{{CHILDGUID}}".Replace("{{CHILDGUID}}", stringChildGUID_in);

            return DCMImportBaselineOrCI(l_stringXML, l_string_PropertyName, stringSecRMMPolicySetType_in, false);
        }
    }
}
