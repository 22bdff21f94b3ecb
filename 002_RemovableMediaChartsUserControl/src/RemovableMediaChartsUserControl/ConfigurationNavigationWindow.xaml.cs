/*
 * Opens a configuration dialog for one data source row. Reflection turns the row into a settings
 * object, decrypting the stored password, and a copy is kept as the original. The data source type
 * picks the page function to navigate to; when loading completes, the page receives the settings
 * object and a return callback. A returned result becomes the modified settings, its fields are
 * compared with the original to set the changed flag, and the dialog closes with a true result; a
 * cancel closes it without one.
 */
using Privoria.ManagementConsole.SecRMM;
using draroTec;
using System;
using System.Data;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace RemovableMediaChartsUserControl
{
    public partial class ConfigurationNavigationWindow : NavigationWindow
    {
        /// <summary>
        /// Picks the page in CreatePageFunction; it stays null when a blank type is passed, and
        /// then no page is created.
        /// </summary>
        private string m_stringDataSourceType;

        private SettingsDataSource _m_SettingsDataSourceOriginal;
        /// <summary>
        /// Snapshot taken in the constructor before any editing, used only as the baseline in
        /// DidConfigurationChange.
        /// </summary>
        public SettingsDataSource m_SettingsDataSourceOriginal
        {
            get { return _m_SettingsDataSourceOriginal; }
            set { _m_SettingsDataSourceOriginal = value; }
        }

        private SettingsDataSource _m_SettingsDataSourceModified;
        /// <summary>
        /// Set from the page's result in PageFunction_Return; null until the user confirms.
        /// </summary>
        public SettingsDataSource m_SettingsDataSourceModified
        {
            get { return _m_SettingsDataSourceModified; }
            set { _m_SettingsDataSourceModified = value; }
        }

        /// <summary>
        /// Starts false and is only ever set to true, by DidConfigurationChange after a confirmed
        /// return.
        /// </summary>
        public bool m_boolConfigurationChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationNavigationWindow(string stringDataSourceType_in, DataRow DataRow_in)
        {
            InitializeComponent();

            if(!string.IsNullOrEmpty(stringDataSourceType_in))
            {
                this.m_stringDataSourceType = stringDataSourceType_in;
                // The object built here becomes both the window's DataContext and the navigation
                // extra data, so the page edits this same instance while the original stays
                // separate.
                SettingsDataSource DataSourceFromXML = ConfigurationNavigationWindow.ToObject<SettingsDataSource>(DataRow_in);

                // To enable us to check if user changed anything if he presses Apply or Esc, we will have to make a copy here
                // Modified values will be stored in _m_SettingsDataSourceModified
                this.m_SettingsDataSourceOriginal = DataSourceFromXML.ShallowCopy();

                this.DataContext = DataSourceFromXML;
                CreatePageFunction(DataRow_in, DataSourceFromXML);
            }
            else
            {
                // With no type nothing else is initialised: no original copy, no DataContext and
                // no page.
                MessageBox.Show("DataSourceType is blank or null.", RemovableMediaViewModel.m_stringTitleBase, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Create the page function that will allow us to verify the inputs
        /// </summary>
        /// <param name="DataRow_in"></param>
        /// <param name="SettingsDataSource_in"></param>
        public void CreatePageFunction(DataRow DataRow_in, SettingsDataSource SettingsDataSource_in)
        {
            // Asynchronously initialize pages ( Do not add any objects in the user interface object tree in the page loaded event handler before the loading process has completed. )
            NavigationService.LoadCompleted += NavigationService_LoadCompleted;

            ConfigurationPageFunctionBaseClass<SettingsDataSource> ConfigurationPageFunctionBaseClassReturn = null;
            // Only these four names are recognised and the match is case-sensitive, so 'sql' falls
            // to the default message and no navigation happens.
            switch (m_stringDataSourceType)
            {
                case "WQL":
                    ConfigurationPageFunctionBaseClassReturn = new ConfigurationWQLPageFunction1();
                    break;
                // SQL, EventLog and AzureLog pages get their password box prefilled with the
                // password decrypted from the row; the WQL page gets no prefill.
                case "SQL":
                    ConfigurationPageFunctionBaseClassReturn = new ConfigurationSQLPageFunction1();
                    ((ConfigurationSQLPageFunction1)(ConfigurationPageFunctionBaseClassReturn)).AuthenticationValue2.Password = SettingsDataSource_in.AuthenticationValue2;
                    break;
                case "EventLog":
                    ConfigurationPageFunctionBaseClassReturn = new ConfigurationEventLogPageFunction1();
                    ((ConfigurationEventLogPageFunction1)(ConfigurationPageFunctionBaseClassReturn)).AuthenticationValue2.Password = SettingsDataSource_in.AuthenticationValue2;
                    break;
                case "AzureLog":
                    ConfigurationPageFunctionBaseClassReturn = new ConfigurationAzureLogPageFunction1();
                    ((ConfigurationAzureLogPageFunction1)(ConfigurationPageFunctionBaseClassReturn)).AuthenticationValue2.Password = SettingsDataSource_in.AuthenticationValue2;
                    break;
                default:
                    MessageBox.Show(string.Format("{0} is an unknown type.", m_stringDataSourceType), RemovableMediaViewModel.m_stringTitleBase, MessageBoxButton.OK, MessageBoxImage.Error);
                    break;
            }

            // Now when navigation request is made, the page function will be constructed
            if (ConfigurationPageFunctionBaseClassReturn != null)
            {
                // The settings object travels as ExtraData and is picked up in
                // NavigationService_LoadCompleted, which was subscribed before this call so it
                // sees this navigation.
                NavigationService.Navigate(ConfigurationPageFunctionBaseClassReturn, SettingsDataSource_in);
            }
        }

        /// <summary>
        /// Since we asynchronously initialize pages, we want to be sure that the page function we pass data to, has been loaded and do not get NullReferenceExceptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavigationService_LoadCompleted(object sender, NavigationEventArgs e)
        {
            // Then, when the page function object is constructed, we pass the data source along to the PageFunction instance
            ConfigurationPageFunctionBaseClass<SettingsDataSource> ConfigurationPageFunctionBaseClassReturn = null;
            // e.Content is cast directly, so every page loaded in this window is expected to
            // derive from the configuration page function base.
            if (e != null)
            {
                ConfigurationPageFunctionBaseClassReturn = (ConfigurationPageFunctionBaseClass<SettingsDataSource>)e.Content;
            }
            if (ConfigurationPageFunctionBaseClassReturn != null)
            {
                // After these two assignments the page's OK and Cancel handlers have a settings
                // object to edit and a callback that lands in PageFunction_Return.
                ConfigurationPageFunctionBaseClassReturn.m_SettingsDataSource = (SettingsDataSource)e.ExtraData;
                ConfigurationPageFunctionBaseClassReturn.m_PageFunctionReturnDelegate = this.PageFunction_Return;
            }
        }

        private void NavigationWindow_LoadCompleted(object sender, NavigationEventArgs e)
        {
            // Copies the window's DataContext onto the loaded page so its bindings see the
            // settings object, then lets the window fit its height to the page.
            this.UpdateFrameDataContext(sender, e);
            this.SizeToContent = System.Windows.SizeToContent.Height;
        }

        private void UpdateFrameDataContext(object sender, NavigationEventArgs e)
        {
            // Content that is not a FrameworkElement is left alone.
            FrameworkElement frameworkElement = this.Content as FrameworkElement;

            if (frameworkElement != null)
            {
                frameworkElement.DataContext = this.DataContext;
            }
        }

        private void PageFunction_Return(object sender, ReturnEventArgs<SettingsDataSource> e)
        {
            // A cancel from the page passes null event args, so the result stays null and the
            // window closes without setting DialogResult.
            SettingsDataSource SettingsDataSourceReturn = null;
            if (e != null)
            {
                // Only when we return do we store the values
                SettingsDataSourceReturn = e.Result;
            }

            if (SettingsDataSourceReturn != null)
            {
                this._m_SettingsDataSourceModified = SettingsDataSourceReturn;

                this.DidConfigurationChange();

                // Setting DialogResult requires the window to have been opened with ShowDialog;
                // otherwise WPF throws InvalidOperationException.
                this.DialogResult = true;
            }
            
            // Runs on both paths, so the window closes whether the page returned settings or
            // cancelled.
            this.Close();
        }

        private bool DidConfigurationChange()
        {
            // If either snapshot is null the flag is left as it was.
            if (this.m_SettingsDataSourceOriginal != null && this.m_SettingsDataSourceModified != null)
            {
                // The else-if chain stops at the first differing field; for example, with
                // boolActive equal but ConnectionValue1 'a' versus 'b', the flag is set and the
                // remaining five checks are skipped.
                if(this.m_SettingsDataSourceOriginal.boolActive != this.m_SettingsDataSourceModified.boolActive)
                {
                    this.m_boolConfigurationChanged = true;
                }
                else if (this.m_SettingsDataSourceOriginal.ConnectionValue1 != this.m_SettingsDataSourceModified.ConnectionValue1)
                {
                    this.m_boolConfigurationChanged = true;
                }
                else if (this.m_SettingsDataSourceOriginal.ConnectionValue2 != this.m_SettingsDataSourceModified.ConnectionValue2)
                {
                    this.m_boolConfigurationChanged = true;
                }
                else if (this.m_SettingsDataSourceOriginal.AuthenticationValue1 != this.m_SettingsDataSourceModified.AuthenticationValue1)
                {
                    this.m_boolConfigurationChanged = true;
                }
                else if (this.m_SettingsDataSourceOriginal.AuthenticationValue2 != this.m_SettingsDataSourceModified.AuthenticationValue2)
                {
                    this.m_boolConfigurationChanged = true;
                }
                else if (this.m_SettingsDataSourceOriginal.AdditionalValue1 != this.m_SettingsDataSourceModified.AdditionalValue1)
                {
                    this.m_boolConfigurationChanged = true;
                }
                else if (this.m_SettingsDataSourceOriginal.boolDebug != this.m_SettingsDataSourceModified.boolDebug)
                {
                    this.m_boolConfigurationChanged = true;
                }
            }

            // The result is also kept in m_boolConfigurationChanged, which matters because
            // PageFunction_Return ignores this return value.
            return this.m_boolConfigurationChanged;
        }

        /// <summary>
        /// Builds a T from a DataRow by matching each column name to a public property of T, or
        /// failing that a public field, with the same case-sensitive name. Columns matching neither
        /// are ignored, and DBNull values leave the member at its default.
        /// </summary>
        public static T ToObject<T>(DataRow DataRow_in) where T : new()
        {
            T GenericTypeReturn = new T();
            foreach (DataColumn DataColumnCurrent in DataRow_in.Table.Columns)
            {
                if (DataRow_in[DataColumnCurrent] != DBNull.Value)
                {
                    if (GenericTypeReturn.GetType().GetProperty(DataColumnCurrent.ColumnName) != null)
                    {
                        // Convert.ChangeType throws on values it cannot convert, for example 'abc'
                        // for a bool property, and the exception leaves ToObject; the string
                        // 'True' becomes true.
                        object oPropertyValue = Convert.ChangeType(DataRow_in[DataColumnCurrent], GenericTypeReturn.GetType().GetProperty(DataColumnCurrent.ColumnName).PropertyType);
                        // We want to Decrypt AuthenticationValue2
                        if(GenericTypeReturn.GetType().GetProperty(DataColumnCurrent.ColumnName).Name != "AuthenticationValue2")
                        {
                            GenericTypeReturn.GetType().GetProperty(DataColumnCurrent.ColumnName).SetValue(GenericTypeReturn, oPropertyValue, null);
                        }
                        else
                        {
                            // The cast assumes AuthenticationValue2 is a string property; an empty
                            // stored value is not decrypted and leaves the property at its
                            // default.
                            string stringEncrypted = (string)oPropertyValue;
                            if (!string.IsNullOrEmpty(stringEncrypted))
                            {
                                string stringDecrypted = ConfigurationNavigationWindow.Decrypt(stringEncrypted);
                                GenericTypeReturn.GetType().GetProperty(DataColumnCurrent.ColumnName).SetValue(GenericTypeReturn, stringDecrypted, null);
                            }
                        }
                    }
                    else
                    {
                        if (GenericTypeReturn.GetType().GetField(DataColumnCurrent.ColumnName) != null)
                        {
                            // Fields follow the same conversion rule as properties but get no
                            // decryption.
                            object oFieldValue = Convert.ChangeType(DataRow_in[DataColumnCurrent], GenericTypeReturn.GetType().GetField(DataColumnCurrent.ColumnName).FieldType);
                            GenericTypeReturn.GetType().GetField(DataColumnCurrent.ColumnName).SetValue(GenericTypeReturn, oFieldValue);
                        }
                    }
                }
            }
            return GenericTypeReturn;
        }

        private static string Decrypt(string string_in)
        {
            // A new SecRMMFormBaseClass is created per call only to reach its Decrypt method;
            // GetSecureString uses the same class's Encrypt when saving.
            SecRMMFormBaseClass SecRMMFormBaseClassDecrypt = new SecRMMFormBaseClass();
            string stringDecrypted = SecRMMFormBaseClassDecrypt.Decrypt(string_in);

            return stringDecrypted;
        }
    }
}
