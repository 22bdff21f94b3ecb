/*
 * Bridges a COM object's connection-point events to .NET handlers of the OnSelection event. The
 * constructor keeps the event source as a connection point container. The first added handler
 * looks up the connection point for the _ISelectUsersAndGroupsEvents interface. Each handler is
 * wrapped in its own sink helper, which is advised and then tracked in a list. Removing a handler
 * unadvises its matching helper, and removing the last one releases the connection point so a
 * later add starts over. Add and remove both lock on the instance.
 */
namespace secRMMMMCSnapInSelectUsersLib.Interop
{
    internal sealed partial class _ISelectUsersAndGroupsEvents_EventProvider : _ISelectUsersAndGroupsEvents_Event, System.IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            // The connection point is found by the events interface's GUID, and the helper list is
            // created here, so the list exists only while a connection point is held.
            System.Guid eventsGuid = typeof(_ISelectUsersAndGroupsEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public event _ISelectUsersAndGroupsEvents_OnSelectionEventHandler OnSelection
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISelectUsersAndGroupsEvents_SinkHelper sinkHelper = new _ISelectUsersAndGroupsEvents_SinkHelper();
                    // Advise fills the sink's cookie, which remove later passes to Unadvise.
                    m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                    sinkHelper.m_OnSelectionDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // Count is read before any removal, so count <= 1 below means this helper
                        // was the only one and the list is now empty.
                        int count = m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ISelectUsersAndGroupsEvents_SinkHelper sinkHelper = (_ISelectUsersAndGroupsEvents_SinkHelper)m_aEventSinkHelpers[index];
                                // Only the first match is removed, so a delegate added twice
                                // leaves one sink still advised.
                                if (sinkHelper.m_OnSelectionDelegate != null && sinkHelper.m_OnSelectionDelegate.Equals(value))
                                {
                                    m_aEventSinkHelpers.RemoveAt(index);
                                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        // Releasing and nulling both fields restores the initial
                                        // state, so the next add runs Init again.
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                        m_ConnectionPoint = null;
                                        m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public _ISelectUsersAndGroupsEvents_EventProvider(System.Object eventSource)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)eventSource;
        }

        public void Dispose()
        {
            // Finalize is called directly, then SuppressFinalize keeps the garbage collector from
            // calling it a second time.
            Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
