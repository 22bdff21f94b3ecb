using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using secRMMSCCM2012ConsoleExtension;
using Xunit;

namespace Security.Tests.ConsoleExtension
{
    public class EncoderTests
    {
        private const string ScriptLine = "<Script>var l_strPropertyName = \"{{PROPERTYNAME}}\";\nvar l_strPropertyValue = \"{{PROPERTYVALUE}}\";</Script>";

        // Encoded as the child configuration item is saved, parsed and written back as the site does, then
        // read back by secRMMSCCMDCMFolderConfigurationItem, which decodes twice.
        [Theory]
        [InlineData("C:\\Temp\\a \"b\" <c> & 'd'\r\n&amp;lt;")]
        [InlineData("")]
        public void SavedValue_ReadBackFromSiteXml_IsTheSame(string value)
        {
            string encoded = secRMMEncoderHelper.Encoder("SendEmail", value, "test");
            XmlDocument document = new XmlDocument();
            document.LoadXml(ScriptLine.Replace("{{PROPERTYNAME}}", "SendEmail").Replace("{{PROPERTYVALUE}}", encoded));

            Dictionary<string, string> properties = new Dictionary<string, string>();
            object[] arguments = new object[] { document.OuterXml, properties };
            typeof(secRMMSCCMDCMFolderConfigurationItem)
                .GetMethod("GetPropertyAndValueFromSDMPackageXML", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, arguments);

            Assert.Equal(value, ((Dictionary<string, string>)arguments[1])["SendEmail"]);
        }

        // What the client's script gets after the XML is parsed once: one quoted line, no backslash escapes.
        [Fact]
        public void EncodedValue_AfterOneXmlParse_StaysInsideOneScriptString()
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml("<Script>" + secRMMEncoderHelper.Encoder("Syslog", "a\"b\\c\r\nd<e>&'", "test") + "</Script>");
            string script = document.DocumentElement.InnerText;

            Assert.Equal("a&quot;b&#92;c&#13;&#10;d&lt;e&gt;&amp;&apos;", script);
            Assert.Equal("a\"b\\c\r\nd<e>&'", secRMMEncoderHelper.Decoder("Syslog", script, "test"));
        }

        // The editor decodes values again for display, so plain values and null pass unchanged.
        [Theory]
        [InlineData(null)]
        [InlineData("DOMAIN\\user; 100%")]
        public void Decoder_LeavesPlainValues(string value)
        {
            Assert.Equal(value, secRMMEncoderHelper.Decoder("Any", value, "test"));
        }
    }
}
