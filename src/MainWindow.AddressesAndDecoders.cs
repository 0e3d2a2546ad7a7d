using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DXLConverterWizard
{
    public partial class MainWindow : Form
    {
        private string GetEmailsFoundRow(
            Aspose.Email.Mapi.MapiMessage message,
            Aspose.Email.MailMessage mailMessage,
            string source
        )
        {
            string result = string.Empty;
            // Every failure below is swallowed, so the caller gets a string holding whatever was
            // added before the failure.
            try
            {
                string sep = ";";
                if (this.chkExtractEmails.Checked)
                {
                    // Each source has its own try block. An exception in one, such as a null
                    // SenderEmailAddress making Replace throw, skips only that source, and the
                    // later sources still run.
                    try
                    {
                        if (this.chkSender.Checked)
                        {
                            string address = message.SenderEmailAddress;
                            address = address.Replace("<", "");
                            // An address is kept only when it is non-empty and does not end in
                            // ">", a space, a carriage return or the fixed suffix. All of these
                            // comparisons ignore case.
                            if (!(address.Length <= 0 || address.EndsWith(">", StringComparison.OrdinalIgnoreCase) || address.EndsWith(" ", StringComparison.OrdinalIgnoreCase) || address.EndsWith("\r", StringComparison.OrdinalIgnoreCase) || address.EndsWith("SUFFIX_PLACEHOLDER", StringComparison.OrdinalIgnoreCase)))
                            {
                                string firstWord = string.Empty;
                                // The text before the first space is the first word. An address
                                // without a space leaves the first word empty, which turns off
                                // both first-word steps below.
                                int spaceIndex = address.IndexOf(' ');
                                if (spaceIndex != -1)
                                {
                                    firstWord = address.Substring(0, spaceIndex);
                                    string quotedName = "\"" + firstWord + "\" ";
                                    if (address.IndexOf(quotedName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        address = address.Replace(quotedName, "");
                                    }
                                }
                                bool exists = false;
                                for (int i = 0; i < this.strEmailsFound.Count; i++)
                                {
                                    string known = this.strEmailsFound[i];
                                    if (known.IndexOf(address, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        exists = true;
                                        break;
                                    }
                                    if (firstWord.Length > 0 && known.IndexOf(firstWord, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        exists = true;
                                        break;
                                    }
                                }
                                // strEmailsFound is shared across calls, so an address reported
                                // for one message is not reported again for later messages while
                                // it stays in the list. A newly added address also takes part in
                                // the checks for the remaining addresses of this same message.
                                if (!exists)
                                {
                                    strEmailsFound.Add(address);
                                    result = result + address + sep;
                                }
                            }
                        }
                    }
                    catch { }
                    // The To, CC and Bcc blocks repeat the sender steps for each recipient, using
                    // the recipient's ToString text as the address.
                    try
                    {
                        if (this.chkTo.Checked)
                        {
                            for (int j = 0; j < mailMessage.To.Count; j++)
                            {
                                // This inner try skips a recipient that fails, and the loop moves
                                // on to the next one.
                                try
                                {
                                    string address = mailMessage.To[j].ToString();
                                    address = address.Replace("<", "");
                                    if (!(address.Length <= 0 || address.EndsWith(">", StringComparison.OrdinalIgnoreCase) || address.EndsWith(" ", StringComparison.OrdinalIgnoreCase) || address.EndsWith("\r", StringComparison.OrdinalIgnoreCase) || address.EndsWith("SUFFIX_PLACEHOLDER", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        string firstWord = string.Empty;
                                        int spaceIndex = address.IndexOf(' ');
                                        if (spaceIndex != -1)
                                        {
                                            firstWord = address.Substring(0, spaceIndex);
                                            string quotedName = "\"" + firstWord + "\" ";
                                            if (address.IndexOf(quotedName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                address = address.Replace(quotedName, "");
                                            }
                                        }
                                        bool exists = false;
                                        for (int i = 0; i < this.strEmailsFound.Count; i++)
                                        {
                                            string known = this.strEmailsFound[i];
                                            if (known.IndexOf(address, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                exists = true;
                                                break;
                                            }
                                            if (firstWord.Length > 0 && known.IndexOf(firstWord, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                exists = true;
                                                break;
                                            }
                                        }
                                        if (!exists)
                                        {
                                            strEmailsFound.Add(address);
                                            result = result + address + sep;
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    catch { }
                    // CC recipients get the same handling as To, including skipping a recipient
                    // that fails.
                    try
                    {
                        if (this.chkCc.Checked)
                        {
                            for (int j = 0; j < mailMessage.CC.Count; j++)
                            {
                                try
                                {
                                    string address = mailMessage.CC[j].ToString();
                                    address = address.Replace("<", "");
                                    if (!(address.Length <= 0 || address.EndsWith(">", StringComparison.OrdinalIgnoreCase) || address.EndsWith(" ", StringComparison.OrdinalIgnoreCase) || address.EndsWith("\r", StringComparison.OrdinalIgnoreCase) || address.EndsWith("SUFFIX_PLACEHOLDER", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        string firstWord = string.Empty;
                                        int spaceIndex = address.IndexOf(' ');
                                        if (spaceIndex != -1)
                                        {
                                            firstWord = address.Substring(0, spaceIndex);
                                            string quotedName = "\"" + firstWord + "\" ";
                                            if (address.IndexOf(quotedName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                address = address.Replace(quotedName, "");
                                            }
                                        }
                                        bool exists = false;
                                        for (int i = 0; i < this.strEmailsFound.Count; i++)
                                        {
                                            string known = this.strEmailsFound[i];
                                            if (known.IndexOf(address, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                exists = true;
                                                break;
                                            }
                                            if (firstWord.Length > 0 && known.IndexOf(firstWord, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                exists = true;
                                                break;
                                            }
                                        }
                                        if (!exists)
                                        {
                                            strEmailsFound.Add(address);
                                            result = result + address + sep;
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    catch { }
                    // Bcc recipients get the same handling as To and CC.
                    try
                    {
                        if (this.chkBcc.Checked)
                        {
                            for (int j = 0; j < mailMessage.Bcc.Count; j++)
                            {
                                try
                                {
                                    string address = mailMessage.Bcc[j].ToString();
                                    address = address.Replace("<", "");
                                    if (!(address.Length <= 0 || address.EndsWith(">", StringComparison.OrdinalIgnoreCase) || address.EndsWith(" ", StringComparison.OrdinalIgnoreCase) || address.EndsWith("\r", StringComparison.OrdinalIgnoreCase) || address.EndsWith("SUFFIX_PLACEHOLDER", StringComparison.OrdinalIgnoreCase)))
                                    {
                                        string firstWord = string.Empty;
                                        int spaceIndex = address.IndexOf(' ');
                                        if (spaceIndex != -1)
                                        {
                                            firstWord = address.Substring(0, spaceIndex);
                                            string quotedName = "\"" + firstWord + "\" ";
                                            if (address.IndexOf(quotedName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                address = address.Replace(quotedName, "");
                                            }
                                        }
                                        bool exists = false;
                                        for (int i = 0; i < this.strEmailsFound.Count; i++)
                                        {
                                            string known = this.strEmailsFound[i];
                                            if (known.IndexOf(address, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                exists = true;
                                                break;
                                            }
                                            if (firstWord.Length > 0 && known.IndexOf(firstWord, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                exists = true;
                                                break;
                                            }
                                        }
                                        if (!exists)
                                        {
                                            strEmailsFound.Add(address);
                                            result = result + address + sep;
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        if (this.chkBody.Checked)
                        {
                            // A null Body makes Replace throw, which skips only the body scan.
                            string body = message.Body;
                            body = body.Replace("<", "");
                            try
                            {
                                // Regex matches contain only letters, digits and the characters
                                // ._%+-@, so they never contain a space, "<", ">" or a line break.
                                // For these addresses the first-word steps do nothing, and of the
                                // rejection tests only the fixed suffix can apply.
                                List<string> found = ExtractEmails(body);
                                for (int j = 0; j < found.Count; j++)
                                {
                                    try
                                    {
                                        string address = found[j];
                                        address = address.Replace("<", "");
                                        if (!(address.Length <= 0 || address.EndsWith(">", StringComparison.OrdinalIgnoreCase) || address.EndsWith(" ", StringComparison.OrdinalIgnoreCase) || address.EndsWith("\r", StringComparison.OrdinalIgnoreCase) || address.EndsWith("SUFFIX_PLACEHOLDER", StringComparison.OrdinalIgnoreCase)))
                                        {
                                            string firstWord = string.Empty;
                                            int spaceIndex = address.IndexOf(' ');
                                            if (spaceIndex != -1)
                                            {
                                                firstWord = address.Substring(0, spaceIndex);
                                                string quotedName = "\"" + firstWord + "\" ";
                                                if (address.IndexOf(quotedName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    address = address.Replace(quotedName, "");
                                                }
                                            }
                                            bool exists = false;
                                            for (int i = 0; i < this.strEmailsFound.Count; i++)
                                            {
                                                string known = this.strEmailsFound[i];
                                                if (known.IndexOf(address, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    exists = true;
                                                    break;
                                                }
                                                if (firstWord.Length > 0 && known.IndexOf(firstWord, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    exists = true;
                                                    break;
                                                }
                                            }
                                            if (!exists)
                                            {
                                                strEmailsFound.Add(address);
                                                result = result + address + sep;
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                        }
                    }
                    catch { }
                }
            }
            catch { }
            // Whenever the result is non-empty it ends with ";".
            return result;
        }

        /// <summary>
        /// Replaces each run of hex pairs, each after an "x", that ends with "x" (such as
        /// "xC3xA9x") with the first UTF-8 character decoded from that run. The run is read in
        /// 3-character groups, and the two characters after each group's first character are
        /// parsed as one hex byte.
        /// </summary>
        private static string DecodeHexEscapes(string text)
        {
            // A match is an "x" followed by one or more groups, each made of two hex digits and an
            // "x". Only lowercase "x" delimits a group, while the hex digits may be either case.
            // "xC3xA9x" matches as a whole, but "xC3" alone does not, because it has no closing
            // "x".
            var regex = new System.Text.RegularExpressions.Regex("[x]((?:[0-9A-Fa-f]{2}[x])+)");
            foreach (System.Text.RegularExpressions.Match item in regex.Matches(text))
            {
                // A match of n groups has length 1 + 3n, so integer division by 3 gives n. For
                // example, "xC3xA9x" has length 7 and yields 2 bytes.
                byte[] bytes = new byte[item.Value.Length / 3];
                for (int i = 0; i < (item.Value.Length / 3); i++)
                {
                    // The digits of group i start at index 3i + 1, just past the group's leading
                    // "x". In the example above, indexes 1-2 give "C3" and indexes 4-5 give "A9".
                    bytes[i] = byte.Parse(item.Value.Substring(i * 3 + 1, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                char[] decoded = System.Text.Encoding.UTF8.GetChars(bytes);
                // Replace changes every copy of the matched text. A repeated run is therefore
                // handled by its first match, and later matches of the same text find nothing left
                // to replace.
                text = text.Replace(item.Value, decoded[0].ToString());
            }
            return text;
        }

        /// <summary>
        /// Returns each e-mail address found in the text, in the order in which they appear.
        /// </summary>
        private static List<string> ExtractEmails(string text)
        {
            List<string> emails = new List<string>();
            foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(text, "[A-Za-z0-9._%+-]+@[A-Za-z0-9-]+(\\.[A-Za-z0-9-]+)+"))
            {
                emails.Add(match.Value);
            }
            return emails;
        }

        /// <summary>
        /// Decodes a quoted-printable HTML body in the named charset.
        /// </summary>
        private static string DecodeHtmlBody(string text, string charset)
        {
            // Decoding errors from the helper, such as a bad hex pair or an unknown charset, reach
            // the caller unchanged.
            return QuotedPrintableToUnicodeString(text, charset);
        }

        /// <summary>
        /// Turns quoted-printable text into bytes and then into a string. Each "=XX" pair becomes
        /// the byte with that hex value, soft line breaks are dropped, and every other character is
        /// added as one byte. The bytes are then decoded with the named charset, or as UTF-8 when
        /// the charset is empty or "BASE64".
        /// </summary>
        private static string QuotedPrintableToUnicodeString(
            string text,
            string charset
        )
        {
            int position = 0;
            List<byte> bytes = new List<byte>();
            while (position < text.Length)
            {
                // Soft line breaks "=\r\n" are dropped so wrapped lines join. An "=" within the
                // last two characters is kept literally.
                if (text[position] == '=' && position + 2 < text.Length && text[position + 1] == '\r' && text[position + 2] == '\n')
                {
                    position += 3;
                    continue;
                }
                // The escape is decoded only when two characters follow the "=". In "A=4" the "="
                // and "4" stay as literal bytes, while "=41" at the very end is still decoded.
                if (text[position] == '=' && position + 2 < text.Length)
                {
                    string hex = text.Substring(position + 1, 2);
                    // A pair that is not hex makes Convert.ToInt32 throw a FormatException, and
                    // nothing here catches it, so the whole call fails. Two hex digits are at most
                    // 255, so ToByte below cannot overflow.
                    int code = Convert.ToInt32(hex, 16);
                    byte value = Convert.ToByte(code);
                    bytes.Add(value);
                    position += 3;
                }
                else
                {
                    // In an unchecked context the cast keeps only the low 8 bits of the UTF-16
                    // code, so a character above U+00FF does not come through as itself.
                    bytes.Add((byte)text[position]);
                    position++;
                }
            }
            // string.Compare with ignoreCase set to true sends "base64" and "Base64" to this
            // branch too.
            if (string.IsNullOrEmpty(charset) || string.Compare(charset, "BASE64", true) == 0)
            {
                return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
            }
            // Encoding.GetEncoding throws an ArgumentException for a name it does not recognise.
            return System.Text.Encoding.GetEncoding(charset).GetString(bytes.ToArray());
        }

        /// <summary>
        /// Tests only the shape of a Base64 string. After trimming, the length must be a multiple
        /// of 4, and the text may hold only letters, digits, "+" and "/", followed by at most three
        /// "=". "abcd" passes, "abc" fails on length, and "ab=c" fails because "=" may appear only
        /// at the end. A blank or whitespace-only value trims to length 0 and passes, while a null
        /// value makes Trim throw.
        /// </summary>
        private static bool IsBase64Encoded(string value)
        {
            value = value.Trim();
            return (value.Length % 4 == 0) && System.Text.RegularExpressions.Regex.IsMatch(value, "^[a-zA-Z0-9\\+/]*={0,3}$", System.Text.RegularExpressions.RegexOptions.None);
        }
    }
}
