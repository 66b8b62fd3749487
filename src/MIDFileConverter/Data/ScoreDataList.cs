/*
 * Holds score-wide values (tempo, timebase, time signature segment, format version) and a fixed
 * array of TrackData. Setting countOfTracks allocates the tracks, so it must come before getTrack,
 * addSegment or setByteLength. Tracks write tempo and beats back into this object as they receive
 * meta events.
 */
namespace MIDFileConverter.Data
{
    public class ScoreDataList
    {
        public uint tempo = 120;
        public uint channel;
        public uint program;
        public uint timebase;
        public int smfver;
        public int totalBytesLength;
        public DataSegment beats;
        private uint trk;
        private TrackData[] trackDat;

        public ScoreDataList() {}
        public TrackData getTrack(int index)
        {
            return trackDat[index];
        }
        public bool hasNotes()
        {
            if (trackDat == null || trackDat.Length<1) return false;
            bool hasNotes = false;
            // The loop ends at the first track that reports notes.
            for (int i = 0; !hasNotes && i < trackDat.Length; hasNotes = trackDat[i].hasNotes(),i++) ;
            return hasNotes;
        }
        public uint countOfTracks{
            get{
                return trk;
            }
            set{
                trk = value;
                // Setting the same count again keeps the existing tracks; any other count replaces
                // them all with empty ones.
                if (trackDat == null || trackDat.Length != value)
                {
                    trackDat = new TrackData[trk];
                    for (int i = 0; i < trk; i++)
                    {
                        trackDat[i] = new TrackData(this);
                    }
                }
            }
        }
        public void addSegment(int tracknum, uint deltatime, Data.MIDIStatus st )
        {
            DataSegment ds = new DataSegment();
            ds.ticks = deltatime;
            ds.status = st;
            trackDat[tracknum].addSegment(ds);
        }
        public void setByteLength(int tracknum,int bytelen)
        {
            trackDat[tracknum].bytelength = bytelen;
        }
        public uint calcForVsq(uint u)
        {
            // Rescales ticks to 480 per quarter note: with timebase 960, u = 960 gives 480.
            return (uint)(u * (480.0 / timebase));
        }
    }
}
