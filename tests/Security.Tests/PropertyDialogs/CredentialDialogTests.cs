/*
 * Round-trips dialogs whose stored value is several newline-separated lines, one of them a
 * password or secret encrypted through CryptographyDllWrapper. Each test encrypts the secret while
 * building the stored value and changes one field. It then splits the written value on '\n',
 * compares the plain lines directly and checks the secret line only after decrypting it, so the
 * check does not depend on the exact ciphertext. The last test shows a value the RequireAzureVC
 * dialog refuses.
 */
using System.Windows.Forms;
using Privoria.ManagementConsole.SecRMM;
using Xunit;

namespace Security.Tests.PropertyDialogs
{
    /// <summary>Dialogs whose stored value carries an encrypted password as one of its lines.</summary>
    [Collection("PropertyDialogs")]
    public class CredentialDialogTests
    {
        /// <summary>
        /// One wrapper, shared by every test, both builds the encrypted inputs and decrypts the
        /// written lines.
        /// </summary>
        private static readonly CryptographyDll.CryptographyDllWrapper s_crypto = new CryptographyDll.CryptographyDllWrapper();

        /// <summary>
        /// Splits the written value into its lines; if nothing was stored the value is null and
        /// Split throws a NullReferenceException.
        /// </summary>
        private static string[] Lines(MemoryDataSource data, string name)
        {
            return data.GetSecRMMProperty(name).Split('\n');
        }

        [Fact]
        public void RmsStoresStateUserAndEncryptedPassword()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMRMS form = new FormForSecRMMRMS(data);
                // The empty second line is written back as "N/A", and ticking the authorization
                // box turns the first line from "off" into "-1".
                form.Initialize("EnableRMS", "off\n\nuser@example.com\n" + s_crypto.Encrypt("pw"));
                return form;
            }, form => DialogHarness.Control<CheckBox>(form, "checkBoxRMSAuthorization").Checked = true);

            Assert.True(result.Item1);
            string[] lines = Lines(data, "EnableRMS");
            Assert.Equal(new[] { "-1", "N/A", "user@example.com" }, new[] { lines[0], lines[1], lines[2] });
            Assert.Equal("pw", s_crypto.Decrypt(lines[3]));
        }

        [Fact]
        public void SccmConnectionStoresServerUserAndEncryptedPassword()
        {
            // The SCCM connection dialog is given a store whose source is SCCM instead of the
            // default WMI.
            MemoryDataSource data = new MemoryDataSource(SecRMMPropertiesBaseDataSource.enumDataSource.SCCM);
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMSCCMConnection form = new FormForSecRMMSCCMConnection(data);
                form.Initialize("SCCMConnection", "sccm.example.com\nDOMAIN\\admin\n" + s_crypto.Encrypt("pw"));
                return form;
            }, form => DialogHarness.Control<TextBox>(form, "textBoxServer").Text = "sccm2.example.com");

            Assert.True(result.Item1);
            string[] lines = Lines(data, "SCCMConnection");
            Assert.Equal(new[] { "sccm2.example.com", "DOMAIN\\admin" }, new[] { lines[0], lines[1] });
            Assert.Equal("pw", s_crypto.Decrypt(lines[2]));
        }

        [Fact]
        public void MdmStoresIntuneSettings()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMMDM form = new FormForSecRMMMDM(data);
                form.Initialize("RequireMDMEnrollment",
                    "[EnforceWhenPluggedIn]on\nCompliant\nIntune\nAppSecret\ntenant\napp\nNA\n" + s_crypto.Encrypt("secret") + "\ncache");
                return form;
            }, form => DialogHarness.Control<TextBox>(form, "textBoxTenantID").Text = "tenant2");

            Assert.True(result.Item1);
            string[] lines = Lines(data, "RequireMDMEnrollment");
            Assert.Equal(new[] { "[EnforceWhenPluggedIn]on", "Compliant", "Intune", "AppSecret", "tenant2", "app", "NA" },
                new[] { lines[0], lines[1], lines[2], lines[3], lines[4], lines[5], lines[6] });
            Assert.Equal("secret", s_crypto.Decrypt(lines[7]));
            Assert.Equal("cache", lines[8]);
        }

        [Fact]
        public void RequireAzureVCStoresTenantAndEncryptedSecret()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMRequireAzureVC form = new FormForSecRMMRequireAzureVC(data);
                form.Initialize("RequireAzureVC",
                    "on\nAzure\nAppSecret\ntenant\napp\ndid:example\nhttps://manifest.example.com\nNA\n" + s_crypto.Encrypt("secret"));
                return form;
            }, form => DialogHarness.Control<TextBox>(form, "textBoxTenantID").Text = "tenant2");

            Assert.True(result.Item1);
            string[] lines = Lines(data, "RequireAzureVC");
            // The eight plain lines are compared as one joined string; only the tenant line
            // differs from the input.
            Assert.Equal("on\nAzure\nAppSecret\ntenant2\napp\ndid:example\nhttps://manifest.example.com\nNA",
                string.Join("\n", lines, 0, 8));
            Assert.Equal("secret", s_crypto.Decrypt(lines[8]));
        }

        [Fact]
        public void RequireAzureVCWithoutOnIsRejected()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = DialogHarness.ConfirmWithOK(() =>
            {
                FormForSecRMMRequireAzureVC form = new FormForSecRMMRequireAzureVC(data);
                // The first line is empty instead of "on", so OK must leave the dialog open (Item1
                // null) and write nothing to the store.
                form.Initialize("RequireAzureVC", "\nAzure\nAppSecret\nt\na\nd\nm\nNA\nsecret");
                return form;
            });

            Assert.Null(result.Item1);
            Assert.Empty(data.Sets);
        }
    }
}
