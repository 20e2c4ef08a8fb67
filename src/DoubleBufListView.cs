/*
 * A ListView that paints through an optimized double buffer with all painting done in WM_PAINT,
 * and that filters background-erase notifications.
 */
using System.Windows.Forms;

namespace NtripCaster
{
    class DoubleBufListView:ListView
    {

        public DoubleBufListView()
            :base()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            // EnableNotifyMessage must be set for OnNotifyMessage to receive window messages at
            // all.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
        }


        protected override void OnNotifyMessage(Message m)
        {
            //Filter out the WM_ERASEBKGND message
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
            
        }
    }
}
