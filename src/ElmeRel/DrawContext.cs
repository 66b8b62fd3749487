/*
 * Draws lines, rectangles, text, images and named off-screen bitmaps onto a Graphics through a
 * camera that pans, zooms and culls. Each camera-relative draw first hands its bounds to conv.
 * conv scales them by the zoom, rejects shapes outside the view, shifts them by the camera, and
 * leaves the screen box in sx1..sy2 for the caller to read at once. While expanding is on, conv
 * also grows maxX and maxY over every shape it sees. renewGraphics must supply the Graphics before
 * any draw or measure call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;

namespace ElmeRel {
	public class DrawContext {

		public int width = 100;
		public int height = 100;
		public int camW = 100 ;
		public int camH = 100 ;
		/// <summary>
		/// Camera and extent are kept in logical units. The camX, camY, maxX and maxY properties
		/// convert through the zoom on each access, so changing the zoom changes what they report
		/// without touching these fields.
		/// </summary>
		int cmx ;
		int cmy ;
		int mxx ;
		int mxy ;
		/// <summary>
		/// Screen-space result of the latest accepted conv call; draw methods read them right after
		/// it returns true, and a rejection leaves stale values here.
		/// </summary>
		int sx1;
		int sx2;
		int sy1;
		int sy2;
		/// <summary>
		/// Mode flags: expd lets conv grow the extent, sclng enables the zoom path, sclngsmsz
		/// forces that path even at zoom 1, and bfixh/bfixv pin an axis so it is neither culled nor
		/// shifted by the camera.
		/// </summary>
		bool expd = true ;
		bool sclng = true ;
		bool sclngsmsz = false;
		float fsclW = 1.0f ;
		float fsclH = 1.0f ;
		bool bfixv = false ;
		bool bfixh = false ;
		Rectangle rim ;
		Graphics g;
		Hashtable htSprites;
		public bool usedLast = true;

		/// <summary>
		/// Resets size, view and extent but keeps the zoom and mode flags; reset restores those.
		/// </summary>
		public void initSize( int w , int h ) {
			width = w;
			height = h;
			camW = w;
			camH = h;
			maxX = 0;
			maxY = 0;
		}

		/// <summary>
		/// The setter divides by the zoom and the getter multiplies, with rounding. At zoom 2,
		/// setting 101 stores round(50.5) = 50, since Math.Round takes halves to even, and reading
		/// back gives 100.
		/// </summary>
		public int camX {
			set{
				cmx = (int)Math.Round(value / fsclW);
			}
			get {
				return (int)Math.Round(cmx * fsclW);
			}
		}
		public int camY {
			set{
				cmy = (int)Math.Round(value / fsclH);
			}
			get {
				return (int)Math.Round(cmy * fsclH);
			}
		}
		public int maxX {
			set{
				mxx = (int)Math.Round(value / fsclW);
			}
			get {
				return (int)Math.Round(mxx * fsclW);
			}
		}
		public int maxY {
			set{
				mxy = (int)Math.Round(value / fsclH);
			}
			get {
				return (int)Math.Round(mxy * fsclH);
			}
		}

		/// <summary>
		/// Accepts x1..y2 in either order, returns false for a box outside the view, and otherwise
		/// fills sx1..sy2. With clp set, an edge left of or above the view becomes -1 and one past
		/// camW or camH is cut to it: at camX 0 and camW 100 the span -30..150 becomes -1..100.
		/// </summary>
		private bool conv(int x1, int y1, int x2, int y2 , bool clp) {
			bool conved = false;
			/* ズーム有効時 */
			if (sclng) {
				if (sclngsmsz || (fsclW != 1.0f) || (fsclH != 1.0f)) {
					x1 = (int)Math.Round(x1 * fsclW);
					y1 = (int)Math.Round(y1 * fsclH);
					x2 = (int)Math.Round(x2 * fsclW);
					y2 = (int)Math.Round(y2 * fsclH);

					if (x1 > x2) {
						int tmp = x1;
						x1 = x2;
						x2 = tmp;
					}
					if (y1 > y2) {
						int tmp = y1;
						y1 = y2;
						y2 = tmp;
					}

					// && binds tighter than ||, so a fixed axis is neither tested nor shifted, and
					// a shape is rejected when it misses the view on any axis that is tested.
					if (
						(bfixh == false) &&
						(
						(x1 > (camX + camW))
						||
						(x2 < camX))
						||
						(
						(bfixv == false) &&
						(
						(y1 > (camY + camH))
						||
						(y2 < camY))
						)) {
						// The extent grows even for culled shapes, so it covers every shape passed
						// in, not only the visible ones.
						if (sclng && expd) {
							if (x2 > maxX) {
								maxX = x2;
							}
							if (y2 > maxY) {
								maxY = y2;
							}
						}
						return false;
					}
					sx1 = x1;
					sx2 = x2;
					if (bfixh == false) {
						sx1 = x1 - camX;
						if (clp) {
							if (sx1 < 0) {
								sx1 = -1;
							}
						}
						sx2 = x2 - camX;
						if (clp) {
							if (sx2 > camW) {
								sx2 = camW;
							}
						}
					}
					sy1 = y1;
					sy2 = y2;
					if (bfixv == false) {
						sy1 = y1 - camY;
						if (clp) {
							if (sy1 < 0) {
								sy1 = -1;
							}
						}
						sy2 = y2 - camY;
						if (clp) {
							if (sy2 > camH) {
								sy2 = camH;
							}
						}
					}

					conved = true;
				}
			}
			if (!conved) {
				/* ズーム無効時 */
				if (x1 > x2) {
					int tmp = x1;
					x1 = x2;
					x2 = tmp;
				}
				if (y1 > y2) {
					int tmp = y1;
					y1 = y2;
					y2 = tmp;
				}

				if (
					(bfixh == false) &&
					(
					(x1 > (cmx + camW))
					||
					(x2 < cmx))
					||
					(
					(bfixv == false) &&
					(
					(y1 > (cmy + camH))
					||
					(y2 < cmy))
					)) {
					if (sclng && expd) {
						if (x2 > maxX) {
							maxX = x2;
						}
						if (y2 > maxY) {
							maxY = y2;
						}
					}
					return false;
				}
				sx1 = x1;
				sx2 = x2;
				if (bfixh == false) {
					sx1 = x1 - cmx;
					if (clp) {
						if (sx1 < 0) {
							sx1 = -1;
						}
					}
					sx2 = x2 - cmx;
					if (clp) {
						if (sx2 > camW) {
							sx2 = camW;
						}
					}
				}
				sy1 = y1;
				sy2 = y2;
				if (bfixv == false) {
					sy1 = y1 - cmy;
					if (clp) {
						if (sy1 < 0) {
							sy1 = -1;
						}
					}
					sy2 = y2 - cmy;
					if (clp) {
						if (sy2 > camH) {
							sy2 = camH;
						}
					}
				}
			}
			if (sclng && expd) {
				if (x2 > maxX) {
					maxX = x2;
				}
				if (y2 > maxY) {
					maxY = y2;
				}
			}
			usedLast = true;
			return true;
		}


		public void drawLine(Pen p, int x1, int y1, int x2, int y2) {
			if (!conv(x1, y1, x2, y2 , true)) {
				return;
			}

			g.DrawLine(p, sx1, sy1, sx2, sy2);
		}

		public void drawRectangle(Pen p, int x, int y, int w, int h) {
			if (!conv(x, y, x + w, y + h , true)) {
				return;
			}

			g.DrawRectangle(p, sx1, sy1, sx2 - sx1, sy2 - sy1);
		}

		public void fillRectangle(Brush b, int x, int y, int w, int h) {
			if (!conv(x, y, x + w, y + h , true)) {
				return;
			}

			g.FillRectangle(b, sx1, sy1, sx2 - sx1, sy2 - sy1);
		}

		/// <summary>
		/// The measured box is used only for culling and extent; the text keeps its font size and
		/// is drawn at sx1, sy1 with clipping off, so the zoom moves it without resizing it.
		/// </summary>
		public void drawString(string s , Brush b , Font ft , int x , int y) {
			int dsx = x;
			int dsy = y;
			int dsw = x + (int)g.MeasureString(s, ft).Width;
			int dsh = y + (int)g.MeasureString(s, ft).Height;
			if (!conv(dsx, dsy, dsw, dsh , false)) {
				return;
			}
			g.DrawString(s , ft , b , sx1 , sy1);
		}

		public void drawImage(Image im , int x1 , int y1 , int w , int h) {
			int x2 = x1 + w;
			int y2 = y1 + h;
			if (!conv(x1, y1, x2, y2 , false)) {
				return;
			}
			// Drawing into rim stretches the image to the scaled box; clipping is off so a partly
			// visible image keeps its proportions.
			rim.X = sx1;
			rim.Y = sy1;
			rim.Width = sx2 - sx1;
			rim.Height = sy2 - sy1;
			
			g.DrawImage(im , rim);
		}

		public void drawSprite(String name , int x1 , int y1 , int w , int h) {
			if ((htSprites == null) || (!htSprites.Contains(name))) {
				return;
			}

			int x2 = x1 + w;
			int y2 = y1 + h;
			if (!conv(x1, y1, x2, y2 , false)) {
				return;
			}
			rim.X = sx1;
			rim.Y = sy1;
			rim.Width = sx2 - sx1;
			rim.Height = sy2 - sy1;
			g.DrawImage((Image)htSprites[name] , rim);
		}

		/// <summary>
		/// The bitmap's size gives the box for culling and extent, but only a position is drawn, so
		/// unlike the alpha overload the zoom does not stretch this sprite.
		/// </summary>
		public void drawSprite(String name , int x , int y) {
			if ((htSprites == null) || (!htSprites.Contains(name))) {
				return;
			}

			Bitmap bit = (Bitmap)htSprites[name];
			int x2 = x + bit.Width;
			int y2 = y + bit.Height;

			if (!conv(x, y, x2, y2 , false)) {
				return;
			}

			g.DrawImage((Image)bit , sx1 , sy1);
		}

		/// <summary>
		/// Skips conv entirely: no camera offset, zoom, culling or extent tracking.
		/// </summary>
		public void drawSpriteToScreen(String name , int x , int y) {
			if ((htSprites == null) || (!htSprites.Contains(name))) {
				return;
			}

			Bitmap bit = (Bitmap)htSprites[name];
			
			g.DrawImage((Image)bit , x , y);
		}

		public void drawSprite(String name , int x1 , int y1 , int w , int h , float alpha) {
			if ((htSprites == null) || (!htSprites.Contains(name))) {
				return;
			}

			int x2 = x1 + w;
			int y2 = y1 + h;
			if (!conv(x1, y1, x2, y2 , false)) {
				return;
			}
			rim.X = sx1;
			rim.Y = sy1;
			rim.Width = sx2 - sx1;
			rim.Height = sy2 - sy1;

			// Identity colour matrix except Matrix33, which scales each pixel's alpha: alpha 0.5
			// draws the sprite at half its own opacity.
			ColorMatrix cmat = new ColorMatrix();
			cmat.Matrix00 = 1.0f;
			cmat.Matrix11 = 1.0f;
			cmat.Matrix22 = 1.0f;
			cmat.Matrix33 = alpha;
			cmat.Matrix44 = 1.0f;
			ImageAttributes ia = new ImageAttributes();
			ia.SetColorMatrix(cmat);
			Image im = (Image)htSprites[name];
			g.DrawImage(
				im ,
				rim ,
				0 , 0 ,
				im.Width , im.Height ,
				GraphicsUnit.Pixel ,
				ia);
			ia.Dispose();
		}

		public void drawSprite(String name , int x , int y , float alpha) {
			if ((htSprites == null) || (!htSprites.Contains(name))) {
				return;
			}

			Bitmap bit = (Bitmap)htSprites[name];
			int x2 = x + bit.Width;
			int y2 = y + bit.Height;

			if (!conv(x, y, x2, y2 , false)) {
				return;
			}
			rim.X = sx1;
			rim.Y = sy1;
			rim.Width = sx2 - sx1;
			rim.Height = sy2 - sy1;

			ColorMatrix cmat = new ColorMatrix();
			cmat.Matrix00 = 1.0f;
			cmat.Matrix11 = 1.0f;
			cmat.Matrix22 = 1.0f;
			cmat.Matrix33 = alpha;
			cmat.Matrix44 = 1.0f;
			ImageAttributes ia = new ImageAttributes();
			ia.SetColorMatrix(cmat);
			g.DrawImage(
				(Image)bit ,
				rim ,
				0 , 0 ,
				bit.Width , bit.Height ,
				GraphicsUnit.Pixel ,
				ia);
			ia.Dispose();
		}

		public void drawSpriteToScreen(String name , int x , int y , float alpha) {
			if ((htSprites == null) || (!htSprites.Contains(name))) {
				return;
			}

			Bitmap bit = (Bitmap)htSprites[name];
			rim.X = x;
			rim.Y = y;
			rim.Width = bit.Width;
			rim.Height = bit.Height;

			ColorMatrix cmat = new ColorMatrix();
			cmat.Matrix00 = 1.0f;
			cmat.Matrix11 = 1.0f;
			cmat.Matrix22 = 1.0f;
			cmat.Matrix33 = alpha;
			cmat.Matrix44 = 1.0f;
			ImageAttributes ia = new ImageAttributes();
			ia.SetColorMatrix(cmat);
			g.DrawImage(
				bit ,
				rim ,
				0 , 0 ,
				bit.Width , bit.Height ,
				GraphicsUnit.Pixel ,
				ia);
			ia.Dispose();
		}

		/// <summary>
		/// Returns a new Graphics that paints into the stored bitmap, or null for an unknown name;
		/// the caller owns and disposes it.
		/// </summary>
		public Graphics getSprite(string name) {
			if ((htSprites == null) || (!htSprites.Contains(name))){
				return null;
			}

			return Graphics.FromImage((Bitmap)htSprites[name]);
		}

		public SizeF measureString(string s , Font f) {
			return g.MeasureString(s , f);
		}

		/// <summary>
		/// カメラ、モードをリセットするよ
		/// </summary>
		public void reset() {
			// Zoom returns to 1 first so the camX, camY, maxX and maxY writes below are stored
			// unscaled; placed after them, those writes would be divided by the old zoom.
			fsclW = 1f;
			fsclH = 1f;
			camX = 0;
			camY = 0;
			camW = width;
			camH = height;
			maxX = width;
			maxY = height;
			bfixh = false;
			bfixv = false;
			expd = true;
			sclng = true;
			sclngsmsz = false;
		}

		public int convertToScreenPointX(int x) {
			return (int)Math.Round(x * fsclW);
		}

		public int convertToScreenPointY(int y) {
			return (int)Math.Round(y * fsclH);
		}

		/// <summary>
		/// Inverse of convertToScreenPointX: at zoom 2, screen x 75 gives round(37.5) = 38.
		/// </summary>
		public int convertToLogicalPointX(int x) {
			return (int)Math.Round(x / fsclW);
		}

		public int convertToLogicalPointY(int y) {
			return (int)Math.Round(y / fsclH);
		}

		public void convertToLogicalPoint(int x1, int y1 , out int x2, out int y2) {
			x2 = (int)Math.Round(x1 / fsclW);
			y2 = (int)Math.Round(y1 / fsclH);
		}

		public bool fixHorizontal {
			set {
				bfixh = value;
			}
			get {
				return bfixh;
			}
		}
		
		public bool fixVertical {
			set {
				bfixv = value;
			}
			get {
				return bfixv;
			}
		}

		public float zoomX {
			set {
				fsclW = value;
			}
			get {
				return fsclW;
			}
		}
		public float zoomY {
			set {
				fsclH = value;
			}
			get {
				return fsclH;
			}
		}

		public bool expand {
			set {
				expd = value;
			}
			get {
				return expd;
			}
		}

		public bool scaling {
			set {
				sclng = value;
			}
			get {
				return sclng;
			}
		}

		public bool scalingSameSize {
			set {
				sclngsmsz = value;
			}
			get {
				return sclngsmsz;
			}
		}

		public void registSprite(string name , int w , int h) {
			if (htSprites == null) {
				htSprites = new Hashtable();
			}
			if (htSprites.Contains(name)) {
				((Bitmap)htSprites[name]).Dispose();
			}
			htSprites[name] = new Bitmap(w, h);
		}

		public bool doesRegistSprite(string name) {
			if (htSprites == null) {
				return false;
			}
			return htSprites.Contains(name);
		}

		public void renewGraphics(Graphics g) {
			disposeGraphics(false);
			this.g = g;
		}

		public bool hasGraphics() {
			return (g != null);
		}

		/// <summary>
		/// A held Graphics is disposed and true returned at once, leaving the sprites alone.
		/// Sprites are disposed only by a call with all set that finds no Graphics, and they stay
		/// in the table.
		/// </summary>
		public bool disposeGraphics(bool all) {
			if (g != null) {
				g.Dispose();
				g = null;
				return true;
			}

			if (all && (htSprites != null)) {
				foreach (Bitmap bim in htSprites.Values) {
					if (bim != null) {
						bim.Dispose();
					}
				}
			}
			return false;
		}

	}
}
