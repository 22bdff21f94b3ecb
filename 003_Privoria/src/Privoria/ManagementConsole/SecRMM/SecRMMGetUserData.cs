/*
 * Lets an administrator pick users and groups in a dialog hosted by a separately loaded interop
 * assembly, and turns the picked entries into a semicolon-separated list of account names or
 * directory paths. buttonDialogHelper_Click_AllowedUsers creates the dialog object by reflection,
 * shows it, and records whether it was cancelled. It then passes the returned name list and ADS
 * path list to ParseUsers, which pairs them by index and uses ParseUserByPath to resolve directory
 * user objects to account names. GetUserSID is a separate helper that turns an account name into
 * its SID string.
 */
#region Using Directives
using System.DirectoryServices;
using System.Reflection;
using System.Windows.Forms;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;
#endregion Using Directives

namespace Privoria.ManagementConsole.SecRMM
{
    #region Using Directives
    #endregion

    /// <summary>
    /// Class for handling selecting users and groups
    /// </summary>
    internal class SecRMMGetUserData
    {
        /// <summary>
        /// Set on each call of buttonDialogHelper_Click_AllowedUsers from the dialog's cancel
        /// property, so it describes only the latest dialog.
        /// </summary>
        private bool m_boolUserPressedCancelButton;
        /// <summary>
        /// Fixed at construction and passed to the dialog as the second argument on every call.
        /// </summary>
        private _enumPurpose m_enumPurpose;

        public SecRMMGetUserData(_enumPurpose enumPurpose_in)
        {
            m_enumPurpose = enumPurpose_in;
        }

        #region public properties

        public bool boolUserPressedCancelButton
        {
            get { return m_boolUserPressedCancelButton; }
            set { m_boolUserPressedCancelButton = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns the SID in string form for an account name, or null when the name cannot be
        /// translated; every failure is swallowed.
        /// </summary>
        public string GetUserSID(string stringUserId_in)
        {
            string stringUserSID = null;
            try
            {
                // Translate looks the name up through Windows account resolution and throws when
                // it is unknown, which leaves the result null.
                SecurityIdentifier mySID = (SecurityIdentifier)new
                        NTAccount(stringUserId_in).Translate(typeof(SecurityIdentifier));
                stringUserSID = mySID.ToString();
            }
            catch (Exception)
            {
            }
            return stringUserSID;
        }

        /// <summary>
        /// Returns null when the user cancels, selects nothing, or any step fails; otherwise it
        /// returns the ParseUsers result for the selection.
        /// </summary>
        public string buttonDialogHelper_Click_AllowedUsers(bool boolUserCanOnlySelectOneUser_in)
        {
            string stringAllowedUsers = null;
            MethodInfo myMethodInfo = null;
            object oSelectUsersAndGroupsObject = null;
            Type oSelectUsersAndGroupsTypeObject = null;
            try
            {
                // The interop assembly must sit in the same folder as the running assembly,
                // because the path is built from that assembly's location.
                string DLL_Path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "secRMMMMCSnapInSelectUsersLib.Interop.dll");
                Assembly oAssembly = Assembly.LoadFrom(DLL_Path);
                oSelectUsersAndGroupsTypeObject = oAssembly.GetType("secRMMMMCSnapInSelectUsersLib.Interop.SelectUsersAndGroupsClass");
                // The dialog class must expose a public parameterless constructor, since no
                // arguments are supplied.
                oSelectUsersAndGroupsObject = oSelectUsersAndGroupsTypeObject.GetConstructor(Type.EmptyTypes).Invoke(null);

                // The process main window handle is passed as the dialog's parent, together with
                // the purpose chosen at construction.
                IntPtr intptrParentHWND = Process.GetCurrentProcess().MainWindowHandle;
                var aobjectParms = new object[] { intptrParentHWND, m_enumPurpose };

                // Two method names are tried in turn, so either name on the dialog class works
                // with the same two arguments; if neither exists, the Invoke below fails and the
                // error message box is shown.
                myMethodInfo = oSelectUsersAndGroupsTypeObject.GetMethod("buttonDialogHelper_Click_AllowedUsers");
                if (myMethodInfo == null)
                {
                    myMethodInfo = oSelectUsersAndGroupsTypeObject.GetMethod("SelectUsersAndGroups");
                }
                myMethodInfo.Invoke(oSelectUsersAndGroupsObject, aobjectParms);

                short sUserPressedCancelButton = (short)oSelectUsersAndGroupsTypeObject.GetProperty("UserPressedCancelButton").GetGetMethod().Invoke(oSelectUsersAndGroupsObject, null);
                // The cancel property is a short, and only -1 counts as cancelled; every other
                // value lets the selection be read.
                if (sUserPressedCancelButton == -1)
                {
                    boolUserPressedCancelButton = true;
                }
                else
                {
                    boolUserPressedCancelButton = false;
                }
                if (!boolUserPressedCancelButton)
                {
                    // Both properties hold semicolon-separated lists whose entries are matched by
                    // position in ParseUsers.
                    string stringNames = (string)oSelectUsersAndGroupsTypeObject.GetProperty("SelectedObject").GetGetMethod().Invoke(oSelectUsersAndGroupsObject, null);
                    string stringLDAPPaths = (string)oSelectUsersAndGroupsTypeObject.GetProperty("SelectedObjectADSPath").GetGetMethod().Invoke(oSelectUsersAndGroupsObject, null);

                    // A null name list means nothing was chosen, and the method then returns null
                    // even though the dialog was not cancelled.
                    if (stringNames != null)
                    {
                        stringAllowedUsers = ParseUsers(stringNames, stringLDAPPaths, boolUserCanOnlySelectOneUser_in);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors go to a message box and are not rethrown, so the caller sees only the
                // null result.
                System.Windows.Forms.MessageBox.Show("buttonDialogHelper_Click_AllowedUsers: " + e.Message);
            }
            finally
            {
                myMethodInfo = null;
                oSelectUsersAndGroupsObject = null;
                oSelectUsersAndGroupsTypeObject = null;
            }
            return stringAllowedUsers;
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Builds a semicolon-joined list with one entry per selected item, preferring a value
        /// taken from the item's ADS path and otherwise using its name. In single-user mode only
        /// the first item is used.
        /// </summary>
        private string ParseUsers(string stringReturnedUsers_in, string stringReturnedUserLDAPPaths_in, bool boolUserCanOnlySelectOneUser_in)
        {
            StringBuilder sbUsers = new StringBuilder();
            string[] aUsers = stringReturnedUsers_in.Split(new char[] { ';' });
            string[] aUserLDAPPath = stringReturnedUserLDAPPaths_in.Split(new char[] { ';' });

            //only let one user be chosen
            if ((boolUserCanOnlySelectOneUser_in) && (aUsers.Length > 1))
            {
                MessageBox.Show("Only one user can be selected.\nUsing first user you specified.");
            }

            // The path array is indexed with the same index as the name array, so both lists must
            // have the same number of entries.
            for (int iIndex = 0; iIndex < aUsers.Length; iIndex++)
            {
                string stringUserName = aUsers[iIndex].Trim();
                string stringUserLDAPPath = aUserLDAPPath[iIndex].Trim();
                bool boolUsingBuiltInGroupLDAPPath = false;

                // The separator is added before each entry after the first, so the result never
                // starts with ';'.
                if (sbUsers.Length != 0)
                {
                    sbUsers.Append(";");
                }

                if (stringUserLDAPPath.Length != 0)
                {
                    if ((stringUserLDAPPath.StartsWith("<Local:Group:")))
                    {
                        //Use built-in group name such as Administrators, Everyone, Network (includes NetworkService and LocalService), etc.
                        sbUsers.Append(stringUserLDAPPath);
                        boolUsingBuiltInGroupLDAPPath = true;
                    }
                    else
                    {
                        // A non-null result means the path pointed at a directory user whose
                        // account name could be resolved.
                        string stringUserByPath = ParseUserByPath(stringUserLDAPPath);
                        if (stringUserByPath != null)
                        {
                            sbUsers.Append(stringUserByPath);
                            boolUsingBuiltInGroupLDAPPath = true;
                        }
                        else
                        {
                            // A path that did not resolve to a user but contains "CN=" is kept as
                            // the raw path, which is how directory groups and other non-user
                            // objects end up in the list.
                            if (stringUserLDAPPath.Contains("CN="))
                            {
                                sbUsers.Append(stringUserLDAPPath);
                                boolUsingBuiltInGroupLDAPPath = true;
                            }
                        }
                    }
                }

                // The name is used only when no path-based value was added for this entry, and the
                // untrimmed name is what gets appended.
                if (stringUserName.Length != 0 && !boolUsingBuiltInGroupLDAPPath)
                {
                    //use the samAccountName returned...
                    int iIndexAt = aUsers[iIndex].IndexOf("@");
                    // For example, "user1@domain" becomes "user1". An '@' in first position does
                    // not count, so that name falls through to the backslash check.
                    if (iIndexAt > 0)
                    {
                        //samAccountName is in e-mail format...user@domain
                        sbUsers.Append(aUsers[iIndex].Substring(0, iIndexAt));
                    }
                    else
                    {
                        if (aUsers[iIndex].IndexOf(@"\") == -1)
                        {
                            //\ is not there, so add it...
                            sbUsers.Append(@"\");
                        }
                        //samAccountName is in domain\user format
                        sbUsers.Append(aUsers[iIndex]);
                    }
                }

                // In single-user mode the loop ends after the first entry, so later selections are
                // ignored after the warning.
                if (boolUserCanOnlySelectOneUser_in)
                {
                    break;
                }
            }

            return sbUsers.ToString();
        }

        /// <summary>
        /// Returns "DOMAIN\name" for a path that leads to a user object, falls back to its
        /// SamAccountName when the SID cannot be translated, and returns null for SID-bound paths,
        /// non-user objects and any directory error.
        /// </summary>
        private string ParseUserByPath(string stringPath_in)
        {
            string stringUser = null;

            if (!stringPath_in.StartsWith("LDAP://<SID=", StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    using (DirectoryEntry wellKnownSecurityPrincipalEntry = new DirectoryEntry(stringPath_in))
                    using (DirectorySearcher mySearcher = new DirectorySearcher(wellKnownSecurityPrincipalEntry))
                    {
                        // Objects that are not users find no match, so groups return null and
                        // ParseUsers falls back to their CN path.
                        mySearcher.Filter = "(ObjectCategory=user)";
                        SearchResult myResult = mySearcher.FindOne();

                        if (myResult != null)
                        {
                            try
                            {
                                // The objectsid attribute holds the binary SID, read from offset
                                // 0.
                                SecurityIdentifier mySID = new SecurityIdentifier((byte[])myResult.Properties["objectsid"][0], 0);
                                NTAccount myLocalUserName = (NTAccount)mySID.Translate(typeof(NTAccount));
                                stringUser = myLocalUserName.ToString();
                            }
                            catch (Exception)
                            {
                            }
                            // Reached only when SID translation threw, so the directory's own
                            // SamAccountName is used without a domain prefix.
                            if (stringUser == null)
                            {
                                using (DirectoryEntry myResultEntry = myResult.GetDirectoryEntry())
                                {
                                    stringUser = myResultEntry.Properties["SamAccountName"].Value.ToString();
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return stringUser;
        }

        #endregion private methods

        #region Enums

        /// <summary>
        /// The selected value is handed to the dialog unchanged, which lets the same picker serve
        /// more than one kind of setting.
        /// </summary>
        public enum _enumPurpose
        {
            AllowedUsers = 0,
            Configuration
        }

        #endregion
    }
}
