using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The wizard's forms share one display: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DXLConverterWizard.Tests
{
    /// <summary>Drives the wizard's window as a user does, and writes the files it reads.</summary>
    internal static class Wizard
    {
        public static MainWindow Start()
        {
            var window = new MainWindow();
            window.Show();
            return window;
        }

        /// <summary>Lets the window handle its events until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static string Status(MainWindow window) => window.lblPleaseWaitRetrievingMailboxes.Text;

        /// <summary>Fills the source page, presses Retrieve and waits until the retrieval ends.</summary>
        public static void Retrieve(MainWindow window, string folder, string directory, string user = "admin@acme.com")
        {
            window.txtMailboxesPath.Text = folder;
            window.txtServerUrl.Text = directory;
            window.txtUserName.Text = user;
            window.lblPleaseWaitRetrievingMailboxes.Text = "";
            window.btnMailboxes.PerformClick();
            WaitFor(() => window.btnMailboxes.Enabled && (window.tabMainWizard.SelectedIndex == 1 || Status(window).Length > 0));
        }

        /// <summary>Starts the wizard, chooses Exchange Server and retrieves the mailboxes of folder.</summary>
        public static MainWindow Retrieved(string folder, string directory)
        {
            MainWindow window = Start();
            window.comboTargetMailServer.SelectedIndex = 0;
            Retrieve(window, folder, directory);
            Assert.Equal(1, window.tabMainWizard.SelectedIndex);
            return window;
        }

        /// <summary>Enters the output folder, presses Convert and waits for the final status.</summary>
        public static void Convert(MainWindow window, string output)
        {
            window.txtOutputFolder.Text = output;
            window.lblPleaseWaitRetrievingMailboxes.Text = "";
            window.btnConvert.PerformClick();
            WaitFor(() => Status(window).StartsWith("I(") || Status(window).StartsWith("E("));
            // The run's worker shows the final status once more; that call lands here, and not
            // in the status of a later run.
            var settle = Stopwatch.StartNew();
            WaitFor(() => settle.ElapsedMilliseconds >= 200);
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dxlwizard-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string DirectoryFile(string folder, params string[] accounts)
        {
            string path = Path.Combine(folder, "directory.txt");
            File.WriteAllLines(path, accounts);
            return path;
        }

        /// <summary>One item of a DXL document, written in the string table's placeholders.</summary>
        public static string Item(int name, string value) =>
            "<" + StringTable.Get(39937) + " name=\"" + StringTable.Get(name) + "\">" + StringTable.Get(39946) + value + StringTable.Get(39959) + "</" + StringTable.Get(39937) + ">";

        public static string Document(string form, params string[] items) =>
            "<document form=\"" + form + "\">\n" + string.Join("\n", items) + "\n</document>";

        public static void Mailbox(string folder, string name, params string[] documents) =>
            File.WriteAllText(Path.Combine(folder, name),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<database xmlns=\"http://www.lotus.com/dxl\">\n" + string.Join("\n", documents) + "\n</database>\n");

        public static string Memo(string from, string to, string subject) =>
            Document("Memo", Item(12241, from), Item(40871, to), Item(13801, subject));
    }
}
