/*
 * Holds one shared configuration-file setting: a main file name and an optional external file.
 * GetConfigurationFile turns the bare file name into a full path beside the executing assembly
 * when it is not found in the current directory. GetConfigurationFileContents reads whatever path
 * is current at the time of the call. Initialize decides whether an external copy is recorded, and
 * SetConfigurationFileContents writes the main file and then that copy. All state is static, so
 * every caller shares the same paths.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace RemovableMediaChartsUserControl
{
    public sealed class RemovableMediaConfig
    {
        /// <summary>
        /// Created lazily under m_objectLock, so concurrent first calls to Instance get one object.
        /// </summary>
        private static RemovableMediaConfig instance = null;
        private static readonly object m_objectLock = new object();

        /// <summary>
        /// Null means saves go only to the main file.
        /// </summary>
        private static string m_stringConfigExternal = null;
        /// <summary>
        /// Starts as a bare name, which File.Exists resolves against the current working directory
        /// until GetConfigurationFile replaces it with a full path.
        /// </summary>
        private static string m_stringConfigurationDataFileName = @"secRMMRemovableMediaDashboardConfig.xml.config";

        private RemovableMediaConfig() { }

        public static RemovableMediaConfig Instance
        {
            get
            {
                lock (m_objectLock)
                {
                    if (instance == null)
                    {
                        instance = new RemovableMediaConfig();
                    }
                    return instance;
                }
            }
        }

        public string GetConfigurationFile()
        {
            if (!File.Exists(m_stringConfigurationDataFileName))
            {
                var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                string assemblyAbsolutePath = Uri.UnescapeDataString(uriBuilder.Path);
                m_stringConfigurationDataFileName = Path.GetDirectoryName(assemblyAbsolutePath) + "\\" + Path.GetFileName(m_stringConfigurationDataFileName);
            }

            return m_stringConfigurationDataFileName;
        }

        public string GetConfigurationFileContents()
        {
            string stringConfigurationFileContents = null;

            // Returns null when the file is absent.
            if (File.Exists(m_stringConfigurationDataFileName))
            {
                stringConfigurationFileContents = File.ReadAllText(m_stringConfigurationDataFileName);
            }

            return stringConfigurationFileContents;
        }

        public bool Initialize(string stringConfigurationDataFileName_in)
        {
            bool boolRetValue = false;

            // Case-insensitive match against the current main path; naming the main file clears
            // any external copy.
            if (String.Compare(stringConfigurationDataFileName_in, m_stringConfigurationDataFileName, true) == 0)
            {
                m_stringConfigExternal = null;
                boolRetValue = true;
            }
            else
            {
                if (File.Exists(stringConfigurationDataFileName_in))
                {
                    m_stringConfigExternal = stringConfigurationDataFileName_in;
                    boolRetValue = true;
                }
                else
                {
                    // On a missing file the earlier external path is left unchanged and false is
                    // returned.
                    MessageBox.Show(String.Format("Configuration file specified:\n{0}\ndoes not exist.", stringConfigurationDataFileName_in), draroTec.RemovableMediaViewModel.m_stringTitleBase, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            
            return boolRetValue;
        }

        public bool SetConfigurationFileContents(string stringConfigurationFileContents_in)
        {
            bool boolRetValue = SetConfigurationFileContents2(m_stringConfigurationDataFileName, stringConfigurationFileContents_in);

            if (m_stringConfigExternal != null)
            {
                // When an external copy is set, the returned value reflects only this second
                // write; a failure of the first write is shown only by its message box.
                boolRetValue = SetConfigurationFileContents2(m_stringConfigExternal, stringConfigurationFileContents_in);
            }

            return boolRetValue;
        }

        public bool SetConfigurationFileContents2(string stringConfigurationDataFileName_in, string stringConfigurationFileContents_in)
        {
            var boolRetValue = false;
            
            try
            {
                // Creates the file or overwrites it; WriteLine adds a trailing line break to the
                // contents.
                StreamWriter sw = new StreamWriter(stringConfigurationDataFileName_in);
                sw.WriteLine(stringConfigurationFileContents_in);
                sw.Flush();
                sw.Close();
                sw.Dispose();

                boolRetValue = true;
            }
            catch (Exception e)
            {
                // Any exception is reported in a message box and turned into false.
                MessageBox.Show(string.Format("Error saving file {0}\n{1}.", stringConfigurationDataFileName_in, e.Message), draroTec.RemovableMediaViewModel.m_stringTitleBase, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            
            return boolRetValue;
        }
    }
}
