using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElmeRel
{
    partial class FreewayScreen
    {
        private System.ComponentModel.IContainer components = null;

        private void changeZoomOp1(object sender, EventArgs e) {
            vparam.wheelmode = WHEELSTATE.SCROLLH;
        }
        private void changeZoomOp2(object sender, EventArgs e) {
            vparam.wheelmode = WHEELSTATE.SCROLLV;
        }
        private void changeZoomOp3(object sender, EventArgs e) {
            vparam.wheelmode = WHEELSTATE.ZOOMH;
        }
        private void changeZoomOp4(object sender, EventArgs e) {
            vparam.wheelmode = WHEELSTATE.ZOOMV;
        }
        private void initContext()
        {
            components = new System.ComponentModel.Container();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            cmWheelOp1 = new System.Windows.Forms.ToolStripMenuItem();
            cmWheelOp2 = new System.Windows.Forms.ToolStripMenuItem();
            cmWheelOp3 = new System.Windows.Forms.ToolStripMenuItem();
            cmWheelOp4 = new System.Windows.Forms.ToolStripMenuItem();
            cmWheelSep = new System.Windows.Forms.ToolStripSeparator();
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { cmWheelOp1, cmWheelOp2, cmWheelSep,  cmWheelOp3, cmWheelOp4 });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(153, 120);
            // cmWheelOp1
            cmWheelOp1.Name = "cmWheelOp1";
            cmWheelOp1.Size = new System.Drawing.Size(152, 22);
            cmWheelOp1.Text = "ホイールで水平スクロール";
            cmWheelOp1.Click += new EventHandler(changeZoomOp1);
            // cmWheelOp2
            cmWheelOp2.Name = "cmWheelOp2";
            cmWheelOp2.Size = new System.Drawing.Size(152, 22);
            cmWheelOp2.Text = "ホイールで垂直スクロール";
            cmWheelOp2.Click += new EventHandler(changeZoomOp2);
            // cmWheelOp3
            cmWheelOp3.Name = "cmWheelOp3";
            cmWheelOp3.Size = new System.Drawing.Size(152, 22);
            cmWheelOp3.Text = "ホイールで水平ズーム";
            cmWheelOp3.Click += new EventHandler(changeZoomOp3);
            // cmWheelOp4
            cmWheelOp4.Name = "cmWheelOp4";
            cmWheelOp4.Size = new System.Drawing.Size(152, 22);
            cmWheelOp4.Text = "ホイールで垂直ズーム";
            cmWheelOp4.Click += new EventHandler(changeZoomOp4);
            // cmWheelSep
            cmWheelSep.Name = "cmWheelSep";
            cmWheelSep.Size = new System.Drawing.Size(149, 6);
        }
        private bool DesignMode
        {
            get
            {
                bool designMode = base.DesignMode;
                for (Control c = this.Parent; c != null; c = c.Parent)
                {
                    ISite s = c.Site;
                    if (s != null)
                    {
                        designMode = designMode || s.DesignMode;
                    }
                }
                return designMode;
            }
        }
        public event PaintHandler scrollablePaint;
        public event MouseDownHandler scrollablePaintMouseDown;
        public event MouseUpHandler scrollablePaintMouseUp;
        public event ZoomChangeHandler scaleChangeByWheel;
        public delegate void PaintHandler(object sender, FreewayScreenActionEvent e);
        public delegate void MouseUpHandler(object sender, FreewayScreenActionEvent e);
        public delegate void MouseDownHandler(object sender, FreewayScreenActionEvent e);
        public delegate void ZoomChangeHandler(object sender, FreewayScreenActionEvent e);
        private int lastx = 0;
        private int lasty = 0;
        private int ccx = 0;
        private int ccy = 0;
        private int selstx = -1;
        private int selsty = -1;
        private DRAGSTATE drst = DRAGSTATE.NONE;
        private int obdir = 0;
        private int obx = 0;
        private int oby = 0;
        private int obsx = 0;
        private int obsy = 0;

        public FreewayScreen()
        {
            drcon = new DrawContext();  // 初期化して NULL 回避
            vparam = new ViewParams(ref drcon);
            InitializeComponent();
            initContext();
            fsBrs = new FSBrushes();
            this.Paint += new PaintEventHandler(FreewayScreen_Paint);
            this.MouseDown += new MouseEventHandler(FreewayScreen_MouseDown);
            this.MouseMove += new MouseEventHandler(FreewayScreen_MouseMove);
            this.MouseUp += new MouseEventHandler(FreewayScreen_MouseUp);
            this.MouseWheel += new MouseEventHandler(FreewayScreen_MouseWheel);
            this.KeyPress += new KeyPressEventHandler(FreewayScreen_KeyPress);
            this.Disposed += new EventHandler(FreewayScreen_Dispose);
            this.Resize += new EventHandler(FreewayScreen_Resize);
        }

        public DrawContext DrawContext
        {
            get { return drcon; }
        }

        public DrawContext getDrawContext()
        {
            return drcon;
        }
        public ViewParams ViewParams
        {
            get { return vparam; }
            set{ vparam = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            bmp = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            vparam.beforeClear = true;
            drcon.initSize(this.Width, this.Height);
            vparam.scrollBarWidth = 16;
            vparam.useHScrollBar = true;
            vparam.useVScrollBar = true;
            vparam.width = this.Width;
            vparam.height = this.Height;

            base.OnLoad(e);
        }


        private void FreewayScreen_Dispose(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                DisposeCallBack dcb = new DisposeCallBack(disposingResrc);
                this.Invoke(dcb, new object[] { true });
            }
            else
            {
                disposingResrc(true);
            }
        }
        private void disposingResrc(bool b) {
            if(fsBrs != null) fsBrs.Dispose();
            if (drcon != null) drcon.disposeGraphics(true);
            if (bmp != null)
            {
                bmp.Dispose();
                bmp = null;
            }
        }

        public void registSprite(string name, int w, int h)
        {
            drcon.registSprite(name, w, h);
        }

        private void FreewayScreen_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (vparam.useWheelMenu && e.KeyChar == vparam.wheelMenuTrigger)
            {
                cmWheelOp1.Checked = vparam.wheelmode == WHEELSTATE.SCROLLH;
                cmWheelOp2.Checked = vparam.wheelmode == WHEELSTATE.SCROLLV;
                cmWheelOp3.Checked = vparam.wheelmode == WHEELSTATE.ZOOMH;
                cmWheelOp4.Checked = vparam.wheelmode == WHEELSTATE.ZOOMV;
                contextMenuStrip1.Show(Control.MousePosition);
            }
        }
        private void FreewayScreen_MouseWheel(object sender, MouseEventArgs e)
        {
            if (vparam.wheelmode == WHEELSTATE.NONE) { return; }
            lastx = e.X;
            lasty = e.Y;
            ccx = drcon.camX;
            ccy = drcon.camY;
            if (scrollablePaint != null)
            {
                int nx = e.X;
                int ny = e.Y;
                float hdel = vparam.wheelDeltaH / this.Width;
                if (hdel < vparam.zoomMinH) { hdel = vparam.zoomMinH; }
                float vdel = vparam.wheelDeltaV / this.Height;
                if (vdel < vparam.zoomMinV) { vdel = vparam.zoomMinV; }
                float nv;
                WHEELSTATE ws = vparam.wheelmode;
                if (vparam.useVScrollBar && e.X > drcon.camW && e.X < drcon.camW + vparam.scrollBarWidth)
                {
                    ws = WHEELSTATE.SCROLLV;
                }
                else if (vparam.useHScrollBar && e.Y > drcon.camH && e.Y < drcon.camH + vparam.scrollBarWidth)
                {
                    ws = WHEELSTATE.SCROLLH;
                }
                int eventType = 255;
                switch (ws)
                {
                    case WHEELSTATE.SCROLLH:
                        nx += (int)Math.Round(e.Delta * hdel);
                        eventType = 32;
                        break;
                    case WHEELSTATE.SCROLLV:
                        ny += (int)Math.Round(e.Delta * vdel);
                        eventType = 33;
                        break;
                    case WHEELSTATE.ZOOMH:
                        nv = (drcon.zoomX * 100 + e.Delta * hdel) / 100;
                        if (nv < vparam.zoomMinH) { nv = vparam.zoomMinH; }
                        if (nv > vparam.zoomMaxH) { nv = vparam.zoomMaxH; }
                        drcon.zoomX = nv;
                        eventType = 35;
                        break;
                    case WHEELSTATE.ZOOMV:
                        nv = (drcon.zoomY * 100 + e.Delta * vdel) / 100;
                        if (nv < vparam.zoomMinV) { nv = vparam.zoomMinV; }
                        if (nv > vparam.zoomMaxV) { nv = vparam.zoomMaxV; }
                        drcon.zoomY = nv;
                        eventType = 36;
                        break;
                }
                int mx, my;
                grab(nx, ny, out mx, out my);
                FreewayScreenActionEvent fe = new FreewayScreenActionEvent(eventType);
                int cx, cy;
                drcon.convertToLogicalPoint(mx, my, out cx, out cy);
                fe.X = (int)cx;
                fe.Y = (int)cy;
                fe.MouseX = e.X;
                fe.MouseY = e.Y;
                fe.Button = e.Button;
                drawOp(fe, mx, my, EVENT_MMOVE);
            }
        }

        private void FreewayScreen_MouseDown(object sender, MouseEventArgs e)
        {
            if (vparam.useRightButtonDrag || e.Button != MouseButtons.Right)
            {
                lastx = e.X;
                lasty = e.Y;
                ccx = drcon.camX;
                ccy = drcon.camY;
                if (vparam.useVScrollBar && e.X > drcon.camW)
                {
                    drst = DRAGSTATE.SCROLLBARV;
                    return;
                }
                else if (vparam.useHScrollBar && e.Y > drcon.camH)
                {
                    drst = DRAGSTATE.SCROLLBARH;
                    return;
                }
                else if (e.Button == MouseButtons.Middle)
                {
                    drst = DRAGSTATE.GRAB;
                    return;
                }
                else
                {
                    selstx = e.X + drcon.camX;
                    selsty = e.Y + drcon.camY;
                    drst = vparam.dragmode;
                }
            }
            int mx = e.X + drcon.camX;
            int my = e.Y + drcon.camY;
            FreewayScreenActionEvent fe = new FreewayScreenActionEvent(1);
            int cx, cy;
            drcon.convertToLogicalPoint(mx, my, out cx, out cy);
            fe.X = (int)cx;
            fe.Y = (int)cy;
            fe.MouseX = e.X;
            fe.MouseY = e.Y;
            fe.Button = e.Button;
            drawOp(fe, mx, my, EVENT_MDOWN);
        }

        private void FreewayScreen_MouseUp(object sender, MouseEventArgs e)
        {
            int eType = (drst == DRAGSTATE.RANGESELECT) ? 18 : 2;
            drst = DRAGSTATE.NONE;
            obdir = 0;
            int mx = e.X + drcon.camX;
            int my = e.Y + drcon.camY;
            FreewayScreenActionEvent fe = new FreewayScreenActionEvent(eType);
            int cx, cy;
            drcon.convertToLogicalPoint(mx, my, out cx, out cy);
            fe.X = (int)cx;
            fe.Y = (int)cy;
            fe.MouseX = e.X;
            fe.MouseY = e.Y;
            fe.Button = e.Button;
            if (eType == 18)
            {
                int scx, scy;
                drcon.convertToLogicalPoint(selstx, selsty, out scx, out scy);
                int umaxx, umaxy;
                drcon.convertToLogicalPoint(drcon.maxX, drcon.maxY, out umaxx, out umaxy);
                if (scx < 0) { scx = 0; }
                if (scx > umaxx) { scx = umaxx; }
                if (scy < 0) { scy = 0; }
                if (scy > umaxy) { scy = umaxy; }
                if (cx < 0) { cx = 0; }
                if (cx > umaxx) { cx = umaxx; }
                if (cy < 0) { cy = 0; }
                if (cy > umaxy) { cy = umaxy; }
                fe.StartX = scx;
                fe.StartY = scy;
                fe.EndX = cx;
                fe.EndY = cy;
            }
            drawOp(fe, mx, my, EVENT_MUP);
        }

        private void FreewayScreen_MouseMove(object sender, MouseEventArgs e)
        {
            if (vparam.useVScrollBar && e.X > drcon.camW)
            {
                if (!bSetCur)
                {
                    this.Cursor = Cursors.Arrow;
                    bSetCur = true;
                }
            }
            else if (vparam.useHScrollBar && e.Y > drcon.camH)
            {
                if (!bSetCur)
                {
                    this.Cursor = Cursors.Arrow;
                    bSetCur = true;
                }
            }
            else if (bSetCur) {
                this.Cursor = vparam.cursor;
                bSetCur = false;
            }
            else if (this.Cursor != vparam.cursor) {
                this.Cursor = vparam.cursor;
            }

            if (drst == DRAGSTATE.NONE) { return; }

            int mx = 0;
            int my = 0;
            if (vparam.dragmode == DRAGSTATE.SCREENFIXED || drst == DRAGSTATE.SCREENFIXED)
            {
                mx = drcon.camX + e.X;
                my = drcon.camY + e.Y;
            }
            else
            {
                switch (drst)
                {
                    case DRAGSTATE.OUTOFBOUND:
                        overdrag(e.X, e.Y, out mx, out my);
                        break;
                    case DRAGSTATE.GRAB:
                        grab(e.X, e.Y, out mx, out my);
                        break;
                    case DRAGSTATE.RANGESELECT:
                        overdrag(e.X, e.Y, out mx, out my);
                        break;
                    case DRAGSTATE.SCROLLBARH:
                        drcon.camX = wheelx(e.X, out mx);
                        my = drcon.camY;
                        break;
                    case DRAGSTATE.SCROLLBARV:
                        drcon.camY = wheely(e.Y, out my);
                        mx = drcon.camX;
                        break;
                }
            }
            FreewayScreenActionEvent fe = new FreewayScreenActionEvent(0);
            int cx, cy;
            drcon.convertToLogicalPoint(mx, my, out cx, out cy);
            fe.X = (int)cx;
            fe.Y = (int)cy;
            fe.MouseX = e.X;
            fe.MouseY = e.Y;
            fe.Button = e.Button;
            drawOp(fe, mx, my, EVENT_MMOVE);
        }

        private void FreewayScreen_Resize(object sender, EventArgs e)
        {

            if (drcon == null || vparam == null) { return; }
            int nw = this.Width;
            int nh = this.Height;
            vparam.width = nw;
            vparam.height = nh;

            if (bmp == null || !drcon.hasGraphics()) { return; }
            if (nw > bmp.Width || nh > bmp.Height)
            {
                drcon.disposeGraphics(false);
                bmp.Dispose();
                bmp = new Bitmap(nw, nh);
                drcon.renewGraphics(Graphics.FromImage(bmp));
            }
            FreewayScreenActionEvent fe = new FreewayScreenActionEvent(17);
            drawOp(fe, 0, 0, EVENT_PAINT);
        }

        private void FreewayScreen_Paint(object sender, PaintEventArgs e)
        {
            if(DesignMode)
            {
                string wm = "FreewayScreen - by SOLSANIX";
                Font wf = new Font("MS UI Gothic", 10.0f);
                Pen wp = new Pen(fsBrs[13]);
                wp.Width = 1.0f;
                wp.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                float wx = this.Width / 2.0f - e.Graphics.MeasureString(wm, wf).Width / 2;
                float wy = this.Height / 2.0f - e.Graphics.MeasureString(wm, wf).Height / 2;
                Brush wb = fsBrs[13];
                e.Graphics.DrawString(wm, wf, wb, wx, wy);
                e.Graphics.DrawRectangle(wp, 0, 0, this.Width - 1, this.Height - 1);
                wb.Dispose();
                wp.Dispose();
                wf.Dispose();
            } else {
                FreewayScreenActionEvent fe = new FreewayScreenActionEvent(16);
                drawOp(fe, 0, 0, EVENT_PAINT);
            }
        }

        public void requestRepaint()
        {
            FreewayScreenActionEvent fe = new FreewayScreenActionEvent(160);
            fe.X = 0;
            fe.Y = 0;
            fe.MouseX = drcon.convertToScreenPointX(0) + drcon.camX;
            fe.MouseY = drcon.convertToScreenPointY(0) + drcon.camY;

            drawOp(fe, 0, 0, EVENT_PAINT);
        }

        public void requestRepaint(int x, int y, FOCUSALIGN fx, FOCUSALIGN fy)
        {
            FreewayScreenActionEvent fe = new FreewayScreenActionEvent(160);
            fe.X = x;
            fe.Y = y;
            fe.MouseX = drcon.convertToScreenPointX(x) + drcon.camX;
            fe.MouseY = drcon.convertToScreenPointY(y) + drcon.camY;
            int sx, sy;
            if (fx != FOCUSALIGN.NONE)
            {
                sx = x;
                switch (fx)
                {
                    case FOCUSALIGN.LEFT:
                        sx = x;
                        break;
                    case FOCUSALIGN.CENTER:
                        sx = (int)(drcon.convertToScreenPointX(x) - drcon.camW / 2.0f);
                        break;
                    case FOCUSALIGN.RIGHT:
                        sx = drcon.convertToScreenPointX(x) - drcon.camW;
                        break;
                }
                if (drcon.maxX < sx + drcon.camW)
                {
                    sx = drcon.maxX - drcon.camW;
                }
                if (sx < 0) { sx = 0; }
                drcon.camX = sx;
            }
            if (fy != FOCUSALIGN.NONE)
            {
                sy = y;
                switch (fy)
                {
                    case FOCUSALIGN.TOP:
                        sy = y;
                        break;
                    case FOCUSALIGN.CENTER:
                        sy = (int)(drcon.convertToScreenPointY(y) - drcon.camH / 2.0f);
                        break;
                    case FOCUSALIGN.BOTTOM:
                        sy = drcon.convertToScreenPointY(y) - drcon.camH;
                        break;
                }
                if (drcon.maxY < sy + drcon.camH)
                {
                    sy = drcon.maxY - drcon.camH;
                }
                if (sy < 0) { sy = 0; }
                drcon.camY = sy;
            }

            drawOp(fe, x, y, EVENT_PAINT);
        }

        private delegate void DrawOpDelegate(FreewayScreenActionEvent pe, int x, int y, int es);

        private void drawOp(FreewayScreenActionEvent pe, int x, int y, int es)
        {
            if (this.InvokeRequired)
            {
                DrawOpDelegate dod = new DrawOpDelegate(drawOpMain);
                this.Invoke(dod, new object[] { pe, x, y, es });
            }
            else
            {
                drawOpMain(pe, x, y, es);
            }
        }

        private void drawOpMain(FreewayScreenActionEvent pe, int x, int y, int es)
        {
            if (bmp == null) { return; }
            if (drcon.usedLast && vparam.beforeClear)
            {
                Graphics g = Graphics.FromImage(bmp);
                if (g != null)
                {
                    g.Clear(this.BackColor);
                    g.Dispose();
                }
            }
            drcon.fixHorizontal = false;
            drcon.fixVertical = false;
            drcon.expand = true;
            drcon.scaling = true;
            pe.SetDrawContext(ref drcon);

            if (scaleChangeByWheel != null)
            {
                if (pe.Status == FreewayScreenActionEvent.ZOOMCHANGE_H
                    || pe.Status == FreewayScreenActionEvent.ZOOMCHANGE_V)
                {
                    scaleChangeByWheel(this, pe);
                }
            }

            if (drcon.usedLast || drst == DRAGSTATE.RANGESELECT)
            {
                drcon.usedLast = false;
                drcon.renewGraphics(Graphics.FromImage(bmp));
                switch (es)
                {
                    case EVENT_PAINT:
                        if (scrollablePaint != null)
                        {
                            scrollablePaint(this, pe);
                        }
                        break;
                    case EVENT_MMOVE:
                        if (scrollablePaint != null)
                        {
                            scrollablePaint(this, pe);
                        }
                        break;
                    case EVENT_MDOWN:
                        if (scrollablePaintMouseDown != null)
                        {
                            scrollablePaintMouseDown(this, pe);
                        }
                        break;
                    case EVENT_MUP:
                        if (scrollablePaintMouseUp != null)
                        {
                            scrollablePaintMouseUp(this, pe);
                        }
                        break;
                }
                if(!vparam.useAutoRangeSelect && vparam.dragmode == DRAGSTATE.RANGESELECT)
                {
                    drst = DRAGSTATE.RANGESELECT;
                }
                if (vparam.recover)
                {
                    if (drcon.maxX > drcon.camW && drcon.maxX < drcon.camX + drcon.camW)
                    {
                        int ncamX = drcon.maxX - drcon.width;
                        drcon.camX = ncamX < 0 ? 0 : ncamX;
                    }
                    if (drcon.maxY > drcon.camH && drcon.maxY < drcon.camY + drcon.camH)
                    {
                        int ncamY = drcon.maxY - drcon.height;
                        drcon.camY = ncamY < 0 ? 0 : ncamY;
                    }
                }
            }
            Graphics cvs = Graphics.FromImage(bmp);
            Pen sp = null;
            if (vparam.useHScrollBar || vparam.useVScrollBar)
            {
                sp = new Pen(fsBrs[7]);
                sp.Width = 1.0f;
            }
            if (vparam.useHScrollBar)
            {
                Brush bg = fsBrs[0];
                Brush bb = fsBrs[7];
                Brush bbag = fsBrs[3];
                cvs.FillRectangle(bg, 0, drcon.camH, drcon.camW, vparam.scrollBarWidth);
                cvs.DrawRectangle(sp, 0, drcon.camH, drcon.camW, vparam.scrollBarWidth);
                if (drcon.maxX > 0)
                {
                    int be = (int)Math.Round(drcon.camW * ((float)drcon.camW / (float)drcon.maxX));
                    int bs = (int)Math.Round(drcon.camW * ((float)drcon.camX / (float)drcon.maxX));
                    if (be < EVENT_PAINT) { be = EVENT_PAINT; }
                    if (be < drcon.camW)
                    {
                        cvs.FillRectangle(bbag, bs, drcon.camH, be, vparam.scrollBarWidth);
                    }
                }
                cvs.FillRectangle(bb, drcon.camW, drcon.camH, vparam.scrollBarWidth, vparam.scrollBarWidth);
                bbag.Dispose();
                bb.Dispose();
                bg.Dispose();
            }
            if (vparam.useVScrollBar)
            {
                Brush bg = fsBrs[0];
                Brush bbag = fsBrs[3];
                Brush bb = fsBrs[7];
                cvs.FillRectangle(bg, drcon.camW, 0, vparam.scrollBarWidth, drcon.camH);
                cvs.DrawRectangle(sp, drcon.camW, 0, vparam.scrollBarWidth, drcon.camH);
                if (drcon.maxY > 0)
                {
                    int be = (int)Math.Round(drcon.camH * ((float)drcon.camH / (float)drcon.maxY));
                    int bs = (int)Math.Round(drcon.camH * ((float)drcon.camY / (float)drcon.maxY));
                    if (be < EVENT_PAINT) { be = EVENT_PAINT; }
                    if (be < drcon.camH)
                    {
                        cvs.FillRectangle(bbag, drcon.camW, bs, vparam.scrollBarWidth, be);
                    }
                }
                if (!vparam.useHScrollBar)
                {
                    cvs.FillRectangle(bb, drcon.camW, drcon.camH, vparam.scrollBarWidth, vparam.scrollBarWidth);
                }
                bb.Dispose();
                bbag.Dispose();
                bg.Dispose();
            }
            if (sp != null) {
                sp.Dispose();
            }

            if (drst == DRAGSTATE.RANGESELECT)
            {
                int x1 = selstx - drcon.camX;
                int y1 = selsty - drcon.camY;
                int x2 = x - drcon.camX;
                int y2 = y - drcon.camY;
                if (x1 > x2)
                {
                    int tx = x2;
                    x2 = x1;
                    x1 = tx;
                }
                if (y1 > y2)
                {
                    int ty = y2;
                    y2 = y1;
                    y1 = ty;
                }
                if (x1 < 0) { x1 = -1; }
                if (x2 > drcon.camW) { x2 = drcon.camW; }
                if (y1 < 0) { y1 = -1; }
                if (y2 > drcon.camH) { y2 = drcon.camH; }
                if (vparam.selectionGridX > 0)
                {
                    x1 = (int)Math.Round((float)x1 / vparam.selectionGridX) * vparam.selectionGridX;
                    x2 = (int)Math.Round((float)x2 / vparam.selectionGridX) * vparam.selectionGridX;
                }
                if (vparam.selectionGridY > 0)
                {
                    y1 = (int)Math.Round((float)y1 / vparam.selectionGridY) * vparam.selectionGridY;
                    y2 = (int)Math.Round((float)y2 / vparam.selectionGridY) * vparam.selectionGridY;
                }
                Pen p = new Pen(fsBrs[10]);
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                cvs.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);
                p.Dispose();
            }
            cvs.Dispose();
            Graphics dc = this.CreateGraphics();
            dc.DrawImage(bmp, 0, 0);
            dc.Dispose();
        }

        private delegate void ShowWheelContextSub(Point p);
        public void showWheelContextMenu()
        {
            if (this.InvokeRequired)
            {
                ShowWheelContextSub swc = new ShowWheelContextSub(contextMenuStrip1.Show);
                this.Invoke(swc, new object[] { Control.MousePosition });
            }
            else
            {
                contextMenuStrip1.Show(Control.MousePosition);
            }
        }
        public void showWheelContextMenu(int x, int y)
        {
            Point p = new Point(x, y);
            if (this.InvokeRequired)
            {
                ShowWheelContextSub swc = new ShowWheelContextSub(contextMenuStrip1.Show);
                this.Invoke(swc, new object[] { p });
            }
            else
            {
                contextMenuStrip1.Show(p);
            }
        }

        // 水平位置計算(戻り値：カメラ位置、出力：ドラッグ位置)
        private int wheelx(int x, out int mx)
        {
            mx = drcon.camX + x;
            double dist = (x - lastx) * ((double)drcon.maxX / drcon.camW);
            int cc = ccx + (int)Math.Round(dist);
            int maxDist = drcon.maxX - (cc + drcon.camW);
            if (maxDist < 0)
            {
                cc += maxDist;
            }
            if (cc < 0) { cc = 0; }
            return cc;
        }

        // 垂直位置計算(戻り値：カメラ位置、出力：ドラッグ位置)
        private int wheely(int y, out int my)
        {
            my = drcon.camY + y;
            double dist = (y - lasty) * ((double)drcon.maxY / drcon.camH);
            int cc = ccy + (int)Math.Round(dist);
            int maxDist = drcon.maxY - (cc + drcon.camH);
            if (maxDist < 0) { cc += maxDist; }
            if (cc < 0) { cc = 0; }
            return cc;
        }

        // ドラッグスクロール
        private void grab(int x, int y, out int mx, out int my)
        {
            mx = drcon.camX + x;
            my = drcon.camY + y;
            int dx = x - lastx;
            int dy = y - lasty;
            int cx, cy, sho;
            int cc = ccx - dx;    // 画面に表示する左上位置
            int cd = ccy - dy;    // 画面に表示する左上位置
            sho = drcon.maxX - (cc + drcon.camW);
            if (sho < 0) { cc += sho; }
            if (cc < 0) { cc = 0; }
            cx = cc;
            sho = drcon.maxY - (cd + drcon.camH);
            if (sho < 0) { cd += sho; }
            if (cd < 0) { cd = 0; }
            cy = cd;
            drcon.camX = cx;
            drcon.camY = cy;
        }

        private void overdrag(int x, int y, out int mx, out int my)
        {
            bool ox = (x < EVENT_PAINT);
            bool xx = (x > drcon.camW - EVENT_PAINT);
            bool oy = (y < EVENT_PAINT);
            bool xy = (y > drcon.camH - EVENT_PAINT);
            if (ox || xx || oy || xy)
            {   // スクロール領域にマウスが触れているとき
                if (obdir == 0)
                {   // 方向がなかったら方向決める初期化
                    lastx = x;
                    lasty = y;
                    obx = x;
                    oby = y;
                    obsx = 0;
                    obsy = 0;
                    obdir = (ox ? 1 : (oy ? 2 : (xx ? 3 : 4)));
                }
                if ((ox && x < obx) || (xx && x > obx))
                {   // 入口反対側に移動したときスクロールする
                    int dom = wheelx(x, out mx) - obsx;
                    if (dom > drcon.maxX - drcon.camW)
                    {
                        dom = drcon.maxX - drcon.camW;
                    }
                    if (dom < 0) { dom = 0; }
                    drcon.camX = dom;
                    obsx += obx - x;
                }
                else
                {
                    mx = drcon.camX + x;
                    obx = x;
                }
                if ((oy && y < oby) || (xy && y > oby))
                {   // 入口反対側に移動したときスクロールする
                    int dod = wheely(y, out my) - obsy;
                    if (dod > drcon.maxY - drcon.camH)
                    {
                        dod = drcon.maxY - drcon.camH;
                    }
                    if (dod < 0) { dod = 0; }
                    drcon.camY = dod;
                    obsy += oby - y;
                }
                else
                {
                    my = drcon.camY + y;
                    oby = y;
                }
            }
            else
            {   // なにもないときオーバードラッグ方向を初期化
                if (obdir != 0)
                {
                    lastx = x;
                    lasty = y;
                }
                mx = drcon.camX + x;
                my = drcon.camY + y;
                obdir = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FreewayScreen";
            this.Size = new System.Drawing.Size(238, 94);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
