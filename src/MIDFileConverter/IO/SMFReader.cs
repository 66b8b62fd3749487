using System;
using System.IO;
using System.Collections;
using MIDFileConverter.Util;
using MIDFileConverter.Data;

namespace MIDFileConverter.IO {
	public class SMFReader : ScoreFileReader {
		/* identification string for Validation */
		private const string ID_STRING_HD = "MThd";
		private const string ID_STRING_DT = "MTrk";

		public SMFReader() {
		}

		public override int readAll(FileStream fs) {
			ArrayList tmp = new ArrayList();
			byte[] rbuf = new byte[512];
			int allLen = 0, rln = 0;
			// The whole file is buffered first, so every later check compares against allLen.
			while((rln = fs.Read(rbuf, 0, 512)) > 0) {
				storeTo(ref tmp, rbuf, rln);
				allLen += rln;
			}
			int pos = 0;
			if(allLen < ID_STRING_HD.Length) return ERROR_NOT_MY_FILE;
			string vl = ConvUtil.fromByteArray(subbytes(ref tmp, pos, ID_STRING_HD.Length));
			if(!ID_STRING_HD.Equals(vl)) return ERROR_NOT_MY_FILE;
			// The header needs the tag, a 4-byte length and three 2-byte words.
			if(allLen < ID_STRING_HD.Length + 4 + 2 + 2 + 2) return ERROR_BROKEN_FILE;
			// Skips the 4-byte header length.
			pos += ID_STRING_HD.Length + 4;
			int smfver = subint(ref tmp, pos, 2);
			pos += 2;

			score.totalBytesLength	= allLen;
			score.smfver			= smfver;
			score.countOfTracks		= (uint)subint(ref tmp, pos, 2);	pos += 2;
			score.timebase			= (uint)subint(ref tmp, pos, 2);	pos += 2;
			for(int i = 0; i < score.countOfTracks; i++) {
				// Each track needs its tag and 4-byte length before its body can be read.
				if(allLen - pos < ID_STRING_DT.Length + 4) return ERROR_BROKEN_FILE;
				vl = ConvUtil.fromByteArray(subbytes(ref tmp, pos, ID_STRING_DT.Length));
				if(!ID_STRING_DT.Equals(vl)) return ERROR_NOT_MY_FILE;
				pos += ID_STRING_DT.Length;
				int blen = subint(ref tmp, pos, 4);
				pos += 4;
				// A negative result means the top bit was set in the 32-bit length. This line also
				// rejects a body that runs past the end of the file.
				if(blen < 0 || blen > allLen - pos) return ERROR_BROKEN_FILE;
				score.getTrack(i).bytelength = blen;

				int sp = pos;
				uint ptick = 0;
				uint rs = 0;
				// Events are read until the consumed bytes reach the declared body length.
				while(pos - sp < blen) {
					DataSegment ds = new DataSegment();
					// Delta times are relative, so they are summed into absolute ticks via ptick.
					uint tick = MIDIUtil.readDeltaTime(tmp, pos, out pos);
					if(pos < 0 || pos >= allLen) return ERROR_BROKEN_FILE;
					tick += ptick;
					ptick = tick;
					uint sb = unchecked((byte)tmp[pos]);
					// A data byte where a status is expected repeats the track's last channel status
					// (running status) and is itself that event's first data byte.
					if(sb >= 0x80 || rs == 0) pos++; else sb = rs;
					if(sb >= 0x80 && sb < 0xF0) rs = sb;
					MIDIStatus stat = MIDIStatus.whichData(sb);
					ds.ticks = tick;
					ds.status = stat;

					if(stat == MIDIStatus.META_EVENT) {
						if(allLen - pos < 2) return ERROR_BROKEN_FILE;
						// A meta event needs at least a type byte and its length, a variable-length
						// quantity of one byte or more.
						uint mtype = subuint(ref tmp, pos++, 1);
						uint mt = MIDIData.whatMetaIs(mtype);
						int mln = (int)MIDIUtil.readDeltaTime(tmp, pos, out pos);
						if(mln > allLen - pos) return ERROR_BROKEN_FILE;
						// Unrecognised meta types are skipped by their length but keep no payload.
						if(mt != uint.MaxValue) {
							stat.dataLength = mln;
							stat.substatus = mt;
							ds.setValue(tmp, pos, mln);
						}
						pos += mln;
					} else if(stat == MIDIStatus.CONTROL_CHANGE) {
						if(allLen - pos < 2) return ERROR_BROKEN_FILE;
						uint cc = subuint(ref tmp, pos++, 1);
						uint cv = MIDIData.whatCcIs(cc);
						int val = subint(ref tmp, pos++, 1);
						if(cv != uint.MaxValue) {
							stat.substatus = cv;
						}
						ds.setValue((uint)val);
					} else if(stat == null) {	/* Unknown Midi-Event */
						continue;
					} else {
						// A SysEx (F0, or F7) holds as many bytes as its length, a variable-length
						// quantity, names; other events carry the fixed data length of their status.
						if(stat == MIDIStatus.EXCLUSIVE_MSG_BEGIN || stat == MIDIStatus.EXCLUSIVE_MSG_END) stat.dataLength = (int)MIDIUtil.readDeltaTime(tmp, pos, out pos);
						if(stat.dataLength < 0 || stat.dataLength > allLen - pos) return ERROR_BROKEN_FILE;
						ds.setValue(tmp, pos, stat.dataLength);
						pos += stat.dataLength;
					}
					score.getTrack(i).addSegment(ds);
				}
			}
			return NO_ERROR;
		}
	}
}
