using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aspose.Email.PersonalInfo;
using Xunit;

namespace DXLConverterWizard.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheWizardStartsWithItsLicencesRefused()
        {
            using (MainWindow window = Wizard.Start())
            {
                Assert.True(window.Visible);
                Assert.Same(window.tabSource, window.tabMainWizard.SelectedTab);
                // SetLicenses ran to its end, every component licence having been refused on the way.
                FieldInfo key = typeof(MainWindow).GetField("strLicenseKey", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal("<LICENSE_KEY>", key.GetValue(window));
            }
        }

        [Fact]
        public void DecodeReadsModifiedUtf7AndGivesBackWhatItCanNotRead()
        {
            // "&-" gives a literal '&', and "&AOQ-" is decoded as the assertion shows.
            Assert.Equal("Tom & Jerry \u00e4", MainWindow.Decode("Tom &- Jerry &AOQ-"));
            // '/' belongs to plain base64 but not to this alphabet.
            Assert.Equal("Box &AO/-", MainWindow.Decode("Box &AO/-"));
        }

        [Fact]
        public void QuotedPrintableTextDecodesInItsCharset()
        {
            // The method is private and static, so it is invoked through reflection with a null
            // target.
            MethodInfo decode = typeof(MainWindow).GetMethod("QuotedPrintableToUnicodeString", BindingFlags.NonPublic | BindingFlags.Static);
            // A soft line break joins the lines; an empty charset means UTF-8.
            Assert.Equal("caf\u00e9 = ok", decode.Invoke(null, new object[] { "caf=C3=A9 =3D =\r\nok", "" }));
            // In a single-byte charset, one code gives the whole character.
            Assert.Equal("caf\u00e9", decode.Invoke(null, new object[] { "caf=E9", "iso-8859-1" }));
            // An '=' too near the end for a code is kept as it is.
            Assert.Equal("caf\u00e9=", decode.Invoke(null, new object[] { "caf=C3=A9=", "" }));
        }

        [Fact]
        public void HexEscapesDecodeAndOtherTextWithTwoXsStays()
        {
            MethodInfo decode = typeof(MainWindow).GetMethod("DecodeHexEscapes", BindingFlags.NonPublic | BindingFlags.Static);
            // Each 'x' with two hex digits gives one byte, and the bytes are read as UTF-8. The
            // last 'x' does not appear in the result.
            Assert.Equal("caf\u00e9", decode.Invoke(null, new object[] { "cafxC3xA9x" }));
            // The two x's here are not followed by hex digits, so the text is returned unchanged.
            Assert.Equal("Fix the box", decode.Invoke(null, new object[] { "Fix the box" }));
        }

        [Fact]
        public void SearchMailsFiltersAsTheUserTypesAndReturnsThePickedAccountsInPairs()
        {
            var contacts = new List<Contact>();
            foreach (string[] account in new[] { new[] { "Ann Smith", "asmith@acme.com" }, new[] { "John Doe", "jdoe@acme.com" }, new[] { "Joanna Berg", "jberg@acme.com" } })
            {
                var contact = new Contact { DisplayName = account[0] };
                contact.EmailAddresses.Add(new Aspose.Email.MailAddress(account[1], true));
                contacts.Add(contact);
            }
            using (var search = new SearchMails(contacts.ToArray(), 0))
            {
                search.Show();
                search.txtSearch.Text = "ann";
                // The filter matches the typed text anywhere in the display name regardless of
                // case, which is why "Joanna" is listed. Entries read "Name <address>".
                Assert.Equal(new[] { "Ann Smith <asmith@acme.com>", "Joanna Berg <jberg@acme.com>" }, search.lstAccounts.Items.Cast<string>());
                search.lstAccounts.SetSelected(0, true);
                search.lstAccounts.SetSelected(1, true);
                search.btnOK.PerformClick();
                // OK sets iButtonPressed to 2.
                Assert.Equal(2, search.iButtonPressed);
                // Names and addresses come back as parallel arrays in list order.
                Assert.Equal(new[] { "Ann Smith", "Joanna Berg" }, search.strUserName);
                Assert.Equal(new[] { "asmith@acme.com", "jberg@acme.com" }, search.strAccountsSelected);
            }
        }
    }
}
