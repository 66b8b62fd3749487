/*
 * A plain struct of two int fields and a bool, with no methods.
 */
namespace MIDFileConverter {
	public struct DragState {
		public int lastX;
		public int lastY;
		public bool state;
	}
}
