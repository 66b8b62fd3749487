using System;
using System.Windows.Forms;

namespace ElmeRel
{
	/// <summary>
	/// View settings that also keep the DrawContext's total and camera sizes consistent, with the
	/// camera smaller by the scroll bar width where a bar is in use.
	/// </summary>
	public class ViewParams
	{

		/// <summary>
        /// 垂直スクロールバーを使うかどうかが，明示されているかどうか．
		/// </summary>
		private Boolean bVScrollbar = false;
		/// <summary>
		/// 水平スクロールバーを使うかどうかが，明示されているかどうか．
		/// </summary>
		private Boolean bHScrollbar = false;
		private Boolean userbdrg = false;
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
		/// The stored context is the caller's object, so the size setters write through to it.
		/// </summary>
		public ViewParams( ref DrawContext dc )
		{
			drcon = dc;
		}

		public DRAGSTATE dragmode
		{
			set
			{
				this.drmode = value;
			}
			get
			{
				return this.drmode;
			}
		}

		public int width
		{
			set
			{
				this.drcon.width = value;
				// Example: width 500 with a horizontal bar and bar width 10 gives a camera width
				// of 490.
				this.drcon.camW = value - ((this.bHScrollbar == true) ? this.scbarw : 0);
			}
			get
			{
				return this.drcon.width;
			}
		}

		public int height
		{
			set
			{
				this.drcon.height = value;
				this.drcon.camH = value - ((this.bVScrollbar == true) ? this.scbarw : 0);
			}
			get
			{
				return this.drcon.height;
			}
		}

		public int cameraWidth
		{
			set
			{
				this.drcon.camW = value;
				// Inverse of width: the total width is the camera width plus the bar width when
				// the horizontal bar is on.
				this.drcon.width = value + ((this.bHScrollbar == true) ? this.scbarw : 0);
			}
			get
			{
				return this.drcon.camW;
			}
		}

		public int cameraHeight
		{
			set
			{
				this.drcon.camH = value;
				this.drcon.height = value + ((this.bVScrollbar == true) ? this.scbarw : 0);
			}
			get
			{
				return this.drcon.camH;
			}
		}

		public int scrollBarWidth
		{
			set
			{
				this.scbarw = value;
				// Reassigning the existing sizes makes both camera sizes reflect the new bar
				// width.
				this.width = this.drcon.width;
				this.height = this.drcon.height;
			}
			get
			{
				return this.scbarw;
			}
		}

		public bool useHScrollBar
		{
			set
			{
				this.bHScrollbar = value;
				// Reapplying the width recomputes the camera width for the changed bar flag.
				this.width = this.drcon.width;
			}
			get
			{
				return this.bHScrollbar;
			}
		}

		public bool useVScrollBar
		{
			set
			{
				this.bVScrollbar = value;
				// Reapplying the height recomputes the camera height for the changed bar flag.
				this.height = this.drcon.height;
			}
			get
			{
				return this.bVScrollbar;
			}
		}

		public WHEELSTATE wheelmode
		{
			set
			{
				this.whmode = value;
			}
			get
			{
				return this.whmode;
			}
		}

		public bool useWheelMenu {
			set {
				this.buseWhMenu = value;
			}
			get {
				return this.buseWhMenu;
			}
		}

		public char wheelMenuTrigger {
			set {
				this.chWhTrig = value;
			}
			get {
				return this.chWhTrig;
			}
		}

		public int wheelDeltaH
		{
			set
			{
				this.whdlth = value;
			}
			get
			{
				return this.whdlth;
			}
		}

		public int wheelDeltaV
		{
			set
			{
				this.whdltv = value;
			}
			get
			{
				return this.whdltv;
			}
		}

		public float zoomMinH
		{
			set
			{
				this.zmminh = value;
			}
			get
			{
				return this.zmminh;
			}
		}

		public float zoomMaxH
		{
			set
			{
				// Anything above 1 is stored as 1.0; the minimum is not consulted.
				if (value > 1)
				{
					this.zmmaxh = 1.0f;
				}
				else
				{
					this.zmmaxh = value;
				}
			}
			get
			{
				return this.zmmaxh;
			}
		}

		public float zoomMinV
		{
			set
			{
				this.zmminv = value;
			}
			get
			{
				return this.zmminv;
			}
		}

		public float zoomMaxV
		{
			set
			{
				// Anything above 1 is stored as 1.0; the minimum is not consulted.
				if (value > 1)
				{
					this.zmmaxv = 1.0f;
				}
				else
				{
					this.zmmaxv = value;
				}
			}
			get
			{
				return this.zmmaxv;
			}
		}

		public Cursor cursor
		{
			set
			{
				this.crsr = value;
			}
			get
			{
				return this.crsr;
			}
		}

		public bool beforeClear
		{
			set
			{
				this.bclr = value;
			}
			get
			{
				return this.bclr;
			}
		}

		public bool recover
		{
			set
			{
				this.recov = value;
			}
			get
			{
				return this.recov;
			}
		}

		public bool useRightButtonDrag
		{
			set
			{
				this.userbdrg = value;
			}
			get
			{
				return this.userbdrg;
			}
		}

		public bool useAutoRangeSelect {
			set {
				this.rengauto = value;
			}
			get
			{
				return this.rengauto;
			}
		}

		public int selectionGridX
		{
			set
			{
				this.selgridx = value;
			}
			get
			{
				return this.selgridx;
			}
		}

		public int selectionGridY
		{
			set
			{
				this.selgridy = value;
			}
			get
			{
				return this.selgridy;
			}
		}

	}
}
