/*
 * Saves a track as a VSQ file and reads it back with the SMF reader, checking the master and vocal
 * tracks and the header text. SaveAndReadBack writes through VSQWriter into a temporary file.
 * HeaderText joins the vocal track's text meta events into one string for the assertions.
 */
using System.IO;
using System.Text;
using MIDFileConverter.Data;
using MIDFileConverter.IO;
using Xunit;

namespace MIDFileConverter.Tests
{
    public class SaveTests
    {
        /// <summary>Saves the track as the save dialog does and reads the VSQ back.</summary>
        public static ScoreDataList SaveAndReadBack(ScoreDataList sd, int track)
        {
            // Saving an empty array only reserves a unique temporary path; FileMode.Create then
            // overwrites the file.
            string fn = Smf.Save("vsq", new byte[0]);
            using (var fs = new FileStream(fn, FileMode.Create)) new VSQWriter().writeVSQ(fs, sd, track);
            using (var fs = new FileStream(fn, FileMode.Open)) { var r = new SMFReader(); Assert.Equal(ScoreFileReader.NO_ERROR, r.readAll(fs)); return r.getScore(); }
        }

        /// <summary>The header text that the vocal track's DM: text events carry, joined.</summary>
        public static string HeaderText(TrackData td)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < td.countOfSegments; i++)
            {
                DataSegment ds = td.getSegment(i);
                // Each text event is joined without its first eight characters.
                if (ds.status == MIDIStatus.META_EVENT && ds.status.substatus == MIDIData.META_TEXT) sb.Append(ds.getValueAsString().Substring(8));
            }
            return sb.ToString();
        }

        [Fact]
        public void SaveWritesMasterAndVocalTrackOfTheTrackPicked()
        {
            // An unnamed track, no tempo event, and a pitch bend of +2048 (data bytes 0, 80).
            ScoreDataList sd = Smf.Open("mid", Smf.File(1, 96,
                new[] { (0u, new byte[] { 0xB0, 7, 100 }) },
                new[] { (0u, new byte[] { 0xE0, 0, 80 }), (0u, new byte[] { 0xB0, 11, 100 }), (0u, new byte[] { 0x90, 64, 100 }),
                    (96u, new byte[] { 0x80, 64, 0 }), (0u, new byte[] { 0x90, 65, 100 }), (96u, new byte[] { 0x80, 65, 0 }) }), out _, out _);

            var dlg = new FrmSelectTrack();
            int picked = -1;
            dlg.trackSelectedEventHandle += s => picked = s.selectedIndex;
            dlg.setTrackList(sd);
            // Clicking button1 raises the selection event with index 1, the track that holds the
            // notes.
            Smf.Call(dlg, "button1_Click", null, null);
            Assert.Equal(1, picked);

            // The written file carries timebase 480 and tempo 120, although the source used 96 and
            // had no tempo event.
            ScoreDataList vsq = SaveAndReadBack(sd, picked);
            Assert.Equal(2u, vsq.countOfTracks);
            Assert.Equal(480u, vsq.timebase);
            Assert.Equal(120u, vsq.tempo);
            Assert.Equal("Master Track", vsq.getTrack(0).trackName);
            TrackData voc = vsq.getTrack(1);
            Assert.Null(voc.trackName);
            // The 12 control changes of the NRPN block and the end of track all stand at 7680.
            DataSegment firstCc = null, lastCc = null;
            for (int i = 0; i < voc.countOfSegments; i++)
                if (voc.getSegment(i).status == MIDIStatus.CONTROL_CHANGE) { firstCc = firstCc ?? voc.getSegment(i); lastCc = voc.getSegment(i); }
            Assert.Equal(7680u, firstCc.ticks);
            Assert.Equal(0x63u, firstCc.status.substatus);
            Assert.Equal(7680u, lastCc.ticks);
            DataSegment eot = voc.getSegment(voc.countOfSegments - 1);
            Assert.Equal(MIDIData.META_END_OF_TRACK, eot.status.substatus);
            Assert.Equal(7680u, eot.ticks);

            string text = HeaderText(voc);
            Assert.StartsWith("[Common]\nVersion=DSB301\nName=\n", text);
            // Notes of 96 ticks at 96 per beat become 480 at 480. The first starts at 7680, which
            // is 16 beats of 480, the second at 8160, and the list ends at 8640.
            Assert.Contains("[EventList]\n0=ID#0000\n7680=ID#0001\n8160=ID#0002\n8640=EOS\n", text);
            Assert.Contains("[ID#0002]\nType=Anote\nLength=480\nNote#=89\nDynamics=100\n", text);
            Assert.Contains("[DynamicsBPList]\n7680=100\n", text);
            // The bend bytes 0 and 80 give 80 × 128 = 10240, and 10240 less the centre 8192 is
            // 2048.
            Assert.EndsWith("[PitchBendBPList]\n7680=2048\n", text);
        }
    }
}
