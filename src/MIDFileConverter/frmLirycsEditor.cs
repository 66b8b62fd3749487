/*
 * Provides a dialog that shows one track's notes as a piano roll and lets the user attach a lyric
 * syllable to each note. setScoreData must run before the form loads, because the Load handler
 * reads the score's timebase and the selected track. Once a track and a current note are chosen,
 * restoreText refills the text box with the syllables from that note onward. Pressing Enter or
 * leaving the box writes the text back through storeText. Mouse and keyboard handlers move
 * currentPos or change the blSel selection, and every paint reads both. Either button trims the
 * syllable list to the note count, notifies lirycsChangedEventHandler and closes the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MIDFileConverter.Data;

namespace MIDFileConverter
{
	public class FrmLirycsEditor : System.Windows.Forms.Form
	{
		/// <summary>
		/// Handlers receive a ChangeedLirycsEvent whose selectedTrack is the index of the edited
		/// track within the score, not its position in the combo box.
		/// </summary>
		public delegate void ChangeLirycsEvent( ChangeedLirycsEvent ce );
		private System.ComponentModel.IContainer components;
		private ElmeRel.FreewayScreen freewayScreen1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Raised just before the form closes through either button, and only when a handler is
		/// attached.
		/// </summary>
		public event ChangeLirycsEvent lirycsChangedEventHandler;
		public const int DEFAULT_DELTAH = 100;	//-- ホイールした際のスクロール量.
		public const int DEFAULT_DELTAV = 50;
		//-- ズーム倍率.
		public const float DEFAULT_ZOOMH = 0.4f;
		public const float DEFAULT_ZOOMV = 0.6f;
		/// <summary>
		/// TOTAL_OCTAVE is used only as a 10-pixel spacing in the resize layout.
		/// </summary>
		public const int TOTAL_OCTAVE = 10;
		/// <summary>
		/// KEY_WIDTH serves as the gray level of the help overlay colour; KEY_HEIGHT is the scroll
		/// bar width and the width of the octave strip.
		/// </summary>
		public const int KEY_WIDTH = 40;
		public const int KEY_HEIGHT = 14;
		/// <summary>
		/// TITLE_WIDTH is the height of the measure header and is also used as the 12 rows of an
		/// octave in the grid.
		/// </summary>
		public const int TITLE_WIDTH = 12;
		public const int HEADER_WIDTH = 58;
		private int headWidth = 58;	//-- 左端のキーネーム部分の幅. ピアノロール本体はここから始まる.
		private int noteHeight = 14;	//-- 1音の量
		/// <summary>
		/// Assigned in the Load handler, so it is null before Load has run.
		/// </summary>
		private ElmeRel.ViewParams vp;
		private MIDFileConverter.Data.ScoreDataList sd;
		/// <summary>
		/// Index into the score's tracks, not into the combo box; alIds maps one to the other.
		/// </summary>
		private int currentTrack;
		/// <summary>
		/// Index of the current note in the track's note list. Syllables shown in the text box
		/// start here, and Enter stores text here.
		/// </summary>
		private int currentPos;
		/// <summary>
		/// One flag per note. restoreText reallocates it on every call, so moving the current note
		/// or changing track clears the selection.
		/// </summary>
		private bool[] blSel;
		/// <summary>
		/// alIds[k] is the track index behind combo item k; it lists only tracks that have notes.
		/// </summary>
		private ArrayList alIds = new ArrayList();
		/// <summary>
		/// While true, each paint draws the help overlay; the first mouse up or Enter clears it for
		/// good.
		/// </summary>
		private bool b1ststruct = true;
		/// <summary>
		/// Drawn one line per 20 pixels in the overlay; an empty entry draws nothing but still
		/// takes its row.
		/// </summary>
		private static string[] DESCRIPTION = new String[]{
															  "※ おまけ・歌詞エディタ Advanced (仮称) ※",
															  "このエディタは　CHORDLINE開発時のモジュールを再利用して「なんとなく実装してみた」代物です。",
															  "BBS等でご要望頂ければ、真面目に実装するかもしれません。",
															  "",
															  "",
															  "※使用方法※",
															  "1. 入力を開始するノートを一つ選択　　→　　2. 下のテキストボックスに歌詞を入力　　→　　3. [Enter] 押下で確定",
															  "",
															  "",
															  "※ピアノロールについて※",
															  "[Ctrl]+[A] で全選択 [Ctrl]+[C] でコピー、[Ctrl]+[V] でペーストが行えます。(注・歌詞のみ。ノートは編集できません)",
															  "尚、コピー＆ペーストはクリップボードを介して行われますので、別途テキストエディタ等に持っていく事も出来ます。",
															  "",
															  "",
															  "※テキストボックスについて※",
															  "ピアノロールで選択された ”ノート以降の歌詞が全て”出力されます。適宜書き換え、[Enter] 押下で確定して下さい。",
															  "他、[Ctrl]+[←]、[Ctrl]+[→] で現在の選択ノートを直接移動する事出来ます。(PageUp/Down, Home, End 等も試してみて下さい)",
															  ""
														  };
		/// <summary>
		/// Records whether a left drag is in progress and where it started, for the range
		/// selection.
		/// </summary>
		private DragState dstate;
		/// <summary>
		/// button1 is hidden, so the visible close button is the only way out, and it runs
		/// button1's commit path.
		/// </summary>
		public FrmLirycsEditor()
		{
			this.dstate = new DragState();
			InitializeComponent();
			this.Text = Properties.Resources.DIALOG_2;
			button1.Visible = false;

			#region イベント
			this.freewayScreen1.scrollablePaintMouseDown
				+= new ElmeRel.FreewayScreen.MouseDownHandler(freewayScreen1_scrollablePaintMouseDown);
			this.freewayScreen1.scrollablePaintMouseUp
				+= new ElmeRel.FreewayScreen.MouseUpHandler(freewayScreen1_scrollablePaintMouseUp);
			this.freewayScreen1.scrollablePaint
				+= new ElmeRel.FreewayScreen.PaintHandler(freewayScreen1_scrollablePaint);
			this.freewayScreen1.KeyDown
				+= new System.Windows.Forms.KeyEventHandler(freewayScreen1_KeyDown);
			this.Load += new System.EventHandler(this.FrmLirycsEditor_Load);
			this.textBox1.LostFocus += new System.EventHandler(this.textBox1_LostFocus);
			this.textBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyUp);
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			this.Shown+=new EventHandler(FrmLirycsEditor_Shown);
			this.Resize+=new EventHandler(FrmLirycsEditor_Resize);

			#endregion
			
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLirycsEditor));
			this.freewayScreen1 = new ElmeRel.FreewayScreen();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// freewayScreen1
			// 
			this.freewayScreen1.BackColor = System.Drawing.Color.White;
			this.freewayScreen1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.freewayScreen1.Location = new System.Drawing.Point(12, 12);
			this.freewayScreen1.Name = "freewayScreen1";
			this.freewayScreen1.Size = new System.Drawing.Size(804, 249);
			this.freewayScreen1.TabIndex = 4;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(62, 269);
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(754, 19);
			this.textBox1.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(660, 305);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "決定";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(741, 305);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 3;
			this.button2.Text = "閉じる";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(62, 294);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(121, 20);
			this.comboBox1.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 275);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 6;
			this.label1.Text = "歌詞";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 301);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(36, 12);
			this.label2.TabIndex = 7;
			this.label2.Text = "トラック";
			// 
			// FrmLirycsEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(828, 383);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.freewayScreen1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(440, 200);
			this.Name = "FrmLirycsEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FrmLirycsEditor";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Example: if track 0 has no notes and tracks 1 and 2 do, the combo shows two items and
		/// alIds becomes [1, 2]; with curTrk 2 the selected index is 1. Setting SelectedIndex
		/// raises the SelectedIndexChanged handler, which sets currentTrack and calls restoreText,
		/// and that is where blSel is first allocated. If curTrk has no notes, IndexOf returns -1
		/// and no item is selected.
		/// </summary>
		public void setScoreData( MIDFileConverter.Data.ScoreDataList sd, int curTrk )
		{
			this.sd = sd;
			this.currentTrack = curTrk;

			this.comboBox1.Items.Clear();
			for( int i = 0; i < sd.countOfTracks; i++ )
			{
				MIDFileConverter.Data.TrackData td = sd.getTrack( i );
				if ( td.hasNotes() )
				{
					// A track without a name is listed under a warning text taken from the
					// resources.
					this.comboBox1.Items.Add( td.trackName ?? Properties.Resources.MSG_WARN_NO_NAME );
					this.alIds.Add( i );
				}
			}
			int x = this.alIds.IndexOf( curTrk );
			this.comboBox1.SelectedIndex = x;
		}

		/// <summary>
		/// The click x, minus the header width in logical units, is compared directly with note
		/// ticks.
		/// </summary>
		private void freewayScreen1_scrollablePaintMouseDown(object sender, ElmeRel.FreewayScreenActionEvent e)
		{
			//-- ヘッダー分のオフセットを省いた座標.
			int hoffset = e.Drawer.convertToLogicalPointX( headWidth );	//-- 論理座標系に直す.
			int ex = e.X - hoffset;

			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );

			ArrayList al = td.getNotes();

			int nt = this.currentPos;	//-- もしダメなら現状のステージを維持する.
			// Keeps the highest-index note whose start tick is at or before the click. Example:
			// with ticks 0, 480 and 960, a click at 700 picks note 1. A click left of every note
			// leaves currentPos unchanged.
			for( int i = 0; i < al.Count; i++ )
			{
				SimpleNote sn = (SimpleNote)al[i];
				if ( sn.tick <= ex ) nt = i;
			}
			this.currentPos = nt;
			// A right click only scrolls to the picked note. Any other button starts a range drag
			// from this point, with the view's automatic range selection switched off.
			if ( e.Button == MouseButtons.Right )
				this.scrollIntoView( nt );
			else
			{
				//-- マウスドラッグ用各ステータスの初期化.

				//-- スクロール関連.
				this.dstate.state = true;
				this.dstate.lastX = e.X;
				this.dstate.lastY = e.Y;
				//-- フリーウェイスクリーン.
				this.vp.useAutoRangeSelect = false;
				this.vp.dragmode = ElmeRel.DRAGSTATE.RANGESELECT;
			}

			// Clears the selection and reloads the text box from the new current note before
			// repainting.
			this.restoreText();
			this.freewayScreen1_scrollablePaint( sender, e );
		}

		/// <summary>
		/// Ends the drag. The selection keeps the flags selectNote last computed during paint.
		/// </summary>
		private void freewayScreen1_scrollablePaintMouseUp(object sender, ElmeRel.FreewayScreenActionEvent e)
		{
			//-- 範囲選択.
			if ( this.dstate.state )
			{
				//--マウスドラッグ用に導入.. 破棄する
				this.dstate.state = false;

				//-- 選択範囲システム.
				this.vp.useAutoRangeSelect = true;
				this.vp.dragmode = ElmeRel.DRAGSTATE.OUTOFBOUND;
			}

			this.b1ststruct = false;

			//-- マウスアップしたターン中にもペイントをする.
			this.freewayScreen1_scrollablePaint( sender, e );
		}

		/// <summary>
		/// Drawing order matters: grid first, then the note bars over it, then the keyboard over
		/// the left edge, the measure header, and the help overlay on top.
		/// </summary>
		private void freewayScreen1_scrollablePaint(object sender, ElmeRel.FreewayScreenActionEvent e)
		{
			if ( this.sd == null ) return;

			this.drawMatrix( e.Drawer );

			// Beats per measure come from the first beats entry, or 4 when there is none.
			int hl = this.sd.beats != null ? (int)this.sd.beats.getValue(0) : 4;
			//-- ヘッダー分のオフセット.
			int hoffset = e.Drawer.convertToLogicalPointX( headWidth );	//-- 論理座標系に直す.

			Brush brush = new SolidBrush( Color.FromArgb( 180, 115, 130, 148 ) );
			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );
			ArrayList al = td.getNotes();
			MIDFileConverter.Data.AlignPhoneic pal = td.getPhoneic();
				for( int i = 0; i < al.Count; i++ )
				{
					MIDFileConverter.Data.SimpleNote sn = (MIDFileConverter.Data.SimpleNote)al[i];

					// One logical x unit is one tick; the draw context's zoomX scales it to the
					// screen.
					int stp_x = (int)sn.tick + hoffset;
					// Pitch p lands in row 119 - p. Example with noteHeight 14: pitch 60 gives
					// (120-60)*14+12-14 = 838, which is 12 + 59*14. Pitch 119 sits directly under
					// the 12-pixel header.
					int stp_y = (int)( ( 120 - (uint)sn.note ) * this.noteHeight + TITLE_WIDTH ) - this.noteHeight;
					int stp_w = (int)sn.duration;
					int stp_h = this.noteHeight;
				// A note is orange when it is selected or is the current note, otherwise green.
				e.Drawer.fillRectangle(
					this.blSel[i] || this.currentPos == i ? Brushes.Orange : Brushes.Chartreuse,
					stp_x, stp_y, stp_w, stp_h );
					
				// A note without a syllable gets a bar but no text.
				string kana = pal.getKana(i);
				if ( kana != null ) e.Drawer.drawString( kana, Brushes.Black, this.Font, stp_x, stp_y );
				}
			brush.Dispose();

			//-- 構造ガイド.
			this.drawLeft( e.Drawer );
			////-- avoid vertical scrolling.
			e.Drawer.fixVertical = true;
			// The measure header is drawn fixed vertically at zoom 1, so it stays at the top at
			// its full 12-pixel height while the roll scrolls or zooms.
			float ty = e.Drawer.zoomY;

				e.Drawer.zoomY = 1f;
			Brush lb = new SolidBrush( Color.FromArgb( 30, 32, 38 ) );
			Pen dpen = new Pen( lb );
			dpen.Width = 1f;

			ArrayList alst = this.sd.getTrack( this.currentTrack ).getNotes();
			MIDFileConverter.Data.SimpleNote last_note = (MIDFileConverter.Data.SimpleNote)alst[ alst.Count - 1 ];

			// The integer division rounds down and the +1 adds the partly filled last measure.
			// Example: timebase 480, 4 beats, last note ending at tick 4000: 4000/480 = 8, 8/4 =
			// 2, plus 1 gives 3 measures, 5760 ticks wide.
			int measure = (int)((last_note.tick+last_note.duration) / this.sd.timebase) / hl + 1;
			e.Drawer.fillRectangle( Brushes.SlateGray,
				0, 0, (int)( measure * (uint)this.sd.timebase * hl + hoffset ), TITLE_WIDTH );

				//-- 最後のノートの終点まで鍵盤を伸ばす.
			for (int msr = 0; msr < measure; msr++ )
			{
				// Measures are labelled from 1 at their left edge.
				int x = (int)( msr * (uint)this.sd.timebase * hl + hoffset );

				e.Drawer.drawLine( dpen, x, 0, x, TITLE_WIDTH );
				e.Drawer.drawString( "" + (msr+1), Brushes.AliceBlue, this.Font, x, 2 );
			}
			e.Drawer.zoomY = ty;
			e.Drawer.fixVertical = false;

			lb.Dispose();
			dpen.Dispose();

			//-- ノートの編集.
			if ( this.dstate.state )
			{
				// During a drag each repaint recomputes the selection from the drag start to the
				// current pointer. The notes are already drawn by this point, so the new flags
				// show on the following paint.
				this.selectNote( e );
			}

			#region 操作説明
			if ( this.b1ststruct )
			{
				// Both axes are fixed so the overlay stays in place while scrolling. The
				// translucent box is inset 50 on the left and top, and its size is the view minus
				// 100, leaving a 50 margin on each side.
				e.Drawer.fixHorizontal = true;
				e.Drawer.fixVertical = true;
				Brush cb = new SolidBrush( Color.FromArgb( 200, KEY_WIDTH, KEY_WIDTH, KEY_WIDTH ) );
				int w = e.Drawer.convertToLogicalPointX( e.Drawer.camW );
				int h = e.Drawer.convertToLogicalPointY( e.Drawer.camH );
				e.Drawer.fillRectangle( cb,
					DEFAULT_DELTAV, DEFAULT_DELTAV, w-DEFAULT_DELTAH, h-DEFAULT_DELTAH );
				cb.Dispose();
				for( int i = 0; i < DESCRIPTION.Length; i++ )
				{
					if ( DESCRIPTION[i].Length >= 1 )
						e.Drawer.drawString( DESCRIPTION[i], Brushes.WhiteSmoke, this.Font,
							55, 55 + i * 20 );
				}
				e.Drawer.fixHorizontal = false;
				e.Drawer.fixVertical = false;
			}
			#endregion

		}

		/// <summary>
		/// Uses the same measure count as the header in paint, so the grid ends on a measure
		/// boundary past the last note.
		/// </summary>
		private void drawMatrix( ElmeRel.DrawContext drcon )
		{
			int hl = this.sd.beats != null ? (int)this.sd.beats.getValue(0) : 4;
			//-- ヘッダー分のオフセット.
			int hoffset = drcon.convertToLogicalPointX( headWidth );	//-- 論理座標系に直す.

			//-- ドット色はDimGray.
			Pen dot = new Pen( Brushes.DimGray );
			//-- 区切り線色はLightGray.
			Pen sb1 = new Pen( Brushes.LightGray );

			ArrayList al = this.sd.getTrack( this.currentTrack ).getNotes();
			MIDFileConverter.Data.SimpleNote last_note = (MIDFileConverter.Data.SimpleNote)al[ al.Count - 1 ];
			int maxtick = (int)(last_note.tick + last_note.duration );
			int measure = (int)(maxtick / this.sd.timebase) / hl + 1;
			//-- 論理座標系デフォルト.
				int xTotal = (int)(measure * hl * (uint)this.sd.timebase);
				int yTotal = TITLE_WIDTH;
				int endw = hoffset + xTotal;

			drcon.drawRectangle( dot, hoffset, TITLE_WIDTH, xTotal, 120 * noteHeight );

			Brush w = new SolidBrush( Color.FromArgb( 200, 200, 200 ) );
			Brush gap = new SolidBrush( Color.FromArgb( 190, 190, 190 ) );
			//-- 原点の、実座標系での座標.
			int r_org_y = drcon.convertToLogicalPointY( drcon.camY );
			int r_end_y = drcon.convertToLogicalPointY( drcon.camY + drcon.camH );
			bool isWhite = true;
				//-- 鍵盤の縞描画.
			for( int h = 0; h < 120; h ++ )
			{
				int octave = h / TITLE_WIDTH;
				int mod = h % TITLE_WIDTH;
				int n_y = yTotal + ( h  * noteHeight );

				//-- 描画範囲.
				Brush b = null;
				if ( n_y >= r_org_y && n_y <= r_end_y )
				{
					b = isWhite ? Brushes.White : Brushes.WhiteSmoke;
					drcon.fillRectangle( b, hoffset, n_y, xTotal, noteHeight );
					// The first row of each 12-row group gets the darker line, marking octave
					// boundaries.
					drcon.drawLine( mod == 0 ? dot : sb1, hoffset, n_y, endw, n_y );
				}
				isWhite = !isWhite;

				// The extra flip after the row with h%12 == 6 and the row with h%12 == 11 gives
				// two adjacent light rows. With row h holding pitch 119 - h, those pairs are F/E
				// and C/B, as on a keyboard.
				int sub = 11-h%TITLE_WIDTH;
				if ( sub == 5 || sub == 0 ) isWhite = !isWhite;
			}

			//-- 左枠の区切り線.
			int total = (int)(xTotal / this.sd.timebase);

			int sx = TITLE_WIDTH;
			int sx2= 120 * noteHeight - 1 + TITLE_WIDTH;

			int hl2 = hl;

				for( int h = 0; h < total; h ++ )
				{
					int m = h / hl2;
					int i = h % hl2;

					int offset = (int)(h * (uint)this.sd.timebase) + hoffset;
					drcon.drawLine( i == 0 ? dot : sb1, offset, sx, offset, sx2 );
				}

			dot.Dispose();
			sb1.Dispose();
			w.Dispose();
			gap.Dispose();
		}

		//-- 鍵盤.
		private void drawLeft( ElmeRel.DrawContext drcon )
		{
			//--x軸固定.
			drcon.fixHorizontal = true;

			//-- 幅調整用のズーム係数を一時破棄.
			float oldzoomx = drcon.zoomX;
			// The keyboard is fixed horizontally at zoom 1 so the keys keep their width while
			// panning; the old zoom is restored at the end.
			drcon.zoomX = 1f;

			//-- ドット色はDimGray.
			Pen dot = new Pen( Brushes.DimGray );
			//-- 黒鍵色...
			Pen up = new Pen( Brushes.LightGray );
			//-- 左枠の区切り線色...
			Pen frame = new Pen( Brushes.DimGray );
			//-- 黒鍵の下線.
			up.Width = 2f;
			frame.Width = 2f;
			//-- 左枠.
			drcon.drawRectangle( dot, 0, 12, HEADER_WIDTH, this.noteHeight * TITLE_WIDTH * 10 );

				int count = 120;
				bool isWhite = true;
				//-- オクターブ線と左枠区切り線.
			for( int h = 0; h < count; h ++ )
			{
				// sub is 11 on the first row of each 12-row group, where the octave strip and
				// label start.
				int sub = 11-h%12;				

				if ( sub == 11 )
				{
					// Labels count down from 9 at the top (h = 0) to 0 at the bottom group (h =
					// 108).
					int str = 9 - h / 12;
					//-- オクターブ線.
					drcon.fillRectangle( Brushes.SlateGray,
						// 1
						0,
						// 2
						h*noteHeight+TITLE_WIDTH,
						// 3
						KEY_HEIGHT,
						// 4
						this.noteHeight * TITLE_WIDTH );
					//-- 左枠区切り線.
					drcon.drawRectangle( dot,
						0,
						h*noteHeight+TITLE_WIDTH,
						KEY_HEIGHT,
						noteHeight*TITLE_WIDTH );
					//-- ドレミ..
					drcon.drawString( ""+str, Brushes.AliceBlue, this.Font,
						1, h*noteHeight+1+TITLE_WIDTH );
				}
					//-- 鍵盤の縞.
				int x = 15;
				// Keys span x 15 to 58, ending at HEADER_WIDTH, where the grid begins.
				int y = h * noteHeight + TITLE_WIDTH;
				int wx= 43;
				int wh= noteHeight;

				Brush b = isWhite ? Brushes.White : Brushes.Black;
				if ( isWhite )
				{
					drcon.fillRectangle( b, x, y, wx, wh );

					//-- 下線.
					drcon.drawLine( up,
						x + 2, y + wh - 2,
						x + wx, y + wh - 2 );
					//-- 右線.
					drcon.drawLine( up,
						x + wx - 2, y + wh - 2,
						x + wx - 2, y + 2 );
				}
				else
				{
					drcon.fillRectangle( b, x, y, wx, wh );
					//-- 下線.
					drcon.drawLine( frame,
						x + 2, y + wh - 2,
						x + wx, y + wh - 2 );
					//-- 右線.
					drcon.drawLine( frame,
						x + wx - 2, y + wh - 2,
						x + wx - 2, y + 2 );
				}
					//-- 区切り線.
				drcon.drawLine( dot,
					x - 1,//-- 左枠と被るため..
					y,
					x + wx,
					y );

				isWhite = !isWhite;

				int sub2 = 11-h%12;
				// Same striping rule as drawMatrix, so the keys line up with the grid rows.
				if ( sub2 == 5 || sub2 == 0 ) isWhite = !isWhite;
			}


			dot.Dispose();
			up.Dispose();
			frame.Dispose();

			//-- ズーム係数を元に戻す.
			drcon.zoomX = oldzoomx;

			drcon.fixHorizontal = false;
		}

		private void freewayScreen1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyCode carries no modifier bits, so the XOR combines key and modifiers just as OR
			// would. Extra modifiers such as Shift make the value match no case.
			switch( e.KeyCode ^ e.Modifiers )
			{
					//-- Ctrl + C で選択してるノートを文字列にしてクリップボードに格納.
				case Keys.C | Keys.Control :
				{
					this.copyFromSelection();
					return;
				}
					//-- Ctrl + V でクリップボードの中身をペースト.
				case Keys.V | Keys.Control :
				{
					this.pasteFromClipboard();
					return;
				}
					//-- Ctrl + A で全選択.
				case Keys.A | Keys.Control :
				{
					// Flags every note; the next repaint shows them all orange.
					for( int i = 0; i < this.blSel.Length; i ++ ) this.blSel[i] = true;
					this.freewayScreen1.requestRepaint();
					return;
				}
			}
		}

		private void copyFromSelection()
		{
			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );
			MIDFileConverter.Data.AlignPhoneic pal = td.getPhoneic();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for( int i = 0; i < this.blSel.Length; i++ )
			{
				// Syllables are joined in note order with no separator, including the current note
				// even when it is not flagged.
				if ( this.blSel[i] || this.currentPos == i ) sb.Append( pal.getKana( i ) );
			}

			// SetText refuses an empty string; with no syllables the clipboard stays as it was.
			if ( sb.Length > 0 ) System.Windows.Forms.Clipboard.SetText( sb.ToString() );
		}

		private void pasteFromClipboard()
		{
			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );
			MIDFileConverter.Data.AlignPhoneic pal = td.getPhoneic();		//-- そもノート数により可変だから得られない..

			// The clipboard text is handed to the syllable list starting at the current note; how
			// it is split into notes is up to setText.
			pal.setText( this.currentPos, System.Windows.Forms.Clipboard.GetText() );
			this.restoreText();
			this.freewayScreen1.requestRepaint();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			///
			/// まず、歌詞文字列の位置入力が、テキストボックスでは正しく反映できない事にやっと気づいたので、その処理を挿入.
			/// 音符数がテキストより多い場合は、"x"で埋める
			/// 音符数がテキストより少ない場合は余りを切り落とすような処理に変更する.
			/// 
			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );
			// Fits the syllable list to the track's note count before anyone is notified.
			td.getPhoneic().trimSize( td.getNotes().Count );

			//-- Table の リビルドイベント.
			if ( this.lirycsChangedEventHandler != null )
			{
				ChangeedLirycsEvent ce = new ChangeedLirycsEvent();
				ce.selectedTrack = this.currentTrack;
				lirycsChangedEventHandler.Invoke( ce );
			}
			this.Close();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Closing runs the same commit as button1, so closing also trims and notifies.
			this.button1_Click( sender, e );
		}

		private void textBox1_LostFocus(object sender, System.EventArgs e)
		{
			// Moving focus away from the box, for example by clicking the roll, stores its text at
			// the current note.
			storeText();
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo position is mapped back to the real track index through alIds.
			this.currentTrack = (int)this.alIds[ this.comboBox1.SelectedIndex ];
			// The current note stays, up to the last note of the new track.
			this.currentPos = Math.Min( this.currentPos, this.sd.getTrack( this.currentTrack ).getNotes().Count - 1 );
			this.restoreText();
			this.freewayScreen1.requestRepaint();
		}

		/// <summary>
		/// Selects the notes that lie inside the rectangle between the drag start and the current
		/// pointer.
		/// </summary>
		public void selectNote( ElmeRel.FreewayScreenActionEvent e )
		{
			int hoffset = freewayScreen1.DrawContext.convertToLogicalPointX( headWidth );
			
			int ex1 = e.X - hoffset;
			// Turns a y coordinate back into a pitch with the same 120-row layout used in
			// painting, one row up as the bars are. Integer division snaps it to a whole row.
			int ey1 = 120 - (e.Y-TITLE_WIDTH)/noteHeight - 1;

			// The drag start is converted with the same header offset and row rule as the pointer;
			// the swaps below make ex1 <= ex2 and ey1 <= ey2.
			int ex2 = this.dstate.lastX - hoffset;
			int ey2 = 120 - (this.dstate.lastY-TITLE_WIDTH)/noteHeight - 1;

			int stt;
			if ( ex1 > ex2 )
			{
				stt = ex2;
				ex2 = ex1;
				ex1 = stt;
			}

			int stm;
			if ( ey1 > ey2 )
			{
				stm = ey2;
				ey2 = ey1;
				ey1 = stm;
			}

			//-- 入力ターゲットは後に取得.
			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );
			ArrayList al = td.getNotes();

			for( int i = 0; i < al.Count; i++ )
			{
				MIDFileConverter.Data.SimpleNote sn = (MIDFileConverter.Data.SimpleNote)al[i];

				int tt1 = (int)sn.tick;
				int tt2 = (int)(sn.tick + sn.duration );

				int ty1 = (int)sn.note;
				int ty2 = (int)(sn.note );
					// The four x tests hold when the tick span [tick, tick+duration] overlaps
					// [ex1, ex2]. Example: a note at tick 480 lasting 240 and a range of 500 to
					// 600 matches through tt1 <= ex1 <= tt2. Since ty1 equals ty2, the pitch test
					// reduces to ey1 <= note <= ey2.
					this.blSel[i] =
					(	(	( ex1 <= tt1 && tt1 <= ex2 )
						||	( ex1 <= tt2 && tt2 <= ex2 )
						||	( tt1 <= ex1 && ex1 <= tt2 )
						||	( tt1 <= ex2 && ex2 <= tt2 )
					)
					&&
					(
						( ey1 <= ty1 && ty1 <= ey2 )
					|| ( ey1 <= ty2 && ty2 <= ey2 )
					|| ( ty1 <= ey1 && ey1 <= ty2 )
					|| ( ty1 <= ey2 && ey2 <= ty2 )
					) );
			}
		}

		private void storeText()
		{
			// The text replaces the syllables from the current note on, then the roll repaints.
			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );
			MIDFileConverter.Data.AlignPhoneic pal = td.getPhoneic();

			//-- ここはもう単純に上書きしてペイントするだけ..
			pal.setText( this.currentPos, textBox1.Text );
			this.freewayScreen1.requestRepaint();
		}

		//-- 選択された位置以降の歌詞をテキストボックスに反映する.
		private void restoreText()
		{
			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );
			ArrayList al = td.getNotes();
			MIDFileConverter.Data.AlignPhoneic pal = td.getPhoneic();

			//-- 選択情報再編.
			this.blSel = new bool[ al.Count ];

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// The text runs from currentPos up to the smaller of the note count and syllable
			// count. When currentPos is at or past that limit, the box is emptied.
			int bigger = al.Count;
			int lower  = pal.countOfChars();
			int limit = (int)Math.Min( bigger, lower );

			for( int i = this.currentPos; i < limit; i++ )
			{
			    sb.Append( pal.getKana( i ) );
			}
			this.textBox1.Text = sb.ToString();
		}

		//-- 指定したノートが見えるおスクロールをする.
		private void scrollIntoView( int nt )
		{
			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );
			ArrayList al = td.getNotes();

			// An empty track leaves the view as it is.
			if ( al.Count < 1 ) return;

			MIDFileConverter.Data.SimpleNote sn = (MIDFileConverter.Data.SimpleNote)al[ nt ];
			// The note's x is shifted by the header in logical units, as painted, to compare it with
			// the camera.
			int tickr = (int)( sn.tick + freewayScreen1.DrawContext.convertToLogicalPointX( headWidth ) );

			int vstart_x = freewayScreen1.DrawContext.convertToLogicalPointX( freewayScreen1.DrawContext.camX );
			int vend_x   = freewayScreen1.DrawContext.convertToLogicalPointX( freewayScreen1.DrawContext.camW );

			// If the note's x is left of the camera or past its right edge, the camera is centred
			// on it horizontally.
			if ( vstart_x > tickr
			  || vstart_x + vend_x < tickr )
			{
				int hw = freewayScreen1.DrawContext.camW/2;
				freewayScreen1.DrawContext.camX = freewayScreen1.DrawContext.convertToScreenPointX( tickr )-hw;
			}

			// noteTop is the bottom edge of the note's bar; the bar itself starts one noteHeight
			// higher, which is the point that is centred.
			int noteTop = (120-(int)sn.note)*noteHeight+TITLE_WIDTH;
			int vstart_y = freewayScreen1.DrawContext.convertToLogicalPointY( freewayScreen1.DrawContext.camY );
			int vend_y   = freewayScreen1.DrawContext.convertToLogicalPointY( freewayScreen1.DrawContext.camH );

			if ( vstart_y > noteTop
			  || vstart_y + vend_y < noteTop )
			{
				int hw = freewayScreen1.DrawContext.camH/2;
				freewayScreen1.DrawContext.camY = freewayScreen1.DrawContext.convertToScreenPointY( noteTop-noteHeight )-hw;
			}
			this.freewayScreen1.requestRepaint();
		}

		private void FrmLirycsEditor_Load(object sender, System.EventArgs e)
		{
			// Horizontal zoom is tied to the timebase so the beat width does not depend on the
			// file's resolution. Example: timebase 480 gives 0.08, and 96 gives 0.4.
			this.freewayScreen1.DrawContext.zoomX = 38.4F / (float)this.sd.timebase;
			this.freewayScreen1.DrawContext.zoomY = DEFAULT_ZOOMV;
						
			this.vp = this.freewayScreen1.ViewParams;
			vp.wheelDeltaH	= DEFAULT_DELTAH;
			vp.wheelDeltaV	= DEFAULT_DELTAV;

			vp.zoomMaxH	= 1F;
			vp.zoomMaxV	= 1F;
			vp.zoomMinH = 0.05f;
			vp.zoomMinV = 0.2f;

			vp.scrollBarWidth	= KEY_HEIGHT;
			vp.useHScrollBar	= true;
			vp.useVScrollBar	= true;

			//-- Ctrl+w でホイールするよ.
			vp.wheelMenuTrigger	= 'w';
			vp.wheelmode = ElmeRel.WHEELSTATE.SCROLLV;

			MIDFileConverter.Data.TrackData td = this.sd.getTrack( this.currentTrack );
			// The box first shows the whole lyric text; restoreText later narrows it to the text
			// from the current note.
			this.textBox1.Text = td.getPhoneic().getText();
			this.textBox1.Focus();
			// Needs sd and currentTrack, so setScoreData must have run before the form loads.
			this.scrollIntoView( this.currentPos );
		}

		private void FrmLirycsEditor_Shown(object sender, EventArgs e)
		{
			// Runs the layout once the form is shown with its final client size.
			this.FrmLirycsEditor_Resize( sender, e );
		}

		private void FrmLirycsEditor_Resize(object sender, EventArgs e)
		{
			int w, h, th, bytop;

			Size s = this.ClientSize;

			w = s.Width;
			h = this.ClientSize.Height-16;

			// Space kept below the roll: one text box height plus one button height plus two
			// 6-pixel gaps.
			bytop = textBox1.Bounds.Height + 6 + button1.Bounds.Height + 6;
			th = (h - bytop);

			freewayScreen1.Left = 11;
			freewayScreen1.Top = 11;
			freewayScreen1.Width = w-6 - 16;
			freewayScreen1.Height = th - 16;
						
			th += 8;
			label1.Top = th + 2;
			label1.Left = 7;

			label2.Top = th + label1.Height + TOTAL_OCTAVE + 2;
			label2.Left = 7;

			//-- テキストボックス.
			textBox1.Top = th;
			// The text box and combo start just right of the labels; the buttons are right-aligned
			// on the combo's row.
			textBox1.Left = TOTAL_OCTAVE + label2.Width;
			textBox1.Width = w-6 - textBox1.Left;

			//-- コンボボックス.
			comboBox1.Top = th + label1.Height + TOTAL_OCTAVE;
			comboBox1.Left = textBox1.Left;

			//-- 終了ボタン.
			button2.Top = comboBox1.Top;
			button2.Left = w - TITLE_WIDTH - button2.Width;

			//-- 了解ボタン.
			button1.Top = comboBox1.Top;
			button1.Left = button2.Left - 6 - button1.Width;
		}

			//-- キー操作と、テキストボックスからフォーカスが出た場合のノート反映..
		private void textBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Every navigation case reloads the box from the new note without storing it first.
			// Only Enter or losing focus writes the box back.
			switch( e.KeyCode ^ e.Modifiers )
			{
		 		//-- Enter.
				case Keys.Enter :
				{
					this.b1ststruct = false;	//-- 操作説明表示モード破棄.

					this.storeText();
					return;
				}
						//-- PageUp
				case Keys.Prior :
				{
					// Page keys move by 8 notes, clamped to the first and last note of the track.
					this.currentPos -= 8;
					if ( this.currentPos < 0 ) this.currentPos = 0;
					this.restoreText();
					this.scrollIntoView( this.currentPos );
					return;
				}
						//-- PageDown
				case Keys.Next :
				{
					this.currentPos += 8;
					if ( this.currentPos > (this.sd.getTrack( this.currentTrack ).getNotes().Count) - 1 )
						this.currentPos = this.sd.getTrack( this.currentTrack ).getNotes().Count-1;
					this.restoreText();
					this.scrollIntoView( this.currentPos );
					return;
				}
						//-- Ctrl + ←
				case Keys.Left | Keys.Control :
				{
					if ( this.currentPos > 0 ) this.currentPos--;
					this.restoreText();
					this.scrollIntoView( this.currentPos );
					return;
				}
						//-- Ctrl + →
				case Keys.Right | Keys.Control :
				{
					if ( this.currentPos < (this.sd.getTrack( this.currentTrack ).getNotes().Count) - 1 ) this.currentPos++;
					this.restoreText();
					this.scrollIntoView( this.currentPos );
					return;
				}
						//-- Ctrl + Home
				case Keys.Home | Keys.Control :
				{
					this.currentPos = 0;
					this.restoreText();
					this.scrollIntoView( this.currentPos );
					return;
				}
						//-- Ctrl + End
				case Keys.End | Keys.Control :
				{
					this.currentPos = this.sd.getTrack( this.currentTrack ).getNotes().Count-1;
					this.restoreText();
					this.scrollIntoView( this.currentPos );
					return;
				}
						//-- Ctrl + A
				case Keys.A | Keys.Control :
				{
					// This Ctrl+A selects the text in the box; Ctrl+A on the roll selects notes
					// instead.
					this.textBox1.SelectAll();
					return;
				}
			}
		}

	}
}
