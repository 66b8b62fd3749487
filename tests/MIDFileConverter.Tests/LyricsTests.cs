/*
 * Checks how lyrics split into per-note syllables and phonetic symbols, and how they pass through
 * the track dialog, the lyrics editor and the header text built for the vocal track. AlignPhoneic
 * is tested on its own, while the dialogs are driven through their private handlers. Smf.Open
 * loads ThreeNotes in a Form1 and gives back a score whose second track holds three one-beat
 * notes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using MIDFileConverter.Data;
using MIDFileConverter.Data.Vsq;
using Xunit;

namespace MIDFileConverter.Tests
{
    public class LyricsTests
    {
        // Three notes, 60, 62 and 64, of a beat each; ThreeNotes holds them in its second track.
        static readonly (uint, byte[])[] ThreeNotesTrack = { (0u, new byte[] { 0x90, 60, 100 }), (480u, new byte[] { 0x80, 60, 0 }),
            (0u, new byte[] { 0x90, 62, 100 }), (480u, new byte[] { 0x80, 62, 0 }), (0u, new byte[] { 0x90, 64, 100 }), (480u, new byte[] { 0x80, 64, 0 }) };
        static readonly byte[] ThreeNotes = Smf.File(1, 480, new[] { (0u, new byte[] { 0xFF, 0x51, 3, 0x07, 0xA1, 0x20 }) }, ThreeNotesTrack);

        [Fact]
        public void SyllablesJoinSmallKanaAndDropBlanks()
        {
            var ap = new AlignPhoneic();
            // The spaces, the full-width space and the line break are dropped. The small ゃ and ァ
            // join the kana before them, while ー stays a syllable of its own.
            ap.setText("きゃ りー\r\nファ　お");
            Assert.Equal(new[] { "きゃ", "り", "ー", "ファ", "お" }, new[] { ap.getKana(0), ap.getKana(1), ap.getKana(2), ap.getKana(3), ap.getKana(4) });
            Assert.Equal("きゃりーファお", ap.getText());
            Assert.Null(ap.getKana(5));
            // setText(null) runs trimSize(0) before its null check, so it clears every syllable.
            ap.setText(null);
            Assert.Equal(0, ap.countOfChars());
        }

        [Fact]
        public void SetTextAtPositionKeepsTheHeadAndTrimSizeFitsTheLength()
        {
            var ap = new AlignPhoneic();
            ap.setText("あいう");
            ap.setText(1, "かき");
            Assert.Equal("あかき", ap.getText());
            // Past the end the gap is filled with x; a small kana there does not join a kept syllable.
            ap.setText(5, "ゃさ");
            Assert.Equal("あかきxxゃさ", ap.getText());
            Assert.Equal(7, ap.countOfChars());
            ap.trimSize(2);
            Assert.Equal("あか", ap.getText());
            ap.trimSize(4);
            Assert.Equal("あかxx", ap.getText());
        }

        [Fact]
        public void PhoneticSymbolsFromHiraganaAndKatakana()
        {
            var ap = new AlignPhoneic();
            // シャ is shifted down by 0x60 to しゃ. ヴ becomes a hiragana with no row and ー lies
            // outside the katakana range, so both give null. Index 6 is past the six syllables and
            // gives null too.
            ap.setText("かしゃシャふぃヴー");
            Assert.Equal(new[] { "k a", "S a", "S a", "p\\' i", null, null, null },
                new[] { ap.getPhoneic(0), ap.getPhoneic(1), ap.getPhoneic(2), ap.getPhoneic(3), ap.getPhoneic(4), ap.getPhoneic(5), ap.getPhoneic(6) });
        }

        [Fact]
        public void LyricsTypedInTheTrackDialogReachTheVsqHeader()
        {
            ScoreDataList sd = Smf.Open("mid", ThreeNotes, out _, out _);
            var dlg = new FrmSelectTrack();
            int picked = -1;
            dlg.trackSelectedEventHandle += s => picked = s.selectedIndex;
            dlg.setTrackList(sd);
            Smf.Field<CheckBox>(dlg, "checkBox1").Checked = true;
            Smf.Field<TextBox>(dlg, "textBox1").Text = "か しゃ";
            // The lost-focus handler reads the typed text back, and the label then reports two
            // syllables in use.
            Smf.Call(dlg, "textBox1_LostFocus", null, EventArgs.Empty);
            Assert.Equal("4 (使用音数：2)", Smf.Field<Label>(dlg, "label4").Text);
            Smf.Call(dlg, "button1_Click", null, EventArgs.Empty);
            Assert.Equal(1, picked);

            // buildAll returns bytes in the system's default encoding. Each note gets an h#
            // section, and the third note, which has no syllable, gets "a" as both lyric and
            // symbol.
            string text = Encoding.Default.GetString(new VsqMetaTextBuilder().buildAll(sd, picked));
            Assert.Contains("[h#0001]\nL0=\"か\",\"k a\",1.000000,0,0\n[h#0002]\nL0=\"しゃ\",\"S a\",1.000000,0,0\n[h#0003]\nL0=\"a\",\"a\",1.000000,0,0\n", text);

            // Saved with lyric entry off, the track keeps no lyrics.
            dlg = new FrmSelectTrack();
            dlg.setTrackList(sd);
            Smf.Call(dlg, "button1_Click", null, EventArgs.Empty);
            Assert.Equal(0, sd.getTrack(1).getPhoneic().countOfChars());
        }

        [Fact]
        public void LyricsEditorSwitchesTrackAndCopiesNoLyricsAsNothing()
        {
            var main = new Form1();
            Smf.Call(main, "readMidFile", Smf.Save("mid", Smf.File(1, 480,
                ThreeNotesTrack, new[] { (0u, new byte[] { 0x90, 67, 100 }), (480u, new byte[] { 0x80, 67, 0 }) })));
            // The clipboard is seeded with z, so the final check can show whether anything was
            // copied over it.
            Clipboard.SetText("z");
            Smf.WhileShown<FrmLirycsEditor>(() => Smf.Call(main, "Form1_KeyDown", null, new KeyEventArgs(Keys.I | Keys.Control)), ed =>
            {
                TextBox tb = Smf.Field<TextBox>(ed, "textBox1");
                Smf.Call(ed, "textBox1_KeyUp", tb, new KeyEventArgs(Keys.End | Keys.Control));
                // The second track has one note: it becomes the current one.
                Smf.Field<ComboBox>(ed, "comboBox1").SelectedIndex = 1;
                Smf.Call(ed, "textBox1_KeyUp", tb, new KeyEventArgs(Keys.Left | Keys.Control));
                // Ctrl+C on this track, which has no lyrics, leaves the clipboard as it was.
                Smf.Call(ed, "freewayScreen1_KeyDown", null, new KeyEventArgs(Keys.C | Keys.Control));
                Smf.Call(ed, "button2_Click", null, EventArgs.Empty);
            });
            Assert.Equal("z", Clipboard.GetText());
            main.Dispose();
        }

        [Fact]
        public void LyricsEditorEditsFromTheCurrentNoteAndHandsTheLyricsBack()
        {
            ScoreDataList sd = Smf.Open("mid", ThreeNotes, out _, out _);
            var dlg = new FrmSelectTrack();
            dlg.setTrackList(sd);
            Smf.Field<CheckBox>(dlg, "checkBox1").Checked = true;
            // The editor opens from label5 with these three syllables, one for each note of track
            // 1.
            Smf.Field<TextBox>(dlg, "textBox1").Text = "あいう";
            string shown = null, moved = null;
            bool[] dragged = null;
            Smf.WhileShown<FrmLirycsEditor>(() => Smf.Call(dlg, "label5_Click", null, EventArgs.Empty), ed =>
            {
                TextBox tb = Smf.Field<TextBox>(ed, "textBox1");
                shown = tb.Text;
                // Ctrl+Right makes the second note current, and the text box then shows only the
                // syllables from that note on.
                Smf.Call(ed, "textBox1_KeyUp", tb, new KeyEventArgs(Keys.Right | Keys.Control));
                moved = tb.Text;
                tb.Text = "かきくけ";
                // Enter writes "かきくけ" from the second note on, after "あ"; the copy that follows
                // yields "あかき", one syllable for each of the three notes.
                Smf.Call(ed, "textBox1_KeyUp", tb, new KeyEventArgs(Keys.Enter));
                // Ctrl+A and Ctrl+C copy all notes' syllables; Ctrl+V pastes them at the current note.
                Control roll = Smf.Field<Control>(ed, "freewayScreen1");
                Smf.Call(ed, "freewayScreen1_KeyDown", roll, new KeyEventArgs(Keys.A | Keys.Control));
                Smf.Call(ed, "freewayScreen1_KeyDown", roll, new KeyEventArgs(Keys.C | Keys.Control));
                Assert.Equal("あかき", Clipboard.GetText());
                Smf.Call(ed, "textBox1_KeyUp", tb, new KeyEventArgs(Keys.Right | Keys.Control));
                // The paste lands at the third note: "あか" stays and "あかき" follows, giving five
                // syllables for three notes.
                Smf.Call(ed, "freewayScreen1_KeyDown", roll, new KeyEventArgs(Keys.V | Keys.Control));
                Assert.Equal("あかあかき", sd.getTrack(1).getPhoneic().getText());
                // A drag along the second note's row, within its beat, selects it alone.
                int head = ((ElmeRel.FreewayScreen)roll).DrawContext.convertToLogicalPointX(58);
                int row = (119 - 62) * 14 + 12 + 5;
                // dstate is set by reflection, so selectNote sees a drag already under way from
                // lastX.
                typeof(FrmLirycsEditor).GetField("dstate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(ed, new DragState { lastX = head + 500, lastY = row, state = true });
                ed.selectNote(new ElmeRel.FreewayScreenActionEvent(0) { X = head + 600, Y = row });
                dragged = Smf.Field<bool[]>(ed, "blSel");
                Smf.Call(ed, "button2_Click", null, EventArgs.Empty);
            });
            Assert.Equal("あいう", shown);
            Assert.Equal("いう", moved);
            Assert.Equal(new[] { false, true, false }, dragged);
            // Closing fits the lyrics to the three notes, and the track dialog reloads them.
            Assert.Equal("あかあ", Smf.Field<TextBox>(dlg, "textBox1").Text);
        }
    }
}
