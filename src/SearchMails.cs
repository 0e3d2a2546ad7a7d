using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.PersonalInfo;

namespace DXLConverterWizard
{
    /// <summary>
    /// Lets the user pick accounts from a long list. The list shows each account as
    /// "name &lt;address&gt;", the search box filters it by name or address as the user types, and
    /// OK takes the accounts picked.
    /// </summary>
    public partial class SearchMails : Form
    {
        public string strMessageBoxCaption = string.Empty;
        public int iListViewSelectedIndex;
        // 2 once OK has taken a selection; 0 otherwise.
        public int iButtonPressed;
        // The display names and the addresses of the accounts picked, paired by position.
        public List<string> strUserName = new List<string>();
        public List<string> strAccountsSelected = new List<string>();

        // Every account as a pair of display name and address, and those the filter shows.
        private readonly List<string[]> accounts = new List<string[]>();
        private readonly List<string[]> shownAccounts = new List<string[]>();

        public SearchMails(Contact[] contacts, int listViewSelectedIndex)
        {
            InitializeComponent();
            iListViewSelectedIndex = listViewSelectedIndex;
            foreach (Contact contact in contacts)
            {
                if (contact.EmailAddresses.Count == 0)
                    continue;
                // A directory name (CN=...) gives way to the second address, as in the main window.
                string address = contact.EmailAddresses[0].Address;
                if (address.StartsWith("CN=", StringComparison.OrdinalIgnoreCase) && contact.EmailAddresses.Count > 1)
                    address = contact.EmailAddresses[1].Address;
                accounts.Add(new string[] { contact.DisplayName, address });
            }
            ShowAccounts();
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            ShowAccounts();
        }

        private void ShowAccounts()
        {
            string filter = txtSearch.Text;
            shownAccounts.Clear();
            lstAccounts.BeginUpdate();
            lstAccounts.Items.Clear();
            foreach (string[] account in accounts)
            {
                if (account[0].IndexOf(filter, StringComparison.OrdinalIgnoreCase) == -1 && account[1].IndexOf(filter, StringComparison.OrdinalIgnoreCase) == -1)
                    continue;
                shownAccounts.Add(account);
                lstAccounts.Items.Add(account[0] + " <" + account[1] + ">");
            }
            lstAccounts.EndUpdate();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstAccounts.SelectedIndices.Count == 0)
            {
                MessageBox.Show("Please pick at least one account.", strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            foreach (int index in lstAccounts.SelectedIndices)
            {
                strUserName.Add(shownAccounts[index][0]);
                strAccountsSelected.Add(shownAccounts[index][1]);
            }
            iButtonPressed = 2;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
