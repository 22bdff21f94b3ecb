using System;
using System.Windows;
using System.Reflection;
using System.Threading;
using System.IO;

namespace RemovableMediaChartsUserControl
{

    /// <summary>
    /// Appends lines in the CM trace log format, one file per writer.
    /// </summary>
    public class CMTraceWriter
    {
        /// <summary>
        /// The CM log type field: 1 information, 2 warning, 3 error.
        /// </summary>
        public enum enumTrace
        {
            INFO = 1,
            INFO_WARNING,
            INFO_ERROR
        }

        private String m_stringLogFile;
        private String m_stringTraceComponent;

        /// <summary>
        /// The lock is static, so writes from every writer in the process are serialized, not only
        /// writes to the same file.
        /// </summary>
        private static ReaderWriterLockSlim _readWriteLock = new ReaderWriterLockSlim();

        public CMTraceWriter(String stringLogFile_in)
        {
            m_stringLogFile = stringLogFile_in;

            // new log every time otherwise you'll have to go into CMTrace and make sure log is not locked
            if (File.Exists(m_stringLogFile))
            {
                File.Delete(m_stringLogFile);
            }

            Initialize(stringLogFile_in);
        }

        /// <summary>
        /// Callers whose identity contains "RemovableMediaDataProvider" are debugged if their data
        /// source's flag or the global flag is set; all other callers depend on the global flag
        /// only. A missing data source is looked up only for the first kind of caller.
        /// </summary>
        public static Boolean ShouldDebug(SettingsDataSource SettingsDataSource_in, String stringIdentityOfCaller_in)
        {
            Boolean boolDebug = false;

            Boolean boolIsDebuggingCallersFromRemovableMediaDataProviders = stringIdentityOfCaller_in.Contains("RemovableMediaDataProvider");

            // use what was passed in first for performance, then if none is provided, and this is one of our classes, get active datasource
            SettingsDataSource SettingsDataSource = SettingsDataSource_in;
            Boolean boolDebugFlag = false;
            // A SettingsWindow is constructed on every call to read the flags.
            SettingsWindow thisSettingsWindow = new SettingsWindow(true, false);
            if (SettingsDataSource == null)
            {
                if (boolIsDebuggingCallersFromRemovableMediaDataProviders)
                {
                    SettingsDataSource = thisSettingsWindow.GetActiveDataSource();
                }
            }

            // at startup, the Settings Ini File is configured for the computer and current data source
            boolDebugFlag = thisSettingsWindow.m_boolDebugFlag;
            // never shown, closed so that it does not keep the application open
            thisSettingsWindow.Close();

            // use the setting of the data source if possible, otherwise use the Debug flag directly if no data source instance is available
            if ((SettingsDataSource != null) && (boolIsDebuggingCallersFromRemovableMediaDataProviders != false))
            {
                if ((SettingsDataSource.boolDebug == true) || (boolDebugFlag == true))
                {
                    boolDebug = true;
                }
            }
            else if (boolDebugFlag == true)
            {
                boolDebug = true;
            }
            return (boolDebug);
        }

        /// <summary>
        /// The log goes in an AdminUILog folder under the parent of the executable's folder when
        /// that folder exists. Otherwise the path is a bare file name, which resolves against the
        /// current directory. "Foo" and "Foo." both become "Foo.log".
        /// </summary>
        public static CMTraceWriter SetupDebug(String stringDebugFileName_in)
        {
            // default to the path of the location of the executable
            String stringLogFile = Directory.GetParent(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).ToString();
                
            stringLogFile += "\\AdminUILog";
            if (Directory.Exists(stringLogFile))
            {
                // if directory exists then add terminating "\\" for saving log file inside that directory
                stringLogFile += @"\";
            }
            else
            {
                // folder not found so set empty string to save log in same directory as executable
                stringLogFile = "";
            }

            // convert incoming debug file path and name into local variable for use in initialization of tracewriter
            stringLogFile += stringDebugFileName_in;
            if (!stringLogFile.EndsWith("."))
            {
                stringLogFile += ".";
            }
            stringLogFile += "log";

            return new CMTraceWriter(stringLogFile);
        }

        private Boolean Initialize(String stringTraceComponent_in)
        {
            Boolean boolSuccess = false;

            // The component is the file name without its extension, so "Foo.log" gives "Foo". The
            // file is created only when missing; the method returns false if the file already
            // exists.
            m_stringTraceComponent = Path.GetFileNameWithoutExtension(stringTraceComponent_in);
            if ((!String.IsNullOrEmpty(m_stringLogFile)) && (File.Exists(m_stringLogFile) == false))
            {
                try
                {
                    using (File.CreateText(m_stringLogFile))
                    {
                    }

                    boolSuccess = true;
                }
                catch(Exception Exception_in)
                {
                    MessageBox.Show(String.Format("Error creating log file: {0}\n{1}", m_stringLogFile, Exception_in.Message), "secRMM SCCM console extension", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }
            }

            return (boolSuccess);
        }

        // arrives as a blog of text for potential multiple CMTrace lines
        public Boolean Write(String Message_in, int intLevel_in)
        {
            // Each write recreates the file if it was deleted in the meantime. Initialize is given
            // the component name, which it passes through GetFileNameWithoutExtension again.
            Boolean boolSuccess = false;

            if (!String.IsNullOrEmpty(Message_in))
            {
                // need to allow for multi-threads, so re-set the log file path and create the file if it does not exist
                Initialize(m_stringTraceComponent);

                // time stamp pieces
                DateTime time = DateTime.Now;
                // The offset is the fixed literal "+000", not the local bias; a stamp looks like
                // 13:05:09.042+000. The type field carries intLevel_in, and callers here pass 1
                // for information and 3 for error.
                String stringTime = time.ToString("HH:mm:ss.fff+000", System.Globalization.CultureInfo.InvariantCulture); // bias was '-000' west for the bias??
                String stringDate = time.ToString("MM-dd-yyyy", System.Globalization.CultureInfo.InvariantCulture);

                // CM log format
                String stringRawLogData = String.Format(@"<![LOG[{0}]LOG]!><time=""{1}"" date=""{2}"" component=""{3}"" context="""" type=""{4}"" thread="""" file="""">", Message_in, stringTime, stringDate, m_stringTraceComponent, intLevel_in);

                // The lock spans open, append and close, so concurrent writes cannot interleave
                // within a line.
                _readWriteLock.EnterWriteLock();
                try
                {
                    using (StreamWriter myfile = File.AppendText(m_stringLogFile))
                    {
                        // Each entry is also echoed to Trace output.
                        System.Diagnostics.Trace.WriteLine(stringRawLogData);

                        // as a single entry per line
                        myfile.WriteLine(stringRawLogData);

                        boolSuccess = true;
                    }
                }
                catch (Exception Exception_in)
                {
                    MessageBox.Show(String.Format("Error writing to log file: {0}\n{1}", m_stringLogFile, Exception_in.Message), "secRMM SCCM console extension", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }
                finally
                {
                    _readWriteLock.ExitWriteLock();
                }
            }

            return (boolSuccess);
        }
    }
}
