/*
 * Lets a user create, copy or edit a removable media policy set: the constructors fill the name,
 * type, description and revision controls and load the set's properties into an
 * secRMMPropertiesSCCMDataSource. SetPolicySetEditorGUIList then turns that data source's ordered
 * dictionary into list rows, shortening multi-line values to a one-line summary and leaving out
 * some keys for User configurations. Double-clicking a row opens an editor form chosen by key
 * name, and each form writes through the shared data source before the list is rebuilt. OK strips
 * and checks the header fields and runs the save on a BackgroundWorker, whose completion handler
 * closes the window or reports the error. Status text goes through the RefreshMessage dependency
 * property by way of ChangeLabel1, which moves the update onto the window's dispatcher thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;
using Privoria.ManagementConsole.SecRMM;

namespace secRMMSCCM2012ConsoleExtension
{
    public partial class RemovableMediaPolicySetEditorUI : Window, INotifyPropertyChanged
    {
        #region dependency properties

        /// <summary>
        /// Status text is stored in this dependency property, whose default is the empty string. A
        /// DependencyObject may only be written on its owning thread, which is why every writer in
        /// this class goes through ChangeLabel1.
        /// </summary>
        public static readonly DependencyProperty RefreshMessageProperty =
            DependencyProperty.Register("RefreshMessage", typeof(string), typeof(RemovableMediaPolicySetEditorUI),
                new PropertyMetadata("", new PropertyChangedCallback(RefreshMessageChanged)));

        public string RefreshMessage
        {
            get { return (string)GetValue(RefreshMessageProperty); }
            set { SetValue(RefreshMessageProperty, value); }
        }

        /// <summary>
        /// Sets RefreshMessage from any thread. On the dispatcher thread the action runs directly.
        /// From another thread Dispatcher.Invoke queues it at DataBind priority and blocks the
        /// caller until it has run. The string is wrapped in a one-element array only to match the
        /// Action&lt;object[]&gt; signature of ChangeLabel1_1.
        /// </summary>
        public void ChangeLabel1(string stringValue_in)
        {
            Action<object[]> actionChangeLabel1 = new Action<object[]>(this.ChangeLabel1_1);
            object[] objectArray1 = new object[1];
            objectArray1[0] = stringValue_in;

            if (this.Dispatcher.CheckAccess())
            {
                actionChangeLabel1(objectArray1);
            }
            else
            {
                System.Diagnostics.Debug.Assert(Dispatcher != null);
                // Invoke, unlike BeginInvoke, returns only after RefreshMessage has been set, so
                // the caller's next step sees the new text.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind, actionChangeLabel1, objectArray1);
            }
        }

        /// <summary>
        /// Reads element 0 back out of the array. The as cast gives null for a non-string element,
        /// and RefreshMessage is then set to null.
        /// </summary>
        private void ChangeLabel1_1(object[] objectArray_in)
        {
            string stringValue = objectArray_in[0] as string;
            this.RefreshMessage = stringValue;
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name only when at least one handler is subscribed.
        /// The trace line is written under the same condition.
        /// </summary>
        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                Trace.WriteLine("NotifyPropertyChanged is not null: " + property);

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Runs for every dependency property change on the window. The base call comes first so
        /// the framework's own change handling still happens. The code then singles out
        /// RefreshMessage changes and reads the new value into a local.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == RemovableMediaPolicySetEditorUI.RefreshMessageProperty)
            {
                string stringRefreshMessage = (string)e.NewValue;
            }
        }
        /// <summary>
        /// Static callback registered in the RefreshMessage metadata. It runs once per change on
        /// any instance, with d being the window whose property changed.
        /// </summary>
        private static void RefreshMessageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string stringRefreshMessage = (string)e.NewValue;
        }

        #endregion

        /// <summary>
        /// Name, type, description and revision form the policy set's header. buttonOK_Click
        /// reloads name, type and description from the controls just before the background save
        /// reads them.
        /// </summary>
        private string m_stringPolicySetName;
        private string m_stringPolicySetType;
        private string m_stringPolicySetDescription;
        private string m_stringPolicySetRevision;
        /// <summary>
        /// Data source shared by the list builder, every editor form and the save. It is created in
        /// InitializeSecRMMProperties and holds OrderedDictionaryOfProperties, the key/value store
        /// shown in the list.
        /// </summary>
        private secRMMPropertiesSCCMDataSource m_secRMMSCCM;
        /// <summary>
        /// True only when an existing set is edited and not copied. VerifyBeforeSave skips the
        /// duplicate-name check when it is true, and the flag is also passed on to the save.
        /// </summary>
        private bool m_boolIsExistingPolicySet;
        /// <summary>
        /// Set at the end of InitializeSecRMMProperties. Until then
        /// ComboBoxComputerOrUserConfig_SelectionChanged does nothing, so selecting the combo item
        /// during construction never reaches m_secRMMSCCM while it is still null.
        /// </summary>
        private Boolean m_boolInitialized;
        /// <summary>
        /// A new worker is created for each save attempt in SaveToSCCM.
        /// </summary>
        private BackgroundWorker m_BackgroundWorker;
        /// <summary>
        /// Created unsignalled with each save and set by backgroundWorkerDoWork once the data
        /// source's save has returned without throwing.
        /// </summary>
        private ManualResetEvent m_ManualResetEvent;

        /// <summary>
        /// Edit-or-copy constructor. In edit mode the name, description and revision are kept and
        /// the name is shown. In copy mode the name is blank so the user must enter a new one, the
        /// description gets a prefix ("USB rules" becomes "Copy of USB rules") and the revision is
        /// "1". The type is kept in both modes.
        /// </summary>
        public RemovableMediaPolicySetEditorUI(RemovableMediaPolicySet RemovableMediaPolicySet_in, bool boolIsCopy_in)
        {
            InitializeComponent();

            if (boolIsCopy_in == false)
            {
                m_stringPolicySetName = RemovableMediaPolicySet_in.secRMMPolicySetName;
                m_stringPolicySetDescription = RemovableMediaPolicySet_in.secRMMPolicySetDescription;
                m_stringPolicySetRevision = RemovableMediaPolicySet_in.secRMMPolicySetRevision.ToString();

                // This has to happen before InitializeSecRMMProperties: a non-empty name box is
                // made read-only there, so an existing set cannot be renamed while in a copy the
                // box stays editable and gets focus.
                textBoxName.Text = m_stringPolicySetName;
            }
            else
            {
                m_stringPolicySetName = "";
                m_stringPolicySetDescription = "Copy of " + RemovableMediaPolicySet_in.secRMMPolicySetDescription;
                m_stringPolicySetRevision = "1";
            }
            m_stringPolicySetType = RemovableMediaPolicySet_in.secRMMPolicySetType;

            textBoxDescription.Text = m_stringPolicySetDescription;
            // The combo is set while m_boolInitialized is still false, so the SelectionChanged
            // this raises is ignored.
            SetComboBoxSecRMMPolicySetType(m_stringPolicySetType);
            labelRevision.Content = m_stringPolicySetRevision;
            // The properties are loaded under the source set's name even in copy mode, so a copy
            // starts with all of the original's values.
            InitializeSecRMMProperties(RemovableMediaPolicySet_in);

            if (boolIsCopy_in == false)
            {
                // Marks this as an existing set, so the save does not require its name to be new.
                m_boolIsExistingPolicySet = true;
                this.ChangeLabel1("Please modify values and click OK to save.");
            }
            else
            {
                m_boolIsExistingPolicySet = false;
                labelRevision.Content = "1";
                this.ChangeLabel1("Please fill in values and click OK to save.");
            }
        }

        /// <summary>
        /// Constructor for a brand-new set of the given type. "User" selects the User configuration
        /// and any other value selects Computer. Null is passed as the set, so the data source is
        /// created without a name and the empty name box gets focus.
        /// </summary>
        public RemovableMediaPolicySetEditorUI(string stringComputerOrUserPolicy_in)
        {
            InitializeComponent();

            m_stringPolicySetType = stringComputerOrUserPolicy_in;
            SetComboBoxSecRMMPolicySetType(stringComputerOrUserPolicy_in);
            InitializeSecRMMProperties(null);

            // Repeats, with the same test, the assignment InitializeSecRMMProperties has just
            // made, so the setting is unchanged.
            if (m_stringPolicySetType == "User")
            {
                m_secRMMSCCM.UserOrComputerSecuritySetting = SecRMMPropertiesBaseDataSource.enumComputerOrUser.User;
            }
            else
            {
                m_secRMMSCCM.UserOrComputerSecuritySetting = SecRMMPropertiesBaseDataSource.enumComputerOrUser.Computer;
            }

            labelRevision.Content = "1";
            this.ChangeLabel1("Please fill in values and click OK to save.");
        }

        /// <summary>
        /// Maps the type string to a combo index. Only an exact, case-sensitive "User" gives index
        /// 1. Null, empty, "Computer" or "user" all give index 0. This relies on the combo's second
        /// item being the User entry.
        /// </summary>
        private void SetComboBoxSecRMMPolicySetType(string stringPolicySetType_in)
        {
            int nIndex = 0;
            if (!string.IsNullOrEmpty(stringPolicySetType_in))
            {
                //if computer or user config
                if (stringPolicySetType_in == "User")
                {
                    nIndex = 1;
                }
            }
            ComboBoxComputerOrUserConfig.SelectedItem = ComboBoxComputerOrUserConfig.Items[nIndex];
        }

        /// <summary>
        /// The order of the steps matters. The name box state depends on text the constructor
        /// already set. The data source gets its user/computer setting before GetSecRMMProperties
        /// loads values. The list is built from those loaded values. The prerequisite check runs
        /// next, and the initialized flag is raised last so that combo changes only act on a ready
        /// data source.
        /// </summary>
        private void InitializeSecRMMProperties(RemovableMediaPolicySet RemovableMediaPolicySet_in)
        {
            if (textBoxName.Text.Length != 0)
            {
                textBoxName.IsReadOnly = true;
            }
            else
            {
                textBoxName.Focus();
            }

            // Passes the set's name, or null for a new set, together with the current type string
            // and the DCM technology value.
            m_secRMMSCCM = new secRMMPropertiesSCCMDataSource(
                (RemovableMediaPolicySet_in == null ? null : RemovableMediaPolicySet_in.secRMMPolicySetName), m_stringPolicySetType,
                secRMMPropertiesSCCMDataSource.SCCMTechnology.DCM);


            if (m_stringPolicySetType == "User")
            {
                m_secRMMSCCM.UserOrComputerSecuritySetting = SecRMMPropertiesBaseDataSource.enumComputerOrUser.User;
            }
            else
            {
                m_secRMMSCCM.UserOrComputerSecuritySetting = SecRMMPropertiesBaseDataSource.enumComputerOrUser.Computer;
            }
            // Fills OrderedDictionaryOfProperties, which SetPolicySetEditorGUIList reads on the
            // next line.
            m_secRMMSCCM.GetSecRMMProperties();

            SetPolicySetEditorGUIList();

            // Runs during construction, before the window is shown, so its message box or command
            // window can appear first.
            CheckForPrerequisites();

            // From here on, a change in the combo updates the data source and rebuilds the list.
            m_boolInitialized = true;
        }

        /// <summary>
        /// Checks two prerequisites: a CLSID key under HKEY_CLASSES_ROOT in the 32-bit registry
        /// view, and vcruntime140.dll in the system directory. InstallPrerequisites is called only
        /// if at least one of them is missing, and it gets a flag for each.
        /// </summary>
        private void CheckForPrerequisites()
        {
            bool boolCOMObjectNotRegistered = false;
            bool boolVCRuntimeNotInstalled = false;

            // Any exception while opening the keys is swallowed and leaves
            // boolCOMObjectNotRegistered false. Only a key that opens as null counts as not
            // registered.
            try
            {
                string CLSID_SecRMMMMCSnapInSelectUsers = @"CLSID\{87B8145E-B20D-42A4-A893-981C4C20D998}";
                // Registry32 reads the 32-bit view of the classes root, which on 64-bit Windows
                // differs from the 64-bit view.
                RegistryKey OurKey = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32);
                RegistryKey rk = OurKey.OpenSubKey(CLSID_SecRMMMMCSnapInSelectUsers);
                if (rk == null)
                {
                    Debug.WriteLine(String.Format("COM view object secRMMMMCSnapInSelectUsers not found {0}", CLSID_SecRMMMMCSnapInSelectUsers));
                    boolCOMObjectNotRegistered = true;
                }
                else
                {
                    rk.Close();
                    rk.Dispose();
                }

                OurKey.Close();
                OurKey.Dispose();
            }
            catch (Exception)
            {
            }
            // Builds the full path from the system directory, for example C:\Windows\system32
            // gives C:\Windows\system32\vcruntime140.dll. A missing file sets the runtime flag.
            var path = String.Format(@"{0}\vcruntime140.dll", Environment.SystemDirectory);
            boolVCRuntimeNotInstalled = !File.Exists(path);

            if (boolCOMObjectNotRegistered || boolVCRuntimeNotInstalled)
            {
                InstallPrerequisites(boolCOMObjectNotRegistered, boolVCRuntimeNotInstalled);
            }
        }

        /// <summary>
        /// If Install2.cmd exists in the console extension directory, it is run and no warning is
        /// shown. Otherwise a warning is chosen from the two flags. A failure to start the script
        /// is swallowed, so the dialog carries on either way.
        /// </summary>
        private void InstallPrerequisites(bool boolCOMObjectNotRegistered_in, bool boolVCRuntimeNotInstalled_in)
        {
            string stringConsoleExtensionDirectory = secRMMAssemblyHelper.GetSecRMMSCCMConsoleExtensionDirectory();

            string stringCommandFile = stringConsoleExtensionDirectory + @"\" + @"Install2.cmd";
            if (File.Exists(stringCommandFile))
            {
                try
                {
                    // The path is quoted so that a directory with spaces survives cmd /c.
                    // Process.Start returns without waiting, so the editor keeps loading while the
                    // script runs.
                    System.Diagnostics.Process.Start("cmd.exe", " /c " + "\"" + stringCommandFile + "\"");
                }
                catch (Exception)
                {
                }
            }
            else
            {
                string stringErrorMessage = null;
                // The branches are tested in order. Both flags true gives the combined warning.
                // For example, an unregistered COM object with the runtime present gives only the
                // second warning.
                if ((boolCOMObjectNotRegistered_in == true) && (boolVCRuntimeNotInstalled_in != false))
                {
                    stringErrorMessage = "Warning:\nCOM object secRMMMMCSnapInSelectUsers.dll is not registered and\nThe Microsoft VC Runtime is not installed.\nSome of the helper dialogs will not be enabled.";
                }
                else if (boolCOMObjectNotRegistered_in == true)
                {
                    stringErrorMessage = "Warning:\nCOM object secRMMMMCSnapInSelectUsers.dll is not registered\nSome of the helper dialogs for selecting users will not be enabled.";
                }
                else if (boolVCRuntimeNotInstalled_in == true)
                {
                    stringErrorMessage = "Warning:\nThe Microsoft VC Runtime is not installed.\nSome of the helper dialogs will not be enabled.";
                }
                // The null check covers a call with both flags false, which would leave no message
                // and show no box.
                if (string.IsNullOrEmpty(stringErrorMessage) == false)
                {
                    MessageBox.Show(stringErrorMessage, "secRMM SCCM Console Extension",
              MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch. Each dictionary entry is read in order, and null and
        /// "-1" are normalized. Multi-line values of the structured keys are shortened to a
        /// one-line summary. SCCMConnection, SNMP, SendEmail and Syslog are left out for User
        /// configurations. The result is bound as a new list. Any exception is shown in a message
        /// box, and the previously bound rows stay.
        /// </summary>
        private void SetPolicySetEditorGUIList()
        {
            try
            {
                List<RemovableMediaPolicy> listRemovableMediaPolicy = new List<RemovableMediaPolicy>();
                // The cast gives separate Key and Value access. Both are cast to string, so a
                // non-string entry throws and ends up in the catch below.
                IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    string stringKey = (string)iEnumerator.Key;
                    string stringValue = (string)iEnumerator.Value;
                    bool boolSkip = false;
                    // Null becomes "" so the splits and the decoder always get a string. A whole
                    // value of "-1" is shown as "on".
                    if (stringValue == null)
                    {
                        stringValue = "";
                    }
                    if (stringValue == "-1")
                    {
                        stringValue = "on";
                    }
                    // The decoder runs here on the normalized value and again at the add step on
                    // the shortened value. Both calls pass the key and a caller label.
                    stringValue = secRMMEncoderHelper.Decoder(stringKey, stringValue, "RemovableMediaPolicySetEditorUI.SetPolicySetEditorGUIList");
                    // For a Computer configuration only the first line (the endpoint) is kept, for
                    // example "srv\nsettings" becomes "srv". For a User configuration the row is
                    // skipped. Split with StringSplitOptions.None always returns at least one
                    // element, so sp[0] exists.
                    if (stringKey == "SCCMConnection")
                    {
                        if (((ComboBoxItem)ComboBoxComputerOrUserConfig.SelectedValue).Content.ToString() != "User")
                        {
                            if ((string.IsNullOrEmpty(stringValue) == false) && (stringValue.Length != 0))
                            {
                                string[] sp = stringValue.Split(new string[] { "\n" }, StringSplitOptions.None); 
                                if (sp.Length != 0)
                                {
                                    //strip off Settings ({Throttle syndication services on})
                                    stringValue = sp[0]; //Endpoint
                                }
                            }
                        }
                        else
                        {
                            boolSkip = true;
                        }
                    }
                    // Joins up to the first three lines with ", ", leaving out empty lines and
                    // showing "-1" as "on". On the second line, anything from "({" onward is cut
                    // off when "({" is not at position 0. Example: "-1\nsrv({x})\nfoo\nbar"
                    // becomes "on, srv, foo", and "bar" is dropped.
                    if (stringKey == "EnableRMS")
                    {
                        if ((string.IsNullOrEmpty(stringValue) == false) && (stringValue.Length != 0))
                        {
                            string[] sp = stringValue.Split(new string[] { "\n" }, StringSplitOptions.None);
                            if (sp.Length != 0)
                            {
                                string stringDisplay = "";
                                for (int nIndex = 0; nIndex < sp.Length; nIndex++)
                                {
                                    if ((string.IsNullOrEmpty(sp[nIndex]) == false) && (sp[nIndex].Length != 0))
                                    {
                                        if (nIndex == 1)
                                        {
                                            int nIndexOfSettings = sp[nIndex].IndexOf("({");
                                            if (nIndexOfSettings > 0)
                                            {
                                                sp[nIndex] = sp[nIndex].Substring(0, nIndexOfSettings);
                                            }
                                        }
                                        if (stringDisplay.Length != 0)
                                        {
                                            stringDisplay += ", ";
                                        }
                                        if (sp[nIndex] == "-1")
                                        {
                                            sp[nIndex] = "on";
                                        }
                                        stringDisplay += sp[nIndex];
                                    }
                                    // The loop stops after index 2 even if that line was empty, so
                                    // lines beyond the third never appear.
                                    if (nIndex == 2)
                                    {
                                        break;
                                    }
                                }
                                stringValue = stringDisplay;
                            }
                        }
                    }
                    if (stringKey == "SNMP")
                    {
                        if (((ComboBoxItem)ComboBoxComputerOrUserConfig.SelectedValue).Content.ToString() != "User")
                        {
                            if ((string.IsNullOrEmpty(stringValue) == false) && (stringValue.Length != 0))
                            {
                                string[] sp = stringValue.Split(new string[] { "\n" }, StringSplitOptions.None);
                                if ((sp.Length > 3))
                                {
                                    stringValue = sp[2]; //IPAddress
                                }
                            }
                        }
                        else
                        {
                            boolSkip = true;
                        }
                    }
                    // Shows the first line when it is non-empty. An empty first line leaves the
                    // whole multi-line value. User configurations skip the row.
                    if (stringKey == "SendEmail")
                    {
                        if (((ComboBoxItem)ComboBoxComputerOrUserConfig.SelectedValue).Content.ToString() != "User")
                        {
                            if ((string.IsNullOrEmpty(stringValue) == false) && (stringValue.Length != 0))
                            {
                                string[] sp = stringValue.Split(new string[] { "\n" }, StringSplitOptions.None);
                                if ((sp.Length != 0) && (string.IsNullOrEmpty(sp[0]) == false))
                                {
                                    stringValue = sp[0]; //Email address
                                }
                            }
                        }
                        else
                        {
                            boolSkip = true;
                        }
                    }

                    // Same rule as SendEmail: a non-empty first line replaces the value, and User
                    // configurations skip the row.
                    if (stringKey == "Syslog")
                    {
                        if (((ComboBoxItem)ComboBoxComputerOrUserConfig.SelectedValue).Content.ToString() != "User")
                        {
                            if ((string.IsNullOrEmpty(stringValue) == false) && (stringValue.Length != 0))
                            {
                                string[] sp = stringValue.Split(new string[] { "\n" }, StringSplitOptions.None);
                                if ((sp.Length != 0) && (string.IsNullOrEmpty(sp[0]) == false))
                                {
                                    stringValue = sp[0];
                                }
                            }
                        }
                        else
                        {
                            boolSkip = true;
                        }
                    }

                    // Only the first line is shown, with every "-1" inside it replaced by "on".
                    // For example "-1\nextra" becomes "on". An empty first line gives "".
                    if (stringKey == "RequireMDMEnrollment")
                    {
                        if ((string.IsNullOrEmpty(stringValue) == false) && (stringValue.Length != 0))
                        {
                            string[] sp = stringValue.Split(new string[] { "\n" }, StringSplitOptions.None);
                            if (sp.Length != 0)
                            {
                                string stringDisplay = "";
                                int nIndex = 0;// RequireMDMEnrollment
                                if ((string.IsNullOrEmpty(sp[nIndex]) == false) && (sp[nIndex].Length != 0))
                                {
                                    if (sp[nIndex].IndexOf("-1") != -1)
                                    {
                                        sp[nIndex] = sp[nIndex].Replace("-1", "on");
                                    }
                                    stringDisplay += sp[nIndex];
                                }
                                stringValue = stringDisplay;
                            }
                        }
                    }

                    // Only the first line is shown, and an empty first line gives "". The row is
                    // kept for both configurations.
                    if (stringKey == "SendToAzureLog")
                    {
                        if ((string.IsNullOrEmpty(stringValue) == false) && (stringValue.Length != 0))
                        {
                            string[] sp = stringValue.Split(new string[] { "\n" }, StringSplitOptions.None);
                            if (sp.Length != 0)
                            {
                                string stringDisplay = "";
                                int nIndex = 0;// Send To Log, More Options, TagList
                                if ((string.IsNullOrEmpty(sp[nIndex]) == false) && (sp[nIndex].Length != 0))
                                {
                                    stringDisplay += sp[nIndex];
                                }
                                stringValue = stringDisplay;
                            }
                        }
                    }

                    // Same rule as SendToAzureLog: first line only, or "" if it is empty.
                    if (stringKey == "SendToTeams")
                    {
                        if ((string.IsNullOrEmpty(stringValue) == false) && (stringValue.Length != 0))
                        {
                            string[] sp = stringValue.Split(new string[] { "\n" }, StringSplitOptions.None);
                            if (sp.Length != 0)
                            {
                                string stringDisplay = "";
                                int nIndex = 0;// Send To Log, More Options, TagList
                                if ((string.IsNullOrEmpty(sp[nIndex]) == false) && (sp[nIndex].Length != 0))
                                {
                                    stringDisplay += sp[nIndex];
                                }
                                stringValue = stringDisplay;
                            }
                        }
                    }

                    // Shows the first line when it is non-empty, and otherwise keeps the whole
                    // value.
                    if (stringKey == "SendToOpenDxl")
                    {
                        if ((string.IsNullOrEmpty(stringValue) == false) && (stringValue.Length != 0))
                        {
                            string[] sp = stringValue.Split(new string[] { "\n" }, StringSplitOptions.None);
                            if ((sp.Length != 0) && (string.IsNullOrEmpty(sp[0]) == false))
                            {
                                stringValue = sp[0]; //BrokerCertificate
                            }
                        }
                    }

                    // Skipped keys get no row, so for a User configuration SCCMConnection, SNMP,
                    // SendEmail and Syslog cannot be opened by double-click.
                    if (boolSkip == false)
                    {
                        string stringDecoderValue = null;
                        stringDecoderValue = secRMMEncoderHelper.Decoder(stringKey, stringValue, "RemovableMediaPolicySetEditorUI.SetPolicySetEditorGUIList");
                        listRemovableMediaPolicy.Add(new RemovableMediaPolicy { secRMMPolicyName = stringKey, secRMMPolicyValue = stringDecoderValue });
                    }
                }
                // A plain List does not notify the view of changes, so assigning a new list to
                // ItemsSource is what makes the ListView redraw.
                listView1.ItemsSource = listRemovableMediaPolicy;
            }
            catch (Exception exceptionIn)
            {
                System.Windows.MessageBox.Show(exceptionIn.Message + "\n" + exceptionIn.StackTrace, "RemovableMediaPolicySetEditorUI.SetPolicySetEditorGUIList",
                    MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Expects to be attached to ListViewItem rows, because the cast throws for any other
        /// sender. It only writes a debug line.
        /// </summary>
        private void ListViewRemovableMediaPolicyOnRow_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            ListViewItem listViewItem = (ListViewItem)sender;
            System.Diagnostics.Debug.WriteLine("SecRMM-SCCM-Console-Extension: ListViewRemovableMediaPolicyOnRow_ContextMenuOpening)");
        }

        /// <summary>
        /// Takes the clicked row from the DataContext of the element actually hit. Clicks on
        /// headers or empty space carry no RemovableMediaPolicy and are ignored.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RemovableMediaPolicy RemovableMediaPolicyClicked = ((FrameworkElement)e.OriginalSource).DataContext as RemovableMediaPolicy;
            //RemovableMediaPolicyClicked has valid entry.
            if (RemovableMediaPolicyClicked != null)
            {
                ShowSecRMMPropertyEditorWinFormDialog(ref RemovableMediaPolicyClicked);
            }
        }

        /// <summary>
        /// Picks an editor form by key name. A fixed set of on/off keys gets the checkbox form. The
        /// structured keys get dedicated forms fed with the full stored value. Any other key gets
        /// the text box form. Every form gets m_secRMMSCCM and writes through it. The list is
        /// rebuilt afterwards: after OK for the forms whose result is kept, and always for the
        /// others.
        /// </summary>
        private void ShowSecRMMPropertyEditorWinFormDialog(
            ref RemovableMediaPolicy RemovableMediaPolicy_in
            )
        {
            string stringSecRMMPropertyNameIn = RemovableMediaPolicy_in.secRMMPolicyName;
            // This is the shortened display value built by SetPolicySetEditorGUIList. The
            // structured branches replace it with the raw dictionary value.
            string stringSecRMMPropertyValueIn = RemovableMediaPolicy_in.secRMMPolicyValue;

            System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.DialogResult.Cancel;
            // These sixteen keys use the checkbox form. A new on/off key must be added here, or it
            // falls through to the text box form.
            if ((stringSecRMMPropertyNameIn == "MonitorCDROMAndDVD") ||
                (stringSecRMMPropertyNameIn == "BlockCDROMAndDVDWrites") ||
                (stringSecRMMPropertyNameIn == "MonitorFloppyDrive") ||
                (stringSecRMMPropertyNameIn == "LogWriteDetails") ||
                (stringSecRMMPropertyNameIn == "LogSecurityEventsAsFailures") ||
                (stringSecRMMPropertyNameIn == "FailWriteIfSourceFileUnknown") ||
                (stringSecRMMPropertyNameIn == "PreApproveSafeCopy") ||
                (stringSecRMMPropertyNameIn == "RequireSmartPhoneLogin") ||
                (stringSecRMMPropertyNameIn == "AllowBitLockerOnly") ||
                (stringSecRMMPropertyNameIn == "BlockOfficeMacrosOnDevice") ||
                (stringSecRMMPropertyNameIn == "BlockProgramsOnDevice") ||
                (stringSecRMMPropertyNameIn == "ScanDevice") ||
                (stringSecRMMPropertyNameIn == "RequireSmartCard") ||
                (stringSecRMMPropertyNameIn == "RequireFingerPrint") ||
                (stringSecRMMPropertyNameIn == "DebugSecRMM") ||
                (stringSecRMMPropertyNameIn == "SlowComputer"))
            {
                FormForCheckBoxSecRMMProperties FormForCheckBoxSecRMMProperties_l = new FormForCheckBoxSecRMMProperties(m_secRMMSCCM);
                FormForCheckBoxSecRMMProperties_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                // The result is kept, so the list is refreshed only when this form closes with OK.
                dialogResult = FormForCheckBoxSecRMMProperties_l.ShowDialog();
            }
            else if (stringSecRMMPropertyNameIn == "SCCMConnection")
            {
                try
                {
                    // Looks up the raw multi-line value so the form sees every line and not the
                    // one-line summary. If the key is missing, the displayed value is used
                    // instead.
                    IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                    while (iEnumerator.MoveNext())
                    {
                        string stringKey = (string)iEnumerator.Key;
                        string stringValue = (string)iEnumerator.Value;
                        if (stringKey == "SCCMConnection")
                        {
                            // The raw value is not normalized here, so the form may get null or
                            // "-1" as stored.
                            stringSecRMMPropertyValueIn = stringValue;
                            break;
                        }
                    }

                    FormForSecRMMSCCMConnection FormForSecRMMSCCMConnection_l = new FormForSecRMMSCCMConnection(m_secRMMSCCM);
                    FormForSecRMMSCCMConnection_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                    dialogResult = FormForSecRMMSCCMConnection_l.ShowDialog();
                }
                catch (Exception exceptionIn)
                {
                    System.Windows.MessageBox.Show(exceptionIn.Message + "\n" + exceptionIn.StackTrace, "RemovableMediaPolicySetEditorUI.ShowSecRMMPropertyEditorWinFormDialog",
                        MessageBoxButton.OK);
                }
            }
            else if (stringSecRMMPropertyNameIn == "EnableRMS")
            {
                try
                {
                    IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                    while (iEnumerator.MoveNext())
                    {
                        string stringKey = (string)iEnumerator.Key;
                        string stringValue = (string)iEnumerator.Value;
                        if (stringKey == "EnableRMS")
                        {
                            stringSecRMMPropertyValueIn = stringValue;
                            break;
                        }
                    }

                    FormForSecRMMRMS FormForSecRMMRMS_l = new FormForSecRMMRMS(m_secRMMSCCM);
                    FormForSecRMMRMS_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                    dialogResult = FormForSecRMMRMS_l.ShowDialog();
                }
                catch (Exception exceptionIn)
                {
                    System.Windows.MessageBox.Show(exceptionIn.Message + "\n" + exceptionIn.StackTrace, "RemovableMediaPolicySetEditorUI.ShowSecRMMPropertyEditorWinFormDialog",
                        MessageBoxButton.OK);
                }
            }
            else if (stringSecRMMPropertyNameIn == "SNMP")
            {
                try
                {
                    IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                    while (iEnumerator.MoveNext())
                    {
                        string stringKey = (string)iEnumerator.Key;
                        string stringValue = (string)iEnumerator.Value;
                        if (stringKey == "SNMP")
                        {
                            stringSecRMMPropertyValueIn = stringValue;
                            break;
                        }
                    }

                    FormForSecRMMSNMP FormForSecRMMSNMP_l = new FormForSecRMMSNMP(m_secRMMSCCM);
                    FormForSecRMMSNMP_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                    dialogResult = FormForSecRMMSNMP_l.ShowDialog();
                }
                catch (Exception exceptionIn)
                {
                    System.Windows.MessageBox.Show(exceptionIn.Message + "\n" + exceptionIn.StackTrace, "RemovableMediaPolicySetEditorUI.ShowSecRMMPropertyEditorWinFormDialog",
                        MessageBoxButton.OK);
                }
            }
            else if (stringSecRMMPropertyNameIn == "SendEmail")
            {
                try
                {
                    IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                    while (iEnumerator.MoveNext())
                    {
                        string stringKey = (string)iEnumerator.Key;
                        string stringValue = (string)iEnumerator.Value;
                        if (stringKey == "SendEmail")
                        {
                            stringSecRMMPropertyValueIn = stringValue;
                            break;
                        }
                    }

                    FormForSecRMMEmail FormForSecRMMEmail_l = new FormForSecRMMEmail(m_secRMMSCCM);
                    FormForSecRMMEmail_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                    // The dialog result is not kept, so the list is refreshed whatever button
                    // closed the form. dialogResult stays Cancel, so the shared refresh at the end
                    // does not run a second time.
                    FormForSecRMMEmail_l.ShowDialog();
                    RefreshData();
                }
                catch (Exception exceptionIn)
                {
                    System.Windows.MessageBox.Show(exceptionIn.Message + "\n" + exceptionIn.StackTrace, "RemovableMediaPolicySetEditorUI.ShowSecRMMPropertyEditorWinFormDialog",
                        MessageBoxButton.OK);
                }
            }
            else if (stringSecRMMPropertyNameIn == "Syslog")
            {
                try
                {
                    IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                    while (iEnumerator.MoveNext())
                    {
                        string stringKey = (string)iEnumerator.Key;
                        string stringValue = (string)iEnumerator.Value;
                        if (stringKey == "Syslog")
                        {
                            stringSecRMMPropertyValueIn = stringValue;
                            break;
                        }
                    }

                    FormForSecRMMSyslog FormForSecRMMSyslog_l = new FormForSecRMMSyslog(m_secRMMSCCM);
                    FormForSecRMMSyslog_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                    FormForSecRMMSyslog_l.ShowDialog();
                    RefreshData();
                }
                catch (Exception exceptionIn)
                {
                    System.Windows.MessageBox.Show(exceptionIn.Message + "\n" + exceptionIn.StackTrace, "RemovableMediaPolicySetEditorUI.ShowSecRMMPropertyEditorWinFormDialog",
                        MessageBoxButton.OK);
                }
            }
            else if (stringSecRMMPropertyNameIn == "RequireMDMEnrollment")
            {
                // This branch and the next three have no try/catch, so an exception from the
                // lookup or the form leaves the double-click handler.
                IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    string stringKey = (string)iEnumerator.Key;
                    string stringValue = (string)iEnumerator.Value;
                    if (stringKey == "RequireMDMEnrollment")
                    {
                        stringSecRMMPropertyValueIn = stringValue;
                        break;
                    }
                }

                FormForSecRMMMDM FormForSecRMMMDM_l = new FormForSecRMMMDM(m_secRMMSCCM);
                FormForSecRMMMDM_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                FormForSecRMMMDM_l.ShowDialog();
                RefreshData();
            }
            else if (stringSecRMMPropertyNameIn == "SendToAzureLog")
            {
                IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    string stringKey = (string)iEnumerator.Key;
                    string stringValue = (string)iEnumerator.Value;
                    if (stringKey == "SendToAzureLog")
                    {
                        stringSecRMMPropertyValueIn = stringValue;
                        break;
                    }
                }

                FormForSecRMMAzureLog FormForSecRMMAzureLog_l = new FormForSecRMMAzureLog(m_secRMMSCCM);
                FormForSecRMMAzureLog_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                FormForSecRMMAzureLog_l.ShowDialog();
                RefreshData();
            }
            else if (stringSecRMMPropertyNameIn == "RequireAzureVC")
            {
                IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    string stringKey = (string)iEnumerator.Key;
                    string stringValue = (string)iEnumerator.Value;
                    if (stringKey == "RequireAzureVC")
                    {
                        stringSecRMMPropertyValueIn = stringValue;
                        break;
                    }
                }

                FormForSecRMMRequireAzureVC FormForSecRMMRequireAzureVC_l = new FormForSecRMMRequireAzureVC(m_secRMMSCCM);
                FormForSecRMMRequireAzureVC_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                FormForSecRMMRequireAzureVC_l.ShowDialog();
                RefreshData();
            }
            else if (stringSecRMMPropertyNameIn == "SendToTeams")
            {
                IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    string stringKey = (string)iEnumerator.Key;
                    string stringValue = (string)iEnumerator.Value;
                    if (stringKey == "SendToTeams")
                    {
                        stringSecRMMPropertyValueIn = stringValue;
                        break;
                    }
                }

                FormForSecRMMTeams FormForSecRMMTeams_l = new FormForSecRMMTeams(m_secRMMSCCM);
                FormForSecRMMTeams_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                FormForSecRMMTeams_l.ShowDialog();
                RefreshData();
            }
            else if (stringSecRMMPropertyNameIn == "SendToOpenDxl")
            {
                IDictionaryEnumerator iEnumerator = (IDictionaryEnumerator)m_secRMMSCCM.OrderedDictionaryOfProperties.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    string stringKey = (string)iEnumerator.Key;
                    string stringValue = (string)iEnumerator.Value;
                    if (stringKey == "SendToOpenDxl")
                    {
                        stringSecRMMPropertyValueIn = stringValue;
                        break;
                    }
                }

                FormForSecRMMOpenDxl FormForSecRMMOpenDxl_l = new FormForSecRMMOpenDxl(m_secRMMSCCM);
                FormForSecRMMOpenDxl_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                FormForSecRMMOpenDxl_l.ShowDialog();
                RefreshData();
            }
            else
            {
                // Any key not named above, including ones added to the data source later, is
                // edited as plain text.
                try
                {
                    FormForTextBoxSecRMMProperties FormForTextBoxSecRMMProperties_l = new FormForTextBoxSecRMMProperties(
                        m_secRMMSCCM);
                    FormForTextBoxSecRMMProperties_l.Initialize(stringSecRMMPropertyNameIn, stringSecRMMPropertyValueIn);
                    dialogResult = FormForTextBoxSecRMMProperties_l.ShowDialog();
                }
                catch (Exception exceptionIn)
                {
                    System.Windows.MessageBox.Show(exceptionIn.Message + "\n" + exceptionIn.StackTrace, "RemovableMediaPolicySetEditorUI.ShowSecRMMPropertyEditorWinFormDialog",
                        MessageBoxButton.OK);
                }
            }
            // Only the checkbox, SCCMConnection, EnableRMS, SNMP and text box branches store a
            // result that can be OK here.
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// The single refresh point after edits and combo changes. It rebuilds every row from the
        /// current dictionary.
        /// </summary>
        private void RefreshData()
        {
            SetPolicySetEditorGUIList();
        }

        /// <summary>
        /// After initialization, a change of configuration type updates the data source and
        /// rebuilds the list, which changes which keys are skipped. This test ignores case, while
        /// the list builder compares the selected content with an exact "User".
        /// </summary>
        private void ComboBoxComputerOrUserConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_boolInitialized)
            {
                //User may enter a new policy set and choose the type of policy.
                //On Save change UserOrComputerSecuritySetting.
                //if computer or user config
                if (((ComboBoxItem)ComboBoxComputerOrUserConfig.SelectedItem).Content.ToString().
  Equals("User", StringComparison.CurrentCultureIgnoreCase))
                {
                    m_secRMMSCCM.UserOrComputerSecuritySetting = SecRMMPropertiesBaseDataSource.enumComputerOrUser.User;
                }
                else
                {
                    m_secRMMSCCM.UserOrComputerSecuritySetting = SecRMMPropertiesBaseDataSource.enumComputerOrUser.Computer;
                }
                RefreshData();
            }
        }

        /// <summary>
        /// Removes every occurrence of each of the eight characters. For example "Dept.A;USB"
        /// becomes "DeptAUSB", and a name made only of such characters becomes "".
        /// </summary>
        private void validatePolicySetName(ref string string_in)
        {
            List<string> list = new List<string>() { "@", ",", ".", ";", "'", "<", ">", "&" };
            foreach(string item in list)
            {
                string_in = string_in.Replace(item, string.Empty);
            }
        }

        /// <summary>
        /// Reads the name, type and description from the controls, strips the listed characters,
        /// shows a wait cursor and validates. On success the save starts in the background and the
        /// cursor stays until backgroundWorkerCompleted clears it. On failure the cursor is cleared
        /// here.
        /// </summary>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            //Force binding with this DataContext
            this.DataContext = this;

            // VerifyBeforeSave checks this stripped name, the one saved, for emptiness and
            // duplicates.
            m_stringPolicySetName = textBoxName.Text.Trim();
            // If the name is only stripped characters, it becomes empty and is then refused as a
            // missing name.
            validatePolicySetName(ref m_stringPolicySetName);

            // The saved type is the combo item's text as displayed, not the value set when the
            // window opened.
            m_stringPolicySetType = ((ComboBoxItem)ComboBoxComputerOrUserConfig.SelectedValue).Content.ToString();
            m_stringPolicySetDescription = textBoxDescription.Text;
            // The description gets the same stripping, so "a, b." becomes "a b".
            validatePolicySetName(ref m_stringPolicySetDescription);

            // OverrideCursor applies to the whole application until it is set back to null.
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            if (VerifyBeforeSave(ref e))
            {
                this.ChangeLabel1("Saving...");
                SaveToSCCM();
            }
            else
            {
                Mouse.OverrideCursor = null;
                // Shown after any failed check, in addition to whichever message box
                // VerifyBeforeSave displayed.
                this.ChangeLabel1("Please specify at least one property value.");
            }
        }

        /// <summary>
        /// Runs three checks in order: at least one property value that is not blank, a name that
        /// is not blank, and, for a new or copied set, a name not already among the sets returned
        /// by GetsecRMMPolicySets. Each failure shows a message, marks the click as handled and
        /// returns false. For example, all values "" or "  " give nItems 0 and the first message.
        /// </summary>
        private bool VerifyBeforeSave(ref RoutedEventArgs eIn)
        {
            bool boolResult = false;

            //Check at least one item

            int nItems = 0;
            foreach (KeyValuePair<string,string> keyValuePair in m_secRMMSCCM.OrderedDictionaryOfProperties)
            {
                string value = keyValuePair.Value;
                // Whitespace-only values, such as "   ", are not counted as set.
                if ((string.IsNullOrEmpty(value) == false) && (string.IsNullOrWhiteSpace(value) == false))
                {
                    nItems++;
                }
            }
            if (nItems > 0)
            {
                //check if Name textbox has info
                string stringName = m_stringPolicySetName;
                if ((string.IsNullOrEmpty(stringName) == false) && (string.IsNullOrWhiteSpace(stringName) == false))
                {
                    if (m_boolIsExistingPolicySet == false)
                    {
                        secRMMSCCM secRMMSCCM = new secRMMSCCM();
                        //Check if exists already
                        var l_DictionaryPolicySets = secRMMSCCM.GetsecRMMPolicySets();
                        // Whether "Rules" and "rules" count as the same name depends on the
                        // comparer of the dictionary GetsecRMMPolicySets returns.
                        if (l_DictionaryPolicySets.ContainsKey(stringName) == false)
                        {
                            boolResult = true;
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("A 'Removable Media Policy' with\nthe name " + stringName + "\nalready exists.\nPlease specify a different name.");
                            //Cancel
                            eIn.Handled = true;
                        }
                    }
                    else
                    {
                        // An existing set keeps its read-only name, so no uniqueness lookup is
                        // made.
                        boolResult = true;
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Please specify a name for the 'Removable Media Policy'");
                    textBoxName.Focus();
                    //Cancel
                    eIn.Handled = true;
                }
            }
            else
            {
                System.Windows.MessageBox.Show("A 'Save' operation was not performed for this 'Removable Media Policy' because\nyou did not specify any property values.\n" +
"Please specify at least one property value.");
                //Cancel
                eIn.Handled = true;
            }
            return boolResult;
        }

        /// <summary>
        /// Creates a new worker and reset event for each attempt, wires the three handlers and
        /// starts the work. It returns at once with its initial false. The outcome arrives later
        /// through backgroundWorkerCompleted.
        /// </summary>
        private bool SaveToSCCM()
        {
            bool boolResult = false;

            m_BackgroundWorker = new BackgroundWorker();
            // Required for the ReportProgress call in backgroundWorkerDoWork, which would
            // otherwise throw.
            m_BackgroundWorker.WorkerReportsProgress = true;
            m_BackgroundWorker.WorkerSupportsCancellation = true;
            m_BackgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorkerDoWork);
            m_BackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorkerProgressChanged);
            m_BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerCompleted);
            m_ManualResetEvent = new ManualResetEvent(false);

            // Started from the UI thread, so ProgressChanged and RunWorkerCompleted are raised
            // back on that thread.
            m_BackgroundWorker.RunWorkerAsync();
            return boolResult;
        }

        /// <summary>
        /// Runs on a thread-pool thread and must not touch controls. The fields it reads were set
        /// in buttonOK_Click before the start. The worker is passed on so the save can report
        /// progress. An exception ends the work early and reaches the completion handler as
        /// e.Error, with the event left unset.
        /// </summary>
        private void backgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker backgroundWorkerSender = sender as BackgroundWorker;
            // Goes through backgroundWorkerProgressChanged, which puts "Saving..." in the status
            // text.
            backgroundWorkerSender.ReportProgress(0, "Saving...");
            m_secRMMSCCM.SaveToSCCM(m_stringPolicySetName, m_stringPolicySetType, m_stringPolicySetDescription,
                m_boolIsExistingPolicySet, true, backgroundWorkerSender);
            // Reached only when the data source's save returns without throwing.
            m_ManualResetEvent.Set();
            e.Result = 0;
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that called RunWorkerAsync, here the UI
        /// thread, so ChangeLabel1 takes its direct path.
        /// </summary>
        private void backgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string stringMessage = (string)e.UserState;
            Trace.WriteLine(String.Format("backgroundWorkerProgressChanged: {0}", stringMessage));
            this.ChangeLabel1(stringMessage);
        }

        /// <summary>
        /// A completed save closes the dialog with DialogResult true; a failed one is reported and
        /// leaves the dialog open with its values. Setting DialogResult is only valid when the
        /// window was opened with ShowDialog.
        /// </summary>
        private void backgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Uses the sender, which is the same worker stored in m_BackgroundWorker, to remove
            // the DoWork handler added in SaveToSCCM.
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;
            backgroundWorker.DoWork -= new DoWorkEventHandler(backgroundWorkerDoWork);
            // The wait cursor from buttonOK_Click is cleared in both outcomes, before any message
            // box appears.
            System.Windows.Input.Mouse.OverrideCursor = null;

            if (e.Error != null)
            {
                // Only the exception's message is shown. The header fields and property values
                // stay as they are, so clicking OK again retries with them.
                System.Windows.MessageBox.Show("The 'Removable Media Policy' was not saved.\nError:\n" + e.Error.Message);
                this.ChangeLabel1("Not saved. Please click OK to try again.");
                return;
            }
            this.DialogResult = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
