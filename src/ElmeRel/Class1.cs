/*
 * Declares three enums of named int codes, each using -1 for NONE; none of them carries any
 * behavior.
 */
namespace ElmeRel {
	public enum FOCUSALIGN:int {
		NONE=-1,
		LEFT=0x01,
		TOP=0x02,
		RIGHT=0x03,
		BOTTOM=0x04,
		CENTER=0x08,
	}

	public enum WHEELSTATE {
		NONE=-1,
		SCROLLH=0x10,
		SCROLLV=0x20,
		ZOOMH=0x40,
		ZOOMV=0x80,
	}

	public enum DRAGSTATE {
		NONE=-1,
		GRAB=0,
		OUTOFBOUND=1,
		RANGESELECT=2,
		SCROLLBARH=3,
		SCROLLBARV=4,
		SCREENFIXED=5,
	}
}
