/*
 * Round-trips the event-forwarding dialogs for email, syslog, Teams, OpenDXL, Azure Log and SNMP.
 * Each test initializes a dialog with a newline-separated stored value, changes a few controls,
 * confirms with OK and compares the exact string written, trailing newlines included. Any change
 * in line order or terminators therefore shows up here. One test checks a rejected value, and one
 * checks that an unchanged value is not written at all.
 */
using System.Windows.Forms;
using Privoria.ManagementConsole.SecRMM;
using Xunit;

namespace Security.Tests.PropertyDialogs
{
    [Collection("PropertyDialogs")]
    public class EventDialogTests
    {
        [Fact]
        public void EmailStoresEditedSettings()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMEmail form = new FormForSecRMMEmail(data);
                // Seven lines plus a trailing newline. After OK, the value ends in an extra empty
                // line ("...WRITE FAILURE\n\n") and only the port line changes, from 25 to 587.
                form.Initialize("SendEmail", "to@example.com\nfrom@example.com\nsmtp.example.com\n25\nuser\ntrue\nONLINE,WRITE FAILURE\n");
                return form;
            }, form => DialogHarness.Control<TextBox>(form, "textBoxSMTPPort").Text = "587");

            Assert.True(result.Item1);
            Assert.Equal("to@example.com\nfrom@example.com\nsmtp.example.com\n587\nuser\ntrue\nONLINE,WRITE FAILURE\n\n", data.GetSecRMMProperty("SendEmail"));
        }

        [Fact]
        public void EmailUseSslAloneAfterApplyIsStored()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMEmail form = new FormForSecRMMEmail(data);
                form.Initialize("SendEmail", "to@example.com\nfrom@example.com\nsmtp.example.com\n25\nuser\nfalse\nONLINE\n");
                return form;
            }, form =>
            {
                // Apply is clicked first, then only the SSL box is ticked; OK must still write
                // that later change as "true" on the sixth line.
                DialogHarness.Control<Button>(form, "buttonApply").PerformClick();
                DialogHarness.Control<CheckBox>(form, "checkBoxSMTPUseSSL").Checked = true;
            });

            Assert.True(result.Item1);
            Assert.Equal("to@example.com\nfrom@example.com\nsmtp.example.com\n25\nuser\ntrue\nONLINE\n\n", data.GetSecRMMProperty("SendEmail"));
        }

        [Fact]
        public void SyslogStoresEditedSettings()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMSyslog form = new FormForSecRMMSyslog(data);
                form.Initialize("Syslog", "syslog.example.com\nTCP\n1468\n1024\nONLINE,OFFLINE\n");
                return form;
            }, form => DialogHarness.Control<TextBox>(form, "textBoxSyslogServer").Text = "syslog2.example.com");

            Assert.True(result.Item1);
            // Unlike the email value, the syslog value is written back with its single trailing
            // newline unchanged.
            Assert.Equal("syslog2.example.com\nTCP\n1468\n1024\nONLINE,OFFLINE\n", data.GetSecRMMProperty("Syslog"));
        }

        [Theory]
        [InlineData("UDP", "514")]
        [InlineData("TCP", "1468")]
        [InlineData("TCP/TLS", "6514")]
        public void SyslogProtocolBringsItsDefaultPort(string protocol, string port)
        {
            MemoryDataSource data = new MemoryDataSource();
            DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMSyslog form = new FormForSecRMMSyslog(data);
                // Starting from an empty value, picking a protocol fills in its port (UDP 514, TCP
                // 1468, TCP/TLS 6514), and the fourth line comes back as 1024 with nothing typed.
                // Ticking item 0 writes the ONLINE event, which the dialog needs before it accepts
                // OK.
                form.Initialize("Syslog", "");
                return form;
            }, form =>
            {
                DialogHarness.Control<TextBox>(form, "textBoxSyslogServer").Text = "h";
                DialogHarness.Control<ComboBox>(form, "comboBoxSyslogProtocol").SelectedItem = protocol;
                DialogHarness.Control<CheckedListBox>(form, "checkedListBoxSecRMMEvents").SetItemChecked(0, true);
            });

            Assert.Equal("h\n" + protocol + "\n" + port + "\n1024\nONLINE\n", data.GetSecRMMProperty("Syslog"));
        }

        [Fact]
        public void SyslogWithoutEventIsRejected()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMSyslog form = new FormForSecRMMSyslog(data);
                // The stored value has no events line, so OK must leave the dialog open and no
                // write may reach the store.
                form.Initialize("Syslog", "h\nUDP\n514\n1024\n");
                return form;
            }, form => DialogHarness.Control<TextBox>(form, "textBoxSyslogServer").Text = "h2");

            Assert.Null(result.Item1);
            Assert.Empty(data.Sets);
        }

        [Fact]
        public void TeamsStoresWebhookAndEvents()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMTeams form = new FormForSecRMMTeams(data);
                // Checking item 1 adds OFFLINE after ONLINE, comma-separated, and no trailing
                // newline is added to a value that had none.
                form.Initialize("SendToTeams", "https://hooks.example.com/1\nONLINE");
                return form;
            }, form => DialogHarness.Control<CheckedListBox>(form, "checkedListBoxSecRMMEvents").SetItemChecked(1, true));

            Assert.True(result.Item1);
            Assert.Equal("https://hooks.example.com/1\nONLINE,OFFLINE", data.GetSecRMMProperty("SendToTeams"));
        }

        [Fact]
        public void OpenDxlStoresEditedFormat()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMOpenDxl form = new FormForSecRMMOpenDxl(data);
                form.Initialize("SendToOpenDxl", "/etc/dxl.config\njson\nONLINE\n");
                return form;
            }, form => DialogHarness.Control<ComboBox>(form, "comboBoxEventFormat").SelectedItem = "xml");

            Assert.True(result.Item1);
            Assert.Equal("/etc/dxl.config\nxml\nONLINE\n", data.GetSecRMMProperty("SendToOpenDxl"));
        }

        [Fact]
        public void AzureLogStoresCloudWorkspaceAndKey()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMAzureLog form = new FormForSecRMMAzureLog(data);
                // Lines are endpoint, workspace, shared key and events; the test expects the new
                // key exactly as typed, with no encryption.
                form.Initialize("SendToAzureLog", "ods.opinsights.azure.us\nworkspace\nkey\nONLINE\n");
                return form;
            }, form => DialogHarness.Control<TextBox>(form, "textBoxSharedKey").Text = "key2");

            Assert.True(result.Item1);
            Assert.Equal("ods.opinsights.azure.us\nworkspace\nkey2\nONLINE\n", data.GetSecRMMProperty("SendToAzureLog"));
        }

        [Fact]
        public void SnmpStoresEditedDestination()
        {
            // The tail after the destination includes lines holding a single space, and they must
            // come back verbatim, neither trimmed nor dropped.
            const string rest = "Trap\npublic\n \n \n \n \n \n \n \n \n \n";
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMSNMP form = new FormForSecRMMSNMP(data);
                form.Initialize("SNMP", "true\n2c\ntraphost\n" + rest);
                return form;
            }, form => DialogHarness.Control<TextBox>(form, "textBoxTrapDestination").Text = "traphost2");

            Assert.True(result.Item1);
            Assert.Equal("true\n2c\ntraphost2\n" + rest, data.GetSecRMMProperty("SNMP"));
        }

        [Fact]
        public void SnmpUnchangedIsNotStoredAgain()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMSNMP form = new FormForSecRMMSNMP(data);
                // This value is shorter than in the other SNMP test. OK succeeds, but since
                // nothing changed, SetSecRMMProperty is never called.
                form.Initialize("SNMP", "true\n1\nlocalhost\nTrap\n");
                return form;
            });

            Assert.True(result.Item1);
            Assert.Empty(data.Sets);
        }
    }
}
