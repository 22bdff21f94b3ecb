using System;
using System.IO;
using System.Reflection;
using System.Windows;
using Microsoft.ConfigurationManagement.ManagementProvider;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// Base of secRMMSCCMDCMConfigurationItem and secRMMSCCMDCMConfigurationBaseline: loads the DCM
    /// templates and imports the filled-in XML into SCCM as an SMS_ConfigurationItem
    /// </summary>
    internal class secRMMSCCMDCMBase
    {
        /// <summary>
        /// Ending of every policy set description after its type: the list takes the type from
        /// "User - Removable Media Policy", and Deploy finds the baseline by its description
        /// </summary>
        public const string m_stringRemovableMediaPolicy = " - Removable Media Policy";

        /// <summary>
        /// CIType_ID of the objects this class imports: 5 for configuration items, 2 for baselines
        /// </summary>
        protected UInt32 m_UInt32CIType_ID;

        /// <summary>
        /// Returns the text of an embedded template, or null when there is none by that name
        /// </summary>
        /// <param name="stringResourceName_in"></param>
        /// <returns></returns>
        protected string GetResourceFile(string stringResourceName_in)
        {
            // The csproj embeds Templates/*.xml under the file name alone, e.g. the resource name
            // is "secRMM DCM Configuration Baseline Template.xml".
            string l_stringContents = null;

            using (Stream l_Stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(stringResourceName_in))
            {
                if (l_Stream != null)
                {
                    using (StreamReader l_StreamReader = new StreamReader(l_Stream))
                    {
                        l_stringContents = l_StreamReader.ReadToEnd();
                    }
                }
            }

            return l_stringContents;
        }

        /// <summary>
        /// Ends the description with its type and m_stringRemovableMediaPolicy. An ending from an
        /// earlier save (either type) is replaced, not doubled, and an empty description becomes the
        /// name. Example: "Lab" of type User gives "Lab - User - Removable Media Policy".
        /// </summary>
        /// <param name="stringSecRMMPolicySetName_in"></param>
        /// <param name="stringSecRMMPolicySetType_in"></param>
        /// <param name="stringSecRMMPolicySetDescription_in"></param>
        /// <returns></returns>
        public string ProcessDescription(string stringSecRMMPolicySetName_in, string stringSecRMMPolicySetType_in, string stringSecRMMPolicySetDescription_in)
        {
            string l_stringDescription = (stringSecRMMPolicySetDescription_in ?? "").Trim();

            foreach (string l_stringType in new string[] { "Computer", "User" })
            {
                string l_stringEnding = " - " + l_stringType + m_stringRemovableMediaPolicy;

                if (l_stringDescription.EndsWith(l_stringEnding, StringComparison.Ordinal))
                {
                    l_stringDescription = l_stringDescription.Substring(0, l_stringDescription.Length - l_stringEnding.Length).Trim();
                }
            }

            if (l_stringDescription.Length == 0)
            {
                l_stringDescription = stringSecRMMPolicySetName_in;
            }

            return l_stringDescription + " - " + stringSecRMMPolicySetType_in + m_stringRemovableMediaPolicy;
        }

        /// <summary>
        /// Saves the DCM XML as a new SMS_ConfigurationItem of type m_UInt32CIType_ID and returns its
        /// CI_ID, or 0 on failure. Every caller passes false for boolReUseExisting_in, so a new item
        /// is always created.
        /// </summary>
        /// <param name="stringXML_in"></param>
        /// <param name="stringDisplayName_in"></param>
        /// <param name="stringSecRMMPolicySetType_in"></param>
        /// <param name="boolReUseExisting_in"></param>
        /// <returns></returns>
        protected uint DCMImportBaselineOrCI(string stringXML_in, string stringDisplayName_in, string stringSecRMMPolicySetType_in, bool boolReUseExisting_in)
        {
            uint l_uint_CI_ID = 0;

            try
            {
                IResultObject l_SMS_ConfigurationItem = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.CreateInstance("SMS_ConfigurationItem");
                l_SMS_ConfigurationItem["CIType_ID"].IntegerValue = Convert.ToInt32(m_UInt32CIType_ID);

                l_SMS_ConfigurationItem["SDMPackageXML"].StringValue = stringXML_in;
                secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL.Put(l_SMS_ConfigurationItem);

                // Get reads the saved object back, with the CI_ID the site gave it.
                l_SMS_ConfigurationItem.Get();
                l_uint_CI_ID = (uint)l_SMS_ConfigurationItem["CI_ID"].IntegerValue;
                l_SMS_ConfigurationItem.Dispose();
            }
            catch (SmsException SMSe)
            {
                MessageBox.Show("Failed to save " + stringDisplayName_in + " (" + stringSecRMMPolicySetType_in + ")\nin Compliance Settings.\nError:\n" + SMSe.Message + "\n" + SMSe.Details + "\nsecRMMSCCMDCMBase.DCMImportBaselineOrCI");
            }

            return l_uint_CI_ID;
        }
    }
}
