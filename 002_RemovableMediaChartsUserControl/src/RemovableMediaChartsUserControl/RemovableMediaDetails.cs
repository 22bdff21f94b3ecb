/*
 * Launches Excel on a per-process copy of the AdminUtils workbook and serves chart data to it over
 * DDE. Start finds the executable and the workbook in the registry, registers the DDE server,
 * copies the workbook and starts the process with arguments naming the chart, window title and
 * this process id. The caller can then wait for a client to connect and push serialized data.
 * Stop, the process's Exited event and the finalizer share one cleanup: recolour the button, kill
 * the process, delete the copy and tear down the server.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace RemovableMediaChartsUserControl
{
    public class RemovableMediaDetails
    {
        #region Variables

        /// <summary>
        /// Cleared by CleanupProcessExcel with Interlocked.Exchange, which lets Start launch again
        /// afterwards.
        /// </summary>
        private Process m_ProcessExcel = null;
        private RemovableMediaDdeServer m_RemovableMediaDdeServer = null;
        /// <summary>
        /// Path of the temporary workbook copy; cleanup deletes the file but keeps the path.
        /// </summary>
        private string m_stringSecRMMExcelWorkbookCopy = null;
        private string m_stringChartName = null;
        private string m_stringWindowTitle = null;
        /// <summary>
        /// Recoloured to the off brush when the process is cleaned up; cleanup clears it so this
        /// happens once per Start.
        /// </summary>
        private Button m_Button = null;

        #endregion Variables

        #region Destructor

        /// <summary>
        /// Runs on the finalizer thread if the object is collected without Stop; the Interlocked
        /// field swaps stop it from redoing work Stop already did.
        /// </summary>
        ~RemovableMediaDetails()
        {
            // Process first, then DDE server, the same order as the Exited handler.
            this.CleanupProcessExcel();
            this.CleanupDdeServer();
        }

        #endregion

        #region Public

        /// <summary>
        /// Does nothing and returns false if a spreadsheet process is already running for this
        /// instance; on failure the partly started process, workbook copy and DDE server are removed.
        /// </summary>
        public bool Start(string stringChartName_in, string stringWindowTitle_in, Button Button_in)
        {
            bool boolReturn = false;

            // Set m_stringChartName here because InitializeProcess will use it
            this.m_stringChartName = stringChartName_in;
            this.m_stringWindowTitle = stringWindowTitle_in;
            this.m_Button = Button_in;

            // The chart name, title and button are overwritten before this check, even when a
            // process is already tracked and the call returns false.
            if (this.m_ProcessExcel == null)
            {
                boolReturn = this.CallSecRMMExcelAddIn();

                if (!boolReturn)
                {
                    // Removes whatever CallSecRMMExcelAddIn got as far as creating, such as a
                    // registered server when the workbook copy failed.
                    this.CleanupProcessExcel();
                    this.CleanupDdeServer();
                }
            }

            return boolReturn;
        }

        public bool WaitUntilClientConnects()
        {
            // Waits up to 5000 ms for OnAfterConnect to set the event and returns false on
            // timeout; it needs the server created by a successful Start, since the field is null
            // otherwise.
            return this.m_RemovableMediaDdeServer.m_ManualResetEventConnectedToClient.WaitOne(5000);
        }

        public bool Stop()
        {
            // Always reports success; failures inside cleanup are only shown in message boxes.
            bool boolReturn = true;

            // First set the client to null, so we will not access this client from our OnAdvise routine while stopping the external process
            this.CleanupDdeServer();

            this.CleanupProcessExcel();

            return boolReturn;
        }

        public bool SendData(string stringSerializedDictionary_in)
        {
            bool boolReturn = false;

            if (this.m_RemovableMediaDdeServer != null)
            {
                // The server drops the data when no client conversation is open.
                this.m_RemovableMediaDdeServer.SendData(stringSerializedDictionary_in);
            }

            return boolReturn;
        }

        #endregion Public

        #region Private

        /// <summary>
        /// First try to find the Excel executable in the registry under Microsoft Windows Current Version
        /// </summary>
        /// <returns></returns>
        public static string GetExcelExecutable()
        {
            // Returns the executable path or null, after showing a message box for each failure.
            string stringReturn = null;

            // RegistryView.Default follows the process bitness, so a 32-bit process reads the
            // 32-bit view of these keys.
            RegistryKey RegistryKeyLocalMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);

            if (RegistryKeyLocalMachine != null)
            {
                string stringRegistrySubkey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\excel.exe";

                RegistryKey RegistryKeyRegistrySubkey = RegistryKeyLocalMachine.OpenSubKey(stringRegistrySubkey);

                if (RegistryKeyRegistrySubkey != null)
                {
                    // The App Paths key's default value is the full executable path. If the key
                    // exists but the file is missing, the Office-key fallback below is not tried.
                    string stringPath = (string)RegistryKeyRegistrySubkey.GetValue("");

                    if (File.Exists(stringPath))
                    {
                        stringReturn = stringPath;
                    }
                    else
                    {
                        MessageBox.Show(string.Format("Excel executable {0} not found.", stringPath));
                    }
                }
                else // Cannot find Excel under App Paths, so look under the Office installation keys
                {
                    try
                    {
                        // Without a registered Excel.Application ProgID the fallback stops at once
                        // with a message.
                        Type TypeExcel = Type.GetTypeFromProgID("Excel.Application");
                        if (TypeExcel != null)
                        {
                            RegistryView RegistryViewStart = RegistryView.Default;
                            // OpenSubKey returns null for a missing key, which makes the chained
                            // call throw and land in the catch below.
                            RegistryKey RegistryKeyOffice = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryViewStart)
                                .OpenSubKey(@"SOFTWARE")
                                .OpenSubKey(@"Microsoft")
                                .OpenSubKey(@"Office");
                            string stringOfficeVersionHighest = string.Empty;
                            double doubleOfficeVersion = 0;
                            foreach (string stringOfficeVersion in RegistryKeyOffice.GetSubKeyNames()) // This is a list of sub-keys (like 10.0, 11.0 or 12.0) that is located in the HKLM\SOFTWARE\Microsoft\Office key
                            {
                                double doubleVersion = 0;
                                if (double.TryParse(stringOfficeVersion, out doubleVersion)) // Verify if it's a valid version number pattern
                                {
                                    // Keeps the numerically highest version; for subkeys '12.0',
                                    // '16.0' and 'Common', 'Common' fails to parse and '16.0'
                                    // wins.
                                    if (doubleVersion > doubleOfficeVersion)
                                    {
                                        doubleOfficeVersion = doubleVersion;
                                        stringOfficeVersionHighest = stringOfficeVersion;
                                    }
                                }
                            }

                            // Zero means no subkey parsed as a version, and nothing is returned.
                            if (doubleOfficeVersion != 0)
                            {
                                // This guarantees that we will always open the latest installed version
                                using (RegistryKey RegistryKeyExcel = RegistryKeyOffice.OpenSubKey(stringOfficeVersionHighest).OpenSubKey("Excel").OpenSubKey("InstallRoot")) // Path is HKLM\SOFTWARE\Microsoft\Office\*\Excel\InstallRoot
                                {
                                    // The Path value is joined with 'excel.exe' without a
                                    // separator, so it has to end with a backslash: 'C:\Office\'
                                    // gives 'C:\Office\excel.exe'.
                                    string stringExcelPath = (string)RegistryKeyExcel.GetValue("Path");
                                    if (Directory.Exists(stringExcelPath))
                                    {
                                        string stringCompleteFilePath = stringExcelPath + @"excel.exe";
                                        if (File.Exists(stringCompleteFilePath))
                                        {
                                            stringReturn = stringCompleteFilePath;
                                        }
                                        else
                                        {
                                            MessageBox.Show(string.Format("Excel executable {0} not found.", stringCompleteFilePath));
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(string.Format("Excel path {0} not found.", stringExcelPath));
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Excel is not installed on this computer.");
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception in the fallback is shown and the method returns null.
                        MessageBox.Show("ERROR: Failed to get Excel from registry: " + e.Message);
                    }
                }
            }
            else
            {
                MessageBox.Show("Searching for Excel, could not open the registry.");
            }

            return stringReturn;
        }

        /// <summary>
        /// Get location of secRMM AdminUtils directory from the registry
        /// </summary>
        /// <returns></returns>
        public static string GetSecRMMExcelWorkbook()
        {
            // Null is returned after a message for every missing step, from the registry key down
            // to the workbook file.
            string stringReturn = null;

            // We check both 32-Bit and 64-Bit versions of the registry, since secRMM could be installed as 32-Bit or 64-Bit
            string stringRegistrySubkey = @"SOFTWARE\Microsoft\MMC\SnapIns\FX:{4bbd4ebc-d808-4efc-b0a6-83c62e4ac931}";
            string stringRegistryKeyName = "ApplicationBase";
            // OpenRemoteBaseKey with an empty machine name opens the local machine in the
            // process's default view; the explicit 64-bit view is the fallback for a 32-bit
            // process.
            RegistryKey RegistryKeySecRMM = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, string.Empty).OpenSubKey(stringRegistrySubkey);
            if (RegistryKeySecRMM == null)
            {
                RegistryKeySecRMM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(stringRegistrySubkey);
            }

            if (RegistryKeySecRMM != null)
            {
                string stringSecRMMapplicationBase = (string)RegistryKeySecRMM.GetValue(stringRegistryKeyName);
                if (!string.IsNullOrEmpty(stringSecRMMapplicationBase))
                {
                    if (Directory.Exists(stringSecRMMapplicationBase))
                    {
                        // ApplicationBase is joined without a separator, so it must end with a
                        // backslash for the AdminUtils path to be right.
                        string stringExcelLocation = stringSecRMMapplicationBase + @"AdminUtils\";
                        if (Directory.Exists(stringExcelLocation))
                        {
                            string stringExcelSecRMMWorkbook = stringExcelLocation + @"secRMMExcelWorkbook.xlsx";
                            if (File.Exists(stringExcelSecRMMWorkbook))
                            {
                                stringReturn = stringExcelSecRMMWorkbook;
                            }
                            else
                            {
                                MessageBox.Show("Excel file " + stringExcelSecRMMWorkbook + " does not exist on this computer.");
                            }
                        }
                        else
                        {
                            MessageBox.Show("Directory " + stringExcelLocation + " does not exist on this computer.");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Directory " + stringSecRMMapplicationBase + " does not exist on this computer.");
                    }
                }
                else
                {
                    MessageBox.Show("secRMM is not installed on this computer(2).");
                }
            }
            else
            {
                MessageBox.Show("secRMM is not installed on this computer(1).");
            }

            return stringReturn;
        }

        /// <summary>
        /// Start the DDE server. The DDE client is the Excel add-in.
        /// </summary>
        /// <param name="stringChartName_in"></param>
        /// <param name="stringProcessId_in"></param>
        /// <returns></returns>
        private bool StartDdeServer(string stringChartName_in, string stringProcessId_in)
        {
            bool boolReturn = false;

            // The client might have closed the connection abnormally
            if (this.m_RemovableMediaDdeServer != null)
            {
                this.CleanupDdeServer();
            }

            try
            {
                // The chart name and process id given here also go on the command line built in
                // CallSecRMMExcelAddIn.
                this.m_RemovableMediaDdeServer = new RemovableMediaDdeServer(stringChartName_in, stringProcessId_in);
                this.m_RemovableMediaDdeServer.Register();

                boolReturn = true;
            }
            catch (Exception exceptionDdeServer)
            {
                MessageBox.Show("Could not register Dde Server: " + exceptionDdeServer.Message);
                // A server that was created but failed to register is torn down, so the field is
                // null after a failure.
                this.CleanupDdeServer();
            }

            return boolReturn;
        }

        /// <summary>
        /// We do not want to edit the official version, so we will edit a copy
        /// </summary>
        /// <param name="stringExcelWorkbook_in"></param>
        /// <param name="stringChartName_in"></param>
        /// <param name="stringProcessId_in"></param>
        /// <returns></returns>
        private string CopySecRMMExcelWorkbook(string stringExcelWorkbook_in, string stringChartName_in, string stringProcessId_in)
        {
            string stringReturn = null;

            string stringWorkbookDirectory = System.IO.Path.GetDirectoryName(stringExcelWorkbook_in);
            string stringWorkbookFileName = System.IO.Path.GetFileName(stringExcelWorkbook_in);
            // For 'C:\X\AdminUtils\secRMMExcelWorkbook.xlsx', process 1234 and chart 'Chart1', the
            // copy is 'C:\X\AdminUtils\1234Chart1_DDE_secRMMExcelWorkbook.xlsx', beside the
            // original.
            stringReturn = stringWorkbookDirectory + @"\" + stringProcessId_in + stringChartName_in + "_DDE_" + stringWorkbookFileName;
            try
            {
                if (System.IO.File.Exists(stringReturn))
                {
                    // A copy left from an earlier run with the same process id and chart is
                    // deleted first, because File.Copy without overwrite throws when the target
                    // exists.
                    System.IO.File.Delete(stringReturn);
                }
                if (!System.IO.File.Exists(stringReturn))
                {
                    System.IO.File.Copy(stringExcelWorkbook_in, stringReturn);
                }
                // Null signals failure to the caller; any exception, for example a locked old
                // copy, is caught and reported the same way.
                if (!System.IO.File.Exists(stringReturn))
                {
                    System.Windows.MessageBox.Show(string.Format(@"ERROR: Could not create file {0}", stringReturn));
                    stringReturn = null;
                }
            }
            catch (Exception exceptionCopy)
            {
                System.Windows.MessageBox.Show(string.Format(@"ERROR: Could not create file {0}: {1}", stringReturn, exceptionCopy.Message));
                stringReturn = null;
            }

            return stringReturn;
        }

        /// <summary>
        /// Call the Excel Add-in with command line arugments for receiving everything
        /// </summary>
        /// <returns></returns>
        private bool CallSecRMMExcelAddIn()
        {
            bool boolReturn = false;

            // Each step runs only if the one before succeeded, and the server is registered before
            // the process starts so the DDE service exists before the program that connects to it
            // is launched.
            string stringCompletePathExcelExecutable = GetExcelExecutable();
            if (stringCompletePathExcelExecutable != null)
            {
                string stringSecRMMExcelWorkbook = GetSecRMMExcelWorkbook();
                if (stringSecRMMExcelWorkbook != null)
                {
                    Process ProcessCurrent = Process.GetCurrentProcess();

                    boolReturn = this.StartDdeServer(m_stringChartName, ProcessCurrent.Id.ToString());

                    if (boolReturn)
                    {
                        this.m_stringSecRMMExcelWorkbookCopy = CopySecRMMExcelWorkbook(stringSecRMMExcelWorkbook, m_stringChartName, ProcessCurrent.Id.ToString());
                        boolReturn = (this.m_stringSecRMMExcelWorkbookCopy != null);
                        if (boolReturn)
                        {
                            string stringExcelEnhanced = string.Format("\"{0}\"", stringCompletePathExcelExecutable);
                            string stringExcelWorkbook = string.Format("\"{0}\"", this.m_stringSecRMMExcelWorkbookCopy);
                            // Spaces in the title become '~' so the title stays inside one
                            // space-free argument.
                            string stringWindowTitle = m_stringWindowTitle.Replace(' ', '~');
                            // With chart 'Chart1', title 'Device Usage' and process 1234, the
                            // arguments are the quoted copy path followed by
                            // '/e/Chart1/Device~Usage/1234'.
                            string stringArguments = string.Format("{0} /e/{1}/{2}/{3}", stringExcelWorkbook, m_stringChartName, stringWindowTitle, ProcessCurrent.Id.ToString());

                            boolReturn = StartSecRMMExcelAddInProcess(stringExcelEnhanced, stringArguments);
                        }
                    }
                }
            }

            return boolReturn;
        }

        /// <summary>
        /// Start the Excel process, passing the ID of this process on the command line
        /// </summary>
        /// <param name="stringCompletePathExcelExecutable_in"></param>
        /// <param name="stringArguments_in"></param>
        /// <returns></returns>
        private bool StartSecRMMExcelAddInProcess(string stringCompletePathExcelExecutable_in, string stringArguments_in)
        {
            bool boolReturn = false;

            try
            {
                // The Process object is stored before Start, so even a failed start leaves it for
                // Start's cleanup to dispose.
                this.m_ProcessExcel = new Process();
                this.m_ProcessExcel.StartInfo.FileName = stringCompletePathExcelExecutable_in;
                this.m_ProcessExcel.StartInfo.Arguments = stringArguments_in;
                this.m_ProcessExcel.StartInfo.CreateNoWindow = true;
                // UseShellExecute false runs the quoted executable path directly with these
                // arguments.
                this.m_ProcessExcel.StartInfo.UseShellExecute = false;
                // Without EnableRaisingEvents the Exited handler never fires, and cleanup would
                // then depend on Stop or the finalizer.
                this.m_ProcessExcel.EnableRaisingEvents = true;
                this.m_ProcessExcel.Exited += SecRMMExcelAddIn_Exited;
                boolReturn = this.m_ProcessExcel.Start();

                if (!boolReturn)
                {
                    MessageBox.Show("Could not start Excel using " + stringCompletePathExcelExecutable_in + " " + stringArguments_in + ": Start method returned false.");
                }
            }
            catch (Exception exceptionProcess)
            {
                MessageBox.Show("Could not start Excel using " + stringCompletePathExcelExecutable_in + " " + stringArguments_in + ": " + exceptionProcess.Message);
            }

            return boolReturn;
        }

        /// <summary>
        /// When the Excel process exits, we close the DDE server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SecRMMExcelAddIn_Exited(object sender, EventArgs e) 
        {
            // Exited is raised on a thread-pool thread, which is why cleanup dispatches the button
            // change and takes fields with Interlocked.Exchange.
            this.CleanupProcessExcel();
            this.CleanupDdeServer();
        }

        /// <summary>
        /// Clean up process
        /// </summary>
        private void CleanupProcessExcel()
        {
            // The button colour must be changed on the UI thread, hence BeginInvoke; the button
            // reference is taken and cleared at once, so Stop and the Exited handler queue it only once.
            Button ButtonCurrent = Interlocked.Exchange(ref this.m_Button, null);
            // Without a current WPF Application the button is left as it is, though the reference
            // is still cleared.
            if (ButtonCurrent != null && System.Windows.Application.Current != null)
            {
                Action action = () =>
                {
                    ButtonCurrent.Background = De.TorstenMandelkow.MetroChart.Themes.Generic.m_SolidColorBrush_ButtonIs_Off;
                };
                System.Windows.Application.Current.Dispatcher.BeginInvoke(action);
            }

            // Taken and cleared at once as well, so only one of Stop and the Exited handler kills
            // and disposes the process.
            Process ProcessExcel = Interlocked.Exchange(ref this.m_ProcessExcel, null);
            if (ProcessExcel != null)
            {
                try
                {
                    // Kill throws when the process has already exited, as on the Exited path; that
                    // exception is ignored.
                    ProcessExcel.Kill();
                }
                catch (Exception)
                {
                }

                ProcessExcel.Dispose();
            }

            // The path is not cleared, so later cleanups try the delete again. A failure, such as
            // the file still being open, is ignored, and the copy stays until the next copy with
            // the same name replaces it.
            if (this.m_stringSecRMMExcelWorkbookCopy != null)
            {
                try
                {
                    System.IO.File.Delete(this.m_stringSecRMMExcelWorkbookCopy);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Each teardown step is attempted even if an earlier one fails, and the field is taken and
        /// cleared at once so cleanup runs once, also when Stop and the Exited handler overlap.
        /// </summary>
        private void CleanupDdeServer()
        {
            RemovableMediaDdeServer RemovableMediaDdeServerCurrent = Interlocked.Exchange(ref this.m_RemovableMediaDdeServer, null);
            if (RemovableMediaDdeServerCurrent != null)
            {
                try
                {
                    // Teardown order is disconnect, unregister, then dispose.
                    RemovableMediaDdeServerCurrent.Disconnect();
                }
                catch (Exception exceptionDisconnect)
                {
                    MessageBox.Show("Disconnect of Dde Server failed: " + exceptionDisconnect.Message);
                }

                try
                {
                    RemovableMediaDdeServerCurrent.Unregister();
                }
                catch (Exception exceptionUnregister)
                {
                    MessageBox.Show("Unregister of Dde Server failed: " + exceptionUnregister.Message);
                }

                try
                {
                    RemovableMediaDdeServerCurrent.Dispose();
                }
                catch (Exception exceptionDispose)
                {
                    MessageBox.Show("Dispose of Dde Server failed: " + exceptionDispose.Message);
                }
            }
        }

        #endregion Private
    }
}
