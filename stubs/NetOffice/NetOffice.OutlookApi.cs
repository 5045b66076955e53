// Stand-in for the NetOffice.OutlookApi namespace: an Outlook of this process, whose sent mail
// lands in its Sent Items folder (or the item's SaveSentMessageFolder).
using System.Collections;
using System.Collections.Generic;
using NetOffice.OutlookApi.Enums;

namespace NetOffice.OutlookApi
{
    /// <summary>
    /// All Application objects share one static Sent Items folder, given for any folder type asked,
    /// unlike Outlook, where each type has its own folder. CreateItem gives a MailItem for any item
    /// type. Send only adds the item to a folder's Items list. Attachments.Add ignores its type
    /// argument and keeps only the file name.
    /// </summary>
    public class Application : COMObject
    {
        public _NameSpace Session { get; } = new _NameSpace();

        public object CreateItem(OlItemType itemType)
        {
            return new MailItem();
        }
    }

    public class _NameSpace : COMObject
    {
        private static readonly MAPIFolder s_SentMail = new MAPIFolder("Sent Items");

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            return s_SentMail;
        }
    }

    public class MAPIFolder : COMObject
    {
        public MAPIFolder(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public _Folders Folders { get; } = new _Folders();
        public List<MailItem> Items { get; } = new List<MailItem>();
    }

    public class _Folders : COMObject, IEnumerable<MAPIFolder>
    {
        private readonly List<MAPIFolder> m_Folders = new List<MAPIFolder>();

        public MAPIFolder Add(string name)
        {
            var folder = new MAPIFolder(name);
            m_Folders.Add(folder);
            return folder;
        }

        public IEnumerator<MAPIFolder> GetEnumerator()
        {
            return m_Folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class _Inspector : COMObject
    {
    }

    public class MailItem : COMObject
    {
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; } = "";
        public OlBodyFormat BodyFormat { get; set; }
        public MAPIFolder SaveSentMessageFolder { get; set; }
        public Attachments Attachments { get; } = new Attachments();
        public _Inspector GetInspector { get; } = new _Inspector();

        /// <summary>
        /// The stand-in shows no window; the item stays unsent.
        /// </summary>
        public void Display()
        {
        }

        public void Send()
        {
            (SaveSentMessageFolder ?? new Application().Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail)).Items.Add(this);
        }
    }

    public class Attachments : COMObject, IEnumerable<Attachment>
    {
        private readonly List<Attachment> m_Attachments = new List<Attachment>();

        public Attachment Add(object source)
        {
            var attachment = new Attachment { FileName = System.IO.Path.GetFileName((string)source) };
            m_Attachments.Add(attachment);
            return attachment;
        }

        public Attachment Add(object source, object type)
        {
            return Add(source);
        }

        public IEnumerator<Attachment> GetEnumerator()
        {
            return m_Attachments.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Attachment : COMObject
    {
        public string FileName { get; set; }
        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
    }

    public class PropertyAccessor : COMObject
    {
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public void SetProperty(string schemaName, object value)
        {
            Properties[schemaName] = value;
        }
    }
}
