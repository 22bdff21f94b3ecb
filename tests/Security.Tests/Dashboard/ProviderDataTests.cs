/*
 * Each test builds the object directly and asserts on what it exposes, with no window shown. The
 * thread test waits on a BlockingCollection so the worker's tick can be observed from the test
 * thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using draroTec;
using RemovableMediaChartsUserControl;
using secRMMParsing;
using Xunit;

namespace Security.Tests.Dashboard
{
    /// <summary>
    /// What the providers, the charts and the details hand on without WPF: status messages of the WQL
    /// provider, the retrieval status ticks, the chart counts pushed in one range, the serialized chart
    /// events for the spreadsheet.
    /// </summary>
    public class ProviderDataTests
    {
        [Fact]
        public void StatusMessageJoinsItsInsertionStringsInIndexOrder()
        {
            SCCMStatusMessageClass l_SCCMStatusMessageClass = new SCCMStatusMessageClass(1, DateTime.UtcNow, "PC1");

            // Index 2 is written twice and index 1 never, yet the join gives ab. The later write
            // replaces c, empty slots add nothing, and values join in index order, not call order.
            l_SCCMStatusMessageClass.AppendToMessage(2, "c");
            l_SCCMStatusMessageClass.AppendToMessage(0, "a");
            l_SCCMStatusMessageClass.AppendToMessage(2, "b");

            Assert.Equal("ab", string.Join(null, l_SCCMStatusMessageClass.Message));
            // Index 15 throws, so the message holds a fixed array of at most 15 slots.
            Assert.Throws<IndexOutOfRangeException>(() => l_SCCMStatusMessageClass.AppendToMessage(15, "x"));
        }

        [Fact]
        public void RetrievalMessagesTickWithTheChartNameUntilCancelled()
        {
            BlockingCollection<string> l_BlockingCollection = new BlockingCollection<string>();
            // The callback queues the chart name and step text and returns 0, giving the test
            // something to wait on.
            RemovableMediaDataProviderDataRetrievalMessageThread l_MessageThread = new RemovableMediaDataProviderDataRetrievalMessageThread(
                (stringChartName_in, stringStep_in) => { l_BlockingCollection.Add(stringChartName_in + ": " + stringStep_in); return 0; }, "Users");

            l_MessageThread.StartThread();
            // Waits up to five seconds for one tick and cancels before asserting, so a failure
            // does not leave the thread running.
            bool l_boolTicked = l_BlockingCollection.TryTake(out string l_stringMessage, 5000);
            l_MessageThread.CancelThread();

            Assert.True(l_boolTicked);
            Assert.Equal("Users: retrieving", l_stringMessage);
        }

        [Fact]
        public void AddRangeLeavesExactlyTheNewCountsWithOneReset()
        {
            // Starts with an unrelated item and one matching the new category in another case, so
            // the outcome shows AddRange replaces everything rather than updating by category.
            RangeObservableCollection<RemovableMediaDataClass> l_Collection = new RangeObservableCollection<RemovableMediaDataClass>
            {
                new RemovableMediaDataClass { Category = "old", Number = 1 },
                new RemovableMediaDataClass { Category = "usb", Number = 1 }
            };
            List<NotifyCollectionChangedAction> l_ListOfActions = new List<NotifyCollectionChangedAction>();
            l_Collection.CollectionChanged += (sender, e) => l_ListOfActions.Add(e.Action);

            l_Collection.AddRange(new List<RemovableMediaDataClass> { new RemovableMediaDataClass { Category = "USB", Number = 5 } });

            Assert.Equal(5, Assert.Single(l_Collection).Number);
            // The whole replacement raises a single Reset, not one Add or Remove per item.
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(l_ListOfActions));
        }

        /// <summary>
        /// Serialize itself names a WPF message box, so the bytes are formatted and compressed here
        /// the way it does, and read back through DeSerialize.
        /// </summary>
        [Fact]
        public void CompressedChartEventsComeBackWhole()
        {
            DateTime l_DateTime = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            Dictionary<DateTime, secRMMEventBaseClass> l_Dictionary = new Dictionary<DateTime, secRMMEventBaseClass>
            {
                { l_DateTime, new secRMMEventGeneric(0, l_DateTime, "PC1", "message") }
            };
            MemoryStream l_MemoryStream = new MemoryStream();
            new BinaryFormatter().Serialize(l_MemoryStream, l_Dictionary);

            // Base64 of the compressed BinaryFormatter bytes is the string form that DeSerialize
            // takes back.
            string l_stringSerialized = Convert.ToBase64String(ObjectSerializer.Compress(l_MemoryStream.ToArray()));
            Dictionary<DateTime, secRMMEventBaseClass> l_DictionaryRead = (Dictionary<DateTime, secRMMEventBaseClass>)ObjectSerializer.DeSerialize(l_stringSerialized);

            // The lookup by the original key also shows that the DateTime key survives the round
            // trip unchanged.
            Assert.Equal(l_Dictionary[l_DateTime].ListColumValues, l_DictionaryRead[l_DateTime].ListColumValues);
        }
    }
}
