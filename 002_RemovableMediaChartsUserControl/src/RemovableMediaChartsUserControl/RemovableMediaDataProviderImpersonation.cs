/*
 * Logs a Windows account on and makes the current thread run as it, then reverts. The constructor
 * only stores the account string and password. Impersonate splits the string into domain and user,
 * then looks the user up with FindIdentity, trying the domain store first and the local machine
 * store second. Only when the user is found does Impersonate2 call LogonUser and impersonate the
 * returned token. The context type the lookup ended with also picks the domain passed to
 * LogonUser. StopImpersonation undoes the impersonation and closes the token on the same instance,
 * and the finalizer calls it as well.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.DirectoryServices.AccountManagement;          // AD User Search

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// dwLogonType values of LogonUser.
    /// </summary>
    enum LogonSessionType
    {
        /// <summary>
        /// The only logon type used: Impersonate2 casts it to int for dwLogonType, and 2 is the
        /// Win32 interactive logon.
        /// </summary>
        Interactive = 2
    }

    /// <summary>
    /// dwLogonProvider values of LogonUser.
    /// </summary>
    enum LogonProvider
    {
        /// <summary>
        /// Passed as dwLogonProvider so that Windows uses its standard logon provider.
        /// </summary>
        Default = 0
    }

    /// <summary>
    /// Holds the credentials, the parsed domain and user, the lookup result and the token between
    /// calls, so Impersonate and StopImpersonation must be called on the same instance; it keeps
    /// state for one impersonation at a time.
    /// </summary>
    class RemovableMediaDataProviderImpersonation
    {
        ///////////////////////////////////////////////////////////////////////
        // http://www.pinvoke.net/default.aspx/advapi32.LogonUser
        ///////////////////////////////////////////////////////////////////////
        [DllImport("advapi32.dll", EntryPoint = "LogonUser", SetLastError = true)]
        public static extern bool LogonUser(string pszUsername,
                                             string pszDomain,
                                             string pszPassword,
                                             int dwLogonType,
                                             int dwLogonProvider,
                                             ref IntPtr phToken);

        /// <summary>
        /// Releases the token that LogonUser wrote into m_IntPtrImpersonationHandle;
        /// StopImpersonation ignores its result.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public extern static bool CloseHandle(IntPtr handle);


        ///////////////////////////////////////////////////////////////////////
        // class members
        ///////////////////////////////////////////////////////////////////////
        const string m_stringClassName = "RemovableMediaDataProviderImpersonation";

        string m_stringCurrentSecRMMDataSourceComputerUserIdFull;

        #region impersonate

        /// <summary>
        /// Set by ParseUserId only when the account string has exactly one separator and stays null
        /// otherwise; in the Domain context Impersonate2 then falls back to the current user's
        /// domain.
        /// </summary>
        string m_stringCurrentSecRMMDataSourceComputerDomain;
        /// <summary>
        /// User name passed to FindByIdentity and LogonUser; it is the whole account string when no
        /// domain was split off.
        /// </summary>
        string m_stringCurrentSecRMMDataSourceComputerUserId;
        string m_stringCurrentSecRMMDataSourceComputerPassword;
        /// <summary>
        /// Starts as Domain. FindIdentity switches it to Machine when the domain lookup fails and
        /// never sets it back, so a later Impersonate on the same instance searches the machine
        /// store in both attempts.
        /// </summary>
        ContextType m_ContextType = ContextType.Domain;
        /// <summary>
        /// Token from LogonUser; IntPtr.Zero means no token is held.
        /// </summary>
        IntPtr m_IntPtrImpersonationHandle = IntPtr.Zero;
        /// <summary>
        /// Result of the last FindByIdentity call; only the finalizer disposes it.
        /// </summary>
        UserPrincipal m_UserPrincipal;
        /// <summary>
        /// Set only after a successful LogonUser; a non-null value tells StopImpersonation there is
        /// an impersonation to undo.
        /// </summary>
        WindowsImpersonationContext m_WindowsImpersonationContext;

        /// <summary>
        /// May be null, in which case CMTrace drops every message.
        /// </summary>
        CMTraceWriter m_CMTraceWriter;

        /// <summary>
        /// Stores the inputs without parsing or checking them; all the work happens in Impersonate.
        /// </summary>
        public RemovableMediaDataProviderImpersonation(string stringCurrentSecRMMDataSourceComputerUserId_in,
                                                       string stringCurrentSecRMMDataSourceComputerPassword_in,
                                                       CMTraceWriter CMTraceWriter_in)
        {
            m_stringCurrentSecRMMDataSourceComputerUserIdFull = stringCurrentSecRMMDataSourceComputerUserId_in;
            m_stringCurrentSecRMMDataSourceComputerPassword = stringCurrentSecRMMDataSourceComputerPassword_in;

            m_CMTraceWriter = CMTraceWriter_in;
        }

        /// <summary>
        /// Disposes the principal and, through StopImpersonation, undoes any impersonation and
        /// closes any token still held when the object is collected.
        /// </summary>
        ~RemovableMediaDataProviderImpersonation()
        {
            if (m_UserPrincipal != null)
            {
                m_UserPrincipal.Dispose();
            }

            StopImpersonation();
        }

        /// <summary>
        /// Returns true only when the account was found and LogonUser succeeded, so a false result
        /// leaves the thread identity unchanged. Exceptions from the machine-store lookup inside
        /// FindIdentity are not caught on this path.
        /// </summary>
        public bool Impersonate()
        {
            bool boolImpersonate = false;

            ParseUserId();

            if (FindIdentity() == true)
            {
                boolImpersonate = Impersonate2();
            }

            return boolImpersonate;
        }

        /// <summary>
        /// Splits the account string into domain and user. A backslash is tried before a slash, and
        /// a string that fits neither keeps its full text as the user id.
        /// </summary>
        private void ParseUserId()
        {
            if (!string.IsNullOrEmpty(m_stringCurrentSecRMMDataSourceComputerUserIdFull))
            {
                string[] stringArray = m_stringCurrentSecRMMDataSourceComputerUserIdFull.Split('\\');
                if ((stringArray.Length - 1) == 1)
                {
                    m_stringCurrentSecRMMDataSourceComputerDomain = stringArray[0];
                    m_stringCurrentSecRMMDataSourceComputerUserId = stringArray[1];
                }
                else
                {
                    // Tried only when the backslash split did not give exactly two parts, so
                    // "DOMAIN/user" is accepted as well.
                    stringArray = m_stringCurrentSecRMMDataSourceComputerUserIdFull.Split('/');
                    if ((stringArray.Length - 1) == 1)
                    {
                        m_stringCurrentSecRMMDataSourceComputerDomain = stringArray[0];
                        m_stringCurrentSecRMMDataSourceComputerUserId = stringArray[1];
                    }
                }

                if (string.IsNullOrEmpty(m_stringCurrentSecRMMDataSourceComputerDomain))
                {
                    m_stringCurrentSecRMMDataSourceComputerUserId = m_stringCurrentSecRMMDataSourceComputerUserIdFull;
                }

                // A null domain is logged as the text NULL so that it can be told apart from an
                // empty one.
                string stringTrace = String.Format("{0}: {1}: {2}, {3}, {4}",
                                                    m_stringClassName,
                                                    "ParseUserId",
                                                    m_stringCurrentSecRMMDataSourceComputerUserIdFull,
                                                    (m_stringCurrentSecRMMDataSourceComputerDomain != null) ? m_stringCurrentSecRMMDataSourceComputerDomain : "NULL",
                                                    m_stringCurrentSecRMMDataSourceComputerUserId);
                CMTrace(stringTrace, (int)CMTraceWriter.enumTrace.INFO);
            }
        }

        /// <summary>
        /// Tries the domain first; if the account is not found there, or the computer has no
        /// domain to look in, falls back to the local machine store and leaves m_ContextType at
        /// Machine for Impersonate2.
        /// </summary>
        private bool FindIdentity()
        {
            bool boolFound = false;
            try
            {
                // Exceptions are caught only for this first attempt.
                boolFound = FindIdentity2();
            }
            catch (Exception)
            {
                // The domain context cannot be built on a computer not joined to a domain.
            }
            // Reached both when the domain lookup found nothing and when it threw. The machine
            // attempt sits outside the try, so its exceptions reach the caller of Impersonate.
            if (boolFound == false)
            {
                m_ContextType = ContextType.Machine;
                boolFound = FindIdentity2();
            }

            return boolFound;
        }

        /// <summary>
        /// Builds a PrincipalContext for m_ContextType, looks the user up and stores the result in
        /// m_UserPrincipal, overwriting any earlier result; returns true when the user was found.
        /// </summary>
        private bool FindIdentity2()
        {
            bool boolFound = false;

            if (!string.IsNullOrEmpty(m_stringCurrentSecRMMDataSourceComputerUserIdFull))
            {
                PrincipalContext PrincipalContext = null;

                if (m_ContextType == ContextType.Domain)
                {
                    // With a parsed domain the context targets that domain; without one, the
                    // computer's own domain is used.
                    if (!string.IsNullOrEmpty(m_stringCurrentSecRMMDataSourceComputerDomain))
                    {
                        PrincipalContext = new PrincipalContext(m_ContextType, m_stringCurrentSecRMMDataSourceComputerDomain);
                    }
                    else
                    {
                        PrincipalContext = new PrincipalContext(m_ContextType);
                    }
                }
                else if (m_ContextType == ContextType.Machine)
                {
                    PrincipalContext = new PrincipalContext(m_ContextType);
                }

                if (PrincipalContext != null)
                {
                    // Searches by the user part only, because the domain was already used to
                    // choose the context.
                    m_UserPrincipal = UserPrincipal.FindByIdentity(PrincipalContext, m_stringCurrentSecRMMDataSourceComputerUserId);
                    if (m_UserPrincipal != null)
                    {
                        boolFound = true;

                        string stringTrace = String.Format("{0}: {1}: Found {2} in {3}",
                                                            m_stringClassName,
                                                            "FindIdentity2",
                                                            m_stringCurrentSecRMMDataSourceComputerUserId,
                                                            m_ContextType.ToString());
                        CMTrace(stringTrace, (int)CMTraceWriter.enumTrace.INFO);
                    }

                    PrincipalContext.Dispose();
                }
            }

            return boolFound;
        }

        /// <summary>
        /// Chooses the LogonUser domain from the context type the lookup ended with. For Domain it
        /// is the parsed domain or, without one, the current user's domain; for Machine it is the
        /// computer name. On success the calling thread runs as the account until
        /// StopImpersonation, and the token stays in the handle field.
        /// </summary>
        public bool Impersonate2()
        {
            bool boolImpersonate = false;
            String stringDomain = null;
            try
            {
                if (m_ContextType == ContextType.Domain)
                {
                    if (!string.IsNullOrEmpty(m_stringCurrentSecRMMDataSourceComputerDomain))
                    {
                        stringDomain = m_stringCurrentSecRMMDataSourceComputerDomain;
                    }
                    else
                    {
                        stringDomain = System.Environment.UserDomainName;
                    }
                }
                else if (m_ContextType == ContextType.Machine)
                {
                    stringDomain = System.Environment.MachineName;
                }

                // Interactive logon with the default provider; on success the token is written
                // into m_IntPtrImpersonationHandle.
                boolImpersonate = LogonUser(m_stringCurrentSecRMMDataSourceComputerUserId,
                                            stringDomain,
                                            m_stringCurrentSecRMMDataSourceComputerPassword,
                                            (int)LogonSessionType.Interactive,
                                            (int)LogonProvider.Default,
                                            ref m_IntPtrImpersonationHandle);

                String stringResult = null;

                int intLogType = (int)CMTraceWriter.enumTrace.INFO;

                if (boolImpersonate == true)
                {
                    m_WindowsImpersonationContext = WindowsIdentity.Impersonate(m_IntPtrImpersonationHandle);
                    // GetCurrent now reports the impersonated account, so the log shows which
                    // identity took effect.
                    stringResult = "SUCCESS: " + WindowsIdentity.GetCurrent().Name;
                }
                else
                {
                    // Meaningful because the import sets SetLastError, so the runtime keeps the
                    // Win32 error from LogonUser.
                    stringResult = "ERROR: " + Marshal.GetLastWin32Error();
                    intLogType = (int)CMTraceWriter.enumTrace.INFO_ERROR;
                }

                String stringTrace = String.Format("{0}: {1}: {2}\\{3}: {4}",
                                                    m_stringClassName,
                                                    "Impersonate2",
                                                    stringDomain,
                                                    m_stringCurrentSecRMMDataSourceComputerUserId,
                                                    stringResult);

                CMTrace(stringTrace, intLogType);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, and the return value stays as it was
                // set before the throw.
                string stringTrace = String.Format("{0}: {1}: {2}\\{3}: Exception: {4}",
                                                    m_stringClassName,
                                                    "Impersonate2",
                                                    stringDomain,
                                                    m_stringCurrentSecRMMDataSourceComputerUserId,
                                                    ex.Message);
                CMTrace(stringTrace, (int)CMTraceWriter.enumTrace.INFO_ERROR);
            }

            return boolImpersonate;
        }

        /// <summary>
        /// Returns true only when there was an impersonation context to undo; a held token is
        /// closed in either case. The thread identity is logged before and after the undo.
        /// </summary>
        public bool StopImpersonation()
        {
            bool boolResult = false;

            String stringBeforeUndo = WindowsIdentity.GetCurrent().Name;

            if (m_WindowsImpersonationContext != null)
            {
                m_WindowsImpersonationContext.Undo();
                boolResult = true;
            }

            // The handle field is reset after closing, so a second call (e.g. the finalizer's)
            // closes nothing.
            if (m_IntPtrImpersonationHandle != IntPtr.Zero)
            {
                CloseHandle(m_IntPtrImpersonationHandle);
                m_IntPtrImpersonationHandle = IntPtr.Zero;
            }

            String stringAfterUndo = WindowsIdentity.GetCurrent().Name;

            String stringTrace = String.Format("{0}: {1}: from {2} to {3}",
                                                m_stringClassName,
                                                "StopImpersonation",
                                                stringBeforeUndo,
                                                stringAfterUndo);
            CMTrace(stringTrace, (int)CMTraceWriter.enumTrace.INFO);

            return boolResult;
        }


        // CMTrace severity: 1 = information, 3 = error
        private bool CMTrace(string Message_in, int intLevel_in)
        {
            bool boolResult = false;

            // Returns false when no writer was given, otherwise whatever the writer's Write
            // returns.
            if (m_CMTraceWriter != null)
            {
                boolResult = m_CMTraceWriter.Write(Message_in, intLevel_in);
            }
            return boolResult;
        }

        #endregion impersonate
    }
}
