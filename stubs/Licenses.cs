// Stand-ins for the licences of Aspose.Html, Aspose.Words, Aspose.Pdf and MailBee, paid components
// that are not served here. No licence can be checked, so each one refuses every licence.
using System;
using System.IO;

namespace Aspose.Html
{
    public class License
    {
        public void SetLicense(Stream stream) => throw new InvalidOperationException("The licence is refused.");
    }
}

namespace Aspose.Words
{
    public class License
    {
        public void SetLicense(Stream stream) => throw new InvalidOperationException("The licence is refused.");
    }
}

namespace Aspose.Pdf
{
    public class License
    {
        public void SetLicense(Stream stream) => throw new InvalidOperationException("The licence is refused.");
    }
}

namespace MailBee
{
    public static class Global
    {
        public static string LicenseKey
        {
            set => throw new InvalidOperationException("The licence key is refused.");
        }
    }
}
