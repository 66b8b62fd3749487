/*
 * A picture button control that shows one of three images by pointer state: off, pressed and
 * hover. The mouse handlers set state, make a cached Graphics through init and call OnPaint with
 * it, which runs SOLSANIXImageButton_Paint; ordinary repaints run the same handler with the
 * system's Graphics. The caller hands over the images with setImage and may set a transparent
 * colour, hover mode and a toggle highlight, which the control only reads. The images and the
 * cached Graphics are disposed along with the control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ElmeRel
{
    public class SOLSANIXImageButton : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Component.Dispose raises Disposed, so base.Dispose is what runs
        /// SOLSANIXImageButton_Disposed and frees the images and the cached Graphics.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // 状態変数
        public const int OFF = -1;
        public const int HOVER = 0;
        public const int ON = 1;
        private int state = OFF;
        // イメージ(オン/オフ/ホバー)
        private System.Drawing.Image imOff;
        private System.Drawing.Image imOn;
        private System.Drawing.Image imHov;
        // 透明色
        private System.Drawing.Color transpCol = System.Drawing.Color.MintCream;
        /// <summary>
        /// Set only by setImageTranspColor and cleared after the first MakeTransparent call, so the
        /// colour is applied once, to whichever image is painted first after it is set.
        /// </summary>
        private bool bSetCol = false;

        // 再描画用のグラフィック
        System.Drawing.Graphics gs;
        /// <summary>
        /// Filled once by init and reused by every mouse-driven repaint; rc keeps the size the
        /// control had at that first call.
        /// </summary>
        System.Drawing.Rectangle rc;
        // HOVER状態にするか
        private bool uhov;
        //toggle状態にするか
        private bool uTglState;
        /// <summary>
        /// uTgl turns the highlight on and uTglState says whether it shows; the control never
        /// changes either itself, and setting them does not repaint, so a change shows at the next
        /// paint.
        /// </summary>
        private bool uTgl;

        public SOLSANIXImageButton()
        {
            InitializeComponent();
            this.MouseDown += new MouseEventHandler(SOLSANIXImageButton_MouseDown);
            this.MouseHover += new System.EventHandler(SOLSANIXImageButton_MouseHover);
            this.MouseLeave += new System.EventHandler(SOLSANIXImageButton_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(SOLSANIXImageButton_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(SOLSANIXImageButton_Paint);
            this.Disposed += new System.EventHandler(SOLSANIXImageButton_Disposed);
        }

        //->ユーザ用のイン/アウトメソッド
        //トグルモード
        public bool toggleMode
        {
            get { return uTgl; }
            set { uTgl = value; }
        }
        //トグルON/OFF
        public bool toggleChecked
        {
            get { return uTglState; }
            set { uTglState = value; }
        }

        /// <summary>
        /// Takes ownership: the images are disposed with the control. Each is drawn at its own size
        /// and centred; any may be null, and Paint then falls back to the on image or a plain face.
        /// </summary>
        public void setImage(System.Drawing.Image offImage, System.Drawing.Image onImage, System.Drawing.Image hoverImage)
        {
            this.imOff = offImage;
            this.imOn = onImage;
            this.imHov = hoverImage;
        }
        /// <summary>
        /// The images must be Bitmaps, or the cast in Paint throws InvalidCastException; the colour
        /// takes effect at the next paint.
        /// </summary>
        public void setImageTranspColor(System.Drawing.Color c)
        {
            this.transpCol = c;
            this.bSetCol = true;
        }
        /// <summary>
        /// With false, MouseHover and MouseLeave return at once, so the face changes only on press
        /// and release.
        /// </summary>
        public void useHover(bool b)
        {
            this.uhov = b;
        }

        //<-

        private void init()
        {
            if (gs == null)
            {
                this.gs = this.CreateGraphics();
                rc = new Rectangle(0, 0, this.Width, this.Height);
            }
        }

        // --------------------
        private void SOLSANIXImageButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The pressed face is drawn at once on the cached Graphics, with no Invalidate, so it
            // shows while the button is still held.
            this.state = ON;
            init();
            // Calling OnPaint raises Paint, which reaches SOLSANIXImageButton_Paint with the cached
            // Graphics.
            this.OnPaint(new System.Windows.Forms.PaintEventArgs(gs, rc));
        }

        private void SOLSANIXImageButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Release always goes back to OFF, even with hover on and the pointer still over the
            // control, so the off image stays until the next MouseHover.
            this.state = OFF;
            init();
            // The off image does not clear the face, so the pressed look is painted over first.
            this.OnPaintBackground(new System.Windows.Forms.PaintEventArgs(gs, rc));
            this.OnPaint(new System.Windows.Forms.PaintEventArgs(gs, rc));
        }

        private void SOLSANIXImageButton_MouseHover(object sender, System.EventArgs e)
        {
            if (!uhov)
            {
                return;
            }
            this.state = HOVER;
            init();
            this.OnPaint(new System.Windows.Forms.PaintEventArgs(gs, rc));
        }

        private void SOLSANIXImageButton_MouseLeave(object sender, System.EventArgs e)
        {
            if (!uhov)
            {
                return;
            }
            // Leaving sets OFF without painting the background first, so the off image is drawn
            // over the hover picture.
            this.state = OFF;
            init();
            this.OnPaint(new System.Windows.Forms.PaintEventArgs(gs, rc));
        }

        /// <summary>
        /// Picks the picture by state; the same code serves the handler-driven repaints and
        /// ordinary ones, where WinForms paints the background first.
        /// </summary>
        private void SOLSANIXImageButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            switch (state)
            {
                case OFF:
                    if (imOff != null)
                    {
                        // The toggle highlight is an inset rectangle under the image: on the
                        // default 20 by 20 control it covers 4 to 15 on each axis, 12 pixels
                        // square.
                        if (uTgl && uTglState)
                        {
                            e.Graphics.FillRectangle(System.Drawing.Brushes.Orange, 4, 4, Width - 8, Height - 8);
                        }
                        // MakeTransparent changes the Bitmap itself, so clearing bSetCol stops it
                        // from running again on every paint.
                        if (bSetCol)
                        {
                            ((Bitmap)imOff).MakeTransparent(transpCol);
                            bSetCol = false;
                        }
                        // Centred by integer division: a 16-pixel image on a 20-pixel control
                        // gives 10 - 8 = 2, and a 15-pixel one gives 10 - 7 = 3.
                        int x = (this.Width / 2 - imOff.Width / 2);
                        int y = (this.Height / 2 - imOff.Height / 2);
                        e.Graphics.DrawImage(imOff, x, y);
                    }
                    else
                    {
                        // With no off image the face is cleared to slate gray and the on image is
                        // drawn over it, so the off look differs only in colour.
                        e.Graphics.Clear(System.Drawing.Color.SlateGray);
                        if (uTgl && uTglState)
                        {
                            e.Graphics.FillRectangle(System.Drawing.Brushes.Orange, 4, 4, Width - 8, Height - 8);
                        }
                        if (imOn != null)
                        {
                            if (bSetCol)
                            {
                                ((Bitmap)imOn).MakeTransparent(transpCol);
                                bSetCol = false;
                            }
                            int x = (this.Width / 2 - imOn.Width / 2);
                            int y = (this.Height / 2 - imOn.Height / 2);
                            e.Graphics.DrawImage(imOn, x, y);
                        }
                    }
                    break;
                case HOVER:
                    if (imHov != null)
                    {
                        if (uTgl && uTglState)
                        {
                            e.Graphics.FillRectangle(System.Drawing.Brushes.Orange, 4, 4, Width - 8, Height - 8);
                        }
                        if (bSetCol)
                        {
                            ((Bitmap)imHov).MakeTransparent(transpCol);
                            bSetCol = false;
                        }
                        int x = (this.Width / 2 - imHov.Width / 2);
                        int y = (this.Height / 2 - imHov.Height / 2);
                        e.Graphics.DrawImage(imHov, x, y);
                    }
                    else
                    {
                        // Without a hover image the on image is drawn with a WhiteSmoke frame;
                        // there is no Clear, so it lands on whatever was drawn before.
                        if (imOn != null)
                        {
                            if (bSetCol)
                            {
                                ((Bitmap)imOn).MakeTransparent(transpCol);
                                bSetCol = false;
                            }
                            int x = (this.Width / 2 - imOn.Width / 2);
                            int y = (this.Height / 2 - imOn.Height / 2);
                            e.Graphics.DrawImage(imOn, x, y);
                        }
                        Pen pen = new Pen(System.Drawing.Brushes.WhiteSmoke);
                        pen.Width = 2.0f;
                        e.Graphics.DrawRectangle(pen, 1, 1, this.Width - 2, this.Height - 2);
                        pen.Dispose();
                    }
                    break;
                case ON:
                    // The pressed face clears the whole area first, so no earlier picture shows
                    // through, and it marks a toggled-on button with light gray instead of orange.
                    e.Graphics.Clear(System.Drawing.Color.DarkGray);
                    if (uTgl && uTglState)
                    {
                        e.Graphics.FillRectangle(System.Drawing.Brushes.LightGray, 4, 4, Width - 8, Height - 8);
                    }
                    if (imOn != null)
                    {
                        if (bSetCol)
                        {
                            ((Bitmap)imOn).MakeTransparent(transpCol);
                            bSetCol = false;
                        }
                        int x = (this.Width / 2 - imOn.Width / 2);
                        int y = (this.Height / 2 - imOn.Height / 2);
                        e.Graphics.DrawImage(imOn, x, y);
                    }
                    break;
                default:
                    //-設計確認用（ビルド時に表示されなくすればよい）
                    string s = "SOLSANIXImageButton - by SOLSANIX";
                    Font f = new Font("MS UI Gothic", 10.0f);
                    Pen p = new Pen(System.Drawing.Brushes.BlueViolet);
                    p.Width = 1.0f;
                    p.DashStyle = DashStyle.Dash;
                    float x1 = this.Width / 2.0f - e.Graphics.MeasureString(s, f).Width / 2.0f;
                    float y1 = this.Height / 2.0f - e.Graphics.MeasureString(s, f).Height / 2.0f;
                    e.Graphics.DrawString(s, f, System.Drawing.Brushes.BlueViolet, x1, y1);
                    e.Graphics.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
                    p.Dispose();
                    f.Dispose();
                    break;

            }
        }

        private void SOLSANIXImageButton_Disposed(object sender, System.EventArgs e)
        {
            // The images from setImage are disposed here too, so they must not be shared with
            // other controls or used after this one is disposed.
            if (imOff != null)
            {
                imOff.Dispose();
            }
            if (imOn != null)
            {
                imOn.Dispose();
            }
            if (imHov != null)
            {
                imHov.Dispose();
            }
            if (gs != null)
            {
                gs.Dispose();
            }
        }

        #region コンポーネントの初期化
        /// <summary> 
        /// デザイナのサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SOLSANIXImageButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SOLSANIXImageButton";
            this.Size = new System.Drawing.Size(20, 20);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
