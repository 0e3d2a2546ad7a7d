using System.IO;
using System.Linq;
using MsgReader.Outlook;
using Xunit;

namespace DXLConverterWizard.Tests
{
    public class ConversionTests
    {
        private static readonly string Account = "John Doe\tjdoe@acme.com";

        [Fact]
        public void EachDocumentBecomesAFileInItsAccountsFolder()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "jdoe.dxl",
                Wizard.Memo("ann@acme.com", "bob@acme.com", "Quarterly report"),
                Wizard.Document("Person", Wizard.Item(40169, "John"), Wizard.Item(40188, "Q"), Wizard.Item(40215, "Doe")),
                Wizard.Document("Appointment", Wizard.Item(13801, "Team meeting")));
            string output = Wizard.NewFolder();
            using (MainWindow window = Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, Account)))
            {
                Wizard.Convert(window, output);
                Assert.Equal("I(1): Conversion completed for 3 items.", Wizard.Status(window));
            }
            string account = Path.Combine(output, "jdoe@acme.com");
            Assert.Equal(new[] { "1.msg", "2.vcf", "3.ics" }, Directory.GetFiles(account).Select(Path.GetFileName).OrderBy(n => n));
            using (var message = new Storage.Message(Path.Combine(account, "1.msg")))
            {
                Assert.Equal("Quarterly report", message.Subject);
                Assert.Equal("ann@acme.com", message.Sender.Email);
                Assert.Equal(new[] { "bob@acme.com" }, message.Recipients.Select(r => r.Email));
            }
            // The family name, the first name and the middle initial, in that order.
            string separator = StringTable.Get(24387);
            Assert.Contains(StringTable.Get(41831) + "Doe" + separator + "John" + separator + "Q" + separator, File.ReadAllText(Path.Combine(account, "2.vcf")));
            Assert.Contains("Team meeting", File.ReadAllText(Path.Combine(account, "3.ics")));
        }

        [Fact]
        public void AMailboxWithoutAnAccountGoesToAFolderNamedAfterItsFile()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "unknown.dxl", Wizard.Memo("ann@acme.com", "bob@acme.com", "Hello"));
            string output = Wizard.NewFolder();
            using (MainWindow window = Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, Account)))
            {
                Wizard.Convert(window, output);
                Assert.Equal("I(1): Conversion completed for 1 item.", Wizard.Status(window));
            }
            Assert.True(File.Exists(Path.Combine(output, "unknown", "1.msg")));
        }

        [Fact]
        public void AnOutputFolderThatIsMissingOrCanNotBeMadeStopsTheRun()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "jdoe.dxl", Wizard.Memo("ann@acme.com", "bob@acme.com", "Hello"));
            using (MainWindow window = Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, Account)))
            {
                Wizard.Convert(window, "");
                Assert.StartsWith("E(2): ", Wizard.Status(window));
                Wizard.Convert(window, Path.Combine(folder, "jdoe.dxl", "out"));
                Assert.StartsWith("E(1): ", Wizard.Status(window));
            }
        }

        [Fact]
        public void StopLeavesTheLaterDocumentsUnconverted()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "jdoe.dxl", Enumerable.Range(1, 20).Select(n => Wizard.Memo("ann@acme.com", "bob@acme.com", "Memo " + n)).ToArray());
            string output = Wizard.NewFolder();
            using (MainWindow window = Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, Account)))
            {
                window.lblConsoleOutput.TextChanged += (sender, e) =>
                {
                    if (window.lblConsoleOutput.Text.EndsWith("3.msg"))
                        window.btnStop.PerformClick();
                };
                Wizard.Convert(window, output);
                Assert.Equal("I(1): Conversion completed for 3 items.", Wizard.Status(window));
            }
            string account = Path.Combine(output, "jdoe@acme.com");
            Assert.True(File.Exists(Path.Combine(account, "2.msg")));
            Assert.False(File.Exists(Path.Combine(account, "4.msg")));
        }
    }
}
