/*
 * Keeps an ObservableCollection's contents in step with a given sequence while raising a single
 * Reset notification instead of one event per insert or removal. AddRange sets a flag that makes
 * OnCollectionChanged drop events, edits the items, then clears the flag and raises Reset.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;

namespace RemovableMediaChartsUserControl
{
    // https://stackoverflow.com/questions/670577/observablecollection-doesnt-support-addrange-method-so-i-get-notified-for-each
    public class RangeObservableCollection<T> : ObservableCollection<T>
    {
        private bool _suppressNotification;
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressNotification)
            {
                base.OnCollectionChanged(e);
            }
        }

        public void AddRange(IEnumerable<T> list)
        {
            if (list == null) throw new ArgumentNullException("list");

            _suppressNotification = true;

            // Enumerates a ToList snapshot because Remove cannot run while the collection itself
            // is being enumerated; every item missing from list is dropped.
            foreach (var item in this.ToList())
            {
                if (!list.Contains(item))
                    Remove(item);
            }

            foreach (var item in list)
            {
                // Removing before re-adding moves an item already present to the end, so the final
                // order follows list.
                if (Contains(item))
                    Remove(item);
                Add(item);
            }

            _suppressNotification = false;
            // Raised only after the flag is cleared, or this event would be suppressed as well.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
