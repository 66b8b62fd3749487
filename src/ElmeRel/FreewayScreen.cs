/*
 * Mouse, wheel, paint and resize handlers each build an event and pass it to drawOp, which draws
 * into the offscreen bitmap through the shared draw context, then copies it to the screen.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElmeRel
{
    public partial class FreewayScreen : UserControl
    {
        private const int EVENT_MMOVE = 1;
        private const int EVENT_MDOWN = 2;
        private const int EVENT_MUP = 3;
        /// <summary>
        /// Also used as a 10-pixel length: the minimum scroll-thumb size and the edge margin where
        /// dragging starts auto-scrolling.
        /// </summary>
        private const int EVENT_PAINT = 10;
        private const int EVENT_RESIZE = 11;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem cmWheelOp1;
        private ToolStripMenuItem cmWheelOp2;
        private ToolStripMenuItem cmWheelOp3;
        private ToolStripMenuItem cmWheelOp4;
        private ToolStripSeparator cmWheelSep;

        /// <summary>
        /// Resize replaces this only when the control grows past it.
        /// </summary>
        private Bitmap bmp;

        private DrawContext drcon;
        private ViewParams vparam;
        private FSBrushes fsBrs;
        /// <summary>
        /// True while a scroll bar forces the arrow cursor, so MouseMove restores vparam.cursor
        /// once on leaving.
        /// </summary>
        private bool bSetCur;

        private delegate void DisposeCallBack(bool b);
    }
}
