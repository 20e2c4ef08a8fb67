using System.Windows.Forms;

namespace NtripCaster
{
    /// <summary>
    /// TreeView with double buffering, as DoubleBufListView, to reduce flicker when nodes change
    /// often.
    /// </summary>
    class DoubleBufTreeView : TreeView
    {
        public DoubleBufTreeView()
            : base()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
