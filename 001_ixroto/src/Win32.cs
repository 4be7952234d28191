/*
 * Windows API wrappers. GetPixelColor reads one screen pixel through the screen device context,
 * which it releases before converting the result. GetActiveWindow returns the title of the
 * foreground window, or an empty string.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace ixroto
{
	public class Win32
	{
		private struct POINTAPI
		{
			public uint X;
			public uint Y;
		}

		[DllImport("gdi32")]
		private static extern int GetPixel(int hdc, int nXPos, int nYPos);

		[DllImport("user32")]
		private static extern int GetWindowDC(int hwnd);

		[DllImport("user32")]
		private static extern int GetCursorPos(out POINTAPI lpPoint);

		[DllImport("user32")]

		private static extern int ReleaseDC(int hWnd, int hDC);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder text, int count);

		/// <summary>
		/// 获取指定位置像素的颜色。
		/// </summary>
		public static Color GetPixelColor(System.Windows.Point point)
		{
			POINTAPI pt;
			pt.X = 0;
			pt.Y = 0;
			// A null window handle gives the device context for the whole screen; it must be
			// released with ReleaseDC, as below.
			int hdc = GetWindowDC(0);
			int currentPixelValue = GetPixel(hdc, (int)point.X, (int)point.Y);


			ReleaseDC(0, hdc);

			// GetPixel returns a COLORREF laid out as 0x00BBGGRR, so red is the low byte; e.g.
			// 0x00FF8000 gives blue 255, green 128 and red 0. On failure it returns CLR_INVALID,
			// which reads as -1 here and yields white.
			byte blue = (byte)((currentPixelValue >> 0x10) & 0xff);
			byte green = (byte)((currentPixelValue >> 8) & 0xff);
			byte red = (byte)(currentPixelValue & 0xff);

			return Color.FromRgb(red, green, blue);
		}





		/// <summary>
		/// 检测当前活动窗体
		/// </summary>
		/// <returns>输出当前最前端活动窗口句柄的标题栏内容</returns>
		public static string GetActiveWindow()
		{
			// Titles longer than the buffer are truncated; GetWindowText returns 0 for an empty
			// title or no foreground window, which gives "".
			const int nChars = 256;
			System.Text.StringBuilder Buff = new System.Text.StringBuilder(nChars);
			IntPtr handle = GetForegroundWindow();

			return GetWindowText(handle, Buff, nChars) > 0 ? Buff.ToString() : "";
		}

	}
}
