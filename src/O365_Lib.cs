/*
 * Creates one source file's folder tree in an Exchange mailbox over EWS and uploads the file's
 * Aspose MAPI items into it. The constructor fixes the service, the access settings and the target
 * mailbox. InitFolderPathID then finds or creates each segment of a folder path under the chosen
 * root and returns the deepest folder's id. The importers read EWS_CurrentFolder, which has to be
 * set, for example to that returned id, before ImportOffice365Server is called for each item. Each
 * item type is turned into a matching EWS item and saved; most failures are caught inside the
 * importers, and only dispatch errors come back to the caller.
 */
using System;
using Aspose.Email;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;
using AppointmentItem = Aspose.Email.Mapi.MapiCalendar;
using ContactItem = Aspose.Email.Mapi.MapiContact;
using MailItem = Aspose.Email.Mapi.MapiMessage;
using TaskItem = Aspose.Email.Mapi.MapiTask;

namespace Exchange_Outlook_Migration_Tool.Office365_API
{
    /// <summary>
    /// Creates the folders of one source file in the target mailbox and uploads its items there
    /// over EWS. LoadData builds one per file, as each file may go to another mailbox.
    /// </summary>
    public class O365_Lib
    {
        /// <summary>
        /// Shared by every EWS call in this class, including the static-free importers, which build
        /// their items against this service.
        /// </summary>
        public ExchangeService exservices;
        /// <summary>
        /// Destination for every item ImportOffice365Server dispatches; while it is null the
        /// dispatcher does nothing and returns "".
        /// </summary>
        public FolderId EWS_CurrentFolder;
        /// <summary>
        /// Holds only the message of the most recent folder-creation exception; each new failure
        /// overwrites it, and successes don't clear it.
        /// </summary>
        private string errormessage = "";
        /// <summary>
        /// GetTempPath normally ends with a separator, so the path built in ImportMailItems ends up
        /// with a doubled backslash, which Windows accepts.
        /// </summary>
        private string tempPath = System.IO.Path.GetTempPath();
        /// <summary>
        /// Compared with "Administrator" in CreateFolder to decide whether the archive root is
        /// reached as a well-known folder or by looking up a folder named "Archive".
        /// </summary>
        private string usertype;
        private bool archivemailbox;
        private string usermailbox;

        /// <summary>
        /// Copies the two access settings rather than keeping the AccessParameters object, so later
        /// changes to that object don't affect this instance.
        /// </summary>
        public O365_Lib(ExchangeService service, AccessParameters access, string mailbox)
        {
            exservices = service;
            usertype = access.usertype;
            archivemailbox = access.archivemailbox;
            usermailbox = mailbox;
        }

        /// <summary>
        /// Creates folderpath in the mailbox this instance was built for.
        /// </summary>
        public FolderId InitFolderPathID(string folderpath, string folderType)
        {
            // Always passes the mailbox given to the constructor, so callers can't target a
            // different mailbox through this instance.
            return InitFolderPathID(folderpath, folderType, usermailbox);
        }

        #region Create Folder in Mailbox

/// <summary>
/// Walks folderPath one segment at a time from a root folder, reusing an existing child whose
/// display name matches and creating one otherwise, and returns the id of the last folder reached.
/// Any exception outside the per-segment handling, including one from the root lookup, makes it
/// return null.
/// </summary>
private FolderId CreateFolder(string folderPath, string FolderType, string usermailbox)
{
    try
    {

        // The path is split on '\', the separator RootFolderData builds it with, so "Inbox\Projects"
        // gives two segments. Empty segments from leading, trailing or doubled separators are
        // skipped in the loop below.
        string[] FolderList = folderPath.Split('\\');

        // Determine folder type
        if (FolderType.Contains("Appointment") || FolderType == "calendar")
            FolderType = "IPF.Appointment";
        else if (FolderType.Contains("Activity") || FolderType == "journal")
            FolderType = "IPF.Activity";
        else if (FolderType.Contains("Task") || FolderType == "task")
            FolderType = "IPF.Task";
        else if (FolderType.Contains("StickyNote") || FolderType == "note")
            FolderType = "IPF.StickyNote";
        else if (FolderType.Contains("Contact") || FolderType == "contact")
            FolderType = "IPF.Contact";
        else
            FolderType = "IPF.Note";

        // Tracks the folder the walk has reached; its Id is what the method returns, so it has to
        // be set by the root lookup or by at least one segment.
        Folder currentFolder = null;

        FolderId folderId = null;

        // The root is chosen first: an archive mailbox (by a well-known root or by a folder named
        // "Archive") or the primary message root.
        if (archivemailbox)
        {
            // Administrators address the archive root of the target mailbox directly by its
            // well-known name.
            if (usertype == "Administrator")
            {
                try
                {
                    // This only builds the id; nothing confirms the archive exists until the
                    // FindFolders probe below.
                    folderId = new FolderId(WellKnownFolderName.ArchiveMsgFolderRoot, usermailbox);

                    // A probe whose results are discarded: it throws if the archive root can't be
                    // reached, which sends control to the fallback.
                    exservices.FindFolders(folderId, new FolderView(Int32.MaxValue));


                }
                catch (Exception)
                {
                    // Falls back to the primary message root of the same mailbox. If this probe
                    // also throws, the exception leaves this try and the outer catch returns null.
                    folderId = new FolderId(WellKnownFolderName.MsgFolderRoot, usermailbox);

                    exservices.FindFolders(folderId, new FolderView(Int32.MaxValue));

                }
            }
            else
            {
                // Other users look for an "Archive" folder among the root's direct children; if
                // none is found, folders are created under the root itself.
                folderId = new FolderId(WellKnownFolderName.MsgFolderRoot, usermailbox);

                // The filter matches the display name exactly, and FolderView(1) limits the answer
                // to one folder, so Count is 0 or 1.
                var findFolderResults = exservices.FindFolders(folderId, new SearchFilter.IsEqualTo(FolderSchema.DisplayName, "Archive"), new FolderView(1));

                // The loop runs once at most; it both moves the base to the archive folder and
                // sets currentFolder, so the return line has a value even if every segment is
                // empty.
                if (findFolderResults.Folders.Count == 1)
                {
                    foreach (Folder folder in findFolderResults)
                    {
                        currentFolder = folder;
                        folderId = currentFolder.Id;
                    }
                   
                }
            }
        }
        else
        {
            // The walk's starting point is the root of the target mailbox; the Bind on the next
            // line only gives currentFolder a value for the case where no segment changes it.
            folderId = new FolderId(WellKnownFolderName.MsgFolderRoot, usermailbox);
            currentFolder = Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);

        }

        // Create the folders to each subfolder
        foreach (var name in FolderList)
        {

            // Skips empty segments, so "\Inbox\\Projects\" walks only Inbox and then Projects.
            if (!string.IsNullOrEmpty(name) && exservices != null)
            {
                try
                {
                    // Reset for each segment; if the search below throws, the flag stays false and
                    // the segment is created.
                    bool IsAlreadyExits = false;
                    try
                    {
                        // Lists only the direct children of the current parent. Each match
                        // replaces folderId, so with two children of the same name the last one
                        // listed is used, and the comparison is case-sensitive.
                        foreach (Folder folder in exservices.FindFolders(folderId, new FolderView(Int32.MaxValue)))
                        {
                            if (folder.DisplayName == name)
                            {
                                IsAlreadyExits = true;
                                currentFolder = folder;
                                folderId = folder.Id;
                            }
                        }
                    }
                    catch { }
                    // A missing segment is created under the current parent and becomes the new
                    // parent. With "Inbox\Projects" and only Inbox present, Inbox is reused and
                    // Projects is created inside it.
                    if (!IsAlreadyExits)
                    {
                        if (FolderType == "")
                        {

                            if (name == "Inbox")
                            {
                                FolderType = "IPF.Note";

                                Folder folder = new Folder(exservices)
                                {
                                    DisplayName = name,
                                    FolderClass = FolderType
                                };

                                folder.Save(folderId);

                                folderId = folder.Id;

                                currentFolder = folder;

                            }
                            else if (name == "Contacts")
                            {
                                FolderType = "IPF.Contact";
                                Folder folder = new ContactsFolder(exservices);
                                folder.DisplayName = name;
                                folder.FolderClass = FolderType;

                                folder.Save(folderId);

                                folderId = folder.Id;

                                currentFolder = folder;
                            }
                            else if (name == "Calendar")
                            {
                                FolderType = "IPF.Appointment";

                                Folder folder = new CalendarFolder(exservices);
                                folder.DisplayName = name;
                                folder.FolderClass = FolderType;

                                folder.Save(folderId);

                                folderId = folder.Id;

                                currentFolder = folder;
                            }
                            else if (name == "Journal")
                            {
                                FolderType = "IPF.Activity";

                                Folder folder = new Folder(exservices)
                                {
                                    DisplayName = name,
                                    FolderClass = FolderType
                                };

                                folder.Save(folderId);

                                folderId = folder.Id;

                                currentFolder = folder;
                            }
                            else if (name == "Notes")
                            {
                                FolderType = "IPF.StickyNote";

                                Folder folder = new Folder(exservices)
                                {
                                    DisplayName = name,
                                    FolderClass = FolderType
                                };

                                folder.Save(folderId);

                                folderId = folder.Id;

                                currentFolder = folder;

                            }
                            else if (name == "Tasks")
                            {
                                FolderType = "IPF.Task";

                                Folder folder = new TasksFolder(exservices);
                                folder.DisplayName = name;
                                folder.FolderClass = FolderType;

                                folder.Save(folderId);

                                folderId = folder.Id;

                                currentFolder = folder;
                            }
                            else
                            {
                                FolderType = "IPF.Note";

                                Folder folder = new Folder(exservices) 
                                { 
                                    DisplayName = name,
                                    FolderClass = FolderType
                                };

                                folder.Save(folderId);

                                folderId = folder.Id;

                                currentFolder = folder;
                            }
                        }
                        else
                        {
                            // Every segment created in one call gets the same FolderClass, so a
                            // path such as "Work\Calendar2" with a calendar type makes both Work
                            // and Calendar2 appointment folders.
                            Folder folder = new Folder(exservices)
                            {
                                DisplayName = name,
                                FolderClass = FolderType
                            };


                            // Save creates the folder on the server under folderId and fills in
                            // its Id, which the next lines need.
                            folder.Save(folderId);

                            folderId = folder.Id;

                            currentFolder = folder;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // After a failed segment folderId still points at the last good parent, so the
                    // remaining segments are looked up or created there instead of under the
                    // missing folder.
                    errormessage = ex.Message;
                }
            }
        }
        // The id of the deepest folder reached, or of the start folder when no segment moved the
        // walk. If currentFolder is still null here, the resulting exception is caught below and
        // the method returns null.
        return currentFolder.Id;
    }
    catch (Exception ex)
    {
        // Records the reason so the null return can be traced; no exception reaches the caller.
        errormessage=ex.Message;
        return null;
    }
}


        /// <summary>
        /// Wraps CreateFolder so callers get either an id or null and never an exception.
        /// </summary>
        private FolderId InitFolderPathID(string folderpath, string folderType, string usermailbox)
        {
            FolderId folderId = null;
            try
            {
                folderId = this.CreateFolder(folderpath, folderType, usermailbox);

                return folderId;
            }
            catch (Exception)
            {
                // folderId is still null here, because the exception can only come from the call
                // that would have assigned it.
                return folderId;
            }
        }
        #endregion

        #region Email Import
        /// <summary>
        /// Dispatches one item to the importer for its type, always into EWS_CurrentFolder. Both
        /// folder classes (IPF.*) and message classes (IPM.*) are accepted. Anything unrecognised,
        /// including journal items, goes through the mail path. Nothing happens if
        /// EWS_CurrentFolder is null. Returns "" when the item went through, or the error text
        /// when the dispatch failed.
        /// </summary>
        public string ImportOffice365Server(string itemType, MailItem message)
        {
            // Stays "" unless an importer throws out of its own handlers; those handlers catch
            // most failures, so "" doesn't prove the item was saved.
            string status = "";
            try
            {
                // Without a destination there is nowhere to save, so the item is skipped silently.
                if (this.EWS_CurrentFolder != null)
                {
                    try
                    {
                        // Import based on item type
                        if (itemType == "IPF.Note" || itemType == "IPM.Note")
                            this.ImportMailItems(this.EWS_CurrentFolder, message);
                        else if (itemType == "IPF.Contact" || itemType == "IPM.Contact")
                            ImportContactItems(this.EWS_CurrentFolder, message);
                        else if (itemType == "IPF.Appointment" || itemType == "IPM.Appointment")
                            ImportAppointmentItems(this.EWS_CurrentFolder, message);
                        else if (itemType == "IPF.Task" || itemType == "IPM.Task")
                            ImportTaskItems(this.EWS_CurrentFolder, message);
                        else if (itemType == "IPF.StickyNote" || itemType == "IPM.StickyNote")
                            ImportStickyNoteItems(this.EWS_CurrentFolder, message);
                        else
                            ImportMailItems(this.EWS_CurrentFolder, message);
                    }
                    catch (Exception ex)
                    {
                        // Returned to the caller as the item's error text.
                        status = ex.Message;
                    }
                }
            }
            catch
            {

            }
            // An empty string means the dispatch finished without an exception reaching this
            // method.
            return status;
        }

        /// <summary>
        /// Uploads a message as raw MIME: it is written to a temporary .eml file, read back into
        /// bytes, and saved as a new EmailMessage in the folder.
        /// </summary>
        private void ImportMailItems(FolderId folder, MailItem message)
        {
            try
            {

                // Store the message in the temp folder with a unique file name (.eml)


                string fname = this.tempPath + @"\temp" + GetFormNumber() + ".eml";

                // Aspose writes the whole message, attachments included, as EML; this file is the
                // only source of the MIME bytes sent to the server.
                message.Save(fname, SaveOptions.DefaultEml);
                // Get content from a .eml file into a byte array
                EmailMessage emailMessage = new EmailMessage(exservices);
                // The file is opened read-only and closed by the using block, even though it is
                // also closed explicitly below.
                using (System.IO.FileStream fileStream = new System.IO.FileStream(fname, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // Sized to the whole file so it can be handed to MimeContent in one piece; a
                    // message too big for one byte array fails here and is caught below.
                    byte[] content = new byte[fileStream.Length];

                    int numBytesToRead = (int)fileStream.Length;
                    int numBytesRead = 0;
                    // Read can return fewer bytes than asked, so the loop keeps going until the
                    // count is reached or Read returns 0. For 10,000 bytes read as 4,096 + 4,096 +
                    // 1,808, numBytesToRead goes 10,000, 5,904, 1,808, 0.
                    while (numBytesToRead > 0)
                    {
                        // Read may return anything from 0 to numBytesToRead.
                        int n = fileStream.Read(content, numBytesRead, numBytesToRead);

                        // Break when the end of the file is reached.
                        if (n == 0)
                            break;
                        numBytesRead += n;
                        numBytesToRead -= n;

                    }

                    // The MIME bytes become the whole item, so headers, body and attachments all
                    // come from the file rather than from separate properties.
                    emailMessage.MimeContent = new Microsoft.Exchange.WebServices.Data.MimeContent("UTF-8", content);

                    fileStream.Close();

                }

                // Defined as an integer MAPI property and set before Save, so it goes to the
                // server in the same create request as the MIME content.
                ExtendedPropertyDefinition arcStatus = new ExtendedPropertyDefinition(0x0E07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);

                emailMessage.SetExtendedProperty(arcStatus, 1);

                // Add the Email message
                try
                {
                    // Save creates the item in the given folder.
                    emailMessage.Save(folder);
                    // The temp file is deleted only after a successful Save; if Save throws, the
                    // file stays in the temp folder.
                    System.IO.File.Delete(fname);


                }
                catch (Exception)
                {
                }
                emailMessage = null;

            }
            catch (Exception)
            {

            }
        }
        #endregion
        /// <summary>
        /// Builds the random part of the temp file name used in ImportMailItems.
        /// </summary>
        public string GetFormNumber()
        {
            // A new GUID per call gives 16 random-looking bytes.
            byte[] b = Guid.NewGuid().ToByteArray();
            // XORs the GUID's four 32-bit words into one, so the name carries 32 bits instead of
            // 128; different calls can still produce the same value.
            uint nVal = BitConverter.ToUInt32(b, 0) ^ BitConverter.ToUInt32(b, 4) ^ BitConverter.ToUInt32(b, 8) ^ BitConverter.ToUInt32(b, 12);

            // Hex without padding, so the text has 1 to 8 digits. For example, words 0x1, 0x2, 0x4
            // and 0x8 XOR to 0xF, which gives "F".
            return nVal.ToString("X");
        }

        #region Contact Import
        /// <summary>
        /// Copies contact fields one by one from the Aspose contact into a new EWS Contact and
        /// saves it. Each group of fields has its own try, so a failure in one group leaves the
        /// groups after it unaffected.
        /// </summary>
        private void ImportContactItems(FolderId folder, MailItem message)
        {
            try
            {
                // Built against the shared service so it can be saved to the folder at the end.
                Microsoft.Exchange.WebServices.Data.Contact contact = new Microsoft.Exchange.WebServices.Data.Contact(exservices);

                ContactItem mapiContact = new ContactItem();

                PhysicalAddressEntry homeAddressEntry = new PhysicalAddressEntry();
                PhysicalAddressEntry workAddressEntry = new PhysicalAddressEntry();
                PhysicalAddressEntry otherAddressEntry = new PhysicalAddressEntry();

                EmailAddress Email1Address = new EmailAddress();
                EmailAddress Email2Address = new EmailAddress();
                EmailAddress Email3Address = new EmailAddress();


                // The cast throws when the message isn't a contact; the outer catch then ends the
                // method without saving anything.
                mapiContact =(ContactItem) message.ToMapiMessageItem();
                
                //** Person name infos
                string displayName = mapiContact.NameInfo.DisplayName;
                // Only non-empty values are copied, here and below, so empty source fields leave
                // the EWS property unset instead of setting it to "".
                if (!string.IsNullOrEmpty(displayName))
                {
                    try
                    {
                        contact.DisplayName = displayName;
                    }
                    catch
                    {

                    }
                }

                // The four name assignments share one try, so an exception on one skips the ones
                // after it, including FileAsMapping.
                try
                {
                contact.GivenName = mapiContact.NameInfo.GivenName;
                contact.MiddleName = mapiContact.NameInfo.MiddleName;
                contact.Surname = mapiContact.NameInfo.Surname;
                // Makes the server build the file-as name as "Surname, GivenName" from the fields
                // just set.
                contact.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
                }
                catch
                {

                }
                // Professional, personal and address fields share one try; an exception anywhere
                // in it skips the address assignment at its end.
                try
                {
                    //** Professional info
                    string company = mapiContact.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(company))
                    {
                        contact.CompanyName = company;
                    }

                    string dept = mapiContact.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(dept))
                    {
                        contact.Department = dept;
                    }

                    string mgr = mapiContact.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(mgr))
                    {
                        contact.Manager = mgr;
                    }

                    string office = mapiContact.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(office))
                    {
                        contact.OfficeLocation = office;
                    }

                    string profession = mapiContact.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(profession))
                    {
                        contact.Profession = profession;
                    }

                    string title = mapiContact.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(title))
                    {
                        contact.JobTitle = title;
                    }

                    string assistant = mapiContact.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(assistant))
                    {
                        contact.AssistantName = assistant;
                    }


                    // ******** Personal info
                    string webpage = mapiContact.PersonalInfo.PersonalHomePage;
                    // The value is read but not stored, because the target contact has no property
                    // for it.
                    if (!string.IsNullOrEmpty(webpage))
                    {
                        // No equivalent
                    }

                    string busHomePage = mapiContact.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(busHomePage))
                    {
                        contact.BusinessHomePage = busHomePage;
                    }

                    string spouse = mapiContact.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(spouse))
                    {
                        contact.SpouseName = spouse;
                    }


                    // ** Physical addresses
                    string homeStreet = mapiContact.PhysicalAddresses.HomeAddress.Address;
                    // Each of the three addresses is built in its own PhysicalAddressEntry and
                    // attached in one go at the end of this block.
                    if (!string.IsNullOrEmpty(homeStreet))
                    {
                        homeAddressEntry.Street = homeStreet;
                    }

                    string homeCity = mapiContact.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(homeCity))
                    {
                        homeAddressEntry.City = homeCity;
                    }

                    string homeCountry = mapiContact.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(homeCountry))
                    {
                        homeAddressEntry.CountryOrRegion = homeCountry;
                    }

                    string homeCountryCode = mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(homeCountryCode))
                    {
                        homeAddressEntry.CountryOrRegion += homeCountryCode;
                    }

                    string homePostalCode = mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(homePostalCode))
                    {
                        homeAddressEntry.PostalCode = homePostalCode;
                    }

                    string homePostOfficeBox = mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox;
                    if (!string.IsNullOrEmpty(homePostOfficeBox))
                    {
                        // No equivalent
                    }

                    string homeStateOrProvince = mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(homeStateOrProvince))
                    {
                        homeAddressEntry.State = homeStateOrProvince;
                    }

                    // Runs after Address was copied to Street, so when both are present the Street
                    // value wins.
                    string homeStreet1 = mapiContact.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(homeStreet1))
                    {
                        homeAddressEntry.Street = homeStreet1;
                    }



                    //**** work
                    string workAddr = mapiContact.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(workAddr))
                    {
                        workAddressEntry.Street = workAddr;
                    }

                    string workCity = mapiContact.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(workCity))
                    {
                        workAddressEntry.City = workCity;
                    }

                    string workCountry = mapiContact.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(workCountry))
                    {
                        workAddressEntry.CountryOrRegion = workCountry;
                    }

                    string WorkCountryCode = mapiContact.PhysicalAddresses.WorkAddress.CountryCode;
                    if (!string.IsNullOrEmpty(WorkCountryCode))
                    {
                        // No equivalent
                    }

                    string WorkPostalCode = mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(WorkPostalCode))
                    {
                        workAddressEntry.PostalCode = WorkPostalCode;
                    }

                    string WorkPOBox = mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox;
                    if (!string.IsNullOrEmpty(WorkPOBox))
                    {
                        // No equivalent
                    }

                    string WorkState = mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(WorkState))
                    {
                        workAddressEntry.State = WorkState;
                    }

                    string WorkStreet = mapiContact.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(WorkStreet))
                    {
                        workAddressEntry.Street = WorkStreet;
                    }


                    //**** Other
                    string otherAddr = mapiContact.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(otherAddr))
                    {
                        otherAddressEntry.Street = otherAddr;
                    }

                    string otherCity = mapiContact.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(otherCity))
                    {
                        otherAddressEntry.City = otherCity;
                    }

                    string otherCountry = mapiContact.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(otherCountry))
                    {
                        otherAddressEntry.CountryOrRegion = otherCountry;
                    }

                    string otherCountryCode = mapiContact.PhysicalAddresses.OtherAddress.CountryCode;
                    if (!string.IsNullOrEmpty(otherCountryCode))
                    {
                        // No equivalent
                    }

                    string otherPostalCode = mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(otherPostalCode))
                    {
                        otherAddressEntry.PostalCode = otherPostalCode;
                    }

                    string otherPOBox = mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox;
                    if (!string.IsNullOrEmpty(otherPOBox))
                    {
                        // No equivalent
                    }

                    string otherState = mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(otherState))
                    {
                        otherAddressEntry.State = otherState;
                    }

                    string otherStreet = mapiContact.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(otherStreet))
                    {
                        otherAddressEntry.Street = otherStreet;
                    }

                    // All three entries are assigned even when nothing was copied into them.
                    contact.PhysicalAddresses[PhysicalAddressKey.Home] = homeAddressEntry;
                    contact.PhysicalAddresses[PhysicalAddressKey.Business] = workAddressEntry;
                    contact.PhysicalAddresses[PhysicalAddressKey.Other] = otherAddressEntry;

                }
                catch
                {

                }

                // ***** Email infos
                try
                {
                    // Each flag records whether either the name or the address of its slot was
                    // found; only marked slots are written, so an empty slot keeps no entry.
                    bool e1dir = false;
                    string email1DisplayName = mapiContact.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(email1DisplayName))
                    {
                        Email1Address.Name = email1DisplayName;
                        e1dir = true;
                    }

                    string email1 = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(email1))
                    {
                        Email1Address.Address = email1;
                        e1dir = true;
                    }

                    bool e2dir = false;
                    string email2DisplayName = mapiContact.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(email2DisplayName))
                    {
                        Email2Address.Name = email2DisplayName;
                        e2dir = true;
                    }

                    string email2 = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(email2))
                    {
                        Email2Address.Address = email2;
                         e2dir = true;
                    }

                    bool e3dir = false;
                    string email3DisplayName = mapiContact.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(email3DisplayName))
                    {
                        Email3Address.Name = email3DisplayName;
                        e3dir = true;
                    }

                    string email3 = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(email3))
                    {
                        Email3Address.Address = email3;
                        e3dir = true;
                    }

                    // A slot with only a display name is still written, with its Address left
                    // unset.
                    if (e1dir)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress1] = Email1Address;
                    }

                    if (e2dir)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress2] = Email2Address;
                    }

                    if (e3dir)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress3] = Email3Address;
                    }
                }
                catch
                {

                }


                // ***** Telephone Infos
                try
                {
                    // Each non-empty source number goes into the matching PhoneNumberKey slot;
                    // empty ones are skipped.
                    string OlPhone = mapiContact.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = OlPhone;
                    }

                    string OlBusinessPhone2 = mapiContact.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(OlBusinessPhone2))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = OlBusinessPhone2;
                    }

                    string OlBusinessPhone = mapiContact.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlBusinessPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = OlBusinessPhone;
                    }

                    string OlCallbackPhone = mapiContact.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlCallbackPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Callback] = OlCallbackPhone;
                    }

                    // The fax numbers come from the electronic-address part of the source contact,
                    // not from its telephone list.
                    string OlHomeFax = mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(OlHomeFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomeFax] = OlHomeFax;
                    }

                    string OlBusinessFax = mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(OlBusinessFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = OlBusinessFax;
                    }

                    string OlCarPhone = mapiContact.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlCarPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CarPhone] = OlCarPhone;
                    }

                    string OlCompanyMainPhone = mapiContact.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlCompanyMainPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = OlCompanyMainPhone;
                    }

                    string OlHomePhone2 = mapiContact.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(OlHomePhone2))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone2] = OlHomePhone2;
                    }

                    string OlHomePhone = mapiContact.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlHomePhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone] = OlHomePhone;
                    }

                    string OlIsdn = mapiContact.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(OlIsdn))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Isdn] = OlIsdn;
                    }

                    string OlMobile = mapiContact.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlMobile))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.MobilePhone] = OlMobile;
                    }

                    string OlOtherPhone = mapiContact.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlOtherPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = OlOtherPhone;
                    }

                    string OlPagerPhone = mapiContact.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlPagerPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Pager] = OlPagerPhone;
                    }

                    string OlPrimaryPhone = mapiContact.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlPrimaryPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = OlPrimaryPhone;
                    }

                    string OlRadioPhone = mapiContact.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(OlRadioPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = OlRadioPhone;
                    }

                    string OlTelex = mapiContact.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(OlTelex))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Telex] = OlTelex;
                    }

                    string OlTty = mapiContact.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(OlTty))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = OlTty;
                    }

                    // Initials, nickname and notes share this try with the phone numbers, so an
                    // exception on any number skips them too.
                    string OlInitials = mapiContact.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(OlInitials))
                    {
                        contact.Initials = OlInitials;
                    }

                    string OlNickname = mapiContact.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(OlNickname))
                    {
                        contact.NickName = OlNickname;
                    }

                    // The source body becomes the contact's notes on the server.
                    string OlNotes = mapiContact.Body;
                    if (!string.IsNullOrEmpty(OlNotes))
                    {
                        contact.Body = OlNotes;
                    }
                }
                catch
                {

                }

                // The save is attempted even when some field groups failed, so a contact can be
                // stored with only part of its data.
                try
                {
                    contact.Save(folder);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region Calendar import

        /// <summary>
        /// Builds an EWS Appointment from the Aspose calendar item's body, attachments, subject,
        /// location and times, then saves it into the folder.
        /// </summary>
        private void ImportAppointmentItems(FolderId folder, MailItem message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Appointment app = new Microsoft.Exchange.WebServices.Data.Appointment(exservices);
                AppointmentItem mapiCalendar = new AppointmentItem();

                try
                {
                    // One try covers the cast and every field; an exception at any step leaves the
                    // fields after it unset, but the save below still runs.
                    mapiCalendar = (AppointmentItem)message.ToMapiMessageItem();
                    app.Body = mapiCalendar.Body;

                    // Each attachment is added in its own try, so one bad attachment doesn't stop
                    // the rest.
                    if (mapiCalendar.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment oAttachment in mapiCalendar.Attachments)
                        {
                            try
                            {
                                // Attachments are added from their file name and bytes; the server
                                // receives them with the appointment's Save.
                                app.Attachments.AddFileAttachment(oAttachment.FileName, oAttachment.BinaryData);
                            }
                            catch
                            {

                            }
                        }
                    }

                    // Start is set before End, and both come straight from the source item.
                    app.Start = mapiCalendar.StartDate;
                    app.Subject = mapiCalendar.Subject;
                    app.Location = mapiCalendar.Location;
                    app.End = mapiCalendar.EndDate;
                }
                catch
                {

                }
                try
                {
                    // Saved into the given folder, whatever fields were set before any failure.
                    app.Save(folder);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region StickyNote import
        /// <summary>
        /// Stores a note as an EmailMessage whose item class is changed to a sticky note, keeping
        /// only the plain-text body and the subject.
        /// </summary>
        private void ImportStickyNoteItems(FolderId folder, MailItem message)
        {
            try
            {
                // Save it to the Exchange Server
                EmailMessage note = new EmailMessage(exservices);
                try
                {

                    // The body is sent as plain text, so formatting in the source body isn't kept.
                    note.Body = new Microsoft.Exchange.WebServices.Data.MessageBody(BodyType.Text, message.Body);
                    // Overrides the default message class so the item is stored as a note rather
                    // than a mail message.
                    note.ItemClass = "IPM.StickyNote";
                    note.Subject = message.Subject;
                }
                catch
                {

                }

                try
                {
                    // Saved even if setting the fields failed, which can leave an empty note.
                    note.Save(folder);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region Journal Import

        private static void ImportActivityItems(ExchangeService service, FolderId folder, MailItem message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(service);
                TaskItem mapiTask= new TaskItem();

                mapiTask = (TaskItem)message.ToMapiMessageItem();
                try
                {
                    task.Body = mapiTask.Body;
                    if (mapiTask.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment oAttachment in mapiTask.Attachments)
                        {
                            try
                            {
                                task.Attachments.AddFileAttachment(oAttachment.FileName, oAttachment.BinaryData);
                            }
                            catch
                            {

                            }
                        }
                    }

                    task.StartDate = mapiTask.StartDate;
                    task.Subject = mapiTask.Subject;
                    task.DueDate = mapiTask.DueDate;
                }
                catch
                {

                }
                try
                {

                    task.Save(folder);

                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region Task Import

        /// <summary>
        /// Builds an EWS Task from the Aspose task's body, attachments, subject, start and due
        /// dates and saves it into the folder.
        /// </summary>
        private void ImportTaskItems(FolderId folder, MailItem message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(exservices);
                TaskItem mapiTask = new TaskItem();

                // Outside the inner try, so a message that isn't a task ends the method at the
                // outer catch without saving anything.
                mapiTask = (TaskItem)message.ToMapiMessageItem();
                try
                {
                    task.Body = mapiTask.Body;
                    if (mapiTask.Attachments.Count > 0)
                    {
                        foreach (Aspose.Email.Mapi.MapiAttachment oAttachment in mapiTask.Attachments)
                        {
                            try
                            {
                                // Each attachment has its own try, so one that can't be added
                                // doesn't stop the others.
                                task.Attachments.AddFileAttachment(oAttachment.FileName, oAttachment.BinaryData);
                            }
                            catch
                            {

                            }
                        }
                    }

                    // The dates are copied as they are; an exception here leaves Subject and
                    // DueDate unset, but the task is still saved.
                    task.StartDate = mapiTask.StartDate;
                    task.Subject = mapiTask.Subject;
                    task.DueDate = mapiTask.DueDate;
                }
                catch
                {

                }
                try
                {

                    // Creates the task on the server in the given folder.
                    task.Save(folder);

                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
