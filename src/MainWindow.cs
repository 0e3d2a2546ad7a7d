/*
 * Drives the mailbox step of a WinForms conversion wizard. A button starts a background thread
 * that checks the chosen server, URL and source folder, lists the folder's .dxl files, and
 * resolves the server's contacts through the Aspose EWS client. RetrieveLotusMailboxes then turns
 * those contacts into account labels and fills the mailbox grid with one row per file. It pairs
 * each file with an account by text matching, and a context menu lets the user assign accounts by
 * hand. The Print methods and RetrieveLotusMailboxes report codes on a shared label and progress
 * bar, re-running themselves on the UI thread through Invoke when called from the worker;
 * Contacts, strMailboxDetail and strMailboxAccounts carry state between these steps, so mode 0
 * must run before mode 1. The class also registers library licenses at construction and holds a
 * decoder for modified UTF-7 text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;

namespace DXLConverterWizard
{
    public partial class MainWindow : Form
    {
        #region Fields

        /// <summary>
        /// Delegate types used to re-enter the matching method on the UI thread through Invoke;
        /// each mirrors the parameters of its method.
        /// </summary>
        private delegate void PrintToScreen(int imode);
        private delegate void PrintConsoleDelegate(string strLog, bool bKill);
        private delegate void PrintTransProgressDelegate(int imode);
        private delegate void PrintConversionStatusDelegate(int imode);

        // The index of the chosen target mail server; -1 while none is chosen.
        private int targetMailServerIndex = -1;
        /// <summary>
        /// Chooses wording and layout: 28 and 29 pick specific error texts in
        /// PrintConversionStatus, 31 to 33 set the second grid column header, and the value is
        /// passed on to the SearchMails dialog.
        /// </summary>
        private int listViewSelectedIndex;
        /// <summary>
        /// title holds the window caption captured in the constructor and is used as the
        /// SearchMails message-box caption; strCurrentMailbox prefixes the progress texts of
        /// PrintTransProgress; strLicenseKey is set by SetLicenses.
        /// </summary>
        private string title, strCurrentMailbox, strLicenseKey;
        /// <summary>
        /// Account labels of the form name, newline, tab, address, carriage return, built in
        /// RetrieveLotusMailboxes mode 1; each becomes one context-menu item and a candidate for
        /// the grid's account column.
        /// </summary>
        private List<string> strMailboxAccounts = new List<string>();
        /// <summary>
        /// The .dxl file names found by RetrieveMailboxes, sorted case-insensitively; entry i
        /// describes grid row i.
        /// </summary>
        private List<string> strMailboxDetail = new List<string>();
        // The addresses already recorded by GetEmailsFoundRow during a conversion run.
        private List<string> strEmailsFound = new List<string>();
        /// <summary>
        /// Starts empty so mode 1 can run before any server lookup; RetrieveMailboxes replaces it
        /// with the contacts the EWS client resolves.
        /// </summary>
        private Aspose.Email.PersonalInfo.Contact[] Contacts = new Aspose.Email.PersonalInfo.Contact[0];
        /// <summary>
        /// Marked volatile so each read on one thread sees the latest write from another.
        /// </summary>
        private volatile bool cancelMainParsing, cancelSecondaryParsing;

        #endregion

        public MainWindow()
        {
            InitializeComponent();
            // Read after InitializeComponent so title gets the caption the designer sets; licenses
            // are registered before the window can start any library work.
            title = Text;
            SetLicenses();
        }

        #region comboTargetMailServer_SelectedIndexChanged

        private void comboTargetMailServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Kept in a field so the worker thread in RetrieveMailboxes can test the choice
            // without reading the combo box across threads.
            targetMailServerIndex = comboTargetMailServer.SelectedIndex;
        }

        #endregion

        #region RetrieveLotusMailboxes

        /// <summary>
        /// Rebuilds the mailbox page in three modes: 0 clears the grid, accounts and context menu
        /// and disables btnMailboxes; 1 builds account labels from Contacts, then fills and matches
        /// the grid; -1 shows the invalid-path message. Mode 1 addresses rows by index, so it
        /// depends on mode 0 having cleared the grid first.
        /// </summary>
        private void RetrieveLotusMailboxes(int imode)
        {
            try
            {
                // Called from the worker thread, the else branch below re-runs this call on the UI
                // thread with the same mode.
                if (!panelImportMaster.InvokeRequired)
                {
                    progressBarMainProcess.Visible = true;
                    lblPleaseWaitRetrievingMailboxes.Visible = true;

                    // Any positive mode, including 1, is also written to the progress bar; a value
                    // outside the bar's range throws, and the outer catch then skips the rest of
                    // the call.
                    if (imode > 0)
                        progressBarMainProcess.Value = imode;

                    try
                    {
                        if (imode == 0)
                        {
                            lblPleaseWaitRetrievingMailboxes.Visible = true;
                            lblPleaseWaitRetrievingMailboxes.Text = string.Empty;

                            btnMailboxes.Enabled = false;
                            lvLotusMailboxes.Rows.Clear();

                            strMailboxAccounts.Clear();
                            strLvContextMenu.Items.Clear();

                            // Only 31, 32 and 33 set the path header; other selections keep the
                            // header the grid already has.
                            switch (listViewSelectedIndex)
                            {
                                case 31:
                                    lvLotusMailboxes.Columns[1].HeaderText = GlobalProperties.GlobalVariables.lvFilePath;
                                    break;

                                case 32:
                                case 33:
                                    lvLotusMailboxes.Columns[1].HeaderText = GlobalProperties.GlobalVariables.lvFilePath;
                                    break;
                            }
                        }
                        else if (imode == 1)
                        {
                            List<string> accountsSelected, userNames;

                            SearchMails frmSearchLotusMailboxes;

                            int iCount;

                            string lvLotusNotesLabel, lvAddress, lvPath;

                            // With 100 or more contacts the user picks accounts in the SearchMails
                            // dialog instead of listing them all.
                            if (Contacts.Length >= 100)
                            {
                                frmSearchLotusMailboxes = new SearchMails(Contacts, listViewSelectedIndex);

                                try
                                {
                                    frmSearchLotusMailboxes.strMessageBoxCaption = title;
                                    frmSearchLotusMailboxes.iListViewSelectedIndex = listViewSelectedIndex;
                                }
                                catch { }

                                frmSearchLotusMailboxes.ShowDialog();

                                // Only a press reported as 2 takes the selection; user names and
                                // addresses are paired by position, and a name with no address at
                                // its position throws, which the catch skips.
                                if (frmSearchLotusMailboxes.iButtonPressed == 2)
                                {
                                    userNames = frmSearchLotusMailboxes.strUserName;

                                    accountsSelected = frmSearchLotusMailboxes.strAccountsSelected;

                                    for (iCount = 0; iCount < userNames.Count; iCount++)
                                    {
                                        try
                                        {
                                            lvAddress = accountsSelected[iCount];
                                            lvLotusNotesLabel = userNames[iCount];
                                            lvLotusNotesLabel = lvLotusNotesLabel + "\n\t" + lvAddress + "\r";
                                            strMailboxAccounts.Add(lvLotusNotesLabel);
                                        }
                                        catch { }
                                    }
                                }

                                frmSearchLotusMailboxes.Dispose();
                            }

                            // Empty here when there were fewer than 100 contacts or the dialog
                            // returned no selection, so every contact is listed instead.
                            if (strMailboxAccounts.Count == 0)
                            {
                                for (iCount = 0; iCount < Contacts.Length; iCount++)
                                {
                                    try
                                    {
                                        // A contact with no addresses throws here and is left out
                                        // by the catch.
                                        lvAddress = Contacts[iCount].EmailAddresses[0].Address;
                                        // An address starting with "CN=" in any case is replaced
                                        // by the contact's second address when one exists; with
                                        // only one address it is kept.
                                        if (lvAddress.IndexOf("CN=", 0, StringComparison.OrdinalIgnoreCase)==0)
                                        {
                                            if (Contacts[iCount].EmailAddresses.Count > 1)
                                            {
                                                lvAddress = Contacts[iCount].EmailAddresses[1].Address;
                                            }
                                        }

                                        // Only the text before the first comma is kept, e.g.
                                        // "CN=Ann Lee,O=Corp" becomes "CN=Ann Lee".
                                        lvLotusNotesLabel = Contacts[iCount].DisplayName + "\n\t" + lvAddress.Split(',')[0] + "\r";

                                        strMailboxAccounts.Add(lvLotusNotesLabel);
                                    }
                                    catch { }
                                }
                            }

                            // Removing and re-inserting puts the mailboxes tab second in the
                            // wizard, wherever it was before, so selecting index 1 below shows it.
                            tabMainWizard.TabPages.Remove(tabMailboxes);
                            tabMainWizard.TabPages.Insert(1, tabMailboxes);

                            lblPleaseWaitRetrievingMailboxes.Visible = false;
                            lblPleaseWaitRetrievingMailboxes.Text = string.Empty;

                            progressBarMainProcess.Visible = false;

                            tabMainWizard.SelectedIndex = 1;

                            btnMailboxes.Enabled = true;

                            // One row per file, in strMailboxDetail order, starting as unmatched;
                            // the row index equals the list index only because mode 0 cleared the
                            // grid.
                            for (iCount = 0; iCount < strMailboxDetail.Count; iCount++)
                            {
                                try
                                {
                                    lvLotusMailboxes.Rows.Add();
                                    lvLotusMailboxes.Rows[iCount].Cells[0].Value = strMailboxDetail[iCount];
                                    lvLotusMailboxes.Rows[iCount].Cells[1].Value = "Not Found";
                                    lvLotusMailboxes.Rows[iCount].Cells[2].Value = "Unclassified";
                                }
                                catch { }
                            }

                            ToolStripMenuItem strMenuItem = null;

                            // Each account gets a context-menu item whose click copies its label
                            // into the selected rows through menuAddAccountClick.
                            for (iCount = 0; iCount < strMailboxAccounts.Count; iCount++)
                            {
                                try
                                {
                                    strMenuItem = (ToolStripMenuItem)strLvContextMenu.Items.Add(strMailboxAccounts[iCount]);
                                    strMenuItem.Click += new EventHandler(menuAddAccountClick);
                                }
                                catch { }
                            }

                            // Pairs each file with an account by trying the full file name
                            // case-sensitively, then case-insensitively, then the name cut at its
                            // first '@' or, lacking one, at its first '.'.
                            for (iCount = 0; iCount < strMailboxDetail.Count; iCount++)
                            {
                                try
                                {
                                    lvPath = strMailboxDetail[iCount];

                                    for (int jCount = 0; jCount < strMailboxAccounts.Count; jCount++)
                                    {
                                        try
                                        {
                                            lvLotusNotesLabel = strMailboxAccounts[jCount];

                                            if (lvLotusNotesLabel.Contains(lvPath))
                                            {
                                                lvLotusMailboxes.Rows[iCount].Cells[1].Value = lvLotusNotesLabel;
                                                // continue moves on to the next account, not the
                                                // next file, so when several accounts match, the
                                                // last one stays in the cell.
                                                continue;
                                            }
                                            else if (lvLotusNotesLabel.IndexOf(lvPath, 0, StringComparison.OrdinalIgnoreCase)!=-1)
                                            {
                                                lvLotusMailboxes.Rows[iCount].Cells[1].Value = lvLotusNotesLabel;
                                                continue;
                                            }
                                            else
                                            {
                                                int iIndex = lvPath.IndexOf('@');

                                                if (iIndex == -1)
                                                {
                                                    iIndex = lvPath.IndexOf('.');
                                                }

                                                if (iIndex != -1)
                                                {
                                                    // The shortened text is used for this account only.
                                                    // The next account is compared against the full path.
                                                    string lvShortPath = lvPath.Substring(0, iIndex);

                                                    if (lvLotusNotesLabel.Contains(lvShortPath))
                                                    {
                                                        lvLotusMailboxes.Rows[iCount].Cells[1].Value = lvLotusNotesLabel;
                                                        continue;
                                                    }
                                                    else if (lvLotusNotesLabel.IndexOf(lvShortPath, 0, StringComparison.OrdinalIgnoreCase)!=-1)
                                                    {
                                                        lvLotusMailboxes.Rows[iCount].Cells[1].Value = lvLotusNotesLabel;
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            // Modes other than 0, 1 and -1 change only the progress bar and label
                            // state set above.
                            if (imode == -1)
                            {
                                lblPleaseWaitRetrievingMailboxes.Visible = true;
                                lblPleaseWaitRetrievingMailboxes.Text = "E(1): The provided path is not valid. Please check the path and try again!";
                            }
                        }
                    }
                    catch { }
                }
                else
                {
                    // Invoke blocks the worker until the UI thread has finished this call.
                    PrintToScreen mDelegate = new PrintToScreen(RetrieveLotusMailboxes);

                    Invoke(mDelegate, new object[] { imode });
                }

            }
            catch { }


        }

        #endregion

        #region btnMailboxes_Click

        /// <summary>
        /// Starts the retrieval on a worker thread with the values entered on the source page.
        /// </summary>
        private void btnMailboxes_Click(object sender, EventArgs e)
        {
            // Control values are read here on the UI thread, so the worker only works with copies
            // of the strings.
            string path = txtMailboxesPath.Text, url = txtServerUrl.Text, user = txtUserName.Text, password = txtPassword.Text;
            // A background thread does not keep the process alive once the window closes.
            new Thread(() => RetrieveMailboxes(path, url, user, password)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Lists the .dxl files at path as the mailboxes, resolves the target server's accounts for
        /// the domain of the user name (the text after '@', or the whole name), and then has
        /// RetrieveLotusMailboxes match them. Each stop on the way reports through the Print methods
        /// and leaves btnMailboxes usable again.
        /// </summary>
        private void RetrieveMailboxes(string path, string url, string user, string password)
        {
            // Mode 0 runs first, so the grid, lists and menu are empty before any early return and
            // btnMailboxes stays disabled while the thread works.
            RetrieveLotusMailboxes(0);
            try
            {
                // No server chosen counts the same as an empty URL; both report code -3.
                if (targetMailServerIndex == -1 || url.Length == 0)
                {
                    PrintConversionStatus(-3);
                    return;
                }
                if (!Directory.Exists(path))
                {
                    RetrieveLotusMailboxes(-1);
                    return;
                }
                // Only the top folder is searched; a folder with no .dxl file is reported as "No
                // mailboxes retrieved" through PrintTransProgress(0).
                string[] files = Directory.GetFiles(path, "*.dxl");
                if (files.Length == 0)
                {
                    PrintTransProgress(0);
                    return;
                }
                // Sorting fixes the grid's row order, e.g. "b.dxl", "A.dxl" become "A.dxl",
                // "b.dxl".
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                strMailboxDetail.Clear();
                foreach (string file in files)
                    strMailboxDetail.Add(Path.GetFileName(file));
                try
                {
                    using (IEWSClient client = EWSClient.GetEWSClient(url, user, password))
                        Contacts = client.ResolveContacts(user.Substring(user.IndexOf('@') + 1));
                }
                catch
                {
                    // Any failure to connect or resolve lands here and shows the invalid-details
                    // or invalid-path text, chosen by listViewSelectedIndex; Contacts keeps its
                    // previous value.
                    PrintConversionStatus(-1);
                    return;
                }
                RetrieveLotusMailboxes(1);
            }
            finally
            {
                try
                {
                    // Runs on every exit path, including the early returns, because mode 0
                    // disabled the button; the catch keeps a failed Invoke, such as after the
                    // window has closed, inside the worker.
                    Invoke((MethodInvoker)delegate { btnMailboxes.Enabled = true; });
                }
                catch { }
            }
        }

        #endregion

        #region menuAddAccountClick

        /// <summary>
        /// Writes the clicked account label into the account column of each selected mailbox row.
        /// </summary>
        private void menuAddAccountClick(object sender, EventArgs e)
        {
            // The sender is the clicked menu item, so its text is a full account label; rows not
            // selected keep their value.
            foreach (DataGridViewRow row in lvLotusMailboxes.SelectedRows)
                row.Cells[1].Value = ((ToolStripItem)sender).Text;
        }

        #endregion

        #region PrintConsole

        /// <summary>
        /// Shows a status line on lblConsoleOutput: bKill hides it, otherwise the text is shown,
        /// cut to its last 80 characters behind "...". Called from another thread, each block below
        /// re-runs the call on the UI thread through Invoke.
        /// </summary>
        private void PrintConsole(string strLog, bool bKill)
        {
            PrintConsoleDelegate mDelegate;
            object[] aParams;
            string sDesc;
            try
            {
                if (!panelImportMaster.InvokeRequired)
                {
                    // The progress bar and console label become visible on every call, even when
                    // bKill hides the label again below.
                    progressBarMainProcess.Visible = true;
                    lblConsoleOutput.Visible = true;
                }
                else
                {
                    mDelegate = PrintConsole;
                    aParams = new object[] { strLog, bKill };
                    Invoke(mDelegate, aParams);
                }
            }
            catch { }

            try
            {
                if (lblConsoleOutput.InvokeRequired)
                {
                    mDelegate = PrintConsole;
                    aParams = new object[] { strLog, bKill };
                    Invoke(mDelegate, aParams);
                }
                else
                {
                    if (bKill)
                    {
                        lblConsoleOutput.Visible = false;
                    }
                    else
                    {
                        lblConsoleOutput.Visible = true;
                        sDesc = strLog;

                        // Example: a 100-character text loses its first 20 characters and is shown
                        // as "..." plus the last 80, 83 characters in all.
                        if (sDesc.Length > 80)
                        {
                            sDesc = sDesc.Remove(0, sDesc.Length - 80);
                            sDesc = "..." + sDesc;
                        }

                        lblConsoleOutput.Text = sDesc;
                    }
                }
            }
            catch { }
        }

        #endregion

        #region txtLog_AppendText

        /// <summary>
        /// Appends text to the log, followed by a line break when newLine is set. Calls from a
        /// worker thread are re-run on the UI thread through Invoke.
        /// </summary>
        private void txtLog_AppendText(string text, bool newLine)
        {
            if (txtLog.InvokeRequired)
            {
                // PrintConsoleDelegate fits because its parameters are also a string and a bool.
                Invoke(new PrintConsoleDelegate(txtLog_AppendText), new object[] { text, newLine });
                return;
            }
            txtLog.AppendText(newLine ? text + Environment.NewLine : text);
        }

        #endregion

        #region PrintTransProgress

        /// <summary>
        /// Reports per-mailbox progress: -1 shows the invalid-path text, 0 the no-mailboxes text, 1
        /// the singular "1 item processed", -2 only makes the controls visible, and other values
        /// give a plural count, e.g. 25 gives "Inbox: 25 items processed." when strCurrentMailbox
        /// is "Inbox".
        /// </summary>
        private void PrintTransProgress(int imode)
        {
            PrintTransProgressDelegate mDelegate;

            object[] aParams;

            string strStatus;

            try
            {
                if (!panelImportMaster.InvokeRequired)
                {
                    progressBarMainProcess.Visible = true;
                    lblPleaseWaitRetrievingMailboxes.Visible = true;

                    // Positive values also move the progress bar, so the item count doubles as its
                    // position.
                    if (imode > 0)
                    {
                        progressBarMainProcess.Value = imode;
                    }
                }
                else
                {
                    mDelegate = PrintTransProgress;

                    aParams = new object[] { imode };

                    Invoke(mDelegate, aParams);
                }
            }
            catch { }

            try
            {
                if (lblPleaseWaitRetrievingMailboxes.InvokeRequired)
                {
                    mDelegate = PrintTransProgress;

                    aParams = new object[] { imode };

                    Invoke(mDelegate, aParams);
                }
                else
                {
                    if (imode == -1)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        lblPleaseWaitRetrievingMailboxes.Text = "E(1): The provided path is not valid. Please check the path and try again!";
                    }
                    else if (imode == 0)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;
                        lblPleaseWaitRetrievingMailboxes.Text = "I(0): No mailboxes retrieved from the provided path.";
                    }
                    else if (imode == 1)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        strStatus = strCurrentMailbox + ": " + imode.ToString() + " item processed.";

                        lblPleaseWaitRetrievingMailboxes.Text = strStatus;
                    }
                    else if (imode != -2)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        strStatus = strCurrentMailbox + ": " + imode.ToString() + " items processed.";

                        lblPleaseWaitRetrievingMailboxes.Text = strStatus;
                    }
                }
            }
            catch { }
        }

        #endregion

        #region PrintConversionStatus

        /// <summary>
        /// Reports errors and completion of a conversion: -1 invalid details or path, -2 nothing
        /// specified, -3 no server or URL, 0 no mailboxes, and 1 or more a completion count.
        /// listViewSelectedIndex 28 and 29 pick the wording of -1 and -2.
        /// </summary>
        private void PrintConversionStatus(int imode)
        {
            PrintConversionStatusDelegate mDelegate;

            object[] aParams;

            string strStatus;

            try
            {
                if (!panelImportMaster.InvokeRequired)
                {
                    if (imode == -1)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        if (listViewSelectedIndex == 28)
                            lblPleaseWaitRetrievingMailboxes.Text = "E(1): The provided details are not valid. Please check and try again!";
                        else
                            lblPleaseWaitRetrievingMailboxes.Text = "E(1): The provided path is not valid. Please check the path and try again!";

                        // Errors -1 and -2 hide the progress bar; -3 leaves it as it is.
                        progressBarMainProcess.Visible = false;
                    }
                    else if (imode == -2)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        if (listViewSelectedIndex == 28)
                            lblPleaseWaitRetrievingMailboxes.Text = "E(2): No account details specified for conversion. Please specify and try again.";
                        else if (listViewSelectedIndex == 29)
                            lblPleaseWaitRetrievingMailboxes.Text = "E(2): No source details specified for conversion. Please specify and try again.";
                        else
                            lblPleaseWaitRetrievingMailboxes.Text = "E(2): No details specified for conversion. Please specify and try again.";

                        progressBarMainProcess.Visible = false;
                    }
                    else if (imode == -3)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        lblPleaseWaitRetrievingMailboxes.Text = "E(3): Server IP or URL not specified for conversion.";
                    }
                    else
                    {
                        // All other values show the bar, and positive ones also set its position,
                        // e.g. 40 moves it to 40.
                        progressBarMainProcess.Visible = true;
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        if (imode > 0)
                        {
                            progressBarMainProcess.Value = imode;
                        }
                    }
                }
                else
                {
                    mDelegate = PrintConversionStatus;

                    aParams = new object[] { imode };

                    Invoke(mDelegate, aParams);
                }
            }
            catch { }

            // The second block sets the same error texts again and adds the texts for 0 and for
            // completed counts, which the first block does not write.
            try
            {
                if (lblPleaseWaitRetrievingMailboxes.InvokeRequired)
                {
                    mDelegate = PrintConversionStatus;

                    aParams = new object[] { imode };

                    Invoke(mDelegate, aParams);
                }
                else
                {
                    if (imode == -1)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        if (listViewSelectedIndex == 28)
                            lblPleaseWaitRetrievingMailboxes.Text = "E(1): The provided details are not valid. Please check and try again!";
                        else
                            lblPleaseWaitRetrievingMailboxes.Text = "E(1): The provided path is not valid. Please check the path and try again!";

                        progressBarMainProcess.Visible = false;
                    }
                    else if (imode == -2)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        if (listViewSelectedIndex == 28)
                            lblPleaseWaitRetrievingMailboxes.Text = "E(2): No account details specified for conversion. Please specify and try again.";
                        else if (listViewSelectedIndex == 29)
                            lblPleaseWaitRetrievingMailboxes.Text = "E(2): No source details specified for conversion. Please specify and try again.";
                        else
                            lblPleaseWaitRetrievingMailboxes.Text = "E(2): No details specified for conversion. Please specify and try again.";

                        progressBarMainProcess.Visible = false;
                    }
                    else if (imode == -3)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        lblPleaseWaitRetrievingMailboxes.Text = "E(3): Server IP or URL not specified for conversion.";
                    }
                    else if (imode == 0)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        lblPleaseWaitRetrievingMailboxes.Text = "I(0): No mailboxes retrieved from the provided path.";
                    }
                    else if (imode == 1)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        strStatus = "I(1): Conversion completed for 1 item.";

                        lblPleaseWaitRetrievingMailboxes.Text = strStatus;
                    }
                    else if (imode > 1)
                    {
                        lblPleaseWaitRetrievingMailboxes.Visible = true;

                        // Example: 12 gives "I(1): Conversion completed for 12 items."; 1 takes
                        // the singular text above.
                        strStatus = "I(1): Conversion completed for " + imode.ToString() + " items.";

                        lblPleaseWaitRetrievingMailboxes.Text = strStatus;
                    }
                }
            }
            catch { }
        }

        #endregion

        #region SetLicenses

        /// <summary>
        /// Registers licenses for the Aspose Email, Html, Words and Pdf libraries and the MailBee
        /// library, then stores strLicenseKey. Each registration sits in its own try, so a failure
        /// leaves that library unlicensed without stopping the others or the constructor.
        /// </summary>
        private void SetLicenses()
        {
            string strLicense;
            byte[] licenseBytes;
            string strLicenseText;
            byte[] licenseData;
            MemoryStream licenseStream;

            try
            {
                strLicense = "<ASPOSE_LICENSE_BASE64>";
                // The base64 text is decoded to bytes, turned into a UTF-8 string and back into
                // bytes, and handed to the library as a stream.
                licenseBytes = Convert.FromBase64String(strLicense);
                strLicenseText = Encoding.UTF8.GetString(licenseBytes);
                licenseData = Encoding.UTF8.GetBytes(strLicenseText);
                licenseStream = new MemoryStream(licenseData);
                new Aspose.Email.License().SetLicense(licenseStream);
            }
            catch { }

            try
            {
                // MailBee takes its key as a plain string through a static member, with no stream
                // step.
                MailBee.Global.LicenseKey = "<MAILBEE_LICENSE_KEY>";
            }
            catch { }

            try
            {
                strLicense = "<ASPOSE_LICENSE_BASE64>";
                licenseBytes = Convert.FromBase64String(strLicense);
                strLicenseText = Encoding.UTF8.GetString(licenseBytes);
                licenseData = Encoding.UTF8.GetBytes(strLicenseText);
                licenseStream = new MemoryStream(licenseData);
                new Aspose.Html.License().SetLicense(licenseStream);
            }
            catch { }

            try
            {
                strLicense = "<ASPOSE_LICENSE_BASE64>";
                licenseBytes = Convert.FromBase64String(strLicense);
                strLicenseText = Encoding.UTF8.GetString(licenseBytes);
                licenseData = Encoding.UTF8.GetBytes(strLicenseText);
                licenseStream = new MemoryStream(licenseData);
                new Aspose.Words.License().SetLicense(licenseStream);
            }
            catch { }

            try
            {
                strLicense = "<ASPOSE_LICENSE_BASE64>";
                licenseBytes = Convert.FromBase64String(strLicense);
                strLicenseText = Encoding.UTF8.GetString(licenseBytes);
                licenseData = Encoding.UTF8.GetBytes(strLicenseText);
                licenseStream = new MemoryStream(licenseData);
                new Aspose.Pdf.License().SetLicense(licenseStream);
            }
            catch { }

            strLicenseKey = "<LICENSE_KEY>";
        }

        #endregion

        #region Decode

        /// <summary>
        /// Maps a character below 128 to its 6-bit value in the alphabet that AppendRemainingBits
        /// writes, and every other character to 255.
        /// </summary>
        private static readonly byte[] base64DecodeMap = CreateBase64DecodeMap();

        // The base64 alphabet of modified UTF-7, with ',' in place of '/'.
        private const string Base64Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+,";

        /// <summary>
        /// Builds a 128-entry table with 255 everywhere, then the position of each alphabet
        /// character, e.g. 'A' maps to 0, '+' to 62, ',' to 63, while '/' stays 255. Base64Alphabet
        /// is a const, so it is available here even though the map field is declared first.
        /// </summary>
        private static byte[] CreateBase64DecodeMap()
        {
            byte[] map = new byte[128];
            for (int i = 0; i < map.Length; i++)
                map[i] = 255;
            for (int i = 0; i < Base64Alphabet.Length; i++)
                map[Base64Alphabet[i]] = (byte)i;
            return map;
        }

        /// <summary>
        /// Decodes modified UTF-7: text outside a '&amp;' ... '-' run is copied as is, "&amp;-"
        /// stands for '&amp;', and each base64 run is turned back into UTF-16 code units. Any
        /// character in a run that is above 127 or outside the alphabet makes the method return the
        /// input unchanged.
        /// </summary>
        public static string Decode(string text)
        {
            StringBuilder decoded = new StringBuilder();
            bool inBase64 = false;
            int bitCount = 0;
            int bitBuffer = 0;
            int index = 0;

            while (index < text.Length)
            {
                char current = text[index++];

                if (inBase64)
                {
                    // '-' closes the run and drops any leftover bits, which are always fewer than
                    // 16.
                    if (current == '-')
                    {
                        inBase64 = false;
                        bitCount = bitBuffer = 0;
                    }
                    else
                    {
                        if (current > 127)
                            return text;

                        byte value = base64DecodeMap[(byte)current];

                        if (value == 255)
                            return text;

                        // Each character adds 6 bits; once 16 or more are held, the top 16 form
                        // one character. Example: "&AGE-" gives A=0, G=6, E=4, so after three
                        // characters bitBuffer is 388 with 18 bits, 388 >> 2 is 97, 'a', and 2
                        // bits remain.
                        bitBuffer = (bitBuffer << 6) | value;
                        bitCount += 6;

                        if (bitCount >= 16)
                        {
                            decoded.Append((char)((bitBuffer >> (bitCount - 16)) & 0xFFFF));
                            bitCount -= 16;
                        }
                    }
                }
                else if (current == '&' && index < text.Length)
                {
                    // Any character other than '-' after '&' starts a base64 run; index is not
                    // advanced, so that character is read as the run's first digit on the next
                    // pass.
                    if (text[index] == '-')
                    {
                        decoded.Append('&');
                        index++;
                    }
                    else
                    {
                        inBase64 = true;
                    }
                }
                else
                {
                    decoded.Append(current);
                }
            }

            return decoded.ToString();
        }

        #endregion

        #region AppendRemainingBits

        /// <summary>
        /// Closes a base64 run: leftover bits are shifted left to fill one 6-bit digit, then '-'
        /// ends the run; with no leftover bits only '-' is written. Example: bitCount 2 with low
        /// bits 01 gives (1 &lt;&lt; 4) &amp; 63 = 16, written as 'Q'.
        /// </summary>
        private static void AppendRemainingBits(StringBuilder encoded, int bitBuffer, int bitCount)
        {
            if (bitCount > 0)
            {
                int index = (bitBuffer << (6 - bitCount)) & 63;
                encoded.Append(Base64Alphabet[index]);
            }

            encoded.Append('-');
        }

        #endregion
    }
}
