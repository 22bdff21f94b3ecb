using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// Opens the secRMM workbook in Excel; its add-in shows the status messages. Excel and the
    /// workbook are found as the dashboard's details charts find them.
    /// </summary>
    public static class ExcelAddIn
    {
        #region Public functions
        public static bool CallSecRMMExcelAddIn()
        {
            bool boolReturn = false;

            string stringCompletePathExcelExecutable = GetExcelExecutable();
            if (stringCompletePathExcelExecutable != null)
            {
                string stringSecRMMExcelWorkbook = GetSecRMMExcelWorkbook();
                if (stringSecRMMExcelWorkbook != null)
                {
                    try
                    {
                        Process.Start(stringCompletePathExcelExecutable, string.Format("\"{0}\"", stringSecRMMExcelWorkbook));
                        boolReturn = true;
                    }
                    catch (Exception exceptionProcess)
                    {
                        MessageBox.Show("Could not start Excel using " + stringCompletePathExcelExecutable + " " + stringSecRMMExcelWorkbook + ": " + exceptionProcess.Message);
                    }
                }
            }
            return boolReturn;
        }
        #endregion

        #region Private functions
        /// <summary>
        /// App Paths first, then the InstallRoot of the highest Office version.
        /// </summary>
        private static string GetExcelExecutable()
        {
            string stringReturn = null;
            RegistryKey RegistryKeyLocalMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
            RegistryKey RegistryKeyAppPaths = RegistryKeyLocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\excel.exe");
            if (RegistryKeyAppPaths != null)
            {
                stringReturn = (string)RegistryKeyAppPaths.GetValue("");
            }
            else
            {
                RegistryKey RegistryKeyOffice = RegistryKeyLocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office");
                if (RegistryKeyOffice != null)
                {
                    double doubleOfficeVersion = 0;
                    string stringOfficeVersionHighest = null;
                    foreach (string stringOfficeVersion in RegistryKeyOffice.GetSubKeyNames())
                    {
                        double doubleVersion = 0;
                        if (double.TryParse(stringOfficeVersion, out doubleVersion) && doubleVersion > doubleOfficeVersion)
                        {
                            doubleOfficeVersion = doubleVersion;
                            stringOfficeVersionHighest = stringOfficeVersion;
                        }
                    }
                    RegistryKey RegistryKeyExcel = (stringOfficeVersionHighest == null) ? null : RegistryKeyOffice.OpenSubKey(stringOfficeVersionHighest + @"\Excel\InstallRoot");
                    if (RegistryKeyExcel != null)
                    {
                        stringReturn = (string)RegistryKeyExcel.GetValue("Path") + @"excel.exe";
                    }
                }
            }
            if (!File.Exists(stringReturn))
            {
                MessageBox.Show(stringReturn == null ? "Excel is not installed on this computer." : string.Format("Excel executable {0} not found.", stringReturn));
                stringReturn = null;
            }
            return stringReturn;
        }

        /// <summary>
        /// The workbook lies in AdminUtils under secRMM's ApplicationBase, which ends with a backslash.
        /// </summary>
        private static string GetSecRMMExcelWorkbook()
        {
            string stringReturn = null;
            string stringRegistrySubkey = @"SOFTWARE\Microsoft\MMC\SnapIns\FX:{4bbd4ebc-d808-4efc-b0a6-83c62e4ac931}";
            RegistryKey RegistryKeySecRMM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default).OpenSubKey(stringRegistrySubkey);
            if (RegistryKeySecRMM == null)
            {
                RegistryKeySecRMM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(stringRegistrySubkey);
            }
            if (RegistryKeySecRMM != null)
            {
                string stringExcelSecRMMWorkbook = (string)RegistryKeySecRMM.GetValue("ApplicationBase") + @"AdminUtils\secRMMExcelWorkbook.xlsx";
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
                MessageBox.Show("secRMM is not installed on this computer.");
            }
            return stringReturn;
        }
        #endregion
    }
}
