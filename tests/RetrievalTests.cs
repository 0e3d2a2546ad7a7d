using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DXLConverterWizard.Tests
{
    public class RetrievalTests
    {
        [Fact]
        public void RetrievalMatchesEachMailboxToAnAccountAndTheMenuAssignsAnother()
        {
            string folder = Wizard.NewFolder();
            Wizard.Mailbox(folder, "jdoe.dxl");
            Wizard.Mailbox(folder, "unknown.dxl");
            // Cut short at '@' for John Doe, the name is not cut again at '.' to "y" for Mary Major.
            Wizard.Mailbox(folder, "y.doe@acme.com.dxl");
            // A directory line may carry a directory name between the display name and the
            // address. Nobody's address is in another domain than the user's.
            string directory = Wizard.DirectoryFile(Wizard.NewFolder(), "John Doe\tjdoe@acme.com", "Mary Major\tCN=Mary Major/O=Acme\tmmajor@acme.com", "Nobody\tnobody@elsewhere.org");
            using (MainWindow window = Wizard.Retrieved(folder, directory))
            {
                DataGridViewRowCollection rows = window.lvLotusMailboxes.Rows;
                Assert.Equal(3, rows.Count);
                // The cells are the file name, the account as name, "\n\t", address and "\r", and
                // the category.
                Assert.Equal(new object[] { "jdoe.dxl", "John Doe\n\tjdoe@acme.com\r", "Unclassified" }, rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                Assert.Equal(new object[] { "unknown.dxl", "Not Found", "Unclassified" }, rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                // The file name is cut at '@' to "y.doe", which matches no account.
                Assert.Equal("Not Found", rows[2].Cells[1].Value);
                // Only the accounts of the user's domain resolve; a directory name gives way to the address.
                Assert.Equal(new[] { "John Doe\n\tjdoe@acme.com\r", "Mary Major\n\tmmajor@acme.com\r" }, window.strLvContextMenu.Items.Cast<ToolStripItem>().Select(i => i.Text));

                // The menu assigns only to the selected rows, so row 0 keeps its account.
                window.lvLotusMailboxes.ClearSelection();
                rows[1].Selected = true;
                // Menu item 1 is Mary Major, in the order shown above.
                window.strLvContextMenu.Items[1].PerformClick();
                Assert.Equal("Mary Major\n\tmmajor@acme.com\r", rows[1].Cells[1].Value);
                Assert.Equal("John Doe\n\tjdoe@acme.com\r", rows[0].Cells[1].Value);
            }
        }

        [Fact]
        public void EachStopOfTheRetrievalIsReportedAndLeavesTheButtonUsable()
        {
            string folder = Wizard.NewFolder();
            string directory = Wizard.DirectoryFile(Wizard.NewFolder(), "John Doe\tjdoe@acme.com");
            using (MainWindow window = Wizard.Start())
            {
                // No target server chosen yet.
                Wizard.Retrieve(window, folder, directory);
                // A missing server choice and an empty directory path both stop the run with E(3).
                Assert.StartsWith("E(3): ", Wizard.Status(window));

                window.comboTargetMailServer.SelectedIndex = 0;
                Wizard.Retrieve(window, folder, "");
                Assert.StartsWith("E(3): ", Wizard.Status(window));

                // A missing mailbox folder gives E(1), while an existing folder with no mailboxes
                // still succeeds with I(0).
                Wizard.Retrieve(window, Path.Combine(folder, "missing"), directory);
                Assert.StartsWith("E(1): ", Wizard.Status(window));

                Wizard.Retrieve(window, folder, directory);
                Assert.StartsWith("I(0): ", Wizard.Status(window));

                // The server can't be reached.
                Wizard.Mailbox(folder, "jdoe.dxl");
                // A directory file that doesn't exist stands for the server that can't be reached.
                Wizard.Retrieve(window, folder, Path.Combine(folder, "missing.txt"));
                Assert.StartsWith("E(1): ", Wizard.Status(window));
                // After the failure the wizard stays on the first tab.
                Assert.Equal(0, window.tabMainWizard.SelectedIndex);
            }
        }
    }
}
