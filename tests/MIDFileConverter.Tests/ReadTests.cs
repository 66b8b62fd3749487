/*
 * Reads Standard MIDI and FSC files built in memory, and checks the text dump, the notes and the
 * error codes the readers return. Smf.Open loads a file into a Form1 and returns the dump text and
 * its colour along with the score. Smf.Read and MemoryFile run a reader directly on the bytes.
 */
using System.Drawing;
using MIDFileConverter.Data;
using MIDFileConverter.IO;
using Xunit;

namespace MIDFileConverter.Tests
{
    public class ReadTests
    {
        /// <summary>
        /// Format 1 at 480 ticks per beat: a tempo track with a 3/4 time signature, and a track
        /// named Melody with two control changes and three notes.
        /// </summary>
        static readonly byte[] Song = Smf.File(1, 480,
            new[] { (0u, new byte[] { 0xFF, 0x51, 3, 0x07, 0xA1, 0x20 }), (0u, new byte[] { 0xFF, 0x58, 4, 3, 2, 24, 8 }) },
            new[] {
                (0u, new byte[] { 0xFF, 0x03, 6, (byte)'M', (byte)'e', (byte)'l', (byte)'o', (byte)'d', (byte)'y' }),
                (0u, new byte[] { 0xB0, 11, 100 }), (0u, new byte[] { 0xB0, 63, 5 }),
                (0u, new byte[] { 0x90, 60, 100 }), (480u, new byte[] { 0x80, 60, 0 }),
                // A note-on with velocity 0 ends a note; a rest of 20000 ticks takes a 3-byte delta.
                (0u, new byte[] { 0x90, 62, 90 }), (240u, new byte[] { 0x90, 62, 0 }),
                (20000u, new byte[] { 0x90, 64, 80 }), (480u, new byte[] { 0x80, 64, 0 }) });

        [Fact]
        public void OpenMidiFileDumpsHeaderNotesAndEvents()
        {
            Smf.Open("mid", Song, out string text, out Color color);
            Assert.Contains("SMFVer: 1\r\nTimebase: 480\r\nCountOfTracks: 2\r\nTempo: 120\r\n", text);
            Assert.Contains("Beats: 3/4 (clock/beats=24, 32inBeat=8)", text);
            Assert.Contains("Track Name: Melody", text);
            Assert.Contains("track:1 tick:0 duration:480 note:60(C5) velocity = 100", text);
            Assert.Contains("track:1 tick:480 duration:240 note:62(D5) velocity = 90", text);
            // The third note starts at 480 + 240 + 20000 = 20720, after the first two notes and
            // the rest.
            Assert.Contains("track:1 tick:20720 duration:480 note:64(E5) velocity = 80", text);
            // Controller 11 prints two values and the Dynamics tag; controller 63 prints no name
            // and a single value.
            Assert.Contains("track:1 tick:0 - B0 CC#0B (CC_EXPRESSION_MSB) value(len:2)=[0]100 [1]0  (Dynamics)", text);
            Assert.Contains("track:1 tick:0 - B0 CC#3F () value(len:2)=[0]5", text);
            // The three mode constants map to controller numbers 125, 126 and 127.
            Assert.Equal(new[] { 125u, 126u, 127u }, new[] { MIDIData.whatModeIs(MIDIData.MODE_OMNI_MODEON), MIDIData.whatModeIs(MIDIData.MODE_MONO_MODEON), MIDIData.whatModeIs(MIDIData.MODE_POLY_MODEON) });
            Assert.NotEqual(Color.Red, color);

            // A format 0 file holding only one control change gives a red dump, where Song's is
            // not red.
            Smf.Open("mid", Smf.File(0, 480, new[] { (0u, new byte[] { 0xB0, 7, 100 }) }), out _, out color);
            Assert.Equal(Color.Red, color);

            // A file that may only be read, here one held open elsewhere for reading alone, opens.
            string fn = Smf.Save("mid", Song);
            // The stream opened first allows others only to read, so readMidFile succeeds only by
            // opening the file for reading.
            using (new System.IO.FileStream(fn, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            using (var f = new Form1())
            {
                Smf.Call(f, "readMidFile", fn);
                Assert.Contains("Track Name: Melody", Smf.Field<System.Windows.Forms.TextBox>(f, "textBox1").Text);
            }
        }

        [Fact]
        public void OpenMidiFileWithSysExRunningStatusAndLongMeta()
        {
            // The GM reset SysEx, a track name of 200 bytes (length 81 48), and running status:
            // the events after the first note-on have no status byte, each note ends by velocity 0.
            var name = new byte[204];
            // 0x81 0x48 is a two-byte variable-length quantity: 1 × 128 + 72 = 200.
            name[0] = 0xFF; name[1] = 0x03; name[2] = 0x81; name[3] = 0x48;
            for (int i = 4; i < name.Length; i++) name[i] = (byte)'n';
            Smf.Open("mid", Smf.File(0, 480, new[] {
                (0u, new byte[] { 0xF0, 5, 0x7E, 0x7F, 9, 1, 0xF7 }), (0u, name), (0u, new byte[] { 0x90, 60, 100 }),
                (480u, new byte[] { 60, 0 }), (0u, new byte[] { 62, 100 }), (480u, new byte[] { 62, 0 }),
                (0u, new byte[] { 64, 100 }), (480u, new byte[] { 64, 0 }), (0u, new byte[] { 65, 100 }), (480u, new byte[] { 65, 0 }) }),
                out string text, out Color color);
            // The SysEx length 5 covers the four data bytes and the closing F7, and the dump lists
            // all five.
            Assert.Contains("tick:0 - F0 EXCLUSIVE_MSG_BEGIN value(len:5)=[0]126 [1]127 [2]9 [3]1 [4]247 ", text);
            Assert.Contains("Track Name: " + new string('n', 200) + "\r\n", text);
            // Under running status, the later events reuse 0x90 and velocity 0 ends each note, so
            // a note starts every 480 ticks.
            Assert.Contains("track:0 tick:0 duration:480 note:60(C5) velocity = 100", text);
            Assert.Contains("track:0 tick:480 duration:480 note:62(D5) velocity = 100", text);
            Assert.Contains("track:0 tick:960 duration:480 note:64(E5) velocity = 100", text);
            Assert.Contains("track:0 tick:1440 duration:480 note:65(F5) velocity = 100", text);
            Assert.NotEqual(Color.Red, color);
        }

        [Fact]
        public void OpenFscFileDumpsItsNotes()
        {
            // The FSC dump shows no SMF version, one track named FSCTrack1, tempo 120 and 4/4.
            Smf.Open("fsc", Smf.Fsc(96, (0, 96, 60, 100), (96, 192, 67, 90)), out string text, out Color color);
            Assert.Contains("SMFVer: * not smf *\r\nTimebase: 96\r\nCountOfTracks: 1\r\nTempo: 120\r\nBeats: 4/4", text);
            Assert.Contains("Track Name: FSCTrack1", text);
            // Each note ends one tick before start + length.
            Assert.Contains("track:0 tick:0 duration:95 note:60(C5) velocity = 100", text);
            // A duration is the length minus one: 96 gives 95, and 192 gives 191.
            Assert.Contains("track:0 tick:96 duration:191 note:67(G5) velocity = 90", text);
            Assert.NotEqual(Color.Red, color);

            // A file cut short throws out of the read; the window shows its text box again and keeps no score.
            byte[] cut = Smf.Fsc(96, (0, 96, 60, 100), (96, 192, 67, 90));
            // With 20-byte records, the last ten bytes removed fall inside the second note record.
            System.Array.Resize(ref cut, cut.Length - 10);
            using (var f = new Form1())
            {
                f.Show();
                Assert.ThrowsAny<System.Exception>(() => Smf.Call(f, "readMidFile", Smf.Save("fsc", cut)));
                Assert.True(Smf.Field<System.Windows.Forms.TextBox>(f, "textBox1").Visible);
                // The reader field sr stays null after the failed read, so no score is kept.
                Assert.Null(Smf.Field<ScoreFileReader>(f, "sr"));
            }
        }

        [Fact]
        public void SmfReaderRefusesOtherAndBrokenFiles()
        {
            var r = new SMFReader();
            // The FSC bytes count as another format. Song without its last four bytes, the
            // end-of-track event that Smf.File appends, counts as broken.
            using (var fs = new MemoryFile(Smf.Fsc(96))) Assert.Equal(ScoreFileReader.ERROR_NOT_MY_FILE, r.readAll(fs));
            byte[] cut = new byte[Song.Length - 4];
            System.Array.Copy(Song, cut, cut.Length);
            using (var fs = new MemoryFile(cut)) Assert.Equal(ScoreFileReader.ERROR_BROKEN_FILE, new SMFReader().readAll(fs));
            // The file ends inside a delta time.
            cut = new byte[] { 0x4D, 0x54, 0x68, 0x64, 0, 0, 0, 6, 0, 0, 0, 1, 1, 0xE0, 0x4D, 0x54, 0x72, 0x6B, 0, 0, 0, 1, 0x81 };
            // The track chunk holds one byte, 0x81, whose high bit says another delta byte
            // follows.
            using (var fs = new MemoryFile(cut)) Assert.Equal(ScoreFileReader.ERROR_BROKEN_FILE, new SMFReader().readAll(fs));
        }

        [Fact]
        public void NotesPairOnAndOffOfOnePitch()
        {
            // A second note-on before the note-off replaces the pending note.
            var notes = Smf.Read<SMFReader>(Smf.File(0, 480, new[] {
                (0u, new byte[] { 0x90, 60, 100 }), (100u, new byte[] { 0x90, 60, 90 }), (100u, new byte[] { 0x80, 60, 0 }),
                (100u, new byte[] { 0x80, 60, 0 }) })).getScore().getTrack(0).getNotes();
            // The note-on at 100 replaces the one at 0, and the note-off at 200 ends it, so the
            // note runs from 100 for 100 ticks; the extra note-off at 300 adds no note.
            Assert.Single(notes);
            Assert.Equal(100u, ((SimpleNote)notes[0]).tick);
            Assert.Equal(100u, ((SimpleNote)notes[0]).duration);

            // Back-to-back notes of one pitch, each ending at the tick the next one starts.
            var repeated = new (uint, byte[])[80];
            // Forty pairs, each a note-on followed by a note-off 480 ticks later, with no gap, so
            // each note ends where the next begins.
            for (int i = 0; i < 40; i++) { repeated[2 * i] = (0u, new byte[] { 0x90, 60, 100 }); repeated[2 * i + 1] = (480u, new byte[] { 0x80, 60, 0 }); }
            notes = Smf.Read<SMFReader>(Smf.File(0, 480, repeated)).getScore().getTrack(0).getNotes();
            Assert.Equal(40, notes.Count);
            Assert.All(notes.ToArray(), n => Assert.Equal(480u, ((SimpleNote)n).duration));
        }
    }
}
