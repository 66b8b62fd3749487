/*
 * A plain struct with one int field, which defaults to zero.
 */
namespace MIDFileConverter {
	public struct SelectData {
		public int selectedIndex;
	}
}
