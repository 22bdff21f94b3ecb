/*
 * Builds the data provider for a saved data source, chosen by its type and, for SQL, by its name,
 * and reports an unknown type or name in an error box. When a provider is built, the data source's
 * name and connection values are written into the title of the window that contains the given
 * element. The title helpers find that window by walking up the visual tree from any element.
 */
using System;
using System.Windows;
using draroTec;
using secRMMRemovableMediaDashboard;


namespace RemovableMediaChartsUserControl
{
    public static class RemovableMediaDataProviderLoader
    {
        public static RemovableMediaDataProviderInterface GetRemovableMediaDataProvider(DependencyObject DependencyObject_in, SettingsDataSource SettingsDataSource_in)
        {
            // Stays null when the settings are null or the type or name is unknown; the caller
            // gets null and the title is left as it was.
            RemovableMediaDataProviderInterface RemovableMediaDataProviderInterface = null;

            if (SettingsDataSource_in != null)
            {
                // Type strings match exactly and case-sensitively; "wql", for instance, falls to
                // the default branch.
                switch (SettingsDataSource_in.DataSourceType)
                {
                    case "WQL":
                        {
                            // Every WQL data source gets the out-of-console provider, which makes
                            // its own connection from the stored values.
                            RemovableMediaDataProviderInterface = new RemovableMediaDataProviderWQLSCCMOutOfConsole(SettingsDataSource_in);
                            break;
                        }

                    case "SQL":
                        {
                            // SQL data sources are told apart by name, compared with the constant
                            // name each SQL provider class declares.
                            switch (SettingsDataSource_in.DataSourceName)
                            {
                                case RemovableMediaDataProviderSQLSCCM.m_DataSourceNameSQLSCCM:
                                    {
                                        RemovableMediaDataProviderInterface = new RemovableMediaDataProviderSQLSCCM(SettingsDataSource_in);
                                        break;
                                    }
                                case RemovableMediaDataProviderSQLStandalone.m_DataSourceNameSQLStandalone:
                                    {
                                        RemovableMediaDataProviderInterface = new RemovableMediaDataProviderSQLStandalone(SettingsDataSource_in);
                                        break;
                                    }
                                case RemovableMediaDataProviderSQLSCOM.m_DataSourceNameSQLSCOM:
                                    {
                                        RemovableMediaDataProviderInterface = new RemovableMediaDataProviderSQLSCOM(SettingsDataSource_in);
                                        break;
                                    }
                                default:
                                    {
                                        // The error is only shown; the provider stays null and the
                                        // method goes on.
                                        MessageBox.Show(String.Format("RemovableMediaDataProviderInterface: {0} is an unknown DataSource Name.\n" +
                                                                      "Error occured on data type: {1}",
                                                                      SettingsDataSource_in.DataSourceName, SettingsDataSource_in.DataSourceType),
                                                                      RemovableMediaViewModel.m_stringTitleBase, 
                                                                      MessageBoxButton.OK, MessageBoxImage.Error );
                                        break;
                                    }
                            }
                            // Ends the outer SQL case once the inner switch has chosen a provider
                            // or reported the name.
                            break;
                        }

                    case "EventLog":
                        {
                            RemovableMediaDataProviderInterface = new RemovableMediaDataProviderEventLog(SettingsDataSource_in);
                            break;
                        }

                    case "AzureLog":
                        {
                            RemovableMediaDataProviderInterface = new RemovableMediaDataProviderAzureLog(SettingsDataSource_in);
                            break;
                        }

                    default:
                        {
                            MessageBox.Show(String.Format("RemovableMediaDataProviderInterface: {0} is an unknown type.\n" +
                                                          "Error occured on: {1}",
                                                          SettingsDataSource_in.DataSourceType, SettingsDataSource_in.DataSourceName),
                                                          RemovableMediaViewModel.m_stringTitleBase,
                                                          MessageBoxButton.OK, MessageBoxImage.Error);
                            break;
                        }
                }
            }

            // A failed lookup leaves the previous title in place.
            if (RemovableMediaDataProviderInterface != null)
            {
                SetWindowTitleFromDataSource(DependencyObject_in, SettingsDataSource_in);
            }

            return RemovableMediaDataProviderInterface;
        }

        public static void SetWindowTitleFromDataSource(System.Windows.DependencyObject DependencyObject_in,
                                                        SettingsDataSource SettingsDataSource_in)
        {
            Window Window = GetMainWindow(DependencyObject_in);
            if(Window != null)
            {
                // E.g. name "Src", values "host" and "db", additional "Site" give the base title +
                // " - Src: host: db - Site".
                String stringTitle = RemovableMediaViewModel.m_stringTitleBase;

                // A null data source leaves just the base title.
                if (SettingsDataSource_in != null)
                {
                    stringTitle += String.Format(" - {0}: {1}: {2}",
                                                    SettingsDataSource_in.DataSourceName,
                                                    SettingsDataSource_in.ConnectionValue1,
                                                    SettingsDataSource_in.ConnectionValue2);
                    // A null or empty AdditionalValue1 adds no trailing separator.
                    if (!string.IsNullOrEmpty(SettingsDataSource_in.AdditionalValue1))
                    {
                        stringTitle += " - ";
                        stringTitle += SettingsDataSource_in.AdditionalValue1;
                    }
                }

                Window.Title = stringTitle;
            }
        }

        /// <summary>
        /// Returns null when the element is not inside a Window.
        /// </summary>
        public static string GetWindowTitleFromDataSource(System.Windows.DependencyObject DependencyObject_in)
        {
            String stringTitle = null;
            Window Window = GetMainWindow(DependencyObject_in);
            if (Window != null)
            {
                stringTitle = Window.Title;
            }
            return stringTitle;
        }

        // find the main window from any child control
        // http://msdn.microsoft.com/en-us/library/ms753039.aspx
        public static Window GetMainWindow(System.Windows.DependencyObject DependencyObject_in)
        {
            // Reaching the top of the tree without a Window ends the recursion with null.
            if (DependencyObject_in == null)
                return null;
            // An element that is itself a Window is returned; otherwise the search moves to its
            // visual parent, one level per call.
            if (DependencyObject_in is Window)
                return (Window)DependencyObject_in;
            else
                return GetMainWindow(System.Windows.Media.VisualTreeHelper.GetParent(DependencyObject_in));
        }
    }
}
