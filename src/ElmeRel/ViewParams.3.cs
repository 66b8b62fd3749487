using System.Windows.Forms;

namespace ElmeRel {
        /// <summary>
        /// View settings for the editor. The total size and the camera size in the DrawContext are
        /// tied together: the camera size is the total minus the scroll bar width on each axis
        /// whose bar is enabled.
        /// </summary>
        public class ViewParams {

                /// <summary>
                /// 垂直スクロールバーを使うかどうかが，明示されているかどうか．
                /// </summary>
                private bool bVScrollbar = false;
                /// <summary>
                /// 水平スクロールバーを使うかどうかが，明示されているかどうか．
                /// </summary>
                private bool bHScrollbar = false;
                /// <summary>
                /// Whether dragging with the right button is enabled; off by default.
                /// </summary>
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
                /// <summary>
                /// Key character for the wheel menu; a space by default.
                /// </summary>
                private char chWhTrig = (char)' ';
                private bool bclr = true;
                private bool recov = true;
                private bool rengauto = true;
                // GridFitの為の用意(今は使わない)
                int selgridx;
                int selgridy;
                // ホイールによる移動量
                private int whdlth = 480;
                /// <summary>
                /// Wheel step in each direction, 480 by default for both.
                /// </summary>
                private int whdltv = 480;
                // カーソル画像
                private Cursor crsr;
                /// <summary>
                /// The same DrawContext object the caller passed in; every size setter below writes
                /// into it.
                /// </summary>
                private DrawContext drcon;
                // ズーム率
                private float zmminh = 0.1f;
                private float zmmaxh = 1.0f;
                private float zmminv = 0.1f;
                /// <summary>
                /// Zoom ranges default to 0.1 through 1.0 on both axes.
                /// </summary>
                private float zmmaxv = 1.0f;
                // スクロールバーの幅
                private int scbarw = 10;

                /// <summary>
                /// Takes the context by reference but only stores it, so later changes to the
                /// caller's variable are not seen here.
                /// </summary>
                public ViewParams( ref DrawContext dc ) {
                        drcon = dc;
                }

                public DRAGSTATE dragmode {
                        get {
                                return this.drmode;
                        }
                        set {
                                this.drmode = value;
                        }
                }

                public int width {
                        get {
                                return this.drcon.width;
                        }
                        set {
                                this.drcon.width = value;
                                // Example: a width of 500 with the horizontal bar on and a bar
                                // width of 10 leaves a camera width of 490. With the bar off the
                                // camera width equals the width.
                                this.drcon.camW = value - ((this.bHScrollbar == true) ? this.scbarw : 0);
                        }
                }

                public int height {
                        get {
                                return this.drcon.height;
                        }
                        set {
                                this.drcon.height = value;
                                // Same rule vertically: a height of 300 with the vertical bar on
                                // and a bar width of 10 gives a camera height of 290.
                                this.drcon.camH = value - ((this.bVScrollbar == true) ? this.scbarw : 0);
                        }
                }

                public int cameraWidth {
                        get {
                                return this.drcon.camW;
                        }
                        set {
                                this.drcon.camW = value;
                                // Inverse of width: a camera width of 490 with the horizontal bar
                                // on gives a total width of 500.
                                this.drcon.width = value + ((this.bHScrollbar == true) ? this.scbarw : 0);
                        }
                }

                public int cameraHeight {
                        get {
                                return this.drcon.camH;
                        }
                        set {
                                this.drcon.camH = value;
                                // Inverse of height: the total height grows by the bar width when
                                // the vertical bar is on.
                                this.drcon.height = value + ((this.bVScrollbar == true) ? this.scbarw : 0);
                        }
                }

                public int scrollBarWidth {
                        get {
                                return this.scbarw;
                        }
                        set {
                                this.scbarw = value;
                                // Both sizes are reassigned to themselves so their setters
                                // recompute the camera sizes with the new bar width. Without this
                                // the camera sizes would still reflect the old width.
                                this.width = this.drcon.width;
                                this.height = this.drcon.height;
                        }
                }

                public bool useHScrollBar {
                        get {
                                return this.bHScrollbar;
                        }
                        set {
                                // The flag has to be set before the width is reapplied, since the
                                // width setter reads it.
                                this.bHScrollbar = value;
                                this.width = this.drcon.width;
                        }
                }

                public bool useVScrollBar {
                        get {
                                return this.bVScrollbar;
                        }
                        set {
                                // The flag has to be set before the height is reapplied, since the
                                // height setter reads it.
                                this.bVScrollbar = value;
                                this.height = this.drcon.height;
                        }
                }

                public WHEELSTATE wheelmode {
                        get {
                                return this.whmode;
                        }
                        set {
                                this.whmode = value;
                        }
                }

                public bool useWheelMenu {
                        get {
                                return this.buseWhMenu;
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
                                return this.whdlth;
                        }
                        set {
                                this.whdlth = value;
                        }
                }

                public int wheelDeltaV {
                        get {
                                return this.whdltv;
                        }
                        set {
                                this.whdltv = value;
                        }
                }

                public float zoomMinH {
                        get {
                                return this.zmminh;
                        }
                        set {
                                this.zmminh = value;
                        }
                }

                public float zoomMaxH {
                        get {
                                return this.zmmaxh;
                        }
                        set {
                                // Values above 1 are stored as 1.0, so the maximum zoom never
                                // exceeds 1. Nothing checks the value against zoomMinH, so the
                                // maximum can end up below the minimum.
                                if ( value > 1 ) {
                                        this.zmmaxh = 1.0f;
                                } else {
                                        this.zmmaxh = value;
                                }
                        }
                }

                public float zoomMinV {
                        get {
                                return this.zmminv;
                        }
                        set {
                                this.zmminv = value;
                        }
                }

                public float zoomMaxV {
                        get {
                                return this.zmmaxv;
                        }
                        set {
                                // Values above 1 are stored as 1.0. Nothing checks the value
                                // against zoomMinV.
                                if ( value > 1 ) {
                                        this.zmmaxv = 1.0f;
                                } else {
                                        this.zmmaxv = value;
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
