using System;
using System.Diagnostics;
using System.Windows;
using RemovableMediaChartsUserControl;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// Opens the secRMM workbook in Excel; its add-in shows the status messages. Excel and the
    /// workbook are found the way the dashboard's details charts find them (RemovableMediaDetails).
    /// </summary>
    public static class ExcelAddIn
    {
        #region Public functions
        public static bool CallSecRMMExcelAddIn()
        {
            bool boolReturn = false;

            string stringCompletePathExcelExecutable = RemovableMediaDetails.GetExcelExecutable();
            if (stringCompletePathExcelExecutable != null)
            {
                string stringSecRMMExcelWorkbook = RemovableMediaDetails.GetSecRMMExcelWorkbook();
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
    }
}
