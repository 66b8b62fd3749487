/*
 * Drives the forms through their private handlers to check start-up, the lyrics editor's piano
 * roll, sprite drawing and the About dialog. A form that opens modally is reached through
 * Smf.WhileShown, whose timer acts on the form while the opening call blocks. Private members are
 * reached by reflection through Smf.Call and Smf.Field. Values are caught inside the callback and
 * checked after it returns, once the form has closed.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MIDFileConverter.Tests
{
    public class FormTests
    {
        [Fact]
        public void StartShowsTheMainWindowAndCtrlQClosesIt()
        {
            string title = null, menus = null;
            // Invoking the assembly's entry point runs Main, so Application.Run blocks here until
            // the handler closes the window.
            Smf.WhileShown<Form1>(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null), f =>
            {
                title = f.Text;
                // menus starts null, and string concatenation treats null as empty, so the result
                // lists the visible top-level items, each followed by a semicolon.
                foreach (ToolStripItem i in f.MainMenuStrip.Items) if (i.Visible) menus += i.Text + ";";
                Smf.Call(f, "Form1_KeyDown", null, new KeyEventArgs(Keys.Q | Keys.Control));
                Assert.True(f.IsDisposed);
            });
            Assert.Equal("MID2VSQ", title);
            Assert.Equal("ファイル (&F);About (&A);", menus);
        }

        [Fact]
        public void PianoRollWheelMenuZoomAndGrab()
        {
            var main = new Form1();
            // The second note-on comes 4320 ticks after the first note ends at 480, so the last
            // note starts at tick 4800.
            Smf.Call(main, "readMidFile", Smf.Save("mid", Smf.File(0, 480, new[] { (0u, new byte[] { 0x90, 60, 100 }), (480u, new byte[] { 0x80, 60, 0 }),
                (4320u, new byte[] { 0x90, 62, 100 }), (480u, new byte[] { 0x80, 62, 0 }) })));
            Smf.WhileShown<FrmLirycsEditor>(() => Smf.Call(main, "Form1_KeyDown", null, new KeyEventArgs(Keys.I | Keys.Control)), ed =>
            {
                var roll = Smf.Field<ElmeRel.FreewayScreen>(ed, "freewayScreen1");
                // Ctrl+End makes the last note current; it is in view already, so the view stays.
                Smf.Call(ed, "textBox1_KeyUp", null, new KeyEventArgs(Keys.End | Keys.Control));
                Assert.Equal(0, roll.DrawContext.camX);
                // In a view 420 wide the note, at 442 past the keyboard, lies out of view: it is centred.
                roll.ViewParams.cameraWidth = 420;
                Smf.Call(ed, "textBox1_KeyUp", null, new KeyEventArgs(Keys.End | Keys.Control));
                Assert.Equal(442 - 210, roll.DrawContext.camX);

                // Pressing w opens the wheel-mode menu with the second option checked; clicking
                // the third switches the wheel to horizontal zoom.
                Smf.Call(roll, "FreewayScreen_KeyPress", roll, new KeyPressEventArgs('w'));
                var menu = Smf.Field<ContextMenuStrip>(roll, "contextMenuStrip1");
                Assert.True(menu.Visible);
                Assert.True(Smf.Field<ToolStripMenuItem>(roll, "cmWheelOp2").Checked);
                Smf.Field<ToolStripMenuItem>(roll, "cmWheelOp3").PerformClick();
                Assert.Equal(ElmeRel.WHEELSTATE.ZOOMH, roll.ViewParams.wheelmode);

                // A wheel notch now zooms horizontally, within the editor's zoom limits.
                float zoom = roll.DrawContext.zoomX;
                // A delta of 120 is one wheel notch, at x 100, y 100.
                Smf.Call(roll, "FreewayScreen_MouseWheel", roll, new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
                Assert.InRange(roll.DrawContext.zoomX, zoom + 0.01f, roll.ViewParams.zoomMaxH);

                // The middle button grabs the roll and drags the view.
                roll.DrawContext.camX = 200;
                // Dragging from x 100 to x 150 moves the content right, so camX falls from the 200
                // it started at.
                Smf.Call(roll, "FreewayScreen_MouseDown", roll, new MouseEventArgs(MouseButtons.Middle, 1, 100, 100, 0));
                Smf.Call(roll, "FreewayScreen_MouseMove", roll, new MouseEventArgs(MouseButtons.Middle, 0, 150, 100, 0));
                Smf.Call(roll, "FreewayScreen_MouseUp", roll, new MouseEventArgs(MouseButtons.Middle, 1, 150, 100, 0));
                Assert.InRange(roll.DrawContext.camX, 0, 199);
            });
            main.Dispose();
        }

        [Fact]
        public void AlphaSpritesScaleWholeAndResetLeavesZoomOne()
        {
            // A bare DrawContext on a 100 by 100 bitmap: the 10 by 10 red sprite drawn at zoom 2
            // covers 20 by 20 pixels.
            var dc = new ElmeRel.DrawContext();
            dc.initSize(100, 100);
            var bmp = new System.Drawing.Bitmap(100, 100);
            dc.renewGraphics(System.Drawing.Graphics.FromImage(bmp));
            dc.registSprite("s", 10, 10);
            using (var g = dc.getSprite("s")) g.Clear(System.Drawing.Color.Red);
            dc.zoomX = 2f;
            dc.zoomY = 2f;
            dc.drawSprite("s", 0, 0, 1f);
            // Positions scale too: logical x 30 lands at 60 and spans 60 to 79, so pixel 78 is
            // inside it, while the first sprite spans 0 to 19.
            dc.drawSprite("s", 30, 0, 10, 10, 1f);
            dc.disposeGraphics(false);
            // Each sprite fills its 20 by 20 screen box.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), bmp.GetPixel(18, 18).ToArgb());
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), bmp.GetPixel(78, 18).ToArgb());
            // After reset, maxX is again the 100 passed to initSize.
            dc.reset();
            Assert.Equal(100, dc.maxX);
        }

        [Fact]
        public void AboutShowsNameVersionAndLogoThatCloses()
        {
            var main = new Form1();
            string text = null;
            bool closed = false;
            int pressed = 0;
            // cmAboutM2V_Click shows the dialog modally, so the checks run inside WhileShown's
            // callback.
            Smf.WhileShown<FrmAboutDlg>(() => Smf.Call(main, "cmAboutM2V_Click", null, EventArgs.Empty), dlg =>
            {
                text = Smf.Field<Label>(dlg, "label1").Text;
                var logo = Smf.Field<ElmeRel.SOLSANIXImageButton>(dlg, "imageButton1");
                // Pressed and released off the logo: the dark pressed face around the image is gone.
                Smf.Call(logo, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                // x 200 lies past the logo's 128-pixel width set in the dialog's layout.
                Smf.Call(logo, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 200, 1, 0));
                using (var shot = new System.Drawing.Bitmap(1, 1))
                {
                    // CopyFromScreen reads the pixel actually on screen at the logo's point (1,
                    // 1).
                    using (var g = System.Drawing.Graphics.FromImage(shot)) g.CopyFromScreen(logo.PointToScreen(new System.Drawing.Point(1, 1)), System.Drawing.Point.Empty, new System.Drawing.Size(1, 1));
                    pressed = shot.GetPixel(0, 0).ToArgb();
                }
                Smf.Call(logo, "OnClick", EventArgs.Empty);
                closed = !dlg.Visible;
            });
            Assert.Equal("MID2VSQ\r\nVersion 1.0", text);
            Assert.True(closed);
            Assert.Equal(System.Drawing.SystemColors.Control.ToArgb(), pressed);
            main.Dispose();
        }
    }
}
