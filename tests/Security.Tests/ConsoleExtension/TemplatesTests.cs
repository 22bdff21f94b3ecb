/*
 * Tests that drive the console extension's DCM code through reflection on a single configuration
 * item instance and a static folder method. The template text that GetResourceFile returns is
 * checked for its placeholders, filled and parsed as XML, or fed back through the folder's
 * property reader. ProcessDescription is checked against worked descriptions. A last test walks
 * the console XML files beside the extension assembly and resolves every view type and action
 * method they name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using secRMMSCCM2012ConsoleExtension;
using Xunit;

namespace Security.Tests.ConsoleExtension
{
    /// <summary>
    /// The DCM templates as secRMMSCCMDCMBase.GetResourceFile loads them, and the description that
    /// the list, the save and Deploy all rest on.
    /// </summary>
    public class TemplatesTests
    {
        /// <summary>
        /// Created once by full type name with its parameterless constructor and shared by every
        /// test through Call. A null from GetType or a failing constructor surfaces as a type
        /// initialization error in each test.
        /// </summary>
        private static readonly object m_ConfigurationItem = Activator.CreateInstance(typeof(secRMMSCCMDCMFolderBase).Assembly.GetType("secRMMSCCM2012ConsoleExtension.secRMMSCCMDCMConfigurationItem"));

        private static object Call(string stringMethod_in, params object[] objectArguments_in)
        {
            // Binds by name only, public or not, so an overloaded name throws
            // AmbiguousMatchException and a missing one gives a NullReferenceException. The
            // arguments must match the parameter list in count and type.
            return m_ConfigurationItem.GetType().GetMethod(stringMethod_in, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(m_ConfigurationItem, objectArguments_in);
        }

        private static Dictionary<string, string> ReadBack(params string[] stringXMLs_in)
        {
            // One dictionary is passed to every call, so a key set by a later string meets the
            // value an earlier one left. The argument order is the reading order.
            Dictionary<string, string> l_Dictionary = new Dictionary<string, string>();
            foreach (string l_stringXML in stringXMLs_in)
            {
                // A static method, hence the null target. It fills the dictionary argument in
                // place, and its return value is ignored.
                typeof(secRMMSCCMDCMFolderConfigurationItem).GetMethod("GetPropertyAndValueFromSDMPackageXML", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { l_stringXML, l_Dictionary });
            }
            return l_Dictionary;
        }

        // Every placeholder the saving code replaces is in its template, and the template filled with a name that
        // validatePolicySetName lets through is well-formed and keeps that name.
        [Theory]
        [InlineData("secRMM DCM Configuration Item Parent Template.xml", new string[] { "{{PARENTGUID}}", "{{NAME}}", "{{DESCRIPTION}}", "{{TYPE}}", "{{POLICYSETTYPE}}", "{{POLICYSETNAME}}", "{{VERSION}}" })]
        [InlineData("secRMM DCM Configuration Item Child Template.xml", new string[] { "{{CHILDGUID}}", "{{PARENTGUID}}", "{{NAME}}", "{{DESCRIPTION}}", "{{TYPE}}", "{{PROPERTYNAME}}", "{{PROPERTYVALUE}}", "{{POLICYSETTYPE}}", "{{POLICYSETNAME}}", "{{VERSION}}", "var l_strSID = \"{{SID}}\";" })]
        [InlineData("secRMM DCM Configuration Baseline Template.xml", new string[] { "{{GUID}}", "{{NAME}}", "{{DESCRIPTION}}", "{{TYPE}}", "{{APPLICATIONREFERENCES}}", "{{VERSION}}" })]
        public void TemplateHoldsThePlaceholdersTheCodeReplaces(string stringTemplate_in, string[] stringPlaceholders_in)
        {
            // The template text still holds its placeholders here.
            string l_stringXML = (string)Call("GetResourceFile", stringTemplate_in);

            foreach (string l_stringPlaceholder in stringPlaceholders_in)
            {
                Assert.Contains(l_stringPlaceholder, l_stringXML);
            }
            XmlDocument l_XmlDocument = new XmlDocument();
            // The raw property value holds a quote, '<' and '&', and the names hold quotes.
            // LoadXml throws unless what Encoder returns and the quoted name both fit where the
            // template puts them. APPLICATIONREFERENCES is emptied so the baseline parses.
            l_XmlDocument.LoadXml(l_stringXML.Replace("{{APPLICATIONREFERENCES}}", "").Replace("{{PROPERTYVALUE}}", secRMMEncoderHelper.Encoder("P", "a\"<&", "test")).Replace("{{NAME}}", "Printer \"B\" USB").Replace("{{DESCRIPTION}}", "Printer \"B\" USB").Replace("{{POLICYSETNAME}}", "Printer \"B\" USB"));
            // The first DisplayName in any namespace is taken. StartsWith lets the template add
            // text after the name.
            Assert.StartsWith("Printer \"B\" USB", l_XmlDocument.SelectSingleNode("//*[local-name()='DisplayName']/@Text").Value);
        }

        // The folder walk reads each child's property back, and nothing from the parent, which it walks too.
        [Fact]
        public void ChildItemIsReadBackAndParentAddsNothing()
        {
            // Only the property name and value are filled. Every other placeholder stays as
            // literal text, which the reader must tolerate.
            string l_stringChild = ((string)Call("GetResourceFile", "secRMM DCM Configuration Item Child Template.xml")).Replace("{{PROPERTYNAME}}", "EmailAddress").Replace("{{PROPERTYVALUE}}", secRMMEncoderHelper.Encoder("EmailAddress", "a@b.c; \"x\"", "test"));

            // The value went in through Encoder and must come back as the raw string, so reading
            // reverses the encoding.
            Assert.Equal("a@b.c; \"x\"", ReadBack(l_stringChild)["EmailAddress"]);
            // The parent template carries no property, so the dictionary stays empty.
            Assert.Empty(ReadBack((string)Call("GetResourceFile", "secRMM DCM Configuration Item Parent Template.xml")));
        }

        // Two child items in the folder with the same property (an earlier version left there) are both read;
        // the one read last gives the value.
        [Fact]
        public void TwoChildItemsWithTheSamePropertyAreReadBack()
        {
            string l_stringChild = ((string)Call("GetResourceFile", "secRMM DCM Configuration Item Child Template.xml")).Replace("{{PROPERTYNAME}}", "EmailAddress");

            Assert.Equal("d@e.f", ReadBack(l_stringChild.Replace("{{PROPERTYVALUE}}", "a@b.c"), l_stringChild.Replace("{{PROPERTYVALUE}}", "d@e.f"))["EmailAddress"]);
        }

        // secRMMSCCMDCMConfigurationBaseline.GetVersion reads the version from the baseline's Version attribute.
        [Fact]
        public void BaselineVersionIsWhereGetVersionReadsIt()
        {
            XmlDocument l_XmlDocument = new XmlDocument();
            // VERSION gets "7" and APPLICATIONREFERENCES is emptied so LoadXml can parse the text.
            l_XmlDocument.LoadXml(((string)Call("GetResourceFile", "secRMM DCM Configuration Baseline Template.xml")).Replace("{{APPLICATIONREFERENCES}}", "").Replace("{{VERSION}}", "7"));
            XmlNamespaceManager l_XmlNamespaceManager = new XmlNamespaceManager(l_XmlDocument.NameTable);
            // An XPath name without a prefix matches only elements in no namespace, so the
            // baseline's namespace is bound to "sccm".
            l_XmlNamespaceManager.AddNamespace("sccm", @"http://schemas.microsoft.com/SystemsCenterConfigurationManager/2009/07/10/DesiredConfiguration");

            // "//" searches from the document root even though the call is made on
            // DocumentElement.
            Assert.Equal("7", l_XmlDocument.DocumentElement.SelectSingleNode("//sccm:Baseline", l_XmlNamespaceManager).Attributes["Version"].Value);
        }

        // The list shows User only for a User description; saving a listed description again (edit, copy,
        // type change) replaces its ending, so the baseline Deploy looks for keeps the listed text as prefix.
        [Theory]
        [InlineData("Lab", "User", "Lab - User - Removable Media Policy")]
        [InlineData("", "Computer", "P1 - Computer - Removable Media Policy")]
        [InlineData("Lab - User - Removable Media Policy", "Computer", "Lab - Computer - Removable Media Policy")]
        [InlineData("Copy of Lab - Computer - Removable Media Policy", "Computer", "Copy of Lab - Computer - Removable Media Policy")]
        public void DescriptionEndsWithItsTypeOnce(string stringDescription_in, string stringType_in, string stringExpected_in)
        {
            // The arguments are "P1", the type, then the description. An empty description falls
            // back to the first argument, giving "P1 - Computer - Removable Media Policy". "Lab -
            // User - Removable Media Policy" with Computer becomes "Lab - Computer - Removable
            // Media Policy", so the ending is replaced rather than appended.
            string l_stringDescription = (string)Call("ProcessDescription", "P1", stringType_in, stringDescription_in);

            Assert.Equal(stringExpected_in, l_stringDescription);
            // The text holds "User - Removable Media Policy" exactly when the type is User.
            Assert.Equal(stringType_in == "User", l_stringDescription.IndexOf("User - Removable Media Policy") != -1);
            // Feeding the result back in must return it unchanged.
            Assert.Equal(l_stringDescription, Call("ProcessDescription", "P1", stringType_in, l_stringDescription));
        }

        // Every node the console reads names a view class, and every right-click action a static method, of the extension.
        [Fact]
        public void ConsoleXmlNamesTheExtensionsViewsAndActions()
        {
            // The XmlStorage\Extensions folder must sit beside the built extension assembly.
            // Otherwise Directory.GetFiles throws DirectoryNotFoundException.
            string l_stringExtensions = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(secRMMSCCMDCMFolderBase).Assembly.Location), "XmlStorage", "Extensions");
            List<string> l_ListOfMethods = new List<string>();
            foreach (string l_stringFile in System.IO.Directory.GetFiles(l_stringExtensions, "*.xml", System.IO.SearchOption.AllDirectories))
            {
                XmlDocument l_XmlDocument = new XmlDocument();
                l_XmlDocument.Load(l_stringFile);
                XmlElement l_XmlElement = l_XmlDocument.DocumentElement;
                // Root node descriptions and AssemblyType actions are checked. Any other file is
                // loaded and skipped.
                if (l_XmlElement.Name == "RootNodeDescription")
                {
                    // With throwOnError set, a missing type throws before Assert.NotNull runs. A
                    // missing child element gives a NullReferenceException.
                    Assert.NotNull(typeof(secRMMSCCMDCMFolderBase).Assembly.GetType(l_XmlElement["ViewAssemblyDescriptions"]["ViewAssemblyDescription"]["Type"].InnerText, true));
                    // Each root node needs an Actions subfolder named by its NamespaceGuid.
                    Assert.True(System.IO.Directory.Exists(System.IO.Path.Combine(l_stringExtensions, "Actions", l_XmlElement.GetAttribute("NamespaceGuid"))));
                }
                else if (l_XmlElement.GetAttribute("Class") == "AssemblyType")
                {
                    Type l_Type = typeof(secRMMSCCMDCMFolderBase).Assembly.GetType(l_XmlElement["ActionAssembly"]["Type"].InnerText, true);
                    // The action must resolve to a public static method.
                    Assert.NotNull(l_Type.GetMethod(l_XmlElement["ActionAssembly"]["Method"].InnerText, BindingFlags.Public | BindingFlags.Static));
                    l_ListOfMethods.Add(l_XmlElement["ActionAssembly"]["Method"].InnerText);
                }
            }
            // This also proves the walk found action files at all, since an empty folder would
            // pass every check above.
            Assert.Contains("RightClickDashboard", l_ListOfMethods);
        }
    }
}
