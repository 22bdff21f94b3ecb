// Stand-in for the Windows Rights Management Services client (MSIPC) and its managed wrapper
// (Microsoft.InformationProtectionAndControl), which can't be had here. It knows no templates.
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Microsoft.InformationProtectionAndControl
{
    public class InformationProtectionException : Exception
    {
        public InformationProtectionException(string message) : base(message)
        {
        }
    }

    public class TemplateInfo
    {
        public string Name { get; set; }
        public string TemplateId { get; set; }
    }

    public static class SafeNativeMethods
    {
        public static void IpcInitialize()
        {
        }

        public static Collection<TemplateInfo> IpcGetTemplateList(string applicationId, bool forceDownload, bool suppressUI,
            bool offline, bool hasUserConsent, object parentWindow, CultureInfo cultureInfo, object credentialType)
        {
            return new Collection<TemplateInfo>();
        }
    }
}
