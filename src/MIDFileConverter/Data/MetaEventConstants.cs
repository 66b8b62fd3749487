namespace MIDFileConverter.Data{
	/// <summary>
	/// Meta event type numbers that the VSQ writer uses, taken from MIDIData.
	/// </summary>
	public class MetaEventConstants{
		public const uint SEQUENCE_OR_TRACK_NAME=MIDIData.META_TRACKNAME;
		public const uint TEMPO=MIDIData.META_TEMPO;
		public const uint TIME_SIGNATURE=MIDIData.META_BEATS;
		public const uint TEXT=MIDIData.META_TEXT;
	}
}
