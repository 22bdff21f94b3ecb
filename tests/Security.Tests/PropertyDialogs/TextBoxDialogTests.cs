/*
 * Exercises the single text box property dialog: trimming, the "[EnforceWhenPluggedIn]" prefix
 * that follows its check box, the user picker behind the helper button, and values rejected with a
 * message box. The Confirm helper opens the dialog on the harness thread and applies typed text,
 * the enforce box and any extra edit before OK is clicked. The last test calls the advanced
 * editor's static cleanup method directly, without a dialog.
 */
using System.Windows.Forms;
using Privoria.ManagementConsole.SecRMM;
using Xunit;

namespace Security.Tests.PropertyDialogs
{
    [Collection("PropertyDialogs")]
    public class TextBoxDialogTests
    {
        /// <summary>
        /// A null typed or enforce leaves that control as Initialize set it; edit runs after both,
        /// so it sees their values.
        /// </summary>
        private static System.Tuple<bool?, int> Confirm(MemoryDataSource data, string name, string stored, string typed = null, bool? enforce = null, System.Action<Form> edit = null)
        {
            return DialogHarness.ConfirmWithOK(() =>
            {
                FormForTextBoxSecRMMProperties form = new FormForTextBoxSecRMMProperties(data);
                form.Initialize(name, stored);
                return form;
            }, form =>
            {
                if (typed != null) DialogHarness.Control<TextBox>(form, "textBoxSecRMMPropertyValue").Text = typed;
                if (enforce.HasValue) DialogHarness.Control<CheckBox>(form, "checkBoxEnforceWhenPluggedIn").Checked = enforce.Value;
                if (edit != null) edit(form);
            });
        }

        [Fact]
        public void EditedListIsStored()
        {
            MemoryDataSource data = new MemoryDataSource();
            // Spaces around the typed list are trimmed, and the entries themselves are stored as
            // typed.
            var result = Confirm(data, "AllowedPrograms", @"C:\a.exe", @" C:\a.exe;C:\b.exe ");

            Assert.True(result.Item1);
            Assert.Equal(@"C:\a.exe;C:\b.exe", data.GetSecRMMProperty("AllowedPrograms"));
        }

        /// <summary>
        /// For AllowedSerialNumbers the prefix is normalised to its canonical casing, removed when
        /// the box is cleared and added when it is ticked. With the box untouched, a plain value
        /// stays plain.
        /// </summary>
        [Theory]
        [InlineData("[EnforceWhenPluggedIn]123;456", null, "[EnforceWhenPluggedIn]123;456")]
        [InlineData("[enforcewhenpluggedin]123", null, "[EnforceWhenPluggedIn]123")]
        [InlineData("[EnforceWhenPluggedIn]123;456", false, "123;456")]
        [InlineData("123", true, "[EnforceWhenPluggedIn]123")]
        [InlineData("123", null, "123")]
        public void EnforceWhenPluggedInPrefixFollowsTheCheckBox(string stored, bool? enforce, string expected)
        {
            MemoryDataSource data = new MemoryDataSource();
            Confirm(data, "AllowedSerialNumbers", stored, null, enforce);

            Assert.Equal(expected, data.GetSecRMMProperty("AllowedSerialNumbers"));
        }

        [Fact]
        public void UsersButtonAppendsThePickedUsers()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = Confirm(data, "AllowedUsers", @"[EnforceWhenPluggedIn]DOM\alice", edit: form =>
            {
                // The helper button opens a modal picker, so the PerformClick below blocks. This
                // Windows Forms timer ticks inside the picker's message loop every 20 ms and finds
                // the form holding textBoxNames. It stops itself so it acts only once, then fills
                // in the names and clicks that form's OK.
                Timer picker = new Timer { Interval = 20 };
                picker.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        Control[] names = open.Controls.Find("textBoxNames", true);
                        if (names.Length == 0) continue;
                        picker.Stop();
                        names[0].Text = @"DOM\bob; carol@corp.example";
                        DialogHarness.Control<Button>(open, "buttonOK").PerformClick();
                        break;
                    }
                };
                picker.Start();
                DialogHarness.Control<Button>(form, "buttonDialogHelper").PerformClick();
                picker.Dispose();
            });

            Assert.True(result.Item1);
            Assert.Equal(@"[EnforceWhenPluggedIn]DOM\alice;DOM\bob;carol", data.GetSecRMMProperty("AllowedUsers"));
        }

        [Fact]
        public void SingleUserPickStopsAfterALeadingLocalGroup()
        {
            string users = null;
            Confirm(new MemoryDataSource(), "AllowedUsers", "", edit: form =>
            {
                // ParseUsers is non-public, so it is reached by reflection on an instance built
                // with _enumPurpose value 0, inside edit so that it runs on the UI thread. With
                // the third argument true, only the leading local group is returned, without its
                // semicolon, and DOM\bob is dropped.
                System.Type type = typeof(FormForTextBoxSecRMMProperties).Assembly.GetType("Privoria.ManagementConsole.SecRMM.SecRMMGetUserData");
                object getUserData = System.Activator.CreateInstance(type, System.Enum.ToObject(type.GetNestedType("_enumPurpose"), 0));
                users = (string)type.GetMethod("ParseUsers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(getUserData, new object[] { @"Everyone;DOM\bob", "<Local:Group:Everyone>;", true });
            });

            Assert.Equal("<Local:Group:Everyone>", users);
        }

        [Fact]
        public void EnforcePrefixIsKeptAsTextForOtherProperties()
        {
            MemoryDataSource data = new MemoryDataSource();
            // For AllowedDirectories the prefix is not treated as an option and is written back as
            // ordinary text.
            Confirm(data, "AllowedDirectories", @"[EnforceWhenPluggedIn]C:\x\");

            Assert.Equal(@"[EnforceWhenPluggedIn]C:\x\", data.GetSecRMMProperty("AllowedDirectories"));
        }

        [Fact]
        public void HashAlgorithmIsAcceptedInAnyCase()
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = Confirm(data, "HashAlgorithm", "", "sha256");

            Assert.True(result.Item1);
            Assert.Equal("sha256", data.GetSecRMMProperty("HashAlgorithm"));
        }

        /// <summary>
        /// Each row is refused with exactly one message box; the dialog stays open and nothing is
        /// written.
        /// </summary>
        [Theory]
        [InlineData("HashAlgorithm", "SHA1")]
        [InlineData("HashAlgorithm", "MD5;SHA256")]
        [InlineData("AllowedUsers", "<AD:Group:?>")]
        public void RejectedValueKeepsTheDialogOpenAndStoresNothing(string name, string typed)
        {
            MemoryDataSource data = new MemoryDataSource();
            var result = Confirm(data, name, "", typed);

            Assert.Null(result.Item1);
            Assert.Equal(1, result.Item2);
            Assert.Empty(data.Sets);
        }

        [Fact]
        public void BlankTextStoresNull()
        {
            MemoryDataSource data = new MemoryDataSource();
            // Whitespace-only text still causes one write, and the value read back is null.
            Confirm(data, "AllowedUsers", "DOMAIN\\x", "   ");

            Assert.Single(data.Sets);
            Assert.Null(data.GetSecRMMProperty("AllowedUsers"));
        }

        /// <summary>
        /// Entries split on ';' and line breaks are trimmed, empty ones are dropped, and repeats
        /// are removed regardless of case, keeping the first ("A" goes after "a"). A null input
        /// gives an empty string.
        /// </summary>
        [Theory]
        [InlineData("a; b;;A;c", "a;b;c")]
        [InlineData("x\r\ny\nx", "x;y")]
        [InlineData(null, "")]
        public void AdvancedEditorDeduplicatesEntries(string input, string expected)
        {
            Assert.Equal(expected, FormForAdvancedEditor.CleanInputStringByDeduplicating(input));
        }
    }
}
