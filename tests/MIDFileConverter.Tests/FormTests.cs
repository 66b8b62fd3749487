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
            Smf.WhileShown<Form1>(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null), f =>
            {
                title = f.Text;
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
            Smf.Call(main, "readMidFile", Smf.Save("mid", Smf.File(0, 480, new[] { (0u, new byte[] { 0x90, 60, 100 }), (480u, new byte[] { 0x80, 60, 0 }),
                (4320u, new byte[] { 0x90, 62, 100 }), (480u, new byte[] { 0x80, 62, 0 }) })));
            Smf.WhileShown<FrmLirycsEditor>(() => Smf.Call(main, "Form1_KeyDown", null, new KeyEventArgs(Keys.I | Keys.Control)), ed =>
            {
                var roll = Smf.Field<ElmeRel.FreewayScreen>(ed, "freewayScreen1");
                // Ctrl+End makes the last note current; it is in view already, so the view stays.
                Smf.Call(ed, "textBox1_KeyUp", null, new KeyEventArgs(Keys.End | Keys.Control));
                Assert.Equal(0, roll.DrawContext.camX);

                Smf.Call(roll, "FreewayScreen_KeyPress", roll, new KeyPressEventArgs('w'));
                var menu = Smf.Field<ContextMenuStrip>(roll, "contextMenuStrip1");
                Assert.True(menu.Visible);
                Assert.True(Smf.Field<ToolStripMenuItem>(roll, "cmWheelOp2").Checked);
                Smf.Field<ToolStripMenuItem>(roll, "cmWheelOp3").PerformClick();
                Assert.Equal(ElmeRel.WHEELSTATE.ZOOMH, roll.ViewParams.wheelmode);

                // A wheel notch now zooms horizontally, within the editor's zoom limits.
                float zoom = roll.DrawContext.zoomX;
                Smf.Call(roll, "FreewayScreen_MouseWheel", roll, new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
                Assert.InRange(roll.DrawContext.zoomX, zoom + 0.01f, roll.ViewParams.zoomMaxH);

                // The middle button grabs the roll and drags the view.
                roll.DrawContext.camX = 200;
                Smf.Call(roll, "FreewayScreen_MouseDown", roll, new MouseEventArgs(MouseButtons.Middle, 1, 100, 100, 0));
                Smf.Call(roll, "FreewayScreen_MouseMove", roll, new MouseEventArgs(MouseButtons.Middle, 0, 150, 100, 0));
                Smf.Call(roll, "FreewayScreen_MouseUp", roll, new MouseEventArgs(MouseButtons.Middle, 1, 150, 100, 0));
                Assert.InRange(roll.DrawContext.camX, 0, 199);
            });
            main.Dispose();
        }

        [Fact]
        public void AboutShowsNameVersionAndLogoThatCloses()
        {
            var main = new Form1();
            string text = null;
            bool closed = false;
            Smf.WhileShown<FrmAboutDlg>(() => Smf.Call(main, "cmAboutM2V_Click", null, EventArgs.Empty), dlg =>
            {
                text = Smf.Field<Label>(dlg, "label1").Text;
                var logo = Smf.Field<ElmeRel.SOLSANIXImageButton>(dlg, "imageButton1");
                Smf.Call(logo, "OnClick", EventArgs.Empty);
                closed = !dlg.Visible;
            });
            Assert.Equal("MID2VSQ\r\nVersion 1.0", text);
            Assert.True(closed);
            main.Dispose();
        }
    }
}
