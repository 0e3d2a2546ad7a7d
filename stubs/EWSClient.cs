// Stand-in for the Exchange server that Aspose.Email's EWS client reaches, which can't be had
// here. The server's directory is a local text file that the mailbox URI names, as a path or a
// file:// URI: one account a line, its display name and then its addresses, separated by tabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.PersonalInfo;

namespace Aspose.Email.Clients.Exchange.WebService
{
    public interface IEWSClient : IDisposable
    {
        Contact[] ResolveContacts(string unresolvedEntry);
    }

    public static class EWSClient
    {
        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            string path = Uri.TryCreate(mailboxUri, UriKind.Absolute, out Uri uri) && uri.IsFile ? uri.LocalPath : mailboxUri;
            if (!File.Exists(path))
                throw new IOException("The server at " + mailboxUri + " can't be reached.");
            return new DirectoryClient(path);
        }

        private class DirectoryClient : IEWSClient
        {
            // EWS gives at most 100 entries for one resolution.
            private const int MaxResolved = 100;
            private readonly string path;

            public DirectoryClient(string path) => this.path = path;

            public Contact[] ResolveContacts(string unresolvedEntry)
            {
                if (string.IsNullOrEmpty(unresolvedEntry))
                    throw new ArgumentException("Nothing to resolve.", nameof(unresolvedEntry));
                var resolved = new List<Contact>();
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] fields = line.Split('\t');
                    if (!fields.Any(f => f.IndexOf(unresolvedEntry, StringComparison.OrdinalIgnoreCase) >= 0))
                        continue;
                    var contact = new Contact { DisplayName = fields[0] };
                    foreach (string address in fields.Skip(1).Where(a => a.Length > 0))
                        contact.EmailAddresses.Add(new MailAddress(address, true));
                    resolved.Add(contact);
                    if (resolved.Count == MaxResolved)
                        break;
                }
                return resolved.ToArray();
            }

            public void Dispose() { }
        }
    }
}
