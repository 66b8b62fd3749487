/*
 * Builds a text of bracketed section headers and key=value lines, converts it to bytes and cuts
 * the bytes into numbered chunks. Each section class writes its header and lines into a fresh
 * buffer whenever getBytes is called, so repeated calls never accumulate output.
 * VsqMetaTextBuilder fills those sections from one track's notes and segments and joins them in a
 * fixed order. MakeVsqlHead then hands the result out piece by piece, each piece with a counter
 * prefix.
 */
using System.Text;
using MIDFileConverter.Util;
using System.Collections;

namespace MIDFileConverter.Data.Vsq {

	public abstract class AbstractVsqData {
		private const char LF = '\n';
		/// <summary>
		/// Null until clearBuff runs, so the add methods work only from addParams during getBytes.
		/// </summary>
		private StringBuilder sb;

		public abstract string getName();

		protected abstract void addParams();

		protected void clearBuff() {
			sb = new StringBuilder();
			addName(getName());
		}

		protected void addName(string s) {
			sb.Append("[").Append(s).Append("]").Append(LF);
		}

		protected void addString(string s) {
			sb.Append(s).Append(LF);
		}

		protected void addString(string nm, string vl) {
			sb.Append(nm).Append("=").Append(vl).Append(LF);
		}

		protected void addString(string nm, int vl) {
			sb.Append(nm).Append("=").Append(vl).Append(LF);
		}

		protected void addString(string nm, uint vl) {
			sb.Append(nm).Append("=").Append(vl).Append(LF);
		}

		public byte[] getBytes() {
			clearBuff();
			addParams();
			return ConvUtil.toByteArray(sb.ToString());
		}
	}

	public class VsqMaster : AbstractVsqData{
		public int preMeasure = -1;
		public const uint MEASBEATS = 480;

		public override string getName() {
			return "Master";
		}

		/// <summary>
		/// With preMeasure 4, as the builder sets it, this gives 1920 * 4 = 7680, the offset added
		/// to every note position in buildAll.
		/// </summary>
		public uint getHeadDelta() {
			return 1920 * (uint)preMeasure;
		}

		protected override void addParams() {
			addString("PreMeasure", preMeasure);
		}
	}

	public class VsqMixer : AbstractVsqData {
		public int masterFeder;
		public int masterPanpot;
		public int masterMute;
		public int outputMode;
		ArrayList alTrack;

		public VsqMixer() {
			masterFeder = 0;
			masterPanpot = 0;
			masterMute = 0;
			outputMode = 0;
			alTrack = new ArrayList();
		}

		public void addTrack(VsqTrack tr) {
			alTrack.Add(tr);
		}

		/// <summary>
		/// Copies the current master values into a new track, so set them before calling; later
		/// changes to the master fields do not reach that track.
		/// </summary>
		public void addTrackAsMaster(int solo) {
			VsqTrack tr = new VsqTrack();
			tr.feder = masterFeder;
			tr.panpot = masterPanpot;
			tr.mute = masterMute;
			tr.solo = solo;
			addTrack(tr);
		}

		public void clear() {
			alTrack.Clear();
		}

		public override string getName() {
			return "Mixer";
		}

		/// <summary>
		/// Lines per track are numbered by list order: one track from addTrackAsMaster(0) writes
		/// Tracks=1 followed by Feder0, Panpot0, Mute0 and Solo0.
		/// </summary>
		protected override void addParams() {
			addString("MasterFeder", masterFeder);
			addString("MasterPanpot", masterPanpot);
			addString("MasterMute", masterMute);
			addString("OutputMode", outputMode);
			addString("Tracks", alTrack.Count);
			for (int i = 0; i < alTrack.Count; ++i) {
				VsqTrack tr = (VsqTrack)alTrack[i];
				addString("Feder"+i, tr.feder);
				addString("Panpot"+i, tr.panpot);
				addString("Mute"+i, tr.mute);
				addString("Solo"+i, tr.solo);
			}
		}
	}

	public class VsqLirycHandle : AbstractVsqData {
		public int id;
		public string iconId;
		public string ids;
		public int original;
		public string caption;
		public int length;
		public int language;
		public int program;
		private string sPhH;
		private string sPhA;
		public EVENT_TYPE type = EVENT_TYPE.TYPE_UNDEFINED;

		public VsqLirycHandle() {
			original  = 0;
			ids = "";
			caption = "";
			language = 0;
			program = 0;
			sPhH = "a";
			sPhA = "a";
		}

		public void setPhoenic( string kana , string alpha ) {
			sPhH = kana;
			sPhA = alpha;
		}

		/// <summary>
		/// The id is zero-padded to four digits, so id 3 gives the header h#0003.
		/// </summary>
		public override string getName() {
			return "h#" + id.ToString("d4");
		}

		/// <summary>
		/// Any type other than singer or note, including the default, writes only the header. For a
		/// note, a null kana or phoneme falls back to a at write time.
		/// </summary>
		protected override void addParams() {
			switch (type) {
				case EVENT_TYPE.TYPE_SINGER:
					addString("IconID", iconId);
					addString("IDS", ids);
					addString("Original", original);
					addString("Caption", caption);
					addString("Length", length);
					addString("Language", language);
					addString("Program", program);
					break;
				case EVENT_TYPE.TYPE_ANOTE:
					addString("L0", "\"" + (sPhH == null ? "a" : sPhH) + "\",\"" + (sPhA == null ? "a" : sPhA) + "\",1.000000,0,0");
					break;
			}
		}
	}

	public class VsqCommon : AbstractVsqData {
        public string version;
        public string name;
        public string color = "181,162,123";
        public int dynamiMode = -1;
        public int playMode = -1;

        /// <summary>
        /// The constructor runs after the field initializers, so both modes start at 1, not -1.
        /// </summary>
        public VsqCommon() {
        	dynamiMode = 1;
        	playMode = 1;
        }

        public override string getName() {
        	return "Common";
        }

        protected override void addParams() {
        	addString("Version", version);
        	addString("Name", name);
        	addString("Color", color);
        	addString("DynamicsMode", dynamiMode);
        	addString("PlayMode", playMode);
        }
	}

	public class VsqMetaTextBuilder {
		private VsqCommon common;
		private VsqMaster master;
		private VsqMixer mixer;
		private VsqLirycHandle vlSing;
		public const int OFFSET_NOTE = 24;

		/* デフォルトMIDIのメタテキストを構築する */
		public VsqMetaTextBuilder() {
			master = new VsqMaster();
			master.preMeasure = 4;
			common = new VsqCommon();
			common.version = "DSB301";
			common.name ="DefaultName";
			mixer = new VsqMixer();

			vlSing = new VsqLirycHandle();
			vlSing.iconId = "$07010000";
			vlSing.ids = "";
			vlSing.length = 1;
		}

		public MakeVsqlHead buildVsqHead(ScoreDataList sd , int targetTrack) {
			MakeVsqlHead ret = new MakeVsqlHead();
			ret.init(buildAll(sd , targetTrack));
			return ret;
		}

		public byte[] buildAll(ScoreDataList sd , int targetTrack) {
			VsqEventList body = new VsqEventList();

			VsqEventItem itmSing = new VsqEventItem();
			itmSing.type = EVENT_TYPE.TYPE_SINGER;
			itmSing.id = 0;
			itmSing.childNode = vlSing;

			// The singer event sits at time 0 with id 0, so note ids start at 1; every call shares
			// the same singer handle object.
			body.clear();
			body.addEvent(0, itmSing);

			// The mixer is cleared first so repeated builds do not add extra tracks.
			mixer.clear();
			mixer.addTrackAsMaster(0);
			uint delta = master.getHeadDelta();

			TrackData td = sd.getTrack(targetTrack);
			ArrayList al = td.getNotes();
			AlignPhoneic ap = td.getPhoneic();

			common.name = td.trackName;

			for (int i = 0; i < al.Count; ++i) {
				SimpleNote sn = (SimpleNote)al[i];
				VsqEventItem itmNote = new VsqEventItem();
				itmNote.type = EVENT_TYPE.TYPE_ANOTE;
				itmNote.id = i + 1;
				itmNote.note = (int)sn.note + OFFSET_NOTE;
				itmNote.dynamics = (int)sn.velocity;
				itmNote.length = (int)sd.calcForVsq(sn.duration);
				// Kana and phoneme are looked up by note index, so the i-th sorted note takes the
				// i-th entry.
				itmNote.setPhoenic(ap.getKana(i) , ap.getPhoneic(i));
				uint tick = sn.tick;
				// Positions are converted by calcForVsq and then shifted by the head delta, so
				// with preMeasure 4 a note converted to 0 lands at 7680.
				body.addEvent(delta + sd.calcForVsq(tick), itmNote);
			}

			VsqDynamicValues[] bps = new VsqDynamicValues[8];
			bps[0] = new VsqDynamicValues(sd , delta);
			bps[0].setNameAndType("DynamicsBPList", 11u);
			bps[1] = new VsqDynamicValues(sd , delta);
			bps[1].setNameAndType("EpRResidualBPList", 17u);
			bps[2] = new VsqDynamicValues(sd , delta);
			bps[2].setNameAndType("EpRESlopeBPList", 74u);
			bps[3] = new VsqDynamicValues(sd , delta);
			bps[3].setNameAndType("EpRESlopeDepthBPList", 18u);
			bps[4] = new VsqDynamicValues(sd , delta);
			bps[4].setNameAndType("GenderFactorBPList", 19u);
			bps[5] = new VsqDynamicValues(sd , delta);
			bps[5].setNameAndType("PortamentoTimingBPList", 1u);
			bps[6] = new VsqDynamicValues(sd , delta);
			bps[6].setNameAndType("OpeningBPList", 71u);
			bps[7] = new VsqDynamicValues(sd , delta);
			bps[7].setNameAndType("PitchBendBPList",
				MIDIStatus.PITCHBEND_CHANGE);

			// Every segment of the track goes to all eight lists; only lists that end up with
			// values are written.
			for (int i = 0; i < td.countOfSegments; ++i) {
				for (int j = 0; j < bps.Length; ++j) {
					bps[j].addValue(td.getSegment(i));
				}
			}

			// Output order: Common, Master, Mixer, the event list, each event's own section, then
			// each event's child handle in the same order, then the BP lists.
			ArrayList al2 = new ArrayList();
			al2.AddRange(common.getBytes());
			al2.AddRange(master.getBytes());
			al2.AddRange(mixer.getBytes());
			al2.AddRange(body.getBytes());
			VsqEventItem[] items = body.getAllEvents();
			for (int i = 0; i < items.Length; ++i) {
				al2.AddRange(items[i].getBytes());
			}
			for (int i = 0; i < items.Length; ++i) {
				al2.AddRange(items[i].childNode.getBytes());
			}
			for (int i = 0; i < bps.Length; ++i) {
				if (bps[i].hasValues()) {
					al2.AddRange(bps[i].getBytes());
				}
			}
			return (byte[])al2.ToArray(typeof(byte));
		}

		public VsqCommon getCommon() {
			return common;
		}

		public VsqMaster getMaster() {
			return master;
		}

		public VsqMixer getMixer() {
			return mixer;
		}
	}

	public class MakeVsqlHead {
		/// <summary>
		/// Payload bytes per chunk; each chunk gets an 8-byte prefix on top.
		/// </summary>
		const int OFS = 119;
		byte[] buf;
		int count;

		public MakeVsqlHead() {

		}

		public void init(byte[] buf) {
			this.buf = buf;
			count = 0;
		}

		/// <summary>
		/// init must run first or buf is null. The chunk count is the length divided by OFS,
		/// rounded up: 250 bytes give two full chunks plus one of 12, so three calls to next.
		/// </summary>
		public bool hasMore() {
			int q = buf.Length / OFS;
			int r = buf.Length % OFS;
			q += (r > 0 ? 1 : 0);
			return (count < q);
		}

		public byte[] next() {
			int q = buf.Length / OFS;
			int r = buf.Length % OFS;
			q += (r > 0 ? 1 : 0);
			int ofs = count * OFS;
			int len = OFS;
			// The last chunk takes whatever remains, so it can be shorter than OFS.
			if (ofs + OFS > buf.Length) {
				len = buf.Length - ofs;
			}

			byte[] b = new byte[len + 8];
			// Copies the first 8 bytes of the converted prefix, DM:0000: for the first chunk,
			// ahead of the payload.
			System.Buffer.BlockCopy(ConvUtil.toByteArray("DM:" + count.ToString("d4") + ":"), 0, b, 0, 8);
			System.Buffer.BlockCopy(buf, ofs, b, 8, len);
			count++;

			return b;
		}
	}
}
