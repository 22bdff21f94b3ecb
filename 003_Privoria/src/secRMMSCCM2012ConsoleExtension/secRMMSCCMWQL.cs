using System.Collections.Generic;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// The console's connection to the site, shared by the view controllers; the DCM and folder
    /// classes query, create, read and change site objects through it.
    /// </summary>
    public class secRMMSCCMWQL
    {
        private WqlConnectionManager m_WqlConnectionManager;

        public secRMMSCCMWQL(WqlConnectionManager WqlConnectionManager_in)
        {
            m_WqlConnectionManager = WqlConnectionManager_in;
        }

        /// <summary>
        /// Runs a WQL query; the result is enumerated for its rows.
        /// </summary>
        public IResultObject ExecuteQuery(string stringQuery_in)
        {
            return m_WqlConnectionManager.QueryProcessor.ExecuteQuery(stringQuery_in);
        }

        /// <summary>
        /// A new, not yet saved instance of the class; Put saves it.
        /// </summary>
        public IResultObject CreateInstance(string stringClassName_in)
        {
            return m_WqlConnectionManager.CreateInstance(stringClassName_in);
        }

        /// <summary>
        /// Reads one object by its path, for example "SMS_ConfigurationItem.CI_ID=16777220".
        /// </summary>
        public IResultObject GetInstance(string stringObjectPath_in)
        {
            return m_WqlConnectionManager.GetInstance(stringObjectPath_in);
        }

        public void Put(IResultObject IResultObject_in)
        {
            IResultObject_in.Put();
        }

        /// <summary>
        /// Calls a static method of a site class with its named parameters.
        /// </summary>
        public IResultObject ExecuteMethod(string stringClassName_in, string stringMethodName_in, Dictionary<string, object> DictionaryParameters_in)
        {
            return m_WqlConnectionManager.ExecuteMethod(stringClassName_in, stringMethodName_in, DictionaryParameters_in);
        }
    }
}
