/*
 * Encrypts a password containing non-ASCII characters and expects a non-null result that differs
 * from the input, and Decrypt to return the exact original text.
 */
using Privoria.ManagementConsole.SecRMM;
using Xunit;

namespace Security.Tests.Crypto
{
    public class SecRMMFormBaseClassCryptoTests
    {
        [Fact]
        public void EncryptThenDecryptGivesBackThePassword()
        {
            using (SecRMMFormBaseClass form = new SecRMMFormBaseClass())
            {
                string stringEncrypted = form.Encrypt("Pässwörd€1");

                Assert.NotNull(stringEncrypted);
                Assert.NotEqual("Pässwörd€1", stringEncrypted);
                Assert.Equal("Pässwörd€1", form.Decrypt(stringEncrypted));
            }
        }
    }
}
