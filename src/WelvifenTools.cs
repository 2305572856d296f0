/*
 * Static helpers for custom-drawn WinForms controls. They turn a ContentAlignment into a position,
 * and optionally into StringFormat alignments, and give raw 32-bit pixel access through LockBits.
 * They also draw a bitmap over a generated soft drop shadow, tile an image horizontally, push a
 * bitmap to a layered window through Win32 GDI calls, and trim text with an ellipsis to fit a
 * width. RetreivePixels and ReleasePixels go as a pair around any edit of the byte buffer, as
 * DrawShadowedBitmap does. TrimStringEllipsis measures through one Graphics cached in a static
 * field shared by every caller.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace TalvaTia
{
	public class WelvifenTools
	{
		/// <summary>
		/// Returns a new Font on every call; the caller owns it and disposes it.
		/// </summary>
		public static Font DefaultTextBoxFont()
		{
			return new Font(
				"Tahoma",
				9.0f,
				GraphicsUnit.Point
				);
		}

		/// <summary>
		/// Computes the top-left offset that places a childWidth x childHeight box inside a width x
		/// height area; TopLeft, and any value not listed, leaves both at 0. Example: width 100,
		/// childWidth 30 and MiddleCenter give left = 35; a child larger than the area yields a
		/// negative offset.
		/// </summary>
		public static void AlignmentToPosition
			(
			ref int left,
			ref int top,
			ContentAlignment align,
			int width,
			int height,
			int childWidth,
			int childHeight
			)
		{
			left = 0; top = 0;
			switch( align )
			{
				case ContentAlignment.BottomCenter:
					left = ( width - childWidth ) / 2;
					top = height - childHeight;
					break;
				case ContentAlignment.BottomRight:
					left = width - childWidth;
					top = height - childHeight;
					break;
				case ContentAlignment.MiddleLeft:
					top = ( height - childHeight ) / 2;
					break;
				case ContentAlignment.MiddleCenter:
					left = ( width - childWidth ) / 2;
					top = ( height - childHeight ) / 2;
					break;
				case ContentAlignment.MiddleRight:
					left = width - childWidth;
					top = ( height - childHeight ) / 2;
					break;
				case ContentAlignment.BottomLeft:
					top = height - childHeight;
					break;
				case ContentAlignment.TopCenter:
					left = ( width - childWidth ) / 2;
					break;
				case ContentAlignment.TopRight:
					left = width - childWidth;
					break;
			}
		}

		/// <summary>
		/// Unlike the overload above, returns the anchor point inside the area rather than the
		/// child's corner, and sets fmt so that text drawn at that point is aligned around it; the
		/// child sizes are not used. Example: MiddleRight in 100 x 40 gives (100, 20) with Far and
		/// Center. A null fmt gets only the position.
		/// </summary>
		public static void AlignmentToPosition
			(
			ref int left,
			ref int top,
			ref StringFormat fmt,
			ContentAlignment align,
			int width,
			int height,
			int childWidth,
			int childHeight
			)
		{
			StringAlignment alignHor = StringAlignment.Near;
			StringAlignment alignVer = StringAlignment.Near;
			left = 0; top = 0;
			switch( align )
			{
				case ContentAlignment.BottomCenter:
					alignHor = StringAlignment.Center; alignVer = StringAlignment.Far;
					left = ( width ) / 2;
					top = height;
					break;
				case ContentAlignment.BottomRight:
					alignHor = StringAlignment.Far; alignVer = StringAlignment.Far;
					left = width;
					top = height;
					break;
				case ContentAlignment.MiddleLeft:
					alignVer = StringAlignment.Center;
					top = ( height ) / 2;
					break;
				case ContentAlignment.MiddleCenter:
					alignHor = StringAlignment.Center; alignVer = StringAlignment.Center;
					left = ( width ) / 2;
					top = ( height ) / 2;
					break;
				case ContentAlignment.MiddleRight:
					alignHor = StringAlignment.Far; alignVer = StringAlignment.Center;
					left = width;
					top = ( height ) / 2;
					break;
				case ContentAlignment.BottomLeft:
					alignVer = StringAlignment.Far;
					top = height;
					break;
				case ContentAlignment.TopCenter:
					alignHor = StringAlignment.Center; alignVer = StringAlignment.Near;
					left = ( width ) / 2;
					break;
				case ContentAlignment.TopRight:
					alignHor = StringAlignment.Far; alignVer = StringAlignment.Near;
					left = width;
					break;
			}
			if ( fmt != null )
			{
				fmt.Alignment = alignHor;
				fmt.LineAlignment = alignVer;
			}
		}

		/// <summary>
		/// Locks the whole bitmap read-write in its own pixel format and copies width * height * 4
		/// bytes out, so it fits only 32-bit formats whose rows carry no padding. The bitmap stays
		/// locked until ReleasePixels is called with the same data.
		/// </summary>
		public static void RetreivePixels( ref Bitmap bmp, ref BitmapData data, ref byte[] pixels )
		{
			Rectangle rctSrc = new Rectangle( 0, 0, bmp.Width, bmp.Height );
			data = bmp.LockBits( rctSrc, ImageLockMode.ReadWrite, bmp.PixelFormat );
			IntPtr src = data.Scan0;
			int n = bmp.Width * bmp.Height * 4;
			pixels = new byte[n];
			Marshal.Copy( src, pixels, 0, n );
		}

		/// <summary>
		/// Takes the data from RetreivePixels; copies the buffer back, unlocks, and hands back a
		/// copy of the result in bmp.
		/// </summary>
		public static void ReleasePixels( ref Bitmap bmp, ref BitmapData data, byte[] pixels )
		{
			// Writes back the same byte count that RetreivePixels read, so pixels must hold at
			// least width * height * 4 bytes; since bmp is then replaced by a clone, the caller
			// must keep its own reference to the locked original to dispose it.
			IntPtr dst = data.Scan0;
			Marshal.Copy( pixels, 0, dst, bmp.Width * bmp.Height * 4 );
			bmp.UnlockBits( data );
			// Under Mono, libgdiplus goes on drawing a bitmap as it was when a Graphics was first
			// made on it, whatever LockBits wrote later; a copy is drawn as written.
			bmp = (Bitmap)bmp.Clone();
		}

		/// <summary>
		/// Adds the 5 pixels the shadow canvas needs: one for the top and left outline and four for
		/// the bottom and right fade.
		/// </summary>
		public static int ShadowedWidth( int width ){ return width + 5; }
		public static int ShadowedHeight( int height ){ return height + 5; }

		/// <summary>
		/// Draws bmp into rctDst over a black shadow built on a transparent 32-bit canvas 5 pixels
		/// larger than rctDst. Only alpha bytes are written, at offset 3 of the 4-byte pixel at 4 *
		/// (x + width * y), so the shadow stays black. The canvas is drawn one pixel up and left of
		/// rctDst and bmp on top of it. The caller's InterpolationMode is left set to
		/// HighQualityBicubic.
		/// </summary>
		public static void DrawShadowedBitmap( Graphics gr, Bitmap bmp, Rectangle rctDst, Rectangle rctSrc)
		{
			int width = ShadowedWidth( rctDst.Width );
			int height = ShadowedHeight( rctDst.Height );
			Color clrTransparentBlack = Color.FromArgb(0, 0, 0, 0);
			Bitmap workBmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			Graphics bmpGr = Graphics.FromImage( workBmp );
			bmpGr.Clear( clrTransparentBlack );
			bmpGr.Dispose();
			BitmapData workData = null;
			byte[] workPixels = null;
			RetreivePixels( ref workBmp, ref workData, ref workPixels );
			// The bottom and right edges fade 120, 60, 30, 15 moving away from the image, and the
			// first pixels of each row or column step up through these values so the corners
			// taper.
			byte newAlpha_1 = 15, newAlpha_2 = 30, newAlpha_3 = 60, newAlpha_4 = 120;

			// top border
			{
				// Row 0 lies one pixel above the image once the canvas is drawn at rctDst.Y - 1,
				// giving a faint outline.
				for ( int x = 1; x < width - 4; x ++)
					workPixels[ 4 * x + 3 ] = newAlpha_1;
			}

			{	// bottom border
				// Row height - 4 is the first row below the image. Example: rctDst 20 x 10 makes
				// the canvas 25 x 15, so this is row 11, drawn at rctDst.Y - 1 + 11 =
				// rctDst.Bottom.
				workPixels[ 4 * ( 1 + width * (height - 4) ) + 3 ] = newAlpha_1;
				workPixels[ 4 * ( 2 + width * (height - 4) ) + 3 ] = newAlpha_2;
				workPixels[ 4 * ( 3 + width * (height - 4) ) + 3 ] = newAlpha_3;
				for ( int x = 4; x < width - 4; x ++)
					workPixels[ 4 * ( x + width * (height - 4) ) + 3 ] = newAlpha_4;
			}

			{	// bottom border + 1
				workPixels[ 4 * ( 2 + width * (height - 3) ) + 3 ] = newAlpha_1;
				workPixels[ 4 * ( 3 + width * (height - 3) ) + 3 ] = newAlpha_2;
				for ( int x = 4; x < width - 3; x ++)
					workPixels[ 4 * ( x + width * (height - 3) ) + 3 ] = newAlpha_3;
			}

			{	// bottom border + 2
				workPixels[ 4 * ( 3 + width * (height - 2) ) + 3 ] = newAlpha_1;
				for ( int x = 4; x < width - 2; x ++)
					workPixels[ 4 * ( x + width * (height - 2) ) + 3 ] = newAlpha_2;
			}

			{	// bottom border + 3
				for ( int x = 5; x < width - 3; x ++)
					workPixels[ 4 * ( x + width * (height - 1) ) + 3 ] = newAlpha_1;
			}

			{	// left border
				// Column 0 is the faint outline just left of the image; 4 * width * y addresses
				// the first pixel of row y.
				for ( int y = 1; y < height - 4; y ++)
					workPixels[ 4 * width * y + 3 ] = newAlpha_1;
			}
			
			{	// right border
				// Column width - 4 is the first column right of the image, and (y + 1) * width - 4
				// is that column in row y, so rows 1 to 3 taper in before the dense run from row
				// 4.
				workPixels[ 4 * ( 2 * width - 4 ) + 3 ] = newAlpha_1;
				workPixels[ 4 * ( 3 * width - 4 ) + 3 ] = newAlpha_2;
				workPixels[ 4 * ( 4 * width - 4 ) + 3 ] = newAlpha_3;
				for ( int y = 4; y < height - 4; y ++)
					workPixels[ 4 * ( ( y + 1 ) * width - 4 ) + 3 ] = newAlpha_4;
			}
			
			{	// right border + 1
				// This index is column width - 4 in row height - 4, the corner where the first
				// bottom row and first right column meet and which neither run reaches; it gets
				// the lighter 60. The +2 and +3 rings fill their own corners the same way below.
				workPixels[ 4 * ( ( height - 3 ) * width - 4 ) + 3 ] = newAlpha_3;
				workPixels[ 4 * ( 3 * width - 3 ) + 3 ] = newAlpha_1;
				workPixels[ 4 * ( 4 * width - 3 ) + 3 ] = newAlpha_2;
				for ( int y = 4; y < height - 3; y ++)
					workPixels[ 4 * ( ( y + 1 ) * width - 3 ) + 3 ] = newAlpha_3;
			}

			{	// right border + 2
				workPixels[ 4 * ( ( height - 2 ) * width - 3 ) + 3 ] = newAlpha_2;
				workPixels[ 4 * ( 4 * width - 2 ) + 3 ] = newAlpha_1;
				for ( int y = 4; y < height - 2; y ++)
					workPixels[ 4 * ( ( y + 1 ) * width - 2 ) + 3 ] = newAlpha_2;
			}

			{	// right border + 3
				workPixels[ 4 * ( ( height - 1 ) * width - 2 ) + 3 ] = newAlpha_1;
				for ( int y = 5; y < height - 3; y ++)
					workPixels[ 4 * ( ( y + 1 ) * width - 1 ) + 3 ] = newAlpha_1;
			}

			// ReleasePixels swaps workBmp for a clone, so the locked original is kept here to be
			// disposed.
			Bitmap lockedBmp = workBmp;
			ReleasePixels( ref workBmp, ref workData, workPixels );
			lockedBmp.Dispose();
			// Drawn one pixel up and left so that canvas row 0 and column 0 frame the image's top
			// and left edges.
			gr.DrawImage( 
				workBmp, 
				new Rectangle( rctDst.X - 1, rctDst.Y - 1, width, height ), 
				new Rectangle( 0, 0, width, height ),
				GraphicsUnit.Pixel );
			workBmp.Dispose();
			gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
			gr.DrawImage( bmp, rctDst, rctSrc, GraphicsUnit.Pixel );
		}

		/// <summary>
		/// Strict comparisons exclude all four edges: for rc (0, 0, 10, 10), X = 0 and X = 10 are
		/// outside and X = 5 inside; an empty rectangle never matches.
		/// </summary>
		public static bool OverRectangle( int X, int Y, Rectangle rc)
		{
			return ( X > rc.X ) && ( X < rc.Right ) && ( Y > rc.Y ) && ( Y < rc.Bottom );
		}

		/// <summary>
		/// Draws unscaled copies of imgSrc at y 0 from destLeft up to destRight; the last tile is
		/// cropped by narrowing both rectangles rather than squeezed. Example: a 30-pixel image
		/// over 0 to 70 draws at 0, 30 and 60, the last 10 wide. Nothing is drawn when destRight
		/// &lt;= destLeft.
		/// </summary>
		public static void DrawHorizontallyTiledImage( Graphics grDest, int destLeft, int destRight, Image imgSrc )
		{
			int imgWidth = imgSrc.Width;
			int imgHeight = imgSrc.Height;
			Rectangle rctDst = new Rectangle( 0, 0, imgWidth, imgHeight );
			for ( int curDstLeft = destLeft; curDstLeft < destRight; curDstLeft += imgWidth )
			{
				rctDst.X = curDstLeft;
				if ( (destRight - curDstLeft) < imgWidth ) rctDst.Width = destRight - curDstLeft;
				Rectangle rctSrc = new Rectangle( 0, 0, rctDst.Width, imgHeight );
				grDest.DrawImage( imgSrc, rctDst, rctSrc, GraphicsUnit.Pixel );
			}
		}
		public static void DrawHorizontallyTiledImage( Graphics grDest, int destWidth, Image imgSrc )
		{
			WelvifenTools.DrawHorizontallyTiledImage( grDest, 0, destWidth, imgSrc );
		}

		public static void UpdateLayeredWindowFromBitmap( Control ctrl, Bitmap bitmap )
		{
			UpdateLayeredWindowFromBitmap( ctrl, bitmap, 255 );
		}
		/// <summary>
		/// Replaces the whole content of ctrl's window with bitmap, blended by its per-pixel alpha
		/// times opacity (0 to 255), and moves it to ctrl.Left, ctrl.Top. The window must have the
		/// layered style for UpdateLayeredWindow to take effect. The pixel format is checked before
		/// any GDI handle is acquired.
		/// </summary>
		public static void UpdateLayeredWindowFromBitmap( Control ctrl, Bitmap bitmap, byte opacity )
		{
			IntPtr hDest = ctrl.Handle;

			if(bitmap.PixelFormat != PixelFormat.Format32bppArgb)
				throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");

			// The bitmap passed has a special format, so we need to use the memory device context
			// and replicate the bitmap selection
			IntPtr hScreen = WelvifenWin32APIs.GetDC(IntPtr.Zero);
			IntPtr dcMem = WelvifenWin32APIs.CreateCompatibleDC(hScreen);
        
			// in addition, the source bmp handle must be selected to a device context
			IntPtr hBitmap = IntPtr.Zero;
			IntPtr hOldBitmap = IntPtr.Zero;

			try
			{
				// GetHbitmap creates a GDI bitmap owned here, which the finally block deletes.
				hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
				hOldBitmap = WelvifenWin32APIs.SelectObject(dcMem, hBitmap);

				// get size and position
				WelvifenWin32APIs.Size size = new WelvifenWin32APIs.Size(bitmap.Width, bitmap.Height);
				WelvifenWin32APIs.Point pointSource = new WelvifenWin32APIs.Point(0, 0);
				WelvifenWin32APIs.Point topPos = new WelvifenWin32APIs.Point(ctrl.Left, ctrl.Top);

				// fill in the blend struct
				WelvifenWin32APIs.BLENDFUNCTION blend = new WelvifenWin32APIs.BLENDFUNCTION();
				blend.BlendOp = WelvifenWin32APIs.AC_SRC_OVER;
				blend.BlendFlags = 0;
				blend.SourceConstantAlpha = opacity;
				blend.AlphaFormat = WelvifenWin32APIs.AC_SRC_ALPHA;

				WelvifenWin32APIs.UpdateLayeredWindow(
					hDest,      // handle to the layered window
					hScreen,      // handle to the screen DC
					ref topPos,      // new position of the layered window
					ref size,      // new size of the layered window
					dcMem,      // handle to the layered window surface DC
					ref pointSource,   // layer position
					0,        // color key
					ref blend,     // blend options
					WelvifenWin32APIs.ULW_ALPHA   // precise transparency
				);
			}
			finally
			{
				// The old bitmap is selected back before DeleteObject, because GDI will not delete
				// an object still selected into a DC; the screen DC and memory DC are released
				// whether or not the update succeeded.
				WelvifenWin32APIs.ReleaseDC(IntPtr.Zero, hScreen);
				if(hBitmap!=IntPtr.Zero)
				{
					WelvifenWin32APIs.SelectObject(dcMem, hOldBitmap);
					WelvifenWin32APIs.DeleteObject(hBitmap);
				}
				WelvifenWin32APIs.DeleteDC(dcMem);
			}
		}

		/// <summary>
		/// Created once from the first control passed in and then shared by every caller, never
		/// disposed; later ctrl arguments are ignored.
		/// </summary>
		private static Graphics _measureGraphics = null;
		public static Graphics getMeasureGraphics( Control ctrl )
		{
			if ( _measureGraphics == null )
			{
				IntPtr hCtrl = ctrl.Handle;
				_measureGraphics = Graphics.FromHwnd( hCtrl );
			}
			return _measureGraphics;
		}

		public static string TrimStringEllipsis( string original, Control ctrl, int width )
		{
			return TrimStringEllipsis( original, WelvifenTools.getMeasureGraphics( ctrl ), ctrl.Font, width );
		}
		/// <summary>
		/// When the text is too wide, this drops three characters to make room for "...". It then
		/// removes one more at a time, measuring each time, until the text plus "..." fits width or
		/// one character remains, and appends "...". The do-while always removes at least one more,
		/// so at least four characters go. Widths are truncated to whole pixels.
		/// </summary>
		public static string TrimStringEllipsis( string original, Graphics gr, Font fnt, int width )
		{
			string result = original;
			int curWidth;
			int minWidth;
			{	// initial size
				SizeF size = gr.MeasureString( result, fnt );
				curWidth = (int)size.Width;
			}

			if ( curWidth > width )
			{
				{	// size of "..."
					SizeF size = gr.MeasureString( "...", fnt );
					minWidth = (int)size.Width;
				}

				result = result.Substring( 0, result.Length - 3);
				do
				{	// reduce it one by one
					result = result.Substring( 0, result.Length - 1);
					SizeF size = gr.MeasureString( result, fnt );
					curWidth = (int)size.Width;
				} while ( ( curWidth + minWidth > width ) && ( result.Length > 1 ) );
				result += "...";
			}
			return result;
		}
	}	// class WelvifenTools /////////////////////////////////////////////////////////////////
}
