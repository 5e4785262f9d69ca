using System;
using System.Windows.Forms;

/// <summary>
/// Represents one item that needs to be sorted in a ListView by subitem text.
/// </summary>
public class SortWrapper
{
	#region Attributes
	
	internal ListViewItem sortItem;
	/// <summary>
	/// Index into SubItems; 0 is the item's own Text.
	/// </summary>
	internal int sortColumn;
	
	#endregion

	#region Constructor
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="Item">The ListViewItem to be inserted in the ListView</param>
	/// <param name="iColumn">The column to be sorted on (0 is the item's primary Text value)</param>
	public SortWrapper(ListViewItem Item, int iColumn)
	{
		sortItem = Item;
		sortColumn = iColumn;
	}
	#endregion

	#region Properties
	/// <summary>
	/// Gets the text from the desired column in the SubItems[] collection
	/// </summary>
	public string Text
    {
        get
        {
            // Throws when sortColumn is past the item's last subitem, so every item needs a
            // subitem for each sortable column.
            return sortItem.SubItems[sortColumn].Text;
        }
    }
    #endregion

    #region Subclass
    /// <summary>
    /// <para>Compare two SortWrapper objects based on the specified column and sort order.</para>
    /// </summary>
    public class SortComparer : System.Collections.IComparer
    {
        private bool ascending;

        public SortComparer(bool asc)
        {
            ascending = asc;
        }

        /// <summary>
        /// Compare to object in the ListView subitem
        /// </summary>
        /// <param name="x">Parameters to compare</param>
        /// <param name="y">Parameters to compare</param>
        /// <returns>Position of an object in the list is wether the search is ascending or descending</returns>
        public int Compare(Object x, Object y)
        {
            // Both arguments must be SortWrapper instances, otherwise the cast throws
            // InvalidCastException.
            SortWrapper objX = (SortWrapper)x;
            SortWrapper objY = (SortWrapper)y;

            string compareX = objX.sortItem.SubItems[objX.sortColumn].Text;
            string compareY = objY.sortItem.SubItems[objY.sortColumn].Text;

            // CompareTo is culture-sensitive and compares as text, so "10" sorts before "9";
            // negating the result gives descending order.
            return compareX.CompareTo(compareY) * (ascending ? 1 : -1);
        }
    }
    #endregion
}
