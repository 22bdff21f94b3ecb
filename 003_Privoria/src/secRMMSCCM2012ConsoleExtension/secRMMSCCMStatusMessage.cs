/*
 * Raises a status message on the site server that carries the given text. CreateRaiseRawStatusMsg
 * takes the server name from the view controller first and from the external interface second. It
 * opens a new WQL connection for this one call and invokes RaiseRawStatusMsg on SMS_StatusMessage
 * with fixed module, type, ID and attribute values. It returns true only when that call did not
 * throw. A failure shows a message box only when the server name came from the view controller.
 */
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using Microsoft.ConfigurationManagement.ManagementProvider;
using System;
using System.Collections.Generic;
using System.Windows;

namespace secRMMSCCM2012ConsoleExtension
{
    public static class secRMMSCCMStatusMessage
    {
        /// <summary>
        /// Forwards unchanged, so both public entry points behave the same.
        /// </summary>
        public static bool Create(
            string stringStatusMessageText_in)
        {
            return CreateRaiseRawStatusMsg(stringStatusMessageText_in);
        }
        public static bool CreateRaiseRawStatusMsg(
            string stringStatusMessageText_in)
        {
            bool boolRet = false;

            bool boolVisibleMessageBox = true;
            string stringError = null;
            WqlConnectionManager WqlConnectionManager = null;

            try
            {
                string stringSiteServerName = null;
                if (!String.IsNullOrEmpty(secRMMSCCM2012ConsoleExtensionViewController.m_stringServerName))
                {
                    stringSiteServerName = secRMMSCCM2012ConsoleExtensionViewController.m_stringServerName;
                }
                else if (!String.IsNullOrEmpty(secRMMSCCM2012ConsoleExtension.ExternalInterface.secRMMPolicyInSCCM.m_stringServerName))
                {
                    stringSiteServerName = secRMMSCCM2012ConsoleExtension.ExternalInterface.secRMMPolicyInSCCM.m_stringServerName;
                    // Calls made through the external interface fail silently: the error text is
                    // still built but never shown.
                    boolVisibleMessageBox = false;
                }
                
                if (!String.IsNullOrEmpty(stringSiteServerName))
                {
                    // The context entries are set before Connect, so the connection carries the
                    // application name, machine name and locale.
                    WqlConnectionManager = new WqlConnectionManager(new SmsNamedValuesDictionary());
                    WqlConnectionManager.Context.Add("ApplicationName", "secRMM");
                    WqlConnectionManager.Context.Add("MachineName", System.Environment.MachineName);
                    WqlConnectionManager.Context.Add("LocaleID", "MS\\1033");

                    if (WqlConnectionManager.Connect(stringSiteServerName))
                    {
                        string stringClassName = "SMS_StatusMessage";
                        string stringMethodName = "RaiseRawStatusMsg";

                        uint uintMessageID = 0x4000012C;
                        uint uintMessageType = 0x300;


                        Dictionary<string, object> DictionaryMethodParams = new Dictionary<string, object>();
                        DictionaryMethodParams.Add("ModuleName", "secRMM");
                        DictionaryMethodParams.Add("MessageType", uintMessageType);
                        DictionaryMethodParams.Add("MessageID", uintMessageID);

                        DictionaryMethodParams.Add("AttrIDs", new int[] { 400 });

                        DictionaryMethodParams.Add("AttrValues", new string[] { "secRMM" });

                        // The caller's text becomes the single insertion string of the message.
                        DictionaryMethodParams.Add("InsStrings", new object[] { stringStatusMessageText_in });

                        WqlConnectionManager.ExecuteMethod(stringClassName, stringMethodName, DictionaryMethodParams);
                        // Success means only that ExecuteMethod returned without throwing; its
                        // result is not inspected.
                        boolRet = true;
                    }
                    else
                    {
                        stringError = String.Format("Could not create status message:\n{0}", "Could not connect to WMI");
                    }
                }
                else
                {
                    stringError = String.Format("Could not create status message:\n{0}", "Could not get Site Server Name.");
                }
            }
            catch (SmsException SmsException)
            {
                // Only SmsException is turned into error text, and any other exception propagates
                // to the caller. The inner exception's message, when present and non-empty, is
                // appended on its own line.
                string stringMessage = SmsException.Message;
                if (SmsException.InnerException != null)
                {
                    if (!String.IsNullOrEmpty(SmsException.InnerException.Message))
                    {
                        stringMessage += "\n";
                        stringMessage += SmsException.InnerException.Message;
                    }
                }
                stringError = String.Format("Could not create status message:\n{0}", stringMessage);
            }

            if (!String.IsNullOrEmpty(stringError))
            {
                if (boolVisibleMessageBox)
                {
                    MessageBox.Show(stringError, "Removable Media Policies", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
                }
            }
            // Reached both after success and after a failed or skipped connection, so the manager
            // is disposed in each of those cases.
            if (WqlConnectionManager != null)
            {
                WqlConnectionManager.Dispose();
                WqlConnectionManager = null;
            }

            return (boolRet);
        }
    }
}
