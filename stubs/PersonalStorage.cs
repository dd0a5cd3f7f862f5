// Stand-in for the commercial PST library (Aspose.Email, Aspose.Email.Mapi and
// Aspose.Email.Storage.Pst), offering only the members this project calls. It reads no real
// PST or OST file. A "PST file" here, whatever its name, is a plain XML document like this:
//
//   <pst>
//     <folder name="Inbox" class="IPF.Note">
//       <message class="IPM.Note" Subject="Budget" DeliveryTime="2024-03-01T09:30:00" Body="Hi" />
//       <folder name="Projects" class="IPF.Note" />
//     </folder>
//     <folder name="Contacts" class="IPF.Contact">
//       <message class="IPM.Contact" Subject="Ann Lee" Body="Met at the fair">
//         <NameInfo DisplayName="Ann Lee" GivenName="Ann" Surname="Lee" />
//         <PhysicalAddresses><WorkAddress City="Lyon" /></PhysicalAddresses>
//         <ElectronicAddresses><Email1 EmailAddress="ann@fabrikam.example" /></ElectronicAddresses>
//       </message>
//     </folder>
//     <folder name="Calendar" class="IPF.Appointment">
//       <message class="IPM.Appointment" Subject="Review" StartDate="2024-03-04T10:00:00">
//         <attachment FileName="agenda.txt">YWdlbmRh</attachment>
//       </message>
//     </folder>
//   </pst>
//
// Attribute and child element names are the names of the members the callers read; dates are
// ISO 8601 and an attachment's text is its content in Base64. A folder or message without a
// class counts as IPF.Note or IPM.Note.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email
{
    /// <summary>
    /// The stand-in grants no licence, so SetLicense always refuses.
    /// </summary>
    public sealed class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The PST stand-in library grants no licence.");
        }
    }

    /// <summary>
    /// The format MapiMessage.Save writes. DefaultEml, an RFC 5322 message, is the only one.
    /// </summary>
    public sealed class SaveOptions
    {
        private SaveOptions()
        {
        }

        public static SaveOptions DefaultEml { get; } = new SaveOptions();
    }
}

namespace Aspose.Email.Mapi
{
    /// <summary>
    /// Marks what ToMapiMessageItem returns; callers cast it to the item type they expect.
    /// </summary>
    public interface IMapiMessageItem
    {
    }

    /// <summary>
    /// One message. ExtractMessage gives a MapiContact, MapiCalendar or MapiTask for the classes
    /// IPM.Contact, IPM.Appointment and IPM.Task (and their subclasses), else a plain MapiMessage.
    /// </summary>
    public class MapiMessage : IMapiMessageItem
    {
        private readonly List<MapiAttachment> attachments = new List<MapiAttachment>();

        internal MapiMessage()
        {
        }

        public string MessageClass { get; internal set; }
        public string Subject { get; internal set; }
        public string Body { get; internal set; }
        public DateTime DeliveryTime { get; internal set; }
        public IReadOnlyList<MapiAttachment> Attachments
        {
            get { return attachments; }
        }

        /// <summary>
        /// The message as its item type; the object is already of that type, so this is itself.
        /// </summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            return this;
        }

        /// <summary>
        /// Writes the message as UTF-8 text with CRLF line ends: Date (left out while
        /// DeliveryTime is unset), Subject (RFC 2047 encoded unless printable ASCII), MIME and
        /// plain-text content headers, a blank line and the body. A message with attachments is
        /// written as multipart/mixed instead: the text part, then one base64 part for each
        /// attachment, named by its file name. The path is used as given.
        /// </summary>
        public void Save(string path, SaveOptions options)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }
            if (options != SaveOptions.DefaultEml)
            {
                throw new ArgumentException("Only SaveOptions.DefaultEml is supported.", nameof(options));
            }
            StringBuilder text = new StringBuilder();
            if (DeliveryTime != default(DateTime))
            {
                DateTimeOffset date = new DateTimeOffset(DeliveryTime);
                TimeSpan offset = date.Offset;
                text.Append("Date: ")
                    .Append(date.ToString("ddd, d MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture))
                    .Append(offset < TimeSpan.Zero ? '-' : '+')
                    .Append(offset.Duration().ToString("hhmm", CultureInfo.InvariantCulture))
                    .Append("\r\n");
            }
            text.Append("Subject: ").Append(EncodeHeaderText(Subject ?? string.Empty)).Append("\r\n");
            text.Append("MIME-Version: 1.0\r\n");
            string boundary = "=_part_" + Guid.NewGuid().ToString("N");
            if (attachments.Count > 0)
            {
                text.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
                text.Append("--").Append(boundary).Append("\r\n");
            }
            text.Append("Content-Type: text/plain; charset=utf-8\r\n");
            text.Append("Content-Transfer-Encoding: 8bit\r\n");
            text.Append("\r\n");
            text.Append((Body ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n"));
            foreach (MapiAttachment attachment in attachments)
            {
                string name = EncodeHeaderText((attachment.FileName ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\""));
                text.Append("\r\n--").Append(boundary).Append("\r\n");
                text.Append("Content-Type: application/octet-stream; name=\"").Append(name).Append("\"\r\n");
                text.Append("Content-Disposition: attachment; filename=\"").Append(name).Append("\"\r\n");
                text.Append("Content-Transfer-Encoding: base64\r\n\r\n");
                text.Append(Convert.ToBase64String(attachment.BinaryData, Base64FormattingOptions.InsertLineBreaks));
            }
            if (attachments.Count > 0)
            {
                text.Append("\r\n--").Append(boundary).Append("--\r\n");
            }
            File.WriteAllBytes(path, new UTF8Encoding(false).GetBytes(text.ToString()));
        }

        internal static MapiMessage FromElement(XElement element)
        {
            string messageClass = (string)element.Attribute("class") ?? "IPM.Note";
            MapiMessage message;
            if (IsOfClass(messageClass, "IPM.Contact"))
            {
                message = new MapiContact();
            }
            else if (IsOfClass(messageClass, "IPM.Appointment"))
            {
                message = new MapiCalendar();
            }
            else if (IsOfClass(messageClass, "IPM.Task"))
            {
                message = new MapiTask();
            }
            else
            {
                message = new MapiMessage();
            }
            StandInXml.Fill(message, element);
            message.MessageClass = messageClass;
            foreach (XElement attachmentElement in element.Elements("attachment"))
            {
                MapiAttachment attachment = new MapiAttachment();
                StandInXml.Fill(attachment, attachmentElement);
                attachment.BinaryData = Convert.FromBase64String(attachmentElement.Value);
                message.attachments.Add(attachment);
            }
            return message;
        }

        private static bool IsOfClass(string messageClass, string baseClass)
        {
            return messageClass.Equals(baseClass, StringComparison.OrdinalIgnoreCase)
                || messageClass.StartsWith(baseClass + ".", StringComparison.OrdinalIgnoreCase);
        }

        // Printable ASCII stays as it is; anything else becomes RFC 2047 encoded words of at most
        // 11 characters each (so under 75 octets), folded onto continuation lines.
        private static string EncodeHeaderText(string value)
        {
            if (value.All(c => c >= ' ' && c <= '~'))
            {
                return value;
            }
            List<string> words = new List<string>();
            int start = 0;
            while (start < value.Length)
            {
                int length = Math.Min(11, value.Length - start);
                if (start + length < value.Length && char.IsHighSurrogate(value[start + length - 1]))
                {
                    length--;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(value.Substring(start, length));
                words.Add("=?utf-8?B?" + Convert.ToBase64String(bytes) + "?=");
                start += length;
            }
            return string.Join("\r\n ", words);
        }
    }

    public class MapiContact : MapiMessage
    {
        public MapiContactNamePropertySet NameInfo { get; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; } = new MapiContactTelephonePropertySet();
    }

    public class MapiCalendar : MapiMessage
    {
        public string Location { get; internal set; }
        public DateTime StartDate { get; internal set; }
        public DateTime EndDate { get; internal set; }
    }

    public class MapiTask : MapiMessage
    {
        public DateTime StartDate { get; internal set; }
        public DateTime DueDate { get; internal set; }
    }

    public sealed class MapiAttachment
    {
        internal MapiAttachment()
        {
        }

        public string FileName { get; internal set; }
        public byte[] BinaryData { get; internal set; }
    }

    public sealed class MapiContactNamePropertySet
    {
        internal MapiContactNamePropertySet()
        {
        }

        public string DisplayName { get; internal set; }
        public string GivenName { get; internal set; }
        public string MiddleName { get; internal set; }
        public string Surname { get; internal set; }
        public string Initials { get; internal set; }
        public string Nickname { get; internal set; }
    }

    public sealed class MapiContactProfessionalPropertySet
    {
        internal MapiContactProfessionalPropertySet()
        {
        }

        public string CompanyName { get; internal set; }
        public string DepartmentName { get; internal set; }
        public string ManagerName { get; internal set; }
        public string OfficeLocation { get; internal set; }
        public string Profession { get; internal set; }
        public string Title { get; internal set; }
        public string Assistant { get; internal set; }
    }

    public sealed class MapiContactPersonalInfoPropertySet
    {
        internal MapiContactPersonalInfoPropertySet()
        {
        }

        public string PersonalHomePage { get; internal set; }
        public string BusinessHomePage { get; internal set; }
        public string SpouseName { get; internal set; }
    }

    public sealed class MapiContactPhysicalAddressPropertySet
    {
        internal MapiContactPhysicalAddressPropertySet()
        {
        }

        public MapiContactPhysicalAddress HomeAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; } = new MapiContactPhysicalAddress();
    }

    public sealed class MapiContactPhysicalAddress
    {
        internal MapiContactPhysicalAddress()
        {
        }

        public string Address { get; internal set; }
        public string Street { get; internal set; }
        public string City { get; internal set; }
        public string StateOrProvince { get; internal set; }
        public string PostalCode { get; internal set; }
        public string PostOfficeBox { get; internal set; }
        public string Country { get; internal set; }
        public string CountryCode { get; internal set; }
    }

    public sealed class MapiContactElectronicAddressPropertySet
    {
        internal MapiContactElectronicAddressPropertySet()
        {
        }

        public MapiContactElectronicAddress Email1 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; } = new MapiContactElectronicAddress();
    }

    public sealed class MapiContactElectronicAddress
    {
        internal MapiContactElectronicAddress()
        {
        }

        public string DisplayName { get; internal set; }
        public string EmailAddress { get; internal set; }
        public string FaxNumber { get; internal set; }
    }

    public sealed class MapiContactTelephonePropertySet
    {
        internal MapiContactTelephonePropertySet()
        {
        }

        public string AssistantTelephoneNumber { get; internal set; }
        public string BusinessTelephoneNumber { get; internal set; }
        public string Business2TelephoneNumber { get; internal set; }
        public string CallbackTelephoneNumber { get; internal set; }
        public string CarTelephoneNumber { get; internal set; }
        public string CompanyMainTelephoneNumber { get; internal set; }
        public string HomeTelephoneNumber { get; internal set; }
        public string Home2TelephoneNumber { get; internal set; }
        public string IsdnNumber { get; internal set; }
        public string MobileTelephoneNumber { get; internal set; }
        public string OtherTelephoneNumber { get; internal set; }
        public string PagerTelephoneNumber { get; internal set; }
        public string PrimaryTelephoneNumber { get; internal set; }
        public string RadioTelephoneNumber { get; internal set; }
        public string TelexNumber { get; internal set; }
        public string TtyTddPhoneNumber { get; internal set; }
    }

    internal static class StandInXml
    {
        /// <summary>
        /// Sets target's string and DateTime properties from element's attributes of the same
        /// name, and fills its property-set properties (types of this file) from child elements
        /// of the same name, recursively. Members without a matching attribute or element keep
        /// their value.
        /// </summary>
        internal static void Fill(object target, XElement element)
        {
            foreach (PropertyInfo property in target.GetType().GetProperties())
            {
                Type type = property.PropertyType;
                if (type == typeof(string) || type == typeof(DateTime))
                {
                    XAttribute attribute = element.Attribute(property.Name);
                    if (attribute != null && property.CanWrite)
                    {
                        property.SetValue(target, type == typeof(string)
                            ? (object)attribute.Value
                            : XmlConvert.ToDateTime(attribute.Value, XmlDateTimeSerializationMode.RoundtripKind));
                    }
                }
                else if (type.IsClass && type.Assembly == typeof(StandInXml).Assembly)
                {
                    XElement child = element.Element(property.Name);
                    if (child != null)
                    {
                        Fill(property.GetValue(target), child);
                    }
                }
            }
        }
    }
}

namespace Aspose.Email.Storage.Pst
{
    /// <summary>
    /// A stand-in PST file, read whole when opened.
    /// </summary>
    public sealed class PersonalStorage : IDisposable
    {
        private readonly Dictionary<string, FolderInfo> foldersById = new Dictionary<string, FolderInfo>(StringComparer.Ordinal);
        private readonly FolderInfo rootFolder;
        private bool disposed;

        private PersonalStorage(XElement root)
        {
            rootFolder = new FolderInfo(root, null, foldersById);
        }

        public FolderInfo RootFolder
        {
            get
            {
                CheckOpen();
                return rootFolder;
            }
        }

        /// <summary>
        /// Reads the stand-in XML document at path; throws InvalidDataException if the file is
        /// not one.
        /// </summary>
        public static PersonalStorage FromFile(string path)
        {
            XDocument document;
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    document = XDocument.Load(stream);
                }
            }
            catch (XmlException e)
            {
                throw new InvalidDataException(path + " is not a stand-in PST document.", e);
            }
            if (document.Root.Name != "pst")
            {
                throw new InvalidDataException(path + " is not a stand-in PST document: its root element is not <pst>.");
            }
            return new PersonalStorage(document.Root);
        }

        public FolderInfo GetFolderById(string entryId)
        {
            CheckOpen();
            if (entryId == null)
            {
                throw new ArgumentNullException(nameof(entryId));
            }
            FolderInfo folder;
            if (!foldersById.TryGetValue(entryId, out folder))
            {
                throw new ArgumentException("No folder has the entry id '" + entryId + "'.", nameof(entryId));
            }
            return folder;
        }

        /// <summary>
        /// Builds a new MapiMessage (or MapiContact, MapiCalendar, MapiTask) each call.
        /// </summary>
        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            CheckOpen();
            if (messageInfo == null)
            {
                throw new ArgumentNullException(nameof(messageInfo));
            }
            return MapiMessage.FromElement(messageInfo.Element);
        }

        public void Dispose()
        {
            disposed = true;
        }

        private void CheckOpen()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(nameof(PersonalStorage));
            }
        }
    }

    /// <summary>
    /// One folder. EntryId is unique within its file. A FolderInfo made with the public
    /// constructor belongs to no file: its EntryId is null and it has no path, subfolders or
    /// messages.
    /// </summary>
    public sealed class FolderInfo
    {
        private const string RootName = "Top of Personal Folders";
        private readonly FolderInfo parent;
        private readonly string name;
        private readonly List<FolderInfo> subFolders = new List<FolderInfo>();
        private readonly List<MessageInfo> messages = new List<MessageInfo>();

        public FolderInfo()
        {
        }

        internal FolderInfo(XElement element, FolderInfo parent, Dictionary<string, FolderInfo> index)
        {
            this.parent = parent;
            name = parent == null ? RootName : (string)element.Attribute("name") ?? string.Empty;
            ContainerClass = (string)element.Attribute("class") ?? "IPF.Note";
            EntryId = index.Count.ToString("X8", CultureInfo.InvariantCulture);
            index.Add(EntryId, this);
            foreach (XElement child in element.Elements())
            {
                if (child.Name == "folder")
                {
                    subFolders.Add(new FolderInfo(child, this, index));
                }
                else if (child.Name == "message")
                {
                    messages.Add(new MessageInfo(child));
                }
            }
        }

        public string EntryId { get; }
        public string ContainerClass { get; }

        /// <summary>
        /// The number of messages directly in this folder.
        /// </summary>
        public int ContentCount
        {
            get { return messages.Count; }
        }

        /// <summary>
        /// The direct subfolders, in document order.
        /// </summary>
        public IReadOnlyList<FolderInfo> GetSubFolders()
        {
            return subFolders.AsReadOnly();
        }

        public MessageInfoCollection GetContents()
        {
            return new MessageInfoCollection(messages);
        }

        /// <summary>
        /// Folder names from the root down joined with '\', the root being
        /// "Top of Personal Folders"; for example "Top of Personal Folders\Inbox\Projects".
        /// </summary>
        public string RetrieveFullPath()
        {
            if (parent == null)
            {
                return name ?? string.Empty;
            }
            return parent.RetrieveFullPath() + "\\" + name;
        }
    }

    /// <summary>
    /// Points at one message in a file; PersonalStorage.ExtractMessage reads it.
    /// </summary>
    public sealed class MessageInfo
    {
        internal MessageInfo(XElement element)
        {
            Element = element;
        }

        internal XElement Element { get; }
    }

    public sealed class MessageInfoCollection : ReadOnlyCollection<MessageInfo>
    {
        internal MessageInfoCollection(IList<MessageInfo> messages)
            : base(messages)
        {
        }
    }
}
