/*
 * Tests the chart data classes: collection membership by category, ordering through CompareTo, and
 * the property-change names raised by the chart settings.
 */
using System.Collections.Generic;
using draroTec;
using RemovableMediaChartsUserControl;
using Xunit;

namespace Security.Tests.Dashboard
{
    /// <summary>
    /// The chart data classes of clsData, as RemovableMediaViewModel.AddData2, the charts and the settings
    /// grid use them.
    /// </summary>
    public class ChartsDataTests
    {
        /// <summary>
        /// Contains matches USB against usb whatever the Number, so equality rests on category
        /// ignoring case. USB2 is a different category and is not found.
        /// </summary>
        [Theory]
        [InlineData("usb", 7, true)]
        [InlineData("USB2", 3, false)]
        public void ChartCollectionFindsACategoryIgnoringCaseAndNumber(string stringCategory_in, float floatNumber_in, bool boolExpected_in)
        {
            RangeObservableCollection<RemovableMediaDataClass> l_Collection = new RangeObservableCollection<RemovableMediaDataClass>();
            l_Collection.AddRange(new List<RemovableMediaDataClass> { new RemovableMediaDataClass { Category = "USB", Number = 1 } });

            Assert.Equal(boolExpected_in, l_Collection.Contains(new RemovableMediaDataClass { Category = stringCategory_in, Number = floatNumber_in }));
        }

        [Fact]
        public void CompareToOrdersByCategoryOrAgainstAString()
        {
            RemovableMediaDataClass l_RemovableMediaDataClass = new RemovableMediaDataClass { Category = "b" };

            // Ordering follows Category alone. b sorts after a although a has a larger Number, a
            // plain string is compared as a category, and null sorts first.
            Assert.True(l_RemovableMediaDataClass.CompareTo(new RemovableMediaDataClass { Category = "a", Number = 9 }) > 0);
            Assert.True(l_RemovableMediaDataClass.CompareTo("c") < 0);
            Assert.True(l_RemovableMediaDataClass.CompareTo(null) > 0);
        }

        [Fact]
        public void ChartSettingsAnnounceChangesUnderTheNamesTheSettingsGridBinds()
        {
            ConfigurationData l_ConfigurationData = new ConfigurationData();
            List<string> l_ListOfNames = new List<string>();
            // Records each PropertyChanged name in order, so the assertion also checks that each
            // setter raises exactly one event.
            l_ConfigurationData.PropertyChanged += (sender, e) => l_ListOfNames.Add(e.PropertyName);

            l_ConfigurationData.boolDisplay = true;
            l_ConfigurationData.intRow = 1;
            l_ConfigurationData.intColumn = 2;
            l_ConfigurationData.intDataAmountValue = 3;
            l_ConfigurationData.intRefreshValue = 4;

            // Order matters too, since the list is compared element by element.
            Assert.Equal(new[] { "boolDisplay", "intRow", "intColumn", "intDataAmountValue", "intRefreshValue" }, l_ListOfNames);
        }
    }
}
