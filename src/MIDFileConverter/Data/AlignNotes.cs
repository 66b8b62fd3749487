/*
 * Turns raw note-on and note-off segments into timed notes. addDataSegment files each segment
 * under its first value in a TreeMap and drops any built list. getNotes rebuilds lazily through
 * alignSegment, which sorts each group by tick, pairs every start with the next end, and sorts the
 * notes by start tick.
 */
using System;
using System.Collections;
using MIDFileConverter.Util;

namespace MIDFileConverter.Data{

	public class AlignNotes {

		TreeMap tmNotes;
		ArrayList alSortedNotes;

		public AlignNotes() {
			tmNotes = new TreeMap();
			alSortedNotes = new ArrayList();
		}

		/// <summary>
		/// Reports only the built list, so it stays false until getNotes or alignSegment has run.
		/// </summary>
		public bool hasNotes() {
			return alSortedNotes.Count > 0;
		}

		public bool isNote( DataSegment ds ) {
			return ((ds.status == MIDIStatus.NOTE_ON) || (ds.status == MIDIStatus.NOTE_OFF));
		}

		public ArrayList getNotes() {
			if (alSortedNotes.Count < 1) {
				alignSegment();
			}

			return alSortedNotes;
		}

		public void alignSegment() {
			ComparateByTick cbt = new ComparateByTick();

			alSortedNotes.Clear();
			foreach (Object key in tmNotes.getAllKeys()) {
				uint note = (uint)key;
				ArrayList al = tmNotes[note];
				al.Sort(cbt);
				SimpleNote sn = null;
				uint ti = 0;
				for (int i = 0; i < al.Count; ++i) {
					DataSegment ds = (DataSegment)al[i];
					bool IS_BROKEN = false;
					// A note-on with velocity 0 counts as an end, and an end with no open note is
					// ignored. A second start before an end replaces the open note: on at 0, on at
					// 10, off at 20 gives one note at tick 10 lasting 10.
					if (ds.status == MIDIStatus.NOTE_ON) {
						uint nm = ds.getValue(0);
						uint v = ds.getValue(1);
						uint tick = ds.ticks;
						if (v > 0) {
							sn = new SimpleNote();
							sn.note = nm;
							sn.velocity = v;
							sn.tick = tick;
							ti = tick;
						} else {
							IS_BROKEN = true;
						}
					}
					if (IS_BROKEN || (ds.status == MIDIStatus.NOTE_OFF)) {
						if (sn != null) {
							sn.duration = ds.ticks - ti;
							alSortedNotes.Add(sn);
							ti = sn.tick;
							sn = null;
						}
					}
				}
			}

			ComparateByNoteTick cnt = new ComparateByNoteTick();
			alSortedNotes.Sort(cnt);
		}

		public void addDataSegment( DataSegment ds ) {
			if (alSortedNotes.Count > 0) {
				alSortedNotes.Clear();
			}
			uint key = ds.getValue(0);
			tmNotes.Add(key , ds);
		}
	}

	public class ComparateByTick : IComparer {
		int IComparer.Compare(object x , object y) {
			DataSegment dsx = (DataSegment)x;
			DataSegment dsy = (DataSegment)y;
			// The sort is not stable: at one tick a note's end goes before the next note's start,
			// or back-to-back notes of one pitch lose their pairing.
			if (dsx.ticks == dsy.ticks) {
				return starts(dsx) - starts(dsy);
			}
			// The unsigned difference wraps and the cast back to int restores the sign: ticks 5
			// and 10 give -5.
			return (int)(dsx.ticks - dsy.ticks);
		}

		static int starts( DataSegment ds ) {
			return (ds.status == MIDIStatus.NOTE_ON && ds.getValue(1) > 0) ? 1 : 0;
		}
	}

	public class ComparateByNoteTick : IComparer {
		int IComparer.Compare(object x , object y) {
			SimpleNote dsx = (SimpleNote)x;
			SimpleNote dsy = (SimpleNote)y;
			return (int)(dsx.tick - dsy.tick);
		}
	}
}
