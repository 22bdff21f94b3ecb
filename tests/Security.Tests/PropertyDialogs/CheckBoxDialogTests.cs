/*
 * Checks how the check-box property dialog turns a stored value into a box state and back. Each
 * test fills a MemoryDataSource, opens the dialog through DialogHarness.ConfirmWithOK, may tick a
 * box, and then reads what OK wrote. Plain on values come back as "-1", while the bracketed
 * options of BlockCDROMAndDVDWrites and AllowBitLockerOnly survive the round trip with their
 * casing normalised.
 */
using System.Windows.Forms;
using Privoria.ManagementConsole.SecRMM;
using Xunit;

namespace Security.Tests.PropertyDialogs
{
    /// <summary>
    /// Every dialog test class shares this xUnit collection, so they run one after another rather
    /// than in parallel.
    /// </summary>
    [Collection("PropertyDialogs")]
    public class CheckBoxDialogTests
    {
        [Fact]
        public void TurningOnStoresMinusOne()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForCheckBoxSecRMMProperties form = new FormForCheckBoxSecRMMProperties(data);
                form.Initialize("LogWriteDetails", "0");
                return form;
            }, form => DialogHarness.Control<CheckBox>(form, "checkBoxSecRMMPropertyValue").Checked = true);

            Assert.True(result.Item1);
            Assert.Equal("-1", data.GetSecRMMProperty("LogWriteDetails"));
        }

        /// <summary>
        /// Nothing is edited, so each row shows what OK writes for an untouched value. "0" reads
        /// back null, "on" becomes "-1" and MonitorFloppyDrive drops its prefix, and
        /// "[enforcewhenpluggedin]ON" is rewritten as "[EnforceWhenPluggedIn]on".
        /// </summary>
        [Theory]
        [InlineData("LogWriteDetails", "0", null)]
        [InlineData("LogWriteDetails", "on", "-1")]
        [InlineData("MonitorFloppyDrive", "[EnforceWhenPluggedIn]on", "-1")]
        [InlineData("BlockCDROMAndDVDWrites", "[EnforceWhenPluggedIn]on", "[EnforceWhenPluggedIn]on")]
        [InlineData("BlockCDROMAndDVDWrites", "[EnforceWhenPluggedInReads]on", "[EnforceWhenPluggedInReads]on")]
        [InlineData("AllowBitLockerOnly", "[PromptToBitLockerProtect]on", "[PromptToBitLockerProtect]on")]
        [InlineData("AllowBitLockerOnly", "[enforcewhenpluggedin]ON", "[EnforceWhenPluggedIn]on")]
        public void StoredValueIsReadBackAsOnOrOff(string name, string stored, string expected)
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForCheckBoxSecRMMProperties form = new FormForCheckBoxSecRMMProperties(data);
                form.Initialize(name, stored);
                return form;
            });

            Assert.True(result.Item1);
            Assert.Equal(expected, data.GetSecRMMProperty(name));
        }

        [Fact]
        public void EnforceAndExtendedOptionExcludeEachOther()
        {
            MemoryDataSource data = new MemoryDataSource();
            DialogHarness.ConfirmWithOK(() =>
            {
                FormForCheckBoxSecRMMProperties form = new FormForCheckBoxSecRMMProperties(data);
                form.Initialize("BlockCDROMAndDVDWrites", "[EnforceWhenPluggedIn]on");
                return form;
            }, form => DialogHarness.Control<CheckBox>(form, "checkBoxPromptToBitlockerProtect").Checked = true);

            // Ticking checkBoxPromptToBitlockerProtect on this property replaces
            // "[EnforceWhenPluggedIn]" with "[EnforceWhenPluggedInReads]" rather than storing both
            // options.
            Assert.Equal("[EnforceWhenPluggedInReads]on", data.GetSecRMMProperty("BlockCDROMAndDVDWrites"));
        }
    }
}
