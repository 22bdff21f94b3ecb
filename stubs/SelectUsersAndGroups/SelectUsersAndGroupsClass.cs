// Stand-in for SelectUsersAndGroupsClass, the COM class of the users-and-groups picker server
// (the Windows object picker), which is not available here. Only the members SecRMMGetUserData calls.
namespace secRMMMMCSnapInSelectUsersLib.Interop
{
    public class SelectUsersAndGroupsClass
    {
        private short m_shortUserPressedCancelButton = -1;
        private string m_stringSelectedObject = null;
        private string m_stringSelectedObjectADSPath = null;

        public SelectUsersAndGroupsClass()
        {
        }

        // No picker can be shown, so nothing is selected and the call ends as a cancel.
        public void SelectUsersAndGroups(System.IntPtr intptrParentHWND_in, int intPurpose_in)
        {
            m_shortUserPressedCancelButton = -1;
        }

        // -1 when the user cancelled.
        public short UserPressedCancelButton
        {
            get { return m_shortUserPressedCancelButton; }
        }

        // ';'-separated names, parallel to SelectedObjectADSPath.
        public string SelectedObject
        {
            get { return m_stringSelectedObject; }
        }

        public string SelectedObjectADSPath
        {
            get { return m_stringSelectedObjectADSPath; }
        }
    }
}
