// Stand-in for the Configuration Manager provider library (Microsoft.ConfigurationManagement.ManagementProvider*),
// which comes with the Configuration Manager console and can't be had here. Nothing here reaches a site: queries
// return null and a result object holds no value.
using System;
using System.Collections;

namespace Microsoft.ConfigurationManagement.ManagementProvider
{
    public partial interface IResultObject : IEnumerable, IDisposable
    {
        IResultObject this[string stringPropertyName] { get; }
        object ObjectValue { get; }
    }

    public partial class SmsException : System.Exception
    {
        public string Details { get; set; }
    }

    public partial class QueryProcessorBase
    {
        public virtual IResultObject ExecuteQuery(string stringQuery)
        {
            return null;
        }
    }
}

namespace Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine
{
    public partial class WqlConnectionManager
    {
        public QueryProcessorBase QueryProcessor { get; } = new QueryProcessorBase();

        public bool Connect(string stringServerName, string stringUserName, string stringPassword)
        {
            return false;
        }
    }
}
