/*
 * Helps the console extension find its own files at run time. AddResolveEventHandler hooks the
 * domain's AssemblyResolve event once per process. It also makes sure the message DLL sits in the
 * console's bin\i386\00000409 folder, copying it from the extension folder when it is absent. When
 * the runtime cannot find an assembly, ResolveEventHandler reduces the requested name to its
 * simple name. FindAndLoadAssembly then looks for name.dll beside this assembly first, and after
 * that in a bin folder four levels above it. Every path starts from the directory of the executing
 * assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace secRMMSCCM2012ConsoleExtension
{
    public static class secRMMAssemblyHelper
    {
        /// <summary>
        /// Set before the handler is attached, so later calls skip registration. Nothing ever
        /// resets it.
        /// </summary>
        private static bool m_boolAssemblyResolveCalled = false;

        /// <summary>
        /// Returns the folder that holds the executing assembly. It returns null when the location
        /// is empty, when the folder does not exist, or when any exception is thrown while reading
        /// it.
        /// </summary>
        public static string GetSecRMMSCCMConsoleExtensionDirectory()
        {
            string stringDirectory = null;
            try
            {
                string stringExecutingAssemblyLocation = Assembly.GetExecutingAssembly().Location;
                if (!String.IsNullOrEmpty(stringExecutingAssemblyLocation))
                {
                    string stringExecutingAssemblyLocationDirectory = Path.GetDirectoryName(stringExecutingAssemblyLocation);

                    if (Directory.Exists(stringExecutingAssemblyLocationDirectory))
                    {
                        stringDirectory = stringExecutingAssemblyLocationDirectory;
                    }
                }
            }
            catch (Exception Exception)
            {
                string stringException = Exception.Message;
            }
            return (stringDirectory);
        }
        #region ResolveEventHandling
        public static void AddResolveEventHandler()
        {
            if (!m_boolAssemblyResolveCalled)
            {
                m_boolAssemblyResolveCalled = true;
                // Removing the handler before adding it keeps it from being attached twice.
                // Removing a handler that is not attached does nothing.
                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(ResolveEventHandler);
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveEventHandler);
            }
            // The flag stores the check's result. A failed copy is therefore retried on the next
            // call, while a success stops any further checks.
            if (!m_boolCheckedForSecRMMSCCMMsgsDll)
            {
                m_boolCheckedForSecRMMSCCMMsgsDll = CheckForSecRMMSCCMMsgsDll();
            }
        }
        static private string GetSCCMConsoleRootPath()
        {
            string stringFound = null;
            string stringSecRMMSCCMConsoleExtensionDirectory = GetSecRMMSCCMConsoleExtensionDirectory();
            if (!String.IsNullOrEmpty(stringSecRMMSCCMConsoleExtensionDirectory))
            {
                // The match is case-sensitive and the first occurrence wins, and the cut keeps the
                // marker. For C:\CM\AdminConsole\bin\X the root is C:\CM\AdminConsole. A directory
                // without the marker gives null.
                string stringSearch = "\\AdminConsole";
                int Int32Index = stringSecRMMSCCMConsoleExtensionDirectory.IndexOf(stringSearch);
                if (Int32Index != -1)
                {
                    int Int32StartPos = Int32Index + stringSearch.Length;
                    stringFound = stringSecRMMSCCMConsoleExtensionDirectory.Substring(0, Int32StartPos);
                }
            }
            return (stringFound);
        }
        /// <summary>
        /// One file name serves the source path, the target path and the existence check.
        /// </summary>
        static string m_stringSecRMMSCCMMsgsDll = "secRMMSCCMMsgs.dll";
        static private string GetSCCMConsoleMsgsPath()
        {
            string stringFound = null;
            string stringSCCMConsoleRootPath = GetSCCMConsoleRootPath();
            if (!String.IsNullOrEmpty(stringSCCMConsoleRootPath))
            {
                // This code never creates the folder, so if it is missing the result is null and
                // no copy is attempted.
                stringFound = String.Format("{0}\\bin\\i386\\00000409", stringSCCMConsoleRootPath);
                if (!Directory.Exists(stringFound))
                {
                    stringFound = null;
                }
            }
            return (stringFound);
        }
        /// <summary>
        /// Copies the message DLL from the extension folder into the given folder and reports
        /// whether the target file exists afterwards. A file already at the target therefore counts
        /// as success even when this copy failed. A missing source returns false without showing
        /// anything.
        /// </summary>
        static private bool CopySecRMMSCCMMsgsDll(string stringSCCMConsoleMsgsPath_in)
        {
            bool boolDirectorySucceeded = false;
            string stringConsoleAssemblyPath = GetSecRMMSCCMConsoleExtensionDirectory();
            string stringSource = String.Format("{0}\\{1}", stringConsoleAssemblyPath, m_stringSecRMMSCCMMsgsDll);
            string stringTarget = String.Format("{0}\\{1}", stringSCCMConsoleMsgsPath_in, m_stringSecRMMSCCMMsgsDll);

            if (File.Exists(stringSource))
            {
                string stringMessageException = String.Empty;

                try
                {
                    // File.Copy is called without overwrite, so an existing target raises
                    // IOException. The catches list derived types before their bases, as C#'s
                    // catch ordering requires. Any exception type not listed propagates to the
                    // caller.
                    File.Copy(stringSource, stringTarget);
                }
                catch (UnauthorizedAccessException UnauthorizedAccessException)
                {
                    stringMessageException = UnauthorizedAccessException.Message;
                }
                catch (ArgumentNullException ArgumentNullException)
                {
                    stringMessageException = ArgumentNullException.Message;
                }
                catch (ArgumentException ArgumentException)
                {
                    stringMessageException = ArgumentException.Message;
                }
                catch (PathTooLongException PathTooLongException)
                {
                    stringMessageException = PathTooLongException.Message;
                }
                catch (DirectoryNotFoundException DirectoryNotFoundException)
                {
                    stringMessageException = DirectoryNotFoundException.Message;
                }
                catch (FileNotFoundException FileNotFoundException)
                {
                    stringMessageException = FileNotFoundException.Message;
                }
                catch (IOException IOException)
                {
                    stringMessageException = IOException.Message;
                }
                catch (NotSupportedException NotSupportedException)
                {
                    stringMessageException = NotSupportedException.Message;
                }

                // Only a caught exception makes the message non-empty, so the dialog appears only
                // after a failed copy.
                if (stringMessageException != String.Empty)
                {
                    string stringCaption = "secRMM SCCM Console Extension";
                    MessageBox.Show(String.Format(String.Join(Environment.NewLine,
                        "Could not copy {0} to directory {1}", "Reason: {2}", "", "Run the SCCM Console using 'Run As Administrator'"), stringSource, stringTarget, stringMessageException),
                    stringCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
                }

                boolDirectorySucceeded = File.Exists(stringTarget);
            }
            return (boolDirectorySucceeded);
        }
        /// <summary>
        /// Returns true when there is nothing to do, that is, when the target folder was not found
        /// or already holds the DLL. Only a copy that was actually needed can return false.
        /// </summary>
        static private bool CheckForSecRMMSCCMMsgsDll()
        {
            bool boolDirectorySucceeded = true;
            string stringSCCMConsoleMsgsPath = GetSCCMConsoleMsgsPath();
            if (!String.IsNullOrEmpty(stringSCCMConsoleMsgsPath))
            {
                if (!File.Exists(String.Format("{0}\\{1}", stringSCCMConsoleMsgsPath, m_stringSecRMMSCCMMsgsDll)))
                {
                    boolDirectorySucceeded = CopySecRMMSCCMMsgsDll(stringSCCMConsoleMsgsPath);
                }
            }
            return (boolDirectorySucceeded);
        }
        /// <summary>
        /// Stays false until a check succeeds. It is declared below its first use, which is fine
        /// for a static field.
        /// </summary>
        static private bool m_boolCheckedForSecRMMSCCMMsgsDll = false;
        public static Assembly ResolveEventHandler(object sender, ResolveEventArgs ResolveEventArgs_in)
        {
            Assembly AssemblyRet = null;
            string stringAssemblyName = ResolveEventArgs_in.Name.Split(new[] { ',' })[0];

            if (!String.IsNullOrEmpty(stringAssemblyName))
            {
                // A null result tells the runtime that this handler could not supply the assembly.
                AssemblyRet = FindAndLoadAssembly(stringAssemblyName);
            }
            return (AssemblyRet);
        }
        public static Assembly FindAndLoadAssembly(string stringAssemblyName_in)
        {
            Assembly AssemblyRet = null;

            string stringSecRMMSCCMConsoleExtensionDirectoryPath = GetSecRMMSCCMConsoleExtensionDirectory();
            string stringAssemblyPath = String.Format("{0}\\{1}.dll", stringSecRMMSCCMConsoleExtensionDirectoryPath, stringAssemblyName_in);

            // The fallback climbs four parents from the extension folder; for C:\A\B\C\D\E it
            // tries C:\A\bin\name.dll. The folder needs at least four levels above it. GetParent
            // returns null at the root, the chained ToString would then throw, and this step sits
            // outside any try.
            if (!File.Exists(stringAssemblyPath))
            {
                string stringSCCMConsoleRootPath = Directory.GetParent(Directory.GetParent(Directory.GetParent(Directory.GetParent(Path.GetDirectoryName(stringAssemblyPath)).ToString()).ToString()).ToString()).ToString();
                stringAssemblyPath = String.Format("{0}\\bin\\{1}.dll", stringSCCMConsoleRootPath, stringAssemblyName_in);
            }
            if (File.Exists(stringAssemblyPath))
            {
                // Found assembly.
                try
                {
                    // LoadFile loads from this exact path. Any load failure is swallowed and
                    // reported as null.
                    AssemblyRet = Assembly.LoadFile(stringAssemblyPath);
                }
                catch (Exception)
                {
                    AssemblyRet = null;
                }
            }
            return (AssemblyRet);
        }
        #endregion
    }
}
