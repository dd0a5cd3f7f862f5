/*
 * Plain data holders with no behavior, used to describe source files for a migration.
 * sourceFileList gathers per-file details, boolean switches that sit beside the date and item
 * filter objects, a list of clsFolderList entries and a list of SavingTaskLog entries. Each
 * clsFolderList wraps an Aspose.Email PST FolderInfo with its path, a flag and an item count.
 * clsDateFilter keeps real DateTime values, while SavingTaskLog keeps its counts and status as
 * strings, so any arithmetic on them needs parsing first.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;

namespace OutlookBatchMigration
{
    public class clsFolderList
    {
        public FolderInfo folderInfo { get; set; }
        public string folderPath { get; set; }
        public bool folderFilter { get; set; }
        public int itemCount { get; set; }
    }
    public class clsDateFilter
    {
        public DateTime startdate { get; set; }
        public DateTime enddate { get; set; }
    }
    public class clsItemFilter
    {
        public bool email { get; set; }
        public bool contact { get; set; }
        public bool calender { get; set; }
        public bool task { get; set; }
        public bool notes { get; set; }
    }
    public class sourceFileList
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string FileSize { get; set; }
        public string Mailbox { get; set; }
        public bool skipempty { get; set; }
        public bool applyfilter { get; set; }
        public List<clsFolderList> Folder { get; set; }
        public bool datefilter { get; set; }
        public clsDateFilter clsDateFiler { get; set; }
        public bool itemfilter { get; set; }
        public clsItemFilter clsItemFilter { get; set; }
        public string Status { get; set; }
        public List<SavingTaskLog> TaskLog { get; set; }
    }
    public class SavingTaskLog
    {
        public string FilePath { get; set; }
        public string FolderPath { get; set; }
        public string TotalCount { get; set; }
        public string SavedCount { get; set; }
        public string Status { get; set; }
    }
}
