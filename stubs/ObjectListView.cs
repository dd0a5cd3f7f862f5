// Stands in for the ObjectListView library (namespace BrightIdeasSoftware), which no package
// registry serves. It has only the members this program uses: a plain ListView whose rows are
// model objects and whose cells are read from the objects by each column's AspectName. The
// properties the designers set but nothing reads are kept as plain flags.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A ListView with one real item per added object. The shown columns are the base
    /// ListView's Columns, each an OLVColumn; column 0 is the item's Text and the others its
    /// SubItems in column order.
    /// </summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        /// <summary>
        /// What a right click on the header offers; kept only as a setting.
        /// </summary>
        public enum ColumnSelectBehaviour
        {
            Submenu
        }

        private readonly List<OLVColumn> allColumns = new List<OLVColumn>();

        /// <summary>
        /// Every column the designer declared; the shown ones are in Columns.
        /// </summary>
        public List<OLVColumn> AllColumns
        {
            get { return allColumns; }
        }

        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public int RowHeight { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }

        /// <summary>
        /// Only a flag: the base ListView stays non-virtual, so added objects are real items.
        /// </summary>
        public new bool VirtualMode { get; set; }

        /// <summary>
        /// The row object of the first selected item, or null. Setting it selects only that
        /// object's row; null, or an object not in the list, clears the selection.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                OLVListItem item = SelectedItem;
                return item == null ? null : item.RowObject;
            }
            set
            {
                SelectedItems.Clear();
                if (value == null)
                {
                    return;
                }
                OLVListItem item = FindItem(value);
                if (item != null)
                {
                    item.Selected = true;
                    item.Focused = true;
                }
            }
        }

        /// <summary>
        /// The first selected item, or null.
        /// </summary>
        public OLVListItem SelectedItem
        {
            get
            {
                if (SelectedItems.Count == 0)
                {
                    return null;
                }
                return SelectedItems[0] as OLVListItem;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Adds a row for the object at the end of the list.
        /// </summary>
        public void AddObject(object modelObject)
        {
            OLVListItem item = new OLVListItem(modelObject);
            FillItem(item);
            Items.Add(item);
        }

        /// <summary>
        /// Removes the object's row; does nothing if the object is not in the list.
        /// </summary>
        public void RemoveObject(object modelObject)
        {
            OLVListItem item = FindItem(modelObject);
            if (item != null)
            {
                Items.Remove(item);
            }
        }

        public void ClearObjects()
        {
            Items.Clear();
        }

        /// <summary>
        /// Reads the cells of the object's row again; does nothing if the object is not in the
        /// list.
        /// </summary>
        public void RefreshObject(object modelObject)
        {
            OLVListItem item = FindItem(modelObject);
            if (item != null)
            {
                FillItem(item);
            }
        }

        private OLVListItem FindItem(object modelObject)
        {
            if (modelObject == null)
            {
                return null;
            }
            foreach (ListViewItem listItem in Items)
            {
                OLVListItem item = listItem as OLVListItem;
                if (item != null && Equals(item.RowObject, modelObject))
                {
                    return item;
                }
            }
            return null;
        }

        private void FillItem(OLVListItem item)
        {
            int count = Columns.Count;
            item.Text = count > 0 ? GetCellText(item.RowObject, Columns[0] as OLVColumn) : "";
            for (int i = 1; i < count; i++)
            {
                string text = GetCellText(item.RowObject, Columns[i] as OLVColumn);
                if (i < item.SubItems.Count)
                {
                    item.SubItems[i].Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
            }
        }

        /// <summary>
        /// The object's property named by the column's AspectName; where there is no such
        /// property, the object's string indexer (as on a DataRow) with that name. Null gives "".
        /// </summary>
        private static string GetCellText(object rowObject, OLVColumn column)
        {
            if (rowObject == null || column == null || string.IsNullOrEmpty(column.AspectName))
            {
                return "";
            }
            Type type = rowObject.GetType();
            object value = null;
            PropertyInfo property = type.GetProperty(column.AspectName,
                BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanRead && property.GetIndexParameters().Length == 0)
            {
                value = property.GetValue(rowObject, null);
            }
            else
            {
                PropertyInfo indexer = type.GetProperty("Item",
                    BindingFlags.Public | BindingFlags.Instance, null, null,
                    new Type[] { typeof(string) }, null);
                if (indexer != null && indexer.CanRead)
                {
                    value = indexer.GetValue(rowObject, new object[] { column.AspectName });
                }
            }
            return value == null ? "" : value.ToString();
        }
    }

    /// <summary>
    /// The same list; here it differs in nothing but the name.
    /// </summary>
    public class FastObjectListView : ObjectListView
    {
    }

    /// <summary>
    /// A column whose cells show the row object's value named by AspectName.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public bool FillsFreeSpace { get; set; }
    }

    /// <summary>
    /// A row of an ObjectListView, holding the object it shows.
    /// </summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; private set; }
    }
}
