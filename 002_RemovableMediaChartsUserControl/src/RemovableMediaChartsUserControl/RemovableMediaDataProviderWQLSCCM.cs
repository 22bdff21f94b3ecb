using System;
using System.Diagnostics;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using RemovableMediaChartsUserControl;

namespace draroTec
{
    /// <summary>
    /// WQL provider of the dashboard started outside the console: connects to the site server
    /// ConnectionValue1 (ConnectionValue2 site code, AdditionalValue1 site name), with the account
    /// AuthenticationValue1/2 when one is given, otherwise as the current user.
    /// </summary>
    public class RemovableMediaDataProviderWQLSCCMOutOfConsole : RemovableMediaDataProviderWQL
    {
        const string m_stringRemovableMediaDataProviderWQLSCCMOutOfConsole = "RemovableMediaDataProviderWQLSCCMOutOfConsole.";

        public RemovableMediaDataProviderWQLSCCMOutOfConsole(SettingsDataSource SettingsDataSource_in)
            : base(SettingsDataSource_in, m_stringRemovableMediaDataProviderWQLSCCMOutOfConsole)
        {
        }

        /// <summary>
        /// Connects once; a failed connect is traced and retried on the next call.
        /// </summary>
        public override bool CheckConnection(string stringChartName_in)
        {
            if (!m_boolConnected)
            {
                try
                {
                    m_WqlConnectionManager = new WqlConnectionManager(new SmsNamedValuesDictionary());
                    if (string.IsNullOrEmpty(m_SettingsDataSource.AuthenticationValue1))
                    {
                        m_boolConnected = m_WqlConnectionManager.Connect(m_SettingsDataSource.ConnectionValue1);
                    }
                    else
                    {
                        m_boolConnected = m_WqlConnectionManager.Connect(m_SettingsDataSource.ConnectionValue1,
                                                                         m_SettingsDataSource.AuthenticationValue1,
                                                                         m_SettingsDataSource.AuthenticationValue2);
                    }
                }
                catch (SmsException e)
                {
                    string stringMessage = m_stringRemovableMediaDataProviderName + "CheckConnection: " + e.Message + "\n" + e.Details;
                    Trace.WriteLine(stringMessage);
                    CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO_ERROR);
                }

                // counts the attempt and releases whoever waits for it
                base.CheckConnection(stringChartName_in);
            }

            return m_boolConnected;
        }

        public override bool Test()
        {
            return TestInternal(CheckConnection);
        }
    }

    /// <summary>
    /// WQL provider of the charts node inside the console: uses the console's open connection.
    /// </summary>
    public class RemovableMediaDataProviderWQLSCCMInConsole : RemovableMediaDataProviderWQL
    {
        const string m_stringRemovableMediaDataProviderWQLSCCMInConsole = "RemovableMediaDataProviderWQLSCCMInConsole.";

        public RemovableMediaDataProviderWQLSCCMInConsole(WqlConnectionManager WqlConnectionManager_in)
            : base(null, m_stringRemovableMediaDataProviderWQLSCCMInConsole)
        {
            m_WqlConnectionManager = WqlConnectionManager_in;
        }

        // The connection is the console's own, so the base finalizer must leave it undisposed.
        ~RemovableMediaDataProviderWQLSCCMInConsole()
        {
            m_WqlConnectionManager = null;
        }

        public override bool CheckConnection(string stringChartName_in)
        {
            if (!m_boolConnected)
            {
                m_boolConnected = (m_WqlConnectionManager != null);

                base.CheckConnection(stringChartName_in);
            }

            return m_boolConnected;
        }

        public override bool Test()
        {
            return TestInternal(CheckConnection);
        }
    }
}
