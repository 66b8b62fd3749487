/*
 * Collects one track's events. Segments that AlignNotes recognizes as notes go to it, and every
 * other segment is appended to a list in arrival order. Meta events among those others update the
 * owning score's tempo and time signature and this track's name. Lyric text passes through setText
 * to a separate AlignPhoneic instance.
 */
using System;
using System.Collections;

namespace MIDFileConverter.Data
{
    public class TrackData
    {
        /// <summary>
        /// The score that receives tempo and time signature values taken from this track's meta
        /// events.
        /// </summary>
        private ScoreDataList parent;
        private int blen;
        private ArrayList alList;
        private AlignPhoneic ap;
        private AlignNotes an;
        private String tn;
        public TrackData(ScoreDataList pr)
        {
            parent = pr;
            alList = new ArrayList();
            ap = new AlignPhoneic();
            an = new AlignNotes();
        }
        public int bytelength
        {
            get
            {
                return blen;
            }
            set
            {
                blen = value;
            }
        }
        public String trackName
        {
            get{
                return tn;
            }
            set{
                tn = value;
            }
        }
        public int countOfSegments
        {
            get
            {
                return alList.Count;
            }
        }
        public DataSegment getSegment(int index)
        {
            return (DataSegment)alList[index];
        }
        public void addSegment(DataSegment ds)
        {
            // Note segments do not reach alList, so countOfSegments and getSegment see only the
            // non-note events.
            if (!an.isNote(ds))
            {
                alList.Add(ds);
                if (ds.status == MIDIStatus.META_EVENT)
                {
                    switch (ds.status.substatus)
                    {
                        // Converts microseconds per quarter note into beats per minute: 500000
                        // gives 120.
                        case 0x51: parent.tempo = (uint)(60000000L / ds.getValueAsULong()); break;
                        // Keeps a reference to the segment itself; a later 0x58 event on any track
                        // replaces it.
                        case 0x58: parent.beats = ds; break;
                        // The last 0x03 meta event in the track decides the name.
                        case 0x03: tn = ds.getValueAsString();break;
                    }
                }
            }else
            {
                an.addDataSegment(ds);
            }
        }
        public void setText(String s)
        {
            ap.setText(s);
        }
        public bool hasNotes()
        {
            return an.hasNotes();
        }
        public ArrayList getNotes()
        {
            return an.getNotes();
        }
        public AlignPhoneic getPhoneic()
        {
            return ap;
        }
    }
}
