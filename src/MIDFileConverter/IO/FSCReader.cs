/*
 * Reads a whole file into a byte list, then checks the "FLhd" and "FLdt" markers and returns 1 if
 * either is missing. It then takes the timebase from the header and decodes 20-byte records into
 * note-on and note-off pairs on a single track. It sets a fixed 4/4 time signature and tempo 120
 * and returns 0.
 */
using System;
using System.IO;
using System.Collections;

namespace MIDFileConverter.IO
{
    public class FSCReader : ScoreFileReader
    {
        private const String ID_STRING_HD = "FLhd";
        private const String ID_STRING_DT = "FLdt";

        public FSCReader() {}

        public override int readAll(FileStream fs)
        {
            ArrayList bytes = new ArrayList();
            byte[] buffer = new byte[512];
            int g = 0;
            int readLength = 0;
            // Reads in 512-byte chunks; g accumulates the total byte count.
            while ((readLength = fs.Read(buffer, 0, 512)) > 0)
            {
                storeTo(ref bytes, buffer, readLength);
                g += readLength;
            }

            int position = 0;
            String tmp = Util.ConvUtil.fromByteArray(subbytes(ref bytes, position, ID_STRING_HD.Length));
            if (!ID_STRING_HD.Equals(tmp)) return 1;
            position += ID_STRING_HD.Length;
            // Skips the 8 bytes between the header marker and the timebase.
            position += 8;
            // The timebase is stored low byte first: lsb 0xE0 and msb 0x01 give 480.
            uint lsb = subuint(ref bytes, position++, 1);
            uint msb = subuint(ref bytes, position++, 1);
            tmp = Util.ConvUtil.fromByteArray(subbytes(ref bytes, position, ID_STRING_DT.Length));
            if (!ID_STRING_DT.Equals(tmp)) return 1;
            position += ID_STRING_DT.Length;
            Util.MIDIUtil.endianReverse(subint(ref bytes, position, 4));
            // Together with the next line, this moves past 16 bytes to the field read below.
            position += 4;
            position += 12;
            // Gives the byte length of the note data; the out argument moves position to the first
            // record.
            uint deltaLen = Util.MIDIUtil.readDeltaTimeR(bytes, position,out position);

            // The status must be set and its dataLength fixed before setValue, which sizes the
            // array from it; the values encode 4/4 with 24 clocks and 8 thirty-seconds per beat.
            Data.DataSegment dd = new Data.DataSegment();
            dd.status = Data.MIDIStatus.META_EVENT.clone();
            dd.status.substatus = 0x58;
            dd.status.dataLength = 4; 
            dd.setValue(0, 4);
            dd.setValue(1, 2);
            dd.setValue(2, 24);
            dd.setValue(3, 8);


            score.totalBytesLength = g;
            score.tempo = 120;
            score.beats = dd;
            score.smfver = -1;
            score.countOfTracks = 1;
            score.timebase = (msb << 8) + lsb;
            // Each record is 20 bytes, so 200 bytes give 10 notes; any remainder is ignored.
            uint numData = deltaLen / 20;
            for (g = 0; g < score.countOfTracks; g++)
            {
                score.getTrack(g).bytelength = (int)deltaLen;
                score.getTrack(g).trackName = "FSCTrack1";
                for (int i = 0; i < numData; i++)
                {
                    // Record layout by offset: start at 0 and length at 8 (4 bytes each, passed
                    // through endianReverseR), note number at 12, velocity at 18; the steps
                    // 8+4+5+3 total 20.
                    uint start = Util.MIDIUtil.endianReverseR(subuint(ref bytes, position, 4));
                    position += 8;// 未知のバイトを飛ばす
                    uint length = Util.MIDIUtil.endianReverseR(subuint(ref bytes ,position, 4));
                    position += 4;// 未知のバイトを飛ばす
                    uint noteNumber = subuint(ref bytes, position, 1);
                    position += 5;// 未知のバイトを飛ばす
                    uint velocity = subuint(ref bytes, position, 1);
                    position += 3;
                    
                    Data.DataSegment dx = new Data.DataSegment();
                    dx.status = Data.MIDIStatus.NOTE_ON.clone();
                    dx.status.dataLength = 2;
                    dx.ticks = start;
                    dx.setValue(0, noteNumber);
                    dx.setValue(1, velocity);
                    // TrackData.addSegment routes these through AlignNotes rather than the plain
                    // segment list.
                    score.getTrack(g).addSegment(dx);

                    Data.DataSegment dy = new Data.DataSegment();
                    dy.status = Data.MIDIStatus.NOTE_OFF.clone();
                    dy.status.dataLength = 1;
                    // The note-off lands one tick before the next start: start 0 and length 480
                    // give 479.
                    dy.ticks = start + length - 1;
                    dy.setValue(0, noteNumber);
                    score.getTrack(g).addSegment(dy);
                }
            }
            return 0;
        }

        
    }
}
