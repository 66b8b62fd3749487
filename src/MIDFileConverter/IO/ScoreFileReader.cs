/*
 * Base for readers that load a file into the ScoreDataList made at construction. A subclass
 * implements readAll, returns one of the error codes and fills score, which getScore exposes. The
 * helpers treat an ArrayList of boxed bytes as a buffer: storeTo appends to it, subbytes copies a
 * slice and subint/subuint read big-endian integers.
 */
using System.IO;
using System.Collections;
using MIDFileConverter.Data;

namespace MIDFileConverter.IO {
	public abstract class ScoreFileReader {
		/* for Error */
		public const int NO_ERROR = 0;
		public const int ERROR_NOT_MY_FILE = 1;
		public const int ERROR_NOT_MY_VERS = 2;
		public const int ERROR_BROKEN_FILE = 3;

		protected ScoreDataList score;

		public ScoreFileReader() {
			score = new ScoreDataList();
		}

		public ScoreDataList getScore() {
			return score;
		}

		protected uint subuint(ref ArrayList al, int startpos, int length) {
			uint ret = 0;
			for(int i = 0; i < length; i++) {
				// Weights fall from high to low, so length 2 with bytes 0x01,0xE0 gives
				// 256+224=480.
				uint ten = (uint)System.Math.Pow(256, (length - 1 - i));
				uint add = unchecked((byte)al[startpos + i]);
				ret += (add * ten);
			}
			return ret;
		}

		protected int subint(ref ArrayList al, int startpos, int length) {
			int ret = 0;
			for(int i = 0; i < length; i++) {
				int ten = (int)System.Math.Pow(256, (length - 1 - i));
				int add = unchecked((byte)al[startpos + i]);
				ret += (add * ten);
			}
			return ret;
		}

		protected byte[] subbytes(ref ArrayList al, int startpos, int length) {
			byte[] ret = new byte[length];
			for(int j = 0; j < length; j++) {
				ret[j] = unchecked((byte)al[j + startpos]);
			}
			return ret;
		}

		protected void storeTo(ref ArrayList tmp, byte[] ba) {
			foreach(byte b in ba) {
				tmp.Add(b);
			}
		}
		protected void storeTo(ref ArrayList tmp, byte[] ba, int ln) {
			for(int i = 0; i < ln; i++) tmp.Add(ba[i]);
		}
		protected void storeTo(ref ArrayList tmp, int i, int ln) {
			storeTo(ref tmp, (uint)i, ln);
		}
		protected void storeTo(ref ArrayList tmp, uint v, int bytes) {
			ArrayList tm = new ArrayList();
			uint calc = v;
			// A negative count writes as few bytes as the value needs, at least one: 0 gives one
			// zero byte and 300 gives 0x01,0x2C after the reversal below. Otherwise exactly that
			// many low bytes are written.
			for(int i = 0; bytes < 0 ? (0 < calc || i == 0) : (i < bytes); calc /= 256, i++) {
				tm.Add(unchecked((byte)(calc % 256)));
			}
			for(int j = tm.Count - 1; j >= 0; j--) {
				tmp.Add(unchecked((byte)(tm[j])));
			}
			return;
		}

		public abstract int readAll(System.IO.FileStream fs);

	}

}
