using System;
using System.IO;
using System.Linq;
using System.Text;
using MsgReader.Outlook;
using Xunit;

namespace DXLConverterWizard.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// A directory line is a display name and an address separated by a tab.
        /// </summary>
        private static readonly string Account = "John Doe\tjdoe@acme.com";

        [Fact]
        public void EachDocumentBecomesAFileInItsAccountsFolder()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "jdoe.dxl",
                Wizard.Memo("ann@acme.com", "bob@acme.com", "Quarterly report"),
                // The first two items are written with nothing between them.
                Wizard.Document("Person", Wizard.Item(40169, "John") + Wizard.Item(40188, "Q"), Wizard.Item(40215, "Doe")),
                Wizard.Document("Appointment", Wizard.Item(13801, "Team meeting {0}")));
            string output = Wizard.NewFolder();
            using (MainWindow window = Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, Account)))
            {
                Wizard.Convert(window, output);
                Assert.Equal("I(1): Conversion completed for 3 items.", Wizard.Status(window));
            }
            string account = Path.Combine(output, "jdoe@acme.com");
            // Files are numbered by document order across all forms, and the form sets the
            // extension: Memo gives .msg, Person gives .vcf and Appointment gives .ics. The names
            // are sorted because GetFiles returns them in no fixed order.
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
            // The braces in the subject reach the calendar file as they stand.
            Assert.Contains("Team meeting {0}", File.ReadAllText(Path.Combine(account, "3.ics")));
        }

        /// <summary>An attachment item, its name and base64 data at the offsets that ParseNodes reads.</summary>
        private static string Attachment(string fileName) =>
            "<" + StringTable.Get(39937) + " name=\"file\">" + StringTable.Get(40565) + "123456789" + StringTable.Get(40602) + fileName + "\" " +
            StringTable.Get(40652) + StringTable.Get(24426) + Convert.ToBase64String(Encoding.UTF8.GetBytes("data")) + "x" + StringTable.Get(40671) + "</" + StringTable.Get(39937) + ">";

        [Fact]
        public void AttachmentsAreSavedInTheAccountFolderAndNeverOutsideIt()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "jdoe.dxl",
                Wizard.Document("Memo", Wizard.Item(13801, "With files"), Attachment("a.txt"), Attachment("../evil.txt")),
                Wizard.Document("Appointment", Wizard.Item(13801, "Review"), Attachment("agenda.txt")));
            string output = Wizard.NewFolder();
            string account = Path.Combine(output, "jdoe@acme.com");
            using (MainWindow window = Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, Account)))
            {
                Wizard.Convert(window, output);
                // Attachments of a non-mail document are reported in the log with their full path
                // in the account folder.
                Assert.Contains("Attachments: " + Path.Combine(account, "agenda.txt"), window.txtLog.Text);
            }
            // EndsWith allows content ahead of the decoded "data".
            Assert.EndsWith("data", File.ReadAllText(Path.Combine(account, "a.txt")));
            // The "../" in the attachment name must not let the file escape into the output
            // folder.
            Assert.False(File.Exists(Path.Combine(output, "evil.txt")));
            using (var message = new Storage.Message(Path.Combine(account, "1.msg")))
            {
                // Only the attachment whose name stays in the folder is carried into the message.
                Assert.Equal(new[] { "a.txt" }, message.Attachments.OfType<Storage.Attachment>().Select(a => a.FileName));
            }
        }

        [Fact]
        public void AMailboxWithoutAnAccountGoesToAFolderNamedAfterItsFile()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "unknown.dxl", Wizard.Memo("ann@acme.com", "bob@acme.com", "Hello"));
            // A name that starts with the encoded-name marker is decoded from modified UTF-7.
            Wizard.Mailbox(folder, StringTable.Get(21841) + "&AOQ-.dxl", Wizard.Memo("ann@acme.com", "bob@acme.com", "Hello"));
            string output = Wizard.NewFolder();
            using (MainWindow window = Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, Account)))
            {
                Wizard.Convert(window, output);
                Assert.Equal("I(1): Conversion completed for 2 items.", Wizard.Status(window));
            }
            // A mailbox with no matching account is written to a folder named after its file,
            // without ".dxl".
            Assert.True(File.Exists(Path.Combine(output, "unknown", "1.msg")));
            Assert.True(File.Exists(Path.Combine(output, StringTable.Get(21841) + "\u00e4", "1.msg")));
        }

        [Fact]
        public void AnOutputFolderThatIsMissingOrCanNotBeMadeStopsTheRun()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "jdoe.dxl", Wizard.Memo("ann@acme.com", "bob@acme.com", "Hello"));
            using (MainWindow window = Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, Account)))
            {
                // An empty output path stops the run with E(2). A path beneath jdoe.dxl can't be
                // created because that is a file, so the run stops with E(1).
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
            // Twenty memos leave the Stop button later documents to skip.
            Wizard.Mailbox(folder, "jdoe.dxl", Enumerable.Range(1, 20).Select(n => Wizard.Memo("ann@acme.com", "bob@acme.com", "Memo " + n)).ToArray());
            string output = Wizard.NewFolder();
            using (MainWindow window = Wizard.Retrieved(folder, Wizard.DirectoryFile(folder, Account)))
            {
                // Stop is pressed as soon as the console label reports the third file.
                window.lblConsoleOutput.TextChanged += (sender, e) =>
                {
                    if (window.lblConsoleOutput.Text.EndsWith("3.msg"))
                        window.btnStop.PerformClick();
                };
                Wizard.Convert(window, output);
                // The items already converted, three here, are still counted as completed.
                Assert.Equal("I(1): Conversion completed for 3 items.", Wizard.Status(window));
            }
            string account = Path.Combine(output, "jdoe@acme.com");
            Assert.True(File.Exists(Path.Combine(account, "2.msg")));
            Assert.False(File.Exists(Path.Combine(account, "4.msg")));
        }
    }
}
