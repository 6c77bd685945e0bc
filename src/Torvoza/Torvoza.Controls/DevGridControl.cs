/*
 * Subclasses GridControl without adding members, so it behaves exactly as GridControl.
 */
using DevExpress.XtraGrid;

namespace Torvoza.Controls
{
    public class DevGridControl : GridControl
    {
    }
}
