/*
 * Builds a two-track MIDI file for VOCALOID1 in memory and writes it to a FileStream. The first
 * track is a master track with a name, tempo and time signature; the second is made from the
 * chosen score track. That second track holds the track name, VsqMetaTextBuilder's text chunks
 * when the track has notes, and a block of control changes placed at the builder's head delta. The
 * storeTo overloads append big-endian bytes, and deltaTo turns absolute ticks into deltas through
 * the running written field, which writeVSQ resets on each call.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using MIDFileConverter.Data;
using MIDFileConverter.Data.Vsq;
using MIDFileConverter.Util;

namespace MIDFileConverter.IO
{
    public class VSQWriter
    {
        const uint NOVL = 0xFFFFFFFF;
        private uint headdlt = 0;
        private uint written = 0;

        public VSQWriter()
        {
        }

        public void writeVSQ(FileStream fs,ScoreDataList sd,int targetTrack)
        {
            //vocaloid1のため1に短縮
            sd.smfver = 1;

            List<Byte> master = new List<Byte>();//VSQHead
            storeTo(ref master, 0x4D546864U, 4);
            storeTo(ref master, 6, 4);
            storeTo(ref master, (uint)sd.smfver, 2);
            storeTo(ref master, 2, 2); //trackNum
            // Every tick below is rescaled to 480 a beat (calcForVsq), so the header says 480.
            storeTo(ref master, VsqMaster.MEASBEATS, 2);

            //Master Track 作成
            storeTo(ref master, 0x4D54726BU, 4);
            // The master track's byte count, tallied from the events below: name 4 + 12, tempo 4 +
            // 3, time signature 4 + 4 and end 4, giving 35. Changing any of those events means
            // changing this value too.
            storeTo(ref master, 0x23/*35*/, 4);

            //MetaEvent From Tempo
            storeTo(ref master, MIDIStatus.META_EVENT.statusByte << 16 | (MetaEventConstants.SEQUENCE_OR_TRACK_NAME << 8) | 12, 4);
            // The event header before this is one uint written as four bytes with a top byte of 0,
            // which serves as the event's zero delta; the 12 in it matches the 12 characters of
            // this name.
            storeTo(ref master, MIDFileConverter.Util.ConvUtil.toByteArray("Master Track"));
            storeTo(ref master, MIDIStatus.META_EVENT.statusByte << 16 | (MetaEventConstants.TEMPO << 8) | 3, 4);
            // Tempo is written as microseconds per beat in three bytes: a tempo of 120 gives
            // 60000000 / 120 = 500000, and a tempo of 0 throws DivideByZeroException.
            storeTo(ref master, 60000000 / sd.tempo, 3);

            //MetaEventから拍子情報
            uint beatDat = (uint)((sd.beats != null) ? sd.beats.getValueAsULong() : 0x04021808);
            storeTo(ref master, MIDIStatus.META_EVENT.statusByte << 16 | (MetaEventConstants.TIME_SIGNATURE << 8) | 4, 4);
            storeTo(ref master, beatDat, 4);
            storeTo(ref master, 0x00FF2F00U, 4);

            //VSQ本データ作成
            TrackData vsqTrack = sd.getTrack(targetTrack);
            // A null track name gives an empty array, so the name event is written with length 0.
            byte[] trackName = MIDFileConverter.Util.ConvUtil.toByteArray(vsqTrack.trackName) ?? new byte[0];

            List<Byte> body = new List<Byte>();
            storeTo(ref body, (MIDIStatus.META_EVENT.statusByte << 16) | (MetaEventConstants.SEQUENCE_OR_TRACK_NAME << 8) | (uint)trackName.Length, 4);
            storeTo(ref body, trackName);

            VsqMetaTextBuilder vmtb = new VsqMetaTextBuilder();
            MakeVsqlHead vsqhead = vmtb.buildVsqHead(sd, targetTrack);
            // headdlt must be read before storeVocDataTo runs, since the control block stands at
            // headdlt + calcForVsq(tk); the events before it are at tick 0.
            headdlt = vmtb.getMaster().getHeadDelta();
            // written restarts at 0 on each call, so the control block's first delta is the whole
            // of headdlt + calcForVsq(0).
            written = 0;


            ArrayList notes = vsqTrack.getNotes();
            // Text events are written only for a track with notes, each with zero delta, so the
            // control block after them still counts from tick 0.
            if ((notes != null) && (notes.Count > 0))
            {
                while (vsqhead.hasMore())
                {
                    byte[] buf = vsqhead.next();
                    storeTo(ref body, (MIDIStatus.META_EVENT.statusByte << 16) | MetaEventConstants.TEXT << 8 | (uint)buf.Length, 4);
                    storeTo(ref body, buf);
                }
            }
            // All four blocks stand at the same tick, so only the first event carries a delta and
            // the rest carry 0. With NOVL parts skipped, the controller/value pairs are 63 60, 62
            // 00, 06 00, 26 00; then 62 01, 06 00, 26 00; then 62 02, 06 00; then 63 53, 62 02, 06
            // 00.
            storeVocDataTo(ref body, sd, 0, 0x60, 0x00, 0x00, 0x00);
            storeVocDataTo(ref body, sd, 0, NOVL, 0x01, 0x00, 0x00);
            storeVocDataTo(ref body, sd, 0, NOVL, 0x02, 0x00, NOVL);
            storeVocDataTo(ref body, sd, 0, 0x53/*83*/, 0x02, 0x00, NOVL);

            storeTo(ref body, 0x00FF2F00U, 4);

            storeTo(ref master, 0x4D54726BU, 4);
            storeTo(ref master, (uint)body.Count, 4);
            storeTo(ref master, ref body);

            // Bytes go to the stream one at a time; the stream is neither flushed nor closed here.
            foreach (byte every in master)
            {
                fs.WriteByte(every);
            }
        }

        /// <summary>
        /// Emits an NRPN-style sequence: CC 0x63 (MSB), 0x62 (LSB), 0x06 and 0x26 for data. Any
        /// argument equal to NOVL is left out. All stand at the block's tick, so only the first
        /// event of the block carries a delta.
        /// </summary>
        private void storeVocDataTo(ref List<Byte> al, ScoreDataList sd, uint tk, uint nmsb, uint nlsb, uint dmsb, uint dlsb)
        {
            if (nmsb != NOVL)
            {
                // A bytes argument of -1 makes storeTo write only as many bytes as calcDeltaTime's
                // result needs, and at least one.
                storeTo(ref al, MIDIUtil.calcDeltaTime(deltaTo(headdlt + sd.calcForVsq(tk))), -1);
                storeTo(ref al, (MIDIStatus.CONTROL_CHANGE.statusByte << 16) | (0x63 << 8) + (uint)nmsb, 3);
            }
            if (nlsb != NOVL)
            {
                storeTo(ref al, MIDIUtil.calcDeltaTime(deltaTo(headdlt + sd.calcForVsq(tk))), -1);
                storeTo(ref al, (MIDIStatus.CONTROL_CHANGE.statusByte << 16) | (0x62 << 8) + (uint)nlsb, 3);
            }
            if (dmsb != NOVL)
            {
                storeTo(ref al, MIDIUtil.calcDeltaTime(deltaTo(headdlt + sd.calcForVsq(tk))), -1);
                storeTo(ref al, (MIDIStatus.CONTROL_CHANGE.statusByte << 16) | (0x06 << 8) + (uint)dmsb, 3);
            }
            if (dlsb != NOVL)
            {
                storeTo(ref al, MIDIUtil.calcDeltaTime(deltaTo(headdlt + sd.calcForVsq(tk))), -1);
                storeTo(ref al, (MIDIStatus.CONTROL_CHANGE.statusByte << 16) | (0x26 << 8) + dlsb, 3);
            }
        }

        /// <summary>
        /// The delta time from the last event written to tick, which becomes the last.
        /// </summary>
        private uint deltaTo(uint tick)
        {
            // Ticks must not go down between calls, because the difference is unsigned; a repeated
            // tick gives 0.
            uint dlt = tick - written;
            written = tick;
            return dlt;
        }

        private void storeTo(ref List<Byte> al, ref List<Byte> tmp)
        {
            for (int i = 0; i < tmp.Count; i++)
            {
                storeTo(ref al, tmp[i], 1);
            }
        }

        private void storeTo(ref List<Byte> al, byte[] ba)
        {
            for (int i = 0; i < ba.Length; i++)
            {
                storeTo(ref al, ba[i], 1);
            }
        }

        /// <summary>
        /// Writes the low bytes of v, most significant first. With bytes 4, v = 6 gives 00 00 00
        /// 06; with bytes -1, 0x0183 gives 01 83 and 0 gives a single 00; a count smaller than the
        /// value needs drops the high bytes.
        /// </summary>
        private void storeTo(ref List<Byte> tmp, uint v, int bytes)
        {
            List<Byte> memory = new List<Byte>();
            uint t = v;
            for (int i = 0; i < bytes || (bytes < 0 && (t > 0 || i == 0)); i++, t /= 256)
            {
                memory.Add((byte)(t % 256));
            }
            for (int i = memory.Count - 1; i >= 0; i--)
            {
                tmp.Add(memory[i]);
            }
        }

    }
}
