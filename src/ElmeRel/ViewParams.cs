/*
 * Holds the settings of a view (drag and wheel modes, wheel step sizes, zoom limits, scroll bar
 * use and width, cursor and several flags) and keeps the held DrawContext's outer size and camera
 * size consistent. The outer width equals the camera width plus the bar width when the horizontal
 * bar is on, and the outer height likewise with the vertical bar. Setting either side of a pair
 * recomputes the other. Changing the bar width or toggling a bar reapplies the current outer size,
 * so the camera size follows.
 */
using System.Windows.Forms;

namespace ElmeRel {
	public class ViewParams {

		/// <summary>
        /// 垂直スクロールバーを使うかどうかが，明示されているかどうか．
		/// </summary>
		private bool bVScrollbar = false;
		/// <summary>
		/// 水平スクロールバーを使うかどうかが，明示されているかどうか．
		/// </summary>
		private bool bHScrollbar = false;
		private bool userbdrg = false;
		/// <summary>
		/// ドラッグモード
		/// </summary>
		private DRAGSTATE drmode = DRAGSTATE.OUTOFBOUND;
		/// <summary>
		/// ホイールモード
		/// </summary>
		private WHEELSTATE whmode = WHEELSTATE.SCROLLV;
		private bool buseWhMenu = true;
		private char chWhTrig = (char)' ';
		private bool bclr = true;
		private bool recov = true;
		private bool rengauto = true;
		// GridFitの為の用意(今は使わない)
		int selgridx;
		int selgridy;
		// ホイールによる移動量
		private int whdlth = 480;
		private int whdltv = 480;
		// カーソル画像
		private Cursor crsr;
		private DrawContext drcon;
		// ズーム率
		private float zmminh = 0.1f;
		private float zmmaxh = 1.0f;
		private float zmminv = 0.1f;
		private float zmmaxv = 1.0f;
		// スクロールバーの幅
		private int scbarw = 10;

		/// <summary>
		/// Keeps the given DrawContext; every size property below reads and writes this context.
		/// </summary>
		public ViewParams( ref DrawContext dc ) {
			drcon = dc;
		}

		public DRAGSTATE dragmode {
			get {
				return drmode;
			}
			set {
				drmode = value;
			}
		}

		/// <summary>
		/// Setting the outer width derives the camera width: with the horizontal bar on and a bar
		/// width of 10, a width of 500 gives a camera width of 490.
		/// </summary>
		public int width {
			get {
				return drcon.width;
			}
			set {
				drcon.width = value;
				drcon.camW = value - ((this.bHScrollbar == true) ? scbarw : 0);
			}
		}

		public int height {
			get {
				return drcon.height;
			}
			set {
				drcon.height = value;
				drcon.camH = value - ((this.bVScrollbar == true) ? scbarw : 0);
			}
		}

		/// <summary>
		/// Inverse of width: a camera width of 490 with the horizontal bar on and a bar width of 10
		/// gives an outer width of 500.
		/// </summary>
		public int cameraWidth {
			get {
				return drcon.camW;
			}
			set {
				drcon.camW = value;
				drcon.width = value + ((this.bHScrollbar == true) ? scbarw : 0);
			}
		}

		public int cameraHeight {
			get {
				return drcon.camH;
			}
			set {
				drcon.camH = value;
				drcon.height = value + ((this.bVScrollbar == true) ? scbarw : 0);
			}
		}

		/// <summary>
		/// Both outer sizes are assigned to themselves so each camera size is recomputed with the
		/// new bar width; e.g. width 500 with the horizontal bar on and the bar width changed to 16
		/// gives camera width 484.
		/// </summary>
		public int scrollBarWidth {
			get {
				return scbarw;
			}
			set {
				scbarw = value;
				this.width = drcon.width;
				this.height = drcon.height;
			}
		}

		/// <summary>
		/// The flag is stored first, so reassigning the width recomputes the camera width with or
		/// without the bar.
		/// </summary>
		public bool useHScrollBar {
			get {
				return bHScrollbar;
			}
			set {
				bHScrollbar = value;
				this.width = drcon.width;
			}
		}

		public bool useVScrollBar {
			get {
				return bVScrollbar;
			}
			set {
				bVScrollbar = value;
				this.height = drcon.height;
			}
		}

		public WHEELSTATE wheelmode {
			get {
				return whmode;
			}
			set {
				whmode = value;
			}
		}

		public bool useWheelMenu {
			get {
				return buseWhMenu;
			}
			set {
				this.buseWhMenu = value;
			}
		}

		public char wheelMenuTrigger {
			get {
				return this.chWhTrig;
			}
			set {
				this.chWhTrig = value;
			}
		}

		public int wheelDeltaH {
			get {
				return whdlth;
			}
			set {
				whdlth = value;
			}
		}

		public int wheelDeltaV {
			get {
				return whdltv;
			}
			set {
				whdltv = value;
			}
		}

		public float zoomMinH {
			get {
				return zmminh;
			}
			set {
				zmminh = value;
			}
		}

		/// <summary>
		/// Values above 1 are cut to 1.0; lower values, zero and negatives included, are kept as
		/// given, and the value is not compared with zoomMinH.
		/// </summary>
		public float zoomMaxH {
			get {
				return zmmaxh;
			}
			set {
				if( value > 1 ) {
					zmmaxh = 1.0f;
				} else {
					zmmaxh = value;
				}
			}
		}

		public float zoomMinV {
			get {
				return zmminv;
			}
			set {
				zmminv = value;
			}
		}

		public float zoomMaxV {
			get {
				return zmmaxv;
			}
			set {
				if( value > 1 ) {
					zmmaxv = 1.0f;
				} else {
					zmmaxv = value;
				}
			}
		}

		public Cursor cursor {
			get {
				return this.crsr;
			}
			set {
				this.crsr = value;
			}
		}

		public bool beforeClear {
			get {
				return this.bclr;
			}
			set {
				this.bclr = value;
			}
		}

		public bool recover {
			get {
				return this.recov;
			}
			set {
				this.recov = value;
			}
		}

		public bool useRightButtonDrag {
			get {
				return this.userbdrg;
			}
			set {
				this.userbdrg = value;
			}
		}

		public bool useAutoRangeSelect {
			get {
				return this.rengauto;
			}
			set {
				this.rengauto = value;
			}
		}

		public int selectionGridX {
			get {
				return this.selgridx;
			}
			set {
				this.selgridx = value;
			}
		}

		public int selectionGridY {
			get {
				return this.selgridy;
			}
			set {
				this.selgridy = value;
			}
		}

	}
}
