/*
 * Checks that the SCCM provider on a named server can be reached through WMI, and returns a
 * late-bound SWbemServices connection to the site namespace. Connect first opens root\sms, trying
 * remotely with the stored credentials and then locally when the server name is this machine. It
 * then asks that namespace for the local site's provider machine and site code, and opens
 * root\sms\site_<code> through the scripting locator. The shared ManagementScope and the
 * local-connection flag carry state between these steps, so they must run in this order.
 */
#region Using Directives
using System;
using System.Management;
using System.Reflection;
#endregion Using Directives

namespace Privoria.ManagementConsole.SecRMM
{
    #region Using Directives
    #endregion

    /// <summary>
    /// Class for testing local and remote connections to the SCCM WMI namespaces
    /// </summary>
    internal class SecRMMSCCMConnectionTest
    {
        #region private variables

        /// <summary>
        /// Set only after the remote attempt fails and the local attempt succeeds, and read by the
        /// late-binding step to pick local or credentialed parameters.
        /// </summary>
        private bool m_boolIsLocalConnection;
        private string m_stringServer;
        private string m_stringUserID;
        private string m_stringPassword;
        private string m_stringMachine;
        private string m_stringSiteCode;
        /// <summary>
        /// Built from the site code found in root\sms and also quoted in the error message from
        /// Connect.
        /// </summary>
        private string m_stringWMISCCMSiteNamespace;
        /// <summary>
        /// Holds the message of the exception that stopped the site-namespace step, including
        /// exceptions thrown inside the late-binding call, so Connect can add it to its own
        /// exception.
        /// </summary>
        private string m_stringSiteNamespaceErrorMessage;
        /// <summary>
        /// Left holding the connected root\sms scope that the provider query runs against; set to
        /// null when an attempt fails.
        /// </summary>
        private ManagementScope m_ManagementScope;
        /// <summary>
        /// Holds the late-bound SWbemServices object that Connect returns; it stays null until the
        /// site connection succeeds.
        /// </summary>
        public object m_SWbemServices;

        #endregion private variables

        #region public methods

        /// <summary>
        /// Only stores the arguments; no connection is attempted until Connect is called.
        /// </summary>
        public SecRMMSCCMConnectionTest(string stringServer_in, string stringUserID_in, string stringPassword_in)
        {
            m_stringServer = stringServer_in;
            m_stringUserID = stringUserID_in;
            m_stringPassword = stringPassword_in;
        }

        public bool IsLocalConnection()
        {
            return m_boolIsLocalConnection;
        }

        /// <summary>
        /// Throws with a message naming the server when either namespace cannot be reached, so a
        /// returned value always comes from a completed ConnectServer call.
        /// </summary>
        public object Connect()
        {
            if (ConnectToSCCMServerWMISCCMRootNamespace())
            {
                if (!ConnectToSCCMServerWMISCCMSiteNamespace())
                {
                    throw new Exception("Could not connect to SCCM site WMI namespace (" + m_stringWMISCCMSiteNamespace + ") on the server named " + m_stringServer +
                        ((m_stringSiteNamespaceErrorMessage != null) ? ("\n" + m_stringSiteNamespaceErrorMessage) : ""));
                }
            }
            else
            {
                throw new Exception("Could not connect to SCCM root WMI namespace (\\\\root\\sms) on the server named " + m_stringServer);
            }
            return m_SWbemServices;
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Returns true when either attempt connected, leaving m_ManagementScope connected for the
        /// site lookup.
        /// </summary>
        private bool ConnectToSCCMServerWMISCCMRootNamespace()
        {
            // A remote attempt with credentials always comes first; local mode is used only when
            // it fails and the server name names this machine.
            bool boolConnectResult = ConnectToSCCMServerWMISCCMRootNamespaceRemote();
            if (!boolConnectResult)
            {
                boolConnectResult = ConnectToSCCMServerWMISCCMRootNamespaceLocal(); //will return false if the server is not the same as the local machine
                m_boolIsLocalConnection = boolConnectResult;
            }
            return boolConnectResult;
        }

        /// <summary>
        /// The scope constructor only builds the path and options, and Connect() makes the actual
        /// call, so each step has its own catch and any failure leaves the scope null and the
        /// result false.
        /// </summary>
        private bool ConnectToSCCMServerWMISCCMRootNamespaceRemote()
        {
            bool boolConnectResult = false;

            try
            {
                ConnectionOptions myConnectionOptions = new ConnectionOptions();
                myConnectionOptions.Username = m_stringUserID;
                myConnectionOptions.Password = m_stringPassword;
                // PacketPrivacy asks WMI to encrypt the traffic that carries the credentials and
                // results.
                myConnectionOptions.Authentication = AuthenticationLevel.PacketPrivacy;

                string stringWMISCCMIPNamespacePath = "\\\\" + m_stringServer + "\\root\\sms";
                // For a server "S1" the path is \\S1\root\sms.
                m_ManagementScope = new ManagementScope(stringWMISCCMIPNamespacePath, myConnectionOptions);
            }
            catch (ManagementException e)
            {
                m_ManagementScope = null;
                string stringErrorMessage = e.Message;
            }
            catch (Exception e)
            {
                m_ManagementScope = null;
                string stringErrorMessage = e.Message;
            }

            if (m_ManagementScope != null)
            {
                try
                {
                    m_ManagementScope.Connect();
                    boolConnectResult = true;
                }
                catch (ManagementException e)
                {
                    m_ManagementScope = null;
                    string stringErrorMessage = e.Message;
                }
                catch (Exception e)
                {
                    m_ManagementScope = null;
                    string stringErrorMessage = e.Message;
                }
            }

            return boolConnectResult;
        }

        /// <summary>
        /// Connects to root\sms on this machine without credentials, but only when the server name
        /// is this machine's name, with or without a domain suffix.
        /// </summary>
        private bool ConnectToSCCMServerWMISCCMRootNamespaceLocal()
        {
            bool boolConnectResult = false;

            //only run for local connection...
            if (m_stringServer.IndexOf(Environment.MachineName, StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                string stringServerUpper = m_stringServer.ToUpper();
                string stringMachineNameUpper = Environment.MachineName.ToUpper();

                // The host part must be this machine's name, e.g. "PC1" or "PC1.corp.com" but
                // not "PC10".
                if ((stringServerUpper == stringMachineNameUpper) || stringServerUpper.StartsWith(stringMachineNameUpper + "."))
                {
                    try
                    {
                        // "." names the local machine and a null options argument uses the current
                        // user's identity.
                        m_ManagementScope = new ManagementScope("\\\\.\\root\\sms", null);
                    }
                    catch (ManagementException e)
                    {
                        m_ManagementScope = null;
                        string stringErrorMessage = e.Message;
                    }
                    catch (Exception e)
                    {
                        string stringErrorMessage = e.Message;
                    }
                    if (m_ManagementScope != null)
                    {
                        try
                        {
                            m_ManagementScope.Connect();
                            boolConnectResult = true;
                        }
                        catch (ManagementException e)
                        {
                            m_ManagementScope = null;
                            string stringErrorMessage = e.Message;
                        }
                        catch (Exception e)
                        {
                            m_ManagementScope = null;
                            string stringErrorMessage = e.Message;
                        }
                    }
                }
            }

            return boolConnectResult;
        }

        /// <summary>
        /// Takes the first SMS_ProviderLocation entry marked as serving the local site and opens
        /// that site's namespace on the provider machine it names. Returns false when no entry
        /// exists, and records the message when anything throws.
        /// </summary>
        private bool ConnectToSCCMServerWMISCCMSiteNamespace()
        {
            bool boolConnectResult = false;
            try
            {
                // The query runs against the scope left connected by the root namespace step, so
                // it must not run before that step succeeds.
                WqlObjectQuery myWqlObjectQuery = new WqlObjectQuery("SELECT * from SMS_ProviderLocation WHERE ProviderForLocalSite='TRUE'");
                ManagementObjectSearcher myManagementObjectSearcher = new ManagementObjectSearcher(m_ManagementScope, myWqlObjectQuery);
                bool boolFoundSMSProviderLocation = false;
                // Only the first matching provider is used; the loop exits after one item.
                foreach (ManagementObject myManagementObject in myManagementObjectSearcher.Get())
                {
                    m_stringMachine = myManagementObject.GetPropertyValue("Machine").ToString();
                    m_stringSiteCode = myManagementObject.GetPropertyValue("SiteCode").ToString();
                    boolFoundSMSProviderLocation = true;
                    break;
                }

                if (boolFoundSMSProviderLocation)
                {
                    // A site code "ABC" gives the namespace root\sms\site_ABC.
                    m_stringWMISCCMSiteNamespace = "root\\sms\\site_" + m_stringSiteCode;
                    boolConnectResult = ConnectToSCCMServerWMISCCMSiteNamespaceLateBinding();
                }
            }
            catch (ManagementException e)
            {
                m_stringSiteNamespaceErrorMessage = e.Message;
            }
            catch (Exception e)
            {
                m_stringSiteNamespaceErrorMessage = e.Message;
            }
            return boolConnectResult;
        }

        /// <summary>
        /// Always returns true when it finishes; a failure in any COM call surfaces as an exception
        /// caught by the calling method, which records its message.
        /// </summary>
        private bool ConnectToSCCMServerWMISCCMSiteNamespaceLateBinding()
        {
            // The scripting locator is created from its COM ProgID and driven through InvokeMember
            // rather than typed references.
            Type tSWbemLocator = System.Type.GetTypeFromProgID("WbemScripting.SWbemLocator");
            object objectSWbemLocator = System.Activator.CreateInstance(tSWbemLocator);
            // The authentication level is set on the locator's security object before
            // ConnectServer, so the connection it creates uses that level.
            object objectSecurity_ = tSWbemLocator.InvokeMember("Security_", BindingFlags.GetProperty, null, objectSWbemLocator, null);
            Type tSWbemSecurity = objectSecurity_.GetType();
            object[] objectParms = { (int)AuthenticationLevel.PacketPrivacy };
            tSWbemSecurity.InvokeMember("AuthenticationLevel", BindingFlags.SetProperty, null, objectSecurity_, objectParms); //6 is PacketPrivacy

            object[] aobjectConnectServerParms = null;
            // A remote connection targets the provider machine found in the query, which can
            // differ from the server name given, and passes the stored credentials; a local one
            // passes "." and no credentials.
            if (!m_boolIsLocalConnection)
            {
                aobjectConnectServerParms = new object[] { m_stringMachine, m_stringWMISCCMSiteNamespace, m_stringUserID, m_stringPassword };
            }
            else
            {
                aobjectConnectServerParms = new object[] { ".", m_stringWMISCCMSiteNamespace };
            }

            m_SWbemServices = tSWbemLocator.InvokeMember("ConnectServer", BindingFlags.InvokeMethod, null, objectSWbemLocator, aobjectConnectServerParms);

            return true;
        }

        #endregion private methods
    }
}
