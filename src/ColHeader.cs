/*
 * Column header that also stores a public ascending flag, which the constructor sets along with
 * text, width and alignment.
 */
using System.Windows.Forms;

public class ColHeader: ColumnHeader
{
    public bool ascending;

    public ColHeader( string text, int width,
        HorizontalAlignment align, bool asc)
    {
        Text = text;
        Width = width;
        TextAlign = align;
        ascending = asc;
    }
}
