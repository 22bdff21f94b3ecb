// Stand-in for SelectUsersAndGroupsClass, the COM class of the users-and-groups picker server
// (the Windows object picker), which is not available here. Only the members SecRMMGetUserData calls.
// The picker is a plain modal dialog: account names (DOMAIN\user or user@domain) separated by ';'.
// There is no directory here, so no AD paths come back.
using System;
using System.Windows.Forms;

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

        // OK with at least one name selects them; anything else ends as a cancel.
        public void SelectUsersAndGroups(System.IntPtr intptrParentHWND_in, int intPurpose_in)
        {
            m_shortUserPressedCancelButton = -1;
            using (Form l_FormPicker = new Form())
            {
                TextBox l_TextBoxNames = new TextBox { Name = "textBoxNames", Dock = DockStyle.Top };
                Button l_ButtonOK = new Button { Name = "buttonOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Left };
                Button l_ButtonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                l_FormPicker.Text = "Select Users or Groups (DOMAIN\\user or user@domain, separated by ';')";
                l_FormPicker.ClientSize = new System.Drawing.Size(420, 50);
                l_FormPicker.Controls.AddRange(new Control[] { l_ButtonOK, l_ButtonCancel, l_TextBoxNames });
                l_FormPicker.AcceptButton = l_ButtonOK;
                l_FormPicker.CancelButton = l_ButtonCancel;

                string[] l_astringNames = new string[0];
                if (l_FormPicker.ShowDialog(Control.FromHandle(intptrParentHWND_in)) == DialogResult.OK)
                {
                    l_astringNames = Array.ConvertAll(l_TextBoxNames.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries), l_string => l_string.Trim());
                }
                if (l_astringNames.Length != 0)
                {
                    m_shortUserPressedCancelButton = 0;
                    m_stringSelectedObject = string.Join(";", l_astringNames);
                    // One empty path per name, parallel to SelectedObject.
                    m_stringSelectedObjectADSPath = new string(';', l_astringNames.Length - 1);
                }
            }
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
