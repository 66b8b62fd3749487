/*
 * Declares an enum of event kinds and a struct of four int fields.
 */
namespace MIDFileConverter.Data.Vsq{
	public enum EVENT_TYPE{
		TYPE_UNDEFINED=-1,
		TYPE_SINGER=1,
		TYPE_ANOTE=2
	}
	/** Vsq		VsqTrack	*/
	public struct VsqTrack {
		public int feder;
		public int panpot;
		public int mute;
		public int solo;
	}
}
