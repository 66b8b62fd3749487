/*
 * Event arguments for one screen action. Status holds one of the codes below, and the point, range
 * and button fields carry its details. A DrawContext can be attached with SetDrawContext and read
 * back through Drawer.
 */
using System;
namespace ElmeRel
{
	public class FreewayScreenActionEvent:System.EventArgs
	{
		/* マウスイベント */
		public const int UNDEFINED=0xFF;
		public const int MOUSE_MOVE		=0x00;
		public const int MOUSE_DOWN		=0x01;
		public const int MOUSE_UP		=0x02;
		public const int MOUSE_RANGESELECTED=0x12;

		/** 画面描画イベント **/
		public const int PAINT		=0x10;
		public const int RESIZE		=0x11;

		/** 画面スクロール &ズーム **/
		public const int SCROLL_H	=0x20;
		public const int SCROLL_V	=0x21;
		public const int ZOOMCHANGE_BOTH=0x22;
		public const int ZOOMCHANGE_H	=0x23;
		public const int ZOOMCHANGE_V	=0x24;

		public const int ANIMATE	=0xA0;

		public int Status;
		public int X;
		public int Y;
		public int MouseX;
		public int MouseY;

		public int StartX;
		public int StartY;
		public int EndX;
		public int EndY;

		public System.Windows.Forms.MouseButtons Button;

		private DrawContext drcon;

		public FreewayScreenActionEvent(int st)
		{
			Status=st;
		}
		/// <summary>
		/// Only the reference value is stored, so reassigning the caller's variable afterwards does
		/// not change Drawer.
		/// </summary>
		public void SetDrawContext(ref DrawContext d)
		{
			drcon=d;
		}
		public DrawContext Drawer
		{
			get
			{
				return drcon;
			}
		}

	}


}
