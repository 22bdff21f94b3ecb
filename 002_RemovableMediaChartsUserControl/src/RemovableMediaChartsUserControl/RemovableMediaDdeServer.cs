/*
 * Runs a DDE server under a fixed service name for a client to connect to. Connecting records the
 * conversation, captures this assembly's path for later requests and signals the public event.
 * SendData then stores one text payload and triggers an advise, which OnAdvise hands out once as
 * ASCII bytes. Execute and poke requests are acknowledged but ignored.
 */
using NDde.Server;
using System.Threading;
using System.Windows;

namespace RemovableMediaChartsUserControl
{
    class RemovableMediaDdeServer : DdeServer
    {
        #region Public

        /// <summary>
        /// Created unsignalled and set on client connection; nothing here resets it, so once set it
        /// stays set for this server instance.
        /// </summary>
        public ManualResetEvent m_ManualResetEventConnectedToClient = new ManualResetEvent(false);

        #endregion Public

        private const string m_stringRemovableMediaDdeServerName = "RemovableMediaDdeServer";
        private const string m_stringDdeItemAssemblyLocation = "AssemblyLocation";
        private string m_stringDdeItem = null;
        private DdeConversation m_DdeConversation = null;
        private string m_stringAssemblyCompletePath = null;
        private string m_stringSerializedData = null;

        public RemovableMediaDdeServer(string stringChartName_in, string stringProcessId_in) 
            : base(RemovableMediaDdeServer.m_stringRemovableMediaDdeServerName)
        {
            // The advise item is the process id followed by the chart name, e.g. '1234' and
            // 'Chart1' give '1234Chart1', so several charts in one process get distinct items.
            this.m_stringDdeItem = stringProcessId_in + stringChartName_in;
        }

        public bool SendData(string stringSerializedDictionary_in)
        {
            bool boolReturn = false;

            // Without an open conversation the data is discarded and false is returned.
            if (this.m_DdeConversation != null)
            {
                this.m_stringSerializedData = stringSerializedDictionary_in;
                // Advise with topic '*' makes the library call OnAdvise for this item on all
                // topics, which is where the stored data is read.
                this.Advise("*", this.m_stringDdeItem);

                boolReturn = true;
            }

            return boolReturn;
        }

        #region DdeServer implementation

        protected override bool OnStartAdvise(DdeConversation conversation, string item, int format)
        {
            bool boolReturn = false;

            // Format 1 is the standard CF_TEXT clipboard format; advise links in any other format
            // are refused.
            if (format == 1)
            {
                boolReturn = true;
            }

            return boolReturn;
        }

        protected override byte[] OnAdvise(string topic, string item, int format)
        {
            byte[] abReturn = null;

            if (format == 1 && this.m_stringSerializedData != null)
            {
                // ASCII encoding turns any non-ASCII character into '?'. The data is cleared after
                // one read, so a later advise returns null until SendData stores new data.
                abReturn = System.Text.Encoding.ASCII.GetBytes(this.m_stringSerializedData);
                this.m_stringSerializedData = null;
            }

            return abReturn;
        }

        protected override void OnStopAdvise(DdeConversation conversation, string item)
        {
        }

        #endregion DdeServer implementation Methods

        #region Overrides

        public override void Register()
        {
            // Skips registering again when this instance is already registered.
            if (!this.IsRegistered)
            {
                base.Register();
            }
        }

        public override void Unregister()
        {
            base.Unregister();
        }

        protected override bool OnBeforeConnect(string topic)
        {
            return true;
        }

        protected override void OnAfterConnect(DdeConversation DdeConversation_in)
        {
            this.m_DdeConversation = DdeConversation_in;
            // Captured on connection so OnRequest can return it for the 'AssemblyLocation' item.
            this.m_stringAssemblyCompletePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            this.m_ManualResetEventConnectedToClient.Set();
        }

        protected override void OnDisconnect(DdeConversation DdeConversation_in)
        {
            this.m_DdeConversation = null;
        }

        protected override DdeServer.ExecuteResult OnExecute(DdeConversation conversation, string command)
        {
            DdeServer.ExecuteResult DdeServer_ExecuteResultReturn = DdeServer.ExecuteResult.Processed;

            return DdeServer_ExecuteResultReturn;
        }

        protected override DdeServer.PokeResult OnPoke(DdeConversation conversation, string item, byte[] data, int format)
        {
            DdeServer.PokeResult DdeServer_PokeResultReturn = DdeServer.PokeResult.Processed;

            return DdeServer_PokeResultReturn;
        }

        protected override DdeServer.RequestResult OnRequest(DdeConversation conversation, string item, int format)
        {
            DdeServer.RequestResult DdeServer_RequestResultReturn = DdeServer.RequestResult.NotProcessed;

            // Only a text request for the 'AssemblyLocation' item is answered, with this
            // assembly's full path; anything else is NotProcessed.
            if (format == 1 && item == m_stringDdeItemAssemblyLocation)
            {
                DdeServer_RequestResultReturn = new RequestResult(System.Text.Encoding.ASCII.GetBytes(this.m_stringAssemblyCompletePath));
            }

            return DdeServer_RequestResultReturn;
        }

        #endregion Overrides
    }
}
