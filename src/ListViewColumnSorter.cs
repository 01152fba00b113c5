using System;
using System.Windows.Forms;
using System.Collections;

namespace Net98Explore {
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewColumnSorter : IComparer { 
        /// <summary>
        /// Specifies the column to be sorted
        /// </summary>
        private int ColumnToSort;
        /// <summary>
        /// Specifies the order in which to sort (i.e. 'Ascending').
        /// </summary>
        private SortOrder OrderOfSort;
        /// <summary>
        /// Case insensitive comparer object
        /// </summary>
        private System.Collections.CaseInsensitiveComparer ObjectCompare;

        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public ListViewColumnSorter() {
            // Initialize the column to '0'
            ColumnToSort = 0;

            // Initialize the sort order to 'none'
            OrderOfSort = SortOrder.None;

            // Initialize the CaseInsensitiveComparer object
            ObjectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public int Compare(Object x, Object y) {
            int compareResult;
            ListViewPath listviewX, listviewY;
            
            // Cast the objects to be compared to ListViewPath objects
            listviewX = (ListViewPath)x;
            // The casts throw if the list holds items that are not ListViewPath.
            listviewY = (ListViewPath)y;
            
            // Column 0 compares the visible text, column 1 the size, column 2 the type and column
            // 3 the modified date. Any other index treats every pair as equal.
            switch (ColumnToSort) {
                case 0:
                    compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);
                    break;
                case 1:
                    // Sizes are compared directly rather than as text, so 9 sorts before 10. Each
                    // call reads the size from disk again.
                    if (listviewX.GetSize() > listviewY.GetSize()) { compareResult = 1; }
                    else if (listviewY.GetSize() > listviewX.GetSize()) { compareResult = -1; }
                    else { compareResult = 0; }
                    break;
                case 2:
                    // Case-insensitive, so "TXT" and "txt" compare equal. Folders compare as "File
                    // Folder".
                    compareResult = ObjectCompare.Compare(listviewX.GetFType(), listviewY.GetFType());
                    break;
                case 3:
                    // Folders hold tick 1, so they always sort before files here.
                    compareResult = ObjectCompare.Compare(listviewX.GetModified(), listviewY.GetModified());
                    break;
                default:
                    compareResult = 0;
                    break;
            }

            // Calculate correct return value based on object comparison
            if (OrderOfSort == SortOrder.Ascending) {
                // Ascending sort is selected, return normal result of compare operation
                return compareResult;
            } else if (OrderOfSort == SortOrder.Descending) {
                // Descending sort is selected, return negative result of compare operation
                return (-compareResult);
            } else {
                // Return '0' to indicate they are equal
                return 0;
            }
        }
        /// <summary>
        /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
        /// </summary>
        public int SortColumn {
            set {
                ColumnToSort = value;
            }
            get {
                return ColumnToSort;
            }
        }
        /// <summary>
        /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
        /// </summary>
        public SortOrder Order {
            set {
                OrderOfSort = value;
            }
            get {
                return OrderOfSort;
            }
        }

    }
}
