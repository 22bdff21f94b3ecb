// Stand-in for the Configuration Manager console (AdminUI assemblies: Microsoft.ConfigurationManagement.AdminConsole*,
// Microsoft.EnterpriseManagement.UI.WpfViews) and the provider members the console extension uses. The console, which
// creates the extension's views and controllers and calls its actions, can't be had here; nothing here reaches a
// site: Connect returns false and instances and methods return null.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using Microsoft.ConfigurationManagement.AdminConsole;
using Microsoft.ConfigurationManagement.AdminConsole.Schema;
using Microsoft.ConfigurationManagement.ManagementProvider;

namespace Microsoft.ConfigurationManagement.AdminConsole
{
    public class ScopeNode
    {
    }

    public class Status
    {
    }

    public delegate void PropertyDataUpdated(object sender, IResultObject resultObject);

    public interface IConsoleView2
    {
        Type TypeOfViewController { get; }
        Type TypeOfView { get; }
        bool TryConfigure(ref XmlElement persistedConfigurationData);
        bool TryInitialize(ScopeNode scopeNode, AssemblyDescription resourceAssembly, ViewAssemblyDescription viewAssemblyDescription);
    }

    public static class ExceptionUtilities
    {
        public static void TraceException(Exception exception)
        {
            System.Diagnostics.Trace.WriteLine(exception.ToString());
        }
    }
}

namespace Microsoft.ConfigurationManagement.AdminConsole.Schema
{
    public class ActionDescription
    {
        public bool IsExternalAction { get; set; }
    }

    public class AssemblyDescription
    {
    }

    public class ViewAssemblyDescription
    {
    }
}

namespace Microsoft.ConfigurationManagement.AdminConsole.Views.Common
{
    public class OverviewControllerBase : IDisposable
    {
        public ConnectionManagerBase ConnectionManager { get; set; }
        public object Context { get; set; }
        public ScopeNode ScopeNode { get; set; }
        public FrameworkElement Content { get; set; }

        public virtual void EndInit()
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public static class ViewUtility
    {
        public static void ExecuteAction(ActionDescription action, object context, ScopeNode scopeNode, IResultObject resultObject)
        {
        }
    }
}

namespace Microsoft.ConfigurationManagement.AdminConsole.AdminUI.DataBoundControls
{
    public static class DataBoundControlsNamespace
    {
    }
}

namespace Microsoft.ConfigurationManagement.ManagementProvider
{
    public partial interface IResultObject
    {
        string StringValue { get; set; }
        int IntegerValue { get; set; }
        bool BooleanValue { get; set; }
        DateTime DateTimeValue { get; set; }
        int[] IntegerArrayValue { get; set; }
        void Get();
        void Put();
        void Delete();
    }

    public class SmsNamedValuesDictionary : Dictionary<string, object>
    {
    }

    public class ConnectionManagerBase : IDisposable
    {
        public SmsNamedValuesDictionary NamedValueDictionary { get; } = new SmsNamedValuesDictionary();
        public SmsNamedValuesDictionary Context { get; } = new SmsNamedValuesDictionary();

        /// <summary>
        /// Always false in this stub. The provider's Connect opens a connection to the named site
        /// server and returns true when it succeeds.
        /// </summary>
        public bool Connect(string stringServerName)
        {
            return false;
        }

        /// <summary>
        /// Returns null here, where the provider returns a new unsaved instance of the class.
        /// GetInstance and ExecuteMethod below also return null instead of the object read or the
        /// method's result.
        /// </summary>
        public IResultObject CreateInstance(string stringClassName)
        {
            return null;
        }

        public IResultObject GetInstance(string stringObjectPath)
        {
            return null;
        }

        public IResultObject ExecuteMethod(string stringClassName, string stringMethodName, Dictionary<string, object> methodParameters)
        {
            return null;
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.ConfigurationManagement.ManagementProvider.Editor
{
    public static class EditorNamespace
    {
    }
}

namespace Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine
{
    public partial class WqlConnectionManager : ConnectionManagerBase
    {
        public WqlConnectionManager(SmsNamedValuesDictionary namedValues)
        {
        }
    }
}

namespace Microsoft.EnterpriseManagement.UI.WpfViews
{
    public class Overview : System.Windows.Controls.UserControl
    {
    }
}
