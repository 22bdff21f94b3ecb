/*
 * Shows the removable media policy sets from secRMMSCCM.GetsecRMMPolicySets in a ListView and lets
 * the user create, edit, copy, delete and deploy them through context menus and double-click. The
 * row being worked on is kept in m_RemovableMediaPolicySetCurrentlySelected; left-click,
 * double-click and row right-click set it, and the edit, copy, delete and deploy handlers read it.
 * The row and whitespace context menu handlers share m_boolRowClicked, so a right-click on a row
 * opens only the row menu. After each editor dialog or delete, InitializeData rebuilds the whole
 * list from the data source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using Microsoft.ConfigurationManagement.AdminConsole;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;

namespace secRMMSCCM2012ConsoleExtension
{
    public class RemovableMediaPolicy
    {
        public string secRMMPolicyName { get; set; }
        public string secRMMPolicyValue { get; set; }
    }

    /// <summary>
    /// Interaction logic for secRMMSCCM2012ConsoleExtensionUserControl.xaml
    /// </summary>
    public partial class secRMMSCCM2012ConsoleExtensionUserControl : UserControl
    {
        #region My Members
        // Used to track whether a row was right-clicked, so that if a whitespace area was
        // clicked, another context menu will be displayed in its place.
        private bool m_boolRowClicked = false;
        /// <summary>
        /// Row that edit, copy, delete and deploy act on; null until a row is picked, and set back
        /// to null right after a delete.
        /// </summary>
        private RemovableMediaPolicySet m_RemovableMediaPolicySetCurrentlySelected;
        /// <summary>
        /// Created once in the constructor and used for loading, deleting and the framework setup.
        /// </summary>
        private secRMMSCCM m_secRMMSCCM;
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent must run first, because InitializeData writes to
        /// ListViewRemovableMediaPolicySet and textBlockItemsCount, which the XAML creates.
        /// </summary>
        public secRMMSCCM2012ConsoleExtensionUserControl()
        {
            this.InitializeComponent();

            //create the secRMMSCCM object
            m_secRMMSCCM = new secRMMSCCM();

            //initialize data for this UserControl
            InitializeData();

            // Runs after the first list load, so the list is filled before the framework setup
            // starts.
            InitializeSCCMFrameworkForSecRMM();
        }
        #endregion

        #region Populate data in ListView
        /// <summary>
        /// Builds a new list on every call from the dictionary: each key becomes the set name, and
        /// the description and CI version come from the record; the list and item count are then
        /// replaced.
        /// </summary>
        public void InitializeData()
        {
            List<RemovableMediaPolicySet> listSecRMMPolicySet = new List<RemovableMediaPolicySet>();

            Dictionary<string, secRMMPolicySetRecord> dictsecRMMPolicySet = m_secRMMSCCM.GetsecRMMPolicySets(); 

            foreach (KeyValuePair<string, secRMMPolicySetRecord> pair in dictsecRMMPolicySet)
            {
                // Example: a description containing "User - Removable Media Policy" gives "User";
                // any other description, an empty one included, gives "Computer" since IndexOf
                // returns -1.
                string stringSecPolicyType = "Computer";
                if (pair.Value.m_stringLocalizedDescription.IndexOf("User - Removable Media Policy") != -1)
                {
                    stringSecPolicyType = "User";
                }

                listSecRMMPolicySet.Add(
                    new RemovableMediaPolicySet()
                    {
                        secRMMPolicySetName = pair.Key,
                        secRMMPolicySetType = stringSecPolicyType,
                        secRMMPolicySetDescription = pair.Value.m_stringLocalizedDescription,
                        secRMMPolicySetRevision = pair.Value.m_intCIVersion
                    }
                );
            }

            // List<T> raises no change notifications, so the view is given a fresh list object on
            // every reload instead of having the old one edited.
            ListViewRemovableMediaPolicySet.ItemsSource = null;
            ListViewRemovableMediaPolicySet.ItemsSource = listSecRMMPolicySet;

            // Example: three policy sets give "3 items"; one gives "1 items".
            textBlockItemsCount.Text = listSecRMMPolicySet.Count + " items";

        }
        #endregion

        #region SCCM Initialization
        private void InitializeSCCMFrameworkForSecRMM()
        {
            m_secRMMSCCM.InitializeSCCMFrameworkForSecRMM();
        }
        #endregion

        #region DataList mouse functions
        /// <summary>
        /// Preview event raised on the row itself, so sender is the ListViewItem and its Content is
        /// the bound RemovableMediaPolicySet; rows holding anything else are ignored.
        /// </summary>
        private void ListViewRemovableMediaPolicySetOnRow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ListViewItem item = sender as ListViewItem;
            if (item != null && item.Content != null)
            {
                RemovableMediaPolicySet RemovableMediaPolicySetClicked = item.Content as RemovableMediaPolicySet;
                if (RemovableMediaPolicySetClicked != null)
                {
                    // A left click is no right-click on a row, so it must not hold back the
                    // whitespace menu of the next right-click.
                    m_boolRowClicked = false;
                    m_RemovableMediaPolicySetCurrentlySelected = RemovableMediaPolicySetClicked;
                }
            }
        }

        /// <summary>
        /// The DataContext test skips double-clicks on the header or empty area, whose elements are
        /// not bound to a policy set; the set opened is the first entry of SelectedItems, not the
        /// clicked element.
        /// </summary>
        private void ListViewRemovableMediaPolicySet_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (((FrameworkElement)e.OriginalSource).DataContext is RemovableMediaPolicySet)
            {
                m_boolRowClicked = false;
                m_RemovableMediaPolicySetCurrentlySelected = (RemovableMediaPolicySet)ListViewRemovableMediaPolicySet.SelectedItems[0];
                if (m_RemovableMediaPolicySetCurrentlySelected != null)
                {
                    ShowRemovableMediaPolicySetEditorWPFWindow(m_RemovableMediaPolicySetCurrentlySelected, false);
                }
            }

        }
        #endregion

        #region ContextMenu management
        /// <summary>
        /// Handles right-clicks on a row and opens the row menu from the control's resources by
        /// hand.
        /// </summary>
        private void ListViewRemovableMediaPolicySetOnRow_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            ListViewItem item = sender as ListViewItem;
            if (item != null)
            {
                // Set before the event bubbles to the ListView-level handler, which then opens
                // nothing.
                m_boolRowClicked = true;

                m_RemovableMediaPolicySetCurrentlySelected = (RemovableMediaPolicySet)ListViewRemovableMediaPolicySet.SelectedItems[0];

                ContextMenu contextMenuForRow = (ContextMenu)this.Resources["ContextMenuForRow"];
                contextMenuForRow.IsOpen = true;
            }
        }

        /// <summary>
        /// Example: a row right-click sets the flag in the row handler, so here no menu opens and
        /// the flag goes back to false; a right-click on empty space reaches only this handler, the
        /// flag is false and the whitespace menu opens.
        /// </summary>
        private void ListViewRemovableMediaPolicySetOnWhitespace_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (m_boolRowClicked == false)
            {
                ContextMenu contextMenuForWhitespace = (ContextMenu)this.Resources["ContextMenuForWhitespace"];
                contextMenuForWhitespace.IsOpen = true;
            }
            m_boolRowClicked = false;
        }
        #endregion

        #region Context Menu event handlers
        /// <summary>
        /// Opens the editor in edit mode; the editor call reloads the list when it closes.
        /// </summary>
        private void MenuItemEdit_Click(object sender, RoutedEventArgs e)
        {
            if (m_RemovableMediaPolicySetCurrentlySelected != null)
            {
                ShowRemovableMediaPolicySetEditorWPFWindow(m_RemovableMediaPolicySetCurrentlySelected, false);
            }
        }
        /// <summary>
        /// Same editor as Edit, but with the copy flag set so the chosen set is opened as a copy.
        /// </summary>
        private void MenuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            if (m_RemovableMediaPolicySetCurrentlySelected != null)
            {
                ShowRemovableMediaPolicySetEditorWPFWindow(m_RemovableMediaPolicySetCurrentlySelected, true);
            }
        }
        /// <summary>
        /// Deletes only after the user answers Yes in a Windows Forms message box shown without an
        /// owner window.
        /// </summary>
        private void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            if (m_RemovableMediaPolicySetCurrentlySelected != null)
            {
                System.Windows.Forms.DialogResult boxResult = System.Windows.Forms.MessageBox.Show(
                    null,
                    "Are you sure you want to delete policy\n" + m_RemovableMediaPolicySetCurrentlySelected.secRMMPolicySetName + "?",
                    "Removable Media Policy",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Exclamation);
                if (boxResult == System.Windows.Forms.DialogResult.Yes)
                {
                    // The finally block restores the normal cursor even when the delete or the
                    // reload throws.
                    Mouse.OverrideCursor = Cursors.Wait;
                    try
                    {
                        m_secRMMSCCM.DeleteSecRMMPolicySet(m_RemovableMediaPolicySetCurrentlySelected.secRMMPolicySetName);
                        // Cleared so the menu actions cannot target the set that was just deleted.
                        m_RemovableMediaPolicySetCurrentlySelected = null;
                        InitializeData();
                    }
                    finally
                    {
                        Mouse.OverrideCursor = null;
                    }
                }
            }
        }

        /// <summary>
        /// Public so the node action RightClickRemovableMediaNodeCreateNewPolicy can call it with
        /// null arguments; the string "Computer" picks the editor's new-set constructor.
        /// </summary>
        public void MenuItemNewComputerPolicy_Click(object sender, RoutedEventArgs e)
        {
            ShowRemovableMediaPolicySetEditorWPFWindow("Computer", false);
            // Reloads the list once more after the reload already done when the editor closes.
            InitializeData();
        }

        private void MenuItemNewUserPolicy_Click(object sender, RoutedEventArgs e)
        {
            ShowRemovableMediaPolicySetEditorWPFWindow("User", false);
            InitializeData();
        }

        /// <summary>
        /// Public and ignores its arguments, so node actions can call it with nulls.
        /// </summary>
        public void MenuItemViewStatusMessagesInExcel_Click(object sender, RoutedEventArgs e)
        {
            ExcelAddIn.CallSecRMMExcelAddIn();
        }

        /// <summary>
        /// The About box is owned by the window that hosts this control.
        /// </summary>
        public void MenuItemAboutSCCMSecRMMConsoleExtension_Click(object sender, RoutedEventArgs e)
        {
            //WPF Version
            AboutBox _AboutSCCMSecRMMConsoleExtension = new AboutBox(Window.GetWindow(this));
            _AboutSCCMSecRMMConsoleExtension.ShowDialog();
        }

        /// <summary>
        /// Takes the console action signature so RightClickDeployment can forward its arguments
        /// unchanged; only the selected set's name and description are passed on.
        /// </summary>
        public void MenuItemDeploy_Click(object sender, ScopeNode scopeNode, Microsoft.ConfigurationManagement.AdminConsole.Schema.ActionDescription action, IResultObject resultObject, PropertyDataUpdated dataUpdatedDelegate, Microsoft.ConfigurationManagement.AdminConsole.Status status)
        {
            if (m_RemovableMediaPolicySetCurrentlySelected != null)
            {
                secRMMSCCMDCMConfigurationBaseline _secRMMSCCMDCMConfigurationBaseline = new secRMMSCCMDCMConfigurationBaseline();
                _secRMMSCCMDCMConfigurationBaseline.CallDeploymentDialog(m_RemovableMediaPolicySetCurrentlySelected.secRMMPolicySetName, m_RemovableMediaPolicySetCurrentlySelected.secRMMPolicySetDescription);
                return;
            }
            else
            {
                // Shown when no row has been picked yet.
                MessageBox.Show("Please select a policy from the list.", "Removable Media Policy", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }
        }
        #endregion

        #region Content Dialog support
        //Dialog
        private void ShowRemovableMediaPolicySetEditorWPFWindow(object object_in, bool boolIsCopy_in)
        {
            // object_in is either a type string ("Computer" or "User") for a new set, or a
            // RemovableMediaPolicySet to edit or copy; boolIsCopy_in only matters for the second
            // form, and null does nothing.
            if (object_in != null)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                RemovableMediaPolicySetEditorUI _RemovableMediaPolicySetEditorUI = null;
                try
                {
                    if (object_in is string)
                    {
                        _RemovableMediaPolicySetEditorUI = new RemovableMediaPolicySetEditorUI((string)object_in);
                    }
                    else if (object_in is RemovableMediaPolicySet)
                    {
                        _RemovableMediaPolicySetEditorUI = new RemovableMediaPolicySetEditorUI((RemovableMediaPolicySet)object_in, boolIsCopy_in);
                    }
                    // Owning the editor by the hosting window keeps the modal dialog over the
                    // console.
                    _RemovableMediaPolicySetEditorUI.Owner = Window.GetWindow(this);
                }
                finally
                {
                    // The wait cursor is removed before ShowDialog, because ShowDialog blocks until
                    // the editor closes, and also when the editor fails to load.
                    Mouse.OverrideCursor = null;
                }
                // ShowDialog blocks until the editor closes; the list is then reloaded however the
                // editor was closed.
                _RemovableMediaPolicySetEditorUI.ShowDialog();
                InitializeData();
            }
        }
        #endregion

        #region other event handlers
        private void CancelSearchButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
    }

    /// <summary>
    /// Row item bound by the ListView; Type holds "Computer" or "User" as set in InitializeData,
    /// and Revision comes from the record's CI version.
    /// </summary>
    public class RemovableMediaPolicySet
    {
        public string secRMMPolicySetName { get; set; }
        public string secRMMPolicySetType { get; set; }
        public string secRMMPolicySetDescription { get; set; }
        public int secRMMPolicySetRevision { get; set; }
    }

}
