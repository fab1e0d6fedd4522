// Stand-in for the Outlook interop: a mail is only printed when it would be displayed; nothing
// is opened or sent.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem,
    }

    public enum OlImportance
    {
        olImportanceLow,
    }

    public class Application
    {
        public object CreateItem(OlItemType itemType)
        {
            return new MailItem();
        }
    }

    public class MailItem
    {
        public string Subject { get; set; }

        public string To { get; set; }

        public string Body { get; set; }

        public OlImportance Importance { get; set; }

        public void Display(object modal)
        {
            Console.WriteLine("mail to " + To + ": " + Subject + Environment.NewLine + Body);
        }
    }
}
