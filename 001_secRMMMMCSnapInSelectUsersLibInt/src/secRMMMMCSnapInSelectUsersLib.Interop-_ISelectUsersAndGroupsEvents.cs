/*
 * Declares a dispatch-based COM event interface with one callback, OnSelection, the managed event
 * and delegate mapped onto it, and a sink object that the source calls. Each sink keeps the cookie
 * it was advised with and the handler it forwards to. The provider's Finalize uses those cookies
 * to unadvise every sink under a lock, then releases the connection point.
 */
namespace secRMMMMCSnapInSelectUsersLib.Interop
{
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("A9EE9CFF-5CB5-4212-BAB3-235444502329")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISelectUsersAndGroupsEvents
    {
        /// <summary>
        /// Dispatch id 1 is the id under which the COM source raises OnSelection; the sink's method
        /// is matched by this id.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void OnSelection();
    }

    public delegate void _ISelectUsersAndGroupsEvents_OnSelectionEventHandler();

    /// <summary>
    /// Ties the managed event to the COM source interface and to the provider type that adds and
    /// removes handlers for it.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterface(typeof(_ISelectUsersAndGroupsEvents), typeof(_ISelectUsersAndGroupsEvents_EventProvider))]
    public interface _ISelectUsersAndGroupsEvents_Event
    {
        event _ISelectUsersAndGroupsEvents_OnSelectionEventHandler OnSelection;
    }

    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _ISelectUsersAndGroupsEvents_SinkHelper : _ISelectUsersAndGroupsEvents
    {
        /// <summary>
        /// Cookie for this sink's registration; Finalize passes it to Unadvise.
        /// </summary>
        public int m_dwCookie;
        public _ISelectUsersAndGroupsEvents_OnSelectionEventHandler m_OnSelectionDelegate;

        internal _ISelectUsersAndGroupsEvents_SinkHelper()
        {
            // A new sink has no cookie and no handler until they are set.
            m_dwCookie = 0;
            m_OnSelectionDelegate = null;
        }

        public void OnSelection()
        {
            // With no handler attached the callback does nothing instead of throwing.
            if (m_OnSelectionDelegate != null)
            {
                m_OnSelectionDelegate();
            }
        }
    }

    internal sealed partial class _ISelectUsersAndGroupsEvents_EventProvider
    {
        // Called by Dispose: unadvises every sink still registered and releases the connection point.
        public void Finalize()
        {
            // Locking the provider keeps this teardown from interleaving with other code that
            // locks the same object.
            lock (this)
            {
                // Teardown clears the connection point, so a repeated call finds null and does
                // nothing.
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISelectUsersAndGroupsEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // Clearing both fields after the release lets the null check above stop any
                    // second release.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
