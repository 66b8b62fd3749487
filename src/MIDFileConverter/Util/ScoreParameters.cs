/*
 * A plain struct of three int fields, with no methods or validation.
 */
namespace MIDFileConverter.Util {
	public struct ScoreParameters{
		public int tempo;
		public int timebase;
		public int measBeats;
	}
}
