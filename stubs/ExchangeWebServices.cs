// A stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.Data) and for the
// Exchange / Office 365 server behind it. Nothing goes over the network: mailboxes are kept as
// folders under the directory named by the environment variable EWS_STORE (else
// <temp>/ews-store), read again on every call.
//
//   <EWS_STORE>/<smtp address>/msgfolderroot/           the mailbox's root (must exist)
//   <EWS_STORE>/<smtp address>/archivemsgfolderroot/    its archive root, where it has one
//   .../<display name>/.folderclass                     a mail folder and its FolderClass
//   .../<display name>/<guid>.xml                       a saved item, one XML file each
//
// The stand-in never creates a mailbox or an archive; a person or a test makes those folders.
// Credentials are accepted as given and never checked. Only the members this project calls
// exist here.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName
    {
        MsgFolderRoot,
        ArchiveMsgFolderRoot
    }

    public enum BodyType
    {
        Text
    }

    public enum MapiPropertyType
    {
        Integer
    }

    public enum FileAsMapping
    {
        SurnameCommaGivenName
    }

    public enum PhysicalAddressKey
    {
        Business,
        Home,
        Other
    }

    public enum EmailAddressKey
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3
    }

    public enum PhoneNumberKey
    {
        AssistantPhone,
        BusinessFax,
        BusinessPhone,
        BusinessPhone2,
        Callback,
        CarPhone,
        CompanyMainPhone,
        HomeFax,
        HomePhone,
        HomePhone2,
        Isdn,
        MobilePhone,
        OtherTelephone,
        Pager,
        PrimaryPhone,
        RadioPhone,
        Telex,
        TtyTddPhone
    }

    /// <summary>
    /// What the server answers when a call fails: a missing mailbox, archive or folder, a name
    /// that is taken, or a service without a Url.
    /// </summary>
    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string message)
            : base(message)
        {
        }
    }

    public abstract class ExchangeCredentials
    {
    }

    public sealed class WebCredentials : ExchangeCredentials
    {
        /// <summary>
        /// The user name and password are dropped in this stub and nothing is ever authenticated;
        /// in the EWS Managed API, WebCredentials keeps them and sends them with every request.
        /// </summary>
        public WebCredentials(string user, string password)
        {
        }
    }

    public sealed class OAuthCredentials : ExchangeCredentials
    {
        /// <summary>
        /// The token is dropped in this stub; the EWS Managed API sends it as a Bearer
        /// authorization header on each request.
        /// </summary>
        public OAuthCredentials(string token)
        {
        }
    }

    public class Mailbox
    {
        public Mailbox(string address)
        {
            Address = address;
        }

        public string Address { get; set; }
    }

    public sealed class NameResolution
    {
        internal NameResolution(Mailbox mailbox)
        {
            Mailbox = mailbox;
        }

        public Mailbox Mailbox { get; private set; }
    }

    public sealed class NameResolutionCollection : IEnumerable<NameResolution>
    {
        private readonly List<NameResolution> items = new List<NameResolution>();

        internal NameResolutionCollection(IEnumerable<NameResolution> items)
        {
            this.items.AddRange(items);
        }

        public IEnumerator<NameResolution> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The client and the server in one: each call reads or writes the store under EWS_STORE.
    /// </summary>
    public class ExchangeService
    {
        public ExchangeService()
        {
            HttpHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Timeout = 100000;
        }

        public Uri Url { get; set; }

        public ExchangeCredentials Credentials { get; set; }

        public IDictionary<string, string> HttpHeaders { get; private set; }

        public int Timeout { get; set; }

        /// <summary>
        /// The service's own mailbox: the X-AnchorMailbox header.
        /// </summary>
        internal string OwnMailbox
        {
            get
            {
                string anchor;
                HttpHeaders.TryGetValue("X-AnchorMailbox", out anchor);
                return anchor;
            }
        }

        internal void CheckUrl()
        {
            if (Url == null)
            {
                // This stub throws ServiceResponseException for an unset Url; the EWS Managed API
                // throws ServiceLocalException on the client, before any request is sent.
                throw new ServiceResponseException("The Url property on the ExchangeService object must be set.");
            }
        }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(new FolderId(parentFolderName, null), null, view);
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            return FindFolders(parentFolderId, null, view);
        }

        /// <summary>
        /// Lists the direct sub-folders of a folder in name order, keeps those that match the
        /// filter (if any), and stops at the view's page size.
        /// </summary>
        public FindFoldersResults FindFolders(FolderId parentFolderId, SearchFilter searchFilter, FolderView view)
        {
            if (parentFolderId == null)
            {
                throw new ArgumentNullException(nameof(parentFolderId));
            }
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }
            string directory = parentFolderId.Resolve(this);
            FindFoldersResults results = new FindFoldersResults();
            foreach (string child in Store.SubDirectories(directory))
            {
                // This stub stops at the page size and gives no sign that more folders were left;
                // in the EWS Managed API, FindFoldersResults reports that through MoreAvailable
                // and NextPageOffset, and a FolderView can also take an offset.
                if (results.Folders.Count >= view.PageSize)
                {
                    break;
                }
                Folder folder = Folder.Load(this, child);
                if (searchFilter == null || searchFilter.Matches(folder))
                {
                    results.Folders.Add(folder);
                }
            }
            return results;
        }

        /// <summary>
        /// "SMTP:" followed by a prefix lists the store's mailboxes whose address starts with
        /// that prefix, ignoring case; an empty prefix lists them all.
        /// </summary>
        public NameResolutionCollection ResolveNames(string nameToResolve)
        {
            CheckUrl();
            // A null or empty name is taken here as an empty prefix that lists every mailbox, with
            // no cap on the count; the EWS Managed API throws for a null or empty nameToResolve,
            // and the server returns at most 100 resolutions.
            string prefix = nameToResolve ?? "";
            if (prefix.StartsWith("SMTP:", StringComparison.OrdinalIgnoreCase))
            {
                prefix = prefix.Substring("SMTP:".Length);
            }
            string root = Store.RootDirectory;
            IEnumerable<NameResolution> found = Enumerable.Empty<NameResolution>();
            if (Directory.Exists(root))
            {
                found = Store.SubDirectories(root)
                    .Select(Path.GetFileName)
                    .Where(name => name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    .Select(name => new NameResolution(new Mailbox(name)));
            }
            return new NameResolutionCollection(found);
        }
    }

    /// <summary>
    /// Names a folder: either a well-known root of a mailbox (the service's own when no mailbox
    /// is given), or the directory of a folder that was saved, found or bound.
    /// </summary>
    public sealed class FolderId
    {
        private readonly WellKnownFolderName folderName;
        private readonly string mailbox;
        private readonly string directory;

        public FolderId(WellKnownFolderName folderName, string mailbox)
        {
            this.folderName = folderName;
            this.mailbox = mailbox;
        }

        internal FolderId(string directory)
        {
            this.directory = directory;
        }

        /// <summary>
        /// The directory this id names; throws as the server would where it doesn't exist.
        /// </summary>
        internal string Resolve(ExchangeService service)
        {
            if (service == null)
            {
                throw new ArgumentNullException(nameof(service));
            }
            service.CheckUrl();
            if (directory != null)
            {
                if (!Directory.Exists(directory))
                {
                    throw new ServiceResponseException(Store.FolderNotFound);
                }
                return directory;
            }
            // With no mailbox named, this stub takes the X-AnchorMailbox header as the owner. With
            // the EWS Managed API, the server picks the mailbox from the signed-in account (or
            // impersonation), and that header only routes the request.
            string address = string.IsNullOrEmpty(mailbox) ? service.OwnMailbox : mailbox;
            return Store.RootOf(address, folderName);
        }
    }

    public sealed class FolderView
    {
        public FolderView(int pageSize)
        {
            if (pageSize < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(pageSize), "The page size must be at least 1.");
            }
            PageSize = pageSize;
        }

        internal int PageSize { get; private set; }
    }

    public sealed class FindFoldersResults : IEnumerable<Folder>
    {
        internal FindFoldersResults()
        {
            Folders = new List<Folder>();
        }

        public List<Folder> Folders { get; private set; }

        public IEnumerator<Folder> GetEnumerator()
        {
            return Folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class PropertyDefinition
    {
        internal PropertyDefinition(Func<Folder, object> read)
        {
            Read = read;
        }

        internal Func<Folder, object> Read { get; private set; }
    }

    public static class FolderSchema
    {
        public static readonly PropertyDefinition DisplayName = new PropertyDefinition(folder => folder.DisplayName);
    }

    public abstract class SearchFilter
    {
        internal abstract bool Matches(Folder folder);

        /// <summary>
        /// Keeps the folders whose property equals the value exactly (case-sensitive).
        /// </summary>
        public sealed class IsEqualTo : SearchFilter
        {
            private readonly PropertyDefinition property;
            private readonly object value;

            public IsEqualTo(PropertyDefinition propertyDefinition, object value)
            {
                if (propertyDefinition == null)
                {
                    throw new ArgumentNullException(nameof(propertyDefinition));
                }
                property = propertyDefinition;
                this.value = value;
            }

            internal override bool Matches(Folder folder)
            {
                string actual = Convert.ToString(property.Read(folder), CultureInfo.InvariantCulture);
                string wanted = Convert.ToString(value, CultureInfo.InvariantCulture);
                return string.Equals(actual, wanted, StringComparison.Ordinal);
            }
        }
    }

    /// <summary>
    /// A mail folder: a directory named by its display name, with its class in .folderclass.
    /// </summary>
    public class Folder
    {
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            if (service == null)
            {
                throw new ArgumentNullException(nameof(service));
            }
            this.service = service;
        }

        public string DisplayName { get; set; }

        public string FolderClass { get; set; }

        public FolderId Id { get; private set; }

        /// <summary>
        /// Binds a root of the service's own mailbox.
        /// </summary>
        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            if (service == null)
            {
                throw new ArgumentNullException(nameof(service));
            }
            return Load(service, new FolderId(name, null).Resolve(service));
        }

        internal static Folder Load(ExchangeService service, string directory)
        {
            Folder folder = new Folder(service);
            folder.DisplayName = Path.GetFileName(directory);
            string classFile = Path.Combine(directory, Store.FolderClassFile);
            if (File.Exists(classFile))
            {
                string folderClass = File.ReadAllText(classFile).Trim();
                folder.FolderClass = folderClass.Length > 0 ? folderClass : null;
            }
            folder.Id = new FolderId(directory);
            return folder;
        }

        /// <summary>
        /// Creates this folder under the parent; afterwards Id names it.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            if (parentFolderId == null)
            {
                throw new ArgumentNullException(nameof(parentFolderId));
            }
            if (Id != null)
            {
                throw new InvalidOperationException("This folder has already been saved.");
            }
            string parent = parentFolderId.Resolve(service);
            string name = DisplayName;
            if (string.IsNullOrEmpty(name))
            {
                throw new ServiceResponseException("The folder has no display name.");
            }
            // The check on file-name characters and on the names "." and ".." comes from this
            // stub's disk store; Exchange does not hold folder display names to file-name rules.
            if (name == "." || name == ".." || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ServiceResponseException("The folder name '" + name + "' contains characters the store can't keep.");
            }
            if (Store.FindChild(parent, name) != null)
            {
                throw new ServiceResponseException("A folder with the specified name already exists.");
            }
            string directory = Path.Combine(parent, name);
            Directory.CreateDirectory(directory);
            File.WriteAllText(Path.Combine(directory, Store.FolderClassFile), FolderClass ?? "");
            Id = new FolderId(directory);
        }
    }

    public class ContactsFolder : Folder
    {
        public ContactsFolder(ExchangeService service)
            : base(service)
        {
            FolderClass = "IPF.Contact";
        }
    }

    public class CalendarFolder : Folder
    {
        public CalendarFolder(ExchangeService service)
            : base(service)
        {
            FolderClass = "IPF.Appointment";
        }
    }

    public class TasksFolder : Folder
    {
        public TasksFolder(ExchangeService service)
            : base(service)
        {
            FolderClass = "IPF.Task";
        }
    }

    public sealed class MessageBody
    {
        public MessageBody(BodyType bodyType, string text)
        {
            BodyType = bodyType;
            Text = text;
        }

        public BodyType BodyType { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// A plain string is taken as a text body.
        /// </summary>
        public static implicit operator MessageBody(string text)
        {
            return text == null ? null : new MessageBody(BodyType.Text, text);
        }
    }

    public sealed class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; set; }

        public byte[] Content { get; set; }
    }

    public sealed class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType type)
        {
            // There is no range check here; the EWS Managed API throws ArgumentOutOfRangeException
            // for a tag below 0 or above 65535.
            Tag = tag;
            MapiType = type;
        }

        internal int Tag { get; private set; }

        internal MapiPropertyType MapiType { get; private set; }
    }

    public sealed class AttachmentCollection
    {
        private readonly List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();

        /// <summary>
        /// Returns nothing in this stub; the EWS Managed API returns the FileAttachment it adds, so
        /// callers there can set more of its properties.
        /// </summary>
        public void AddFileAttachment(string name, byte[] content)
        {
            files.Add(new KeyValuePair<string, byte[]>(name ?? "", content ?? new byte[0]));
        }

        internal void WriteTo(XElement item)
        {
            foreach (KeyValuePair<string, byte[]> file in files)
            {
                item.Add(new XElement("Attachment",
                    new XAttribute("name", Store.Clean(file.Key)),
                    Convert.ToBase64String(file.Value)));
            }
        }
    }

    public sealed class PhysicalAddressEntry
    {
        public string Street { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string CountryOrRegion { get; set; }

        public string PostalCode { get; set; }
    }

    public sealed class EmailAddress
    {
        public string Name { get; set; }

        public string Address { get; set; }
    }

    /// <summary>
    /// A keyed set of entries on a contact, kept in the order the keys were first set. Setting
    /// null removes the entry.
    /// </summary>
    public abstract class DictionaryProperty<TKey, TValue>
        where TValue : class
    {
        private readonly List<KeyValuePair<TKey, TValue>> entries = new List<KeyValuePair<TKey, TValue>>();

        internal DictionaryProperty()
        {
        }

        public TValue this[TKey key]
        {
            set
            {
                int index = IndexOf(key);
                if (value == null)
                {
                    if (index >= 0)
                    {
                        entries.RemoveAt(index);
                    }
                }
                else if (index >= 0)
                {
                    entries[index] = new KeyValuePair<TKey, TValue>(key, value);
                }
                else
                {
                    entries.Add(new KeyValuePair<TKey, TValue>(key, value));
                }
            }
        }

        internal IEnumerable<KeyValuePair<TKey, TValue>> Entries
        {
            get { return entries; }
        }

        private int IndexOf(TKey key)
        {
            return entries.FindIndex(entry => EqualityComparer<TKey>.Default.Equals(entry.Key, key));
        }
    }

    public sealed class PhysicalAddressDictionary : DictionaryProperty<PhysicalAddressKey, PhysicalAddressEntry>
    {
    }

    public sealed class EmailAddressDictionary : DictionaryProperty<EmailAddressKey, EmailAddress>
    {
    }

    public sealed class PhoneNumberDictionary : DictionaryProperty<PhoneNumberKey, string>
    {
    }

    /// <summary>
    /// An item keeps every value set on it, in the order first set, and Save writes them as one
    /// XML file in the folder.
    /// </summary>
    public abstract class Item
    {
        private readonly ExchangeService service;
        private readonly List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
        private readonly List<KeyValuePair<ExtendedPropertyDefinition, object>> extendedProperties =
            new List<KeyValuePair<ExtendedPropertyDefinition, object>>();
        private string itemClass;
        private bool saved;

        internal Item(ExchangeService service)
        {
            if (service == null)
            {
                throw new ArgumentNullException(nameof(service));
            }
            this.service = service;
            Attachments = new AttachmentCollection();
        }

        internal abstract string DefaultItemClass { get; }

        public string ItemClass
        {
            get { return itemClass ?? DefaultItemClass; }
            set { itemClass = value; }
        }

        public string Subject
        {
            get { return GetValue<string>(nameof(Subject)); }
            set { SetValue(nameof(Subject), value); }
        }

        public MessageBody Body
        {
            get { return GetValue<MessageBody>(nameof(Body)); }
            set { SetValue(nameof(Body), value); }
        }

        public MimeContent MimeContent
        {
            get { return GetValue<MimeContent>(nameof(MimeContent)); }
            set { SetValue(nameof(MimeContent), value); }
        }

        public AttachmentCollection Attachments { get; private set; }

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
        {
            if (extendedPropertyDefinition == null)
            {
                throw new ArgumentNullException(nameof(extendedPropertyDefinition));
            }
            int index = extendedProperties.FindIndex(entry => entry.Key.Tag == extendedPropertyDefinition.Tag);
            KeyValuePair<ExtendedPropertyDefinition, object> property =
                new KeyValuePair<ExtendedPropertyDefinition, object>(extendedPropertyDefinition, value);
            if (index >= 0)
            {
                extendedProperties[index] = property;
            }
            else
            {
                extendedProperties.Add(property);
            }
        }

        /// <summary>
        /// Writes the item as a new file in the folder.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            if (parentFolderId == null)
            {
                throw new ArgumentNullException(nameof(parentFolderId));
            }
            if (saved)
            {
                throw new InvalidOperationException("This item has already been saved.");
            }
            string directory = parentFolderId.Resolve(service);
            XElement item = new XElement("item",
                new XAttribute("type", GetType().Name),
                new XAttribute("ItemClass", Store.Clean(ItemClass)));
            foreach (KeyValuePair<string, object> value in values)
            {
                item.Add(ToElement(value.Key, value.Value));
            }
            WriteCollections(item);
            foreach (KeyValuePair<ExtendedPropertyDefinition, object> property in extendedProperties)
            {
                item.Add(new XElement("ExtendedProperty",
                    new XAttribute("tag", property.Key.Tag.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("type", property.Key.MapiType.ToString()),
                    Format(property.Value)));
            }
            Attachments.WriteTo(item);
            string path = Path.Combine(directory, Guid.NewGuid().ToString("N") + ".xml");
            new XDocument(item).Save(path);
            saved = true;
        }

        internal virtual void WriteCollections(XElement item)
        {
        }

        internal T GetValue<T>(string name)
        {
            int index = values.FindIndex(entry => entry.Key == name);
            return index >= 0 ? (T)values[index].Value : default(T);
        }

        internal void SetValue(string name, object value)
        {
            int index = values.FindIndex(entry => entry.Key == name);
            if (value == null)
            {
                if (index >= 0)
                {
                    values.RemoveAt(index);
                }
            }
            else if (index >= 0)
            {
                values[index] = new KeyValuePair<string, object>(name, value);
            }
            else
            {
                values.Add(new KeyValuePair<string, object>(name, value));
            }
        }

        private static XElement ToElement(string name, object value)
        {
            MessageBody body = value as MessageBody;
            if (body != null)
            {
                return new XElement(name, new XAttribute("type", body.BodyType.ToString()), Store.Clean(body.Text));
            }
            MimeContent mime = value as MimeContent;
            if (mime != null)
            {
                XElement element = new XElement(name, Convert.ToBase64String(mime.Content ?? new byte[0]));
                if (mime.CharacterSet != null)
                {
                    element.SetAttributeValue("charset", Store.Clean(mime.CharacterSet));
                }
                return element;
            }
            return new XElement(name, Format(value));
        }

        internal static string Format(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("s", CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            return Store.Clean(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service)
            : base(service)
        {
        }

        internal override string DefaultItemClass
        {
            get { return "IPM.Note"; }
        }
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service)
            : base(service)
        {
        }

        internal override string DefaultItemClass
        {
            get { return "IPM.Appointment"; }
        }

        public DateTime Start
        {
            get { return GetValue<DateTime>(nameof(Start)); }
            set { SetValue(nameof(Start), value); }
        }

        public DateTime End
        {
            get { return GetValue<DateTime>(nameof(End)); }
            set { SetValue(nameof(End), value); }
        }

        public string Location
        {
            get { return GetValue<string>(nameof(Location)); }
            set { SetValue(nameof(Location), value); }
        }
    }

    public class Task : Item
    {
        public Task(ExchangeService service)
            : base(service)
        {
        }

        internal override string DefaultItemClass
        {
            get { return "IPM.Task"; }
        }

        public DateTime? StartDate
        {
            get { return GetValue<DateTime?>(nameof(StartDate)); }
            set { SetValue(nameof(StartDate), value); }
        }

        public DateTime? DueDate
        {
            get { return GetValue<DateTime?>(nameof(DueDate)); }
            set { SetValue(nameof(DueDate), value); }
        }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service)
            : base(service)
        {
            PhysicalAddresses = new PhysicalAddressDictionary();
            EmailAddresses = new EmailAddressDictionary();
            PhoneNumbers = new PhoneNumberDictionary();
        }

        internal override string DefaultItemClass
        {
            get { return "IPM.Contact"; }
        }

        public string DisplayName
        {
            get { return GetValue<string>(nameof(DisplayName)); }
            set { SetValue(nameof(DisplayName), value); }
        }

        public string GivenName
        {
            get { return GetValue<string>(nameof(GivenName)); }
            set { SetValue(nameof(GivenName), value); }
        }

        public string MiddleName
        {
            get { return GetValue<string>(nameof(MiddleName)); }
            set { SetValue(nameof(MiddleName), value); }
        }

        public string Surname
        {
            get { return GetValue<string>(nameof(Surname)); }
            set { SetValue(nameof(Surname), value); }
        }

        public string Initials
        {
            get { return GetValue<string>(nameof(Initials)); }
            set { SetValue(nameof(Initials), value); }
        }

        public string NickName
        {
            get { return GetValue<string>(nameof(NickName)); }
            set { SetValue(nameof(NickName), value); }
        }

        public FileAsMapping FileAsMapping
        {
            get { return GetValue<FileAsMapping>(nameof(FileAsMapping)); }
            set { SetValue(nameof(FileAsMapping), value); }
        }

        public string CompanyName
        {
            get { return GetValue<string>(nameof(CompanyName)); }
            set { SetValue(nameof(CompanyName), value); }
        }

        public string Department
        {
            get { return GetValue<string>(nameof(Department)); }
            set { SetValue(nameof(Department), value); }
        }

        public string Manager
        {
            get { return GetValue<string>(nameof(Manager)); }
            set { SetValue(nameof(Manager), value); }
        }

        public string OfficeLocation
        {
            get { return GetValue<string>(nameof(OfficeLocation)); }
            set { SetValue(nameof(OfficeLocation), value); }
        }

        public string Profession
        {
            get { return GetValue<string>(nameof(Profession)); }
            set { SetValue(nameof(Profession), value); }
        }

        public string JobTitle
        {
            get { return GetValue<string>(nameof(JobTitle)); }
            set { SetValue(nameof(JobTitle), value); }
        }

        public string AssistantName
        {
            get { return GetValue<string>(nameof(AssistantName)); }
            set { SetValue(nameof(AssistantName), value); }
        }

        public string BusinessHomePage
        {
            get { return GetValue<string>(nameof(BusinessHomePage)); }
            set { SetValue(nameof(BusinessHomePage), value); }
        }

        public string SpouseName
        {
            get { return GetValue<string>(nameof(SpouseName)); }
            set { SetValue(nameof(SpouseName), value); }
        }

        public PhysicalAddressDictionary PhysicalAddresses { get; private set; }

        public EmailAddressDictionary EmailAddresses { get; private set; }

        public PhoneNumberDictionary PhoneNumbers { get; private set; }

        /// <summary>
        /// Writes the keyed entries; an address or e-mail entry with nothing set in it is left
        /// out, as the server keeps nothing for it.
        /// </summary>
        internal override void WriteCollections(XElement item)
        {
            foreach (KeyValuePair<PhysicalAddressKey, PhysicalAddressEntry> entry in PhysicalAddresses.Entries)
            {
                XElement element = new XElement("PhysicalAddress", new XAttribute("key", entry.Key.ToString()));
                AddAttribute(element, "Street", entry.Value.Street);
                AddAttribute(element, "City", entry.Value.City);
                AddAttribute(element, "CountryOrRegion", entry.Value.CountryOrRegion);
                AddAttribute(element, "PostalCode", entry.Value.PostalCode);
                AddAttribute(element, "State", entry.Value.State);
                if (element.Attributes().Count() > 1)
                {
                    item.Add(element);
                }
            }
            foreach (KeyValuePair<EmailAddressKey, EmailAddress> entry in EmailAddresses.Entries)
            {
                XElement element = new XElement("EmailAddress", new XAttribute("key", entry.Key.ToString()));
                AddAttribute(element, "Name", entry.Value.Name);
                AddAttribute(element, "Address", entry.Value.Address);
                if (element.Attributes().Count() > 1)
                {
                    item.Add(element);
                }
            }
            foreach (KeyValuePair<PhoneNumberKey, string> entry in PhoneNumbers.Entries)
            {
                item.Add(new XElement("PhoneNumber", new XAttribute("key", entry.Key.ToString()), Store.Clean(entry.Value)));
            }
        }

        private static void AddAttribute(XElement element, string name, string value)
        {
            if (value != null)
            {
                element.SetAttributeValue(name, Store.Clean(value));
            }
        }
    }

    /// <summary>
    /// Where and how the mailboxes are kept on disk.
    /// </summary>
    internal static class Store
    {
        internal const string FolderClassFile = ".folderclass";
        internal const string FolderNotFound = "The specified folder could not be found in the store.";

        internal static string RootDirectory
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("EWS_STORE");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "ews-store") : root;
            }
        }

        /// <summary>
        /// The directory of a mailbox's root or archive root; throws where the mailbox or the
        /// root doesn't exist.
        /// </summary>
        internal static string RootOf(string address, WellKnownFolderName folderName)
        {
            if (string.IsNullOrEmpty(address))
            {
                throw new ServiceResponseException("No mailbox was named: set the X-AnchorMailbox header.");
            }
            string root = RootDirectory;
            string mailbox = Directory.Exists(root) ? FindChild(root, address) : null;
            if (mailbox == null)
            {
                throw new ServiceResponseException("The SMTP address has no mailbox associated with it.");
            }
            if (folderName == WellKnownFolderName.ArchiveMsgFolderRoot)
            {
                string archive = FindChild(mailbox, "archivemsgfolderroot");
                if (archive == null)
                {
                    throw new ServiceResponseException("The mailbox has no archive.");
                }
                return archive;
            }
            string top = FindChild(mailbox, "msgfolderroot");
            if (top == null)
            {
                throw new ServiceResponseException(FolderNotFound);
            }
            return top;
        }

        /// <summary>
        /// The sub-directories of a directory, in name order.
        /// </summary>
        internal static IEnumerable<string> SubDirectories(string directory)
        {
            return Directory.GetDirectories(directory)
                .OrderBy(path => Path.GetFileName(path), StringComparer.OrdinalIgnoreCase)
                .ThenBy(path => Path.GetFileName(path), StringComparer.Ordinal);
        }

        /// <summary>
        /// The sub-directory with this name, matched ignoring case, or null.
        /// </summary>
        internal static string FindChild(string directory, string name)
        {
            return SubDirectories(directory)
                .FirstOrDefault(path => string.Equals(Path.GetFileName(path), name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Drops the characters XML cannot hold (such as control characters from old PST
        /// bodies), so the saved file always loads.
        /// </summary>
        internal static string Clean(string text)
        {
            if (text == null)
            {
                return null;
            }
            StringBuilder builder = null;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                bool pair = i + 1 < text.Length && XmlConvert.IsXmlSurrogatePair(text[i + 1], c);
                if (pair || XmlConvert.IsXmlChar(c))
                {
                    if (builder != null)
                    {
                        builder.Append(c);
                        if (pair)
                        {
                            builder.Append(text[i + 1]);
                        }
                    }
                    if (pair)
                    {
                        i++;
                    }
                }
                else if (builder == null)
                {
                    builder = new StringBuilder(text.Length);
                    builder.Append(text, 0, i);
                }
            }
            return builder == null ? text : builder.ToString();
        }
    }
}
