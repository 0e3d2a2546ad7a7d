using System.IO;
using System.Reflection;
using Aspose.Email;
using Aspose.Email.Mapi;
using Xunit;

namespace DXLConverterWizard.Tests
{
    public class AddressTests
    {
        private static MainWindow Retrieved()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "jdoe.dxl",
                Wizard.Memo("ann@acme.com", "bob@acme.com", "First"),
                Wizard.Memo("carl@acme.com", "bob@acme.com", "Second"));
            return Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, "John Doe\tjdoe@acme.com"));
        }

        [Fact]
        public void TheRunCollectsEachNewAddressOnceAndOnlyFromTheTickedParts()
        {
            using (MainWindow window = Retrieved())
            {
                window.chkExtractEmails.Checked = true;
                string output = Wizard.NewFolder();
                Wizard.Convert(window, output);
                // Each row holds one document's sender and then its recipients, each followed by
                // ';'. The second row has no bob because an address already collected is not
                // written again.
                Assert.Equal(new[] { "ann@acme.com;bob@acme.com;", "carl@acme.com;" }, File.ReadAllLines(Path.Combine(output, "EmailsFound.csv")));

                // With chkTo cleared, recipients are no longer collected and only the senders
                // remain.
                window.chkTo.Checked = false;
                output = Wizard.NewFolder();
                Wizard.Convert(window, output);
                Assert.Equal(new[] { "ann@acme.com;", "carl@acme.com;" }, File.ReadAllLines(Path.Combine(output, "EmailsFound.csv")));
            }
        }

        [Fact]
        public void NothingIsCollectedWhileTheBoxIsCleared()
        {
            using (MainWindow window = Retrieved())
            {
                string output = Wizard.NewFolder();
                Wizard.Convert(window, output);
                // The conversion itself still covers both memos; only the address file is left
                // unwritten.
                Assert.Equal("I(1): Conversion completed for 2 items.", Wizard.Status(window));
                Assert.False(File.Exists(Path.Combine(output, "EmailsFound.csv")));
            }
        }

        [Fact]
        public void AnAddressWrittenInTheBodyIsFound()
        {
            string path = Path.Combine(Wizard.NewFolder(), "body.msg");
            var message = new MailMessage { From = new MailAddress("ann@acme.com", true), Body = "Please write to <dana@acme.com> today." };
            message.Save(path, new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode));
            using (MainWindow window = Wizard.Start())
            {
                window.chkExtractEmails.Checked = true;
                // GetEmailsFoundRow is private, so it is reached through reflection. It takes the
                // MAPI message, the mail message and the mailbox file name.
                MethodInfo row = typeof(MainWindow).GetMethod("GetEmailsFoundRow", BindingFlags.NonPublic | BindingFlags.Instance);
                // The address in angle brackets in the body follows the sender on the same row.
                Assert.Equal("ann@acme.com;dana@acme.com;", row.Invoke(window, new object[] { MapiMessage.FromFile(path), MailMessage.Load(path), "jdoe.dxl" }));
            }
        }
    }
}
