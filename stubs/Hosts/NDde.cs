// Stand-in for NDde (NDde.Server), the DDE library the dashboard serves the spreadsheet details through; it can't be
// had here. No DDE client ever connects to this server: registering only records the state.
using System;

namespace NDde.Server
{
    public class DdeConversation
    {
    }

    public abstract class DdeServer : IDisposable
    {
        public class ExecuteResult
        {
            public static readonly ExecuteResult Processed = new ExecuteResult();
        }

        public class PokeResult
        {
            public static readonly PokeResult Processed = new PokeResult();
        }

        public class RequestResult
        {
            public static readonly RequestResult NotProcessed = new RequestResult(null);

            public RequestResult(byte[] byteArrayData)
            {
            }
        }

        protected DdeServer(string stringService)
        {
        }

        public bool IsRegistered { get; private set; }

        /// <summary>
        /// Only sets IsRegistered in this stub. NDde's Register also registers the service name
        /// with DDE so that clients can connect.
        /// </summary>
        public virtual void Register()
        {
            IsRegistered = true;
        }

        public virtual void Unregister()
        {
            IsRegistered = false;
        }

        public void Disconnect()
        {
        }

        /// <summary>
        /// Empty in this stub. In NDde it tells clients advising on this topic and item that the
        /// data changed, which leads to OnAdvise.
        /// </summary>
        public void Advise(string stringTopic, string stringItem)
        {
        }

        public void Dispose()
        {
            IsRegistered = false;
        }

        protected virtual bool OnBeforeConnect(string topic)
        {
            return true;
        }

        protected virtual void OnAfterConnect(DdeConversation conversation)
        {
        }

        protected virtual void OnDisconnect(DdeConversation conversation)
        {
        }

        protected virtual bool OnStartAdvise(DdeConversation conversation, string item, int format)
        {
            return false;
        }

        protected virtual void OnStopAdvise(DdeConversation conversation, string item)
        {
        }

        protected virtual byte[] OnAdvise(string topic, string item, int format)
        {
            return null;
        }

        protected virtual ExecuteResult OnExecute(DdeConversation conversation, string command)
        {
            return ExecuteResult.Processed;
        }

        protected virtual PokeResult OnPoke(DdeConversation conversation, string item, byte[] data, int format)
        {
            return PokeResult.Processed;
        }

        protected virtual RequestResult OnRequest(DdeConversation conversation, string item, int format)
        {
            return RequestResult.NotProcessed;
        }
    }
}
