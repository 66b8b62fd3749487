/*
 * A plain struct pairing two int fields; it has no methods.
 */
namespace MIDFileConverter.IO {
	public struct MIDISignal {
		public int ticktime;
		public int signal;
	}
}
