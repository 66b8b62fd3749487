/*
 * One paired note: start tick, length, pitch and velocity.
 */
namespace MIDFileConverter.Data{
	public class SimpleNote {
		public uint tick;
		public uint duration;
		public uint note;
		public uint velocity;
	}
}
