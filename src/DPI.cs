using System;
using System.Drawing;
using System.Windows.Forms;

namespace common
{
	/// <summary>
	/// Scales sizes laid out at 96 DPI to the DPI of the screen
	/// </summary>
	public class DPI
	{
		private const float DESIGN_DPI = 96.0f;

		/// <summary>
		/// Returns the given size scaled from 96 DPI to the control's DPI
		/// </summary>
		/// <param name="control">control whose DPI is used</param>
		/// <param name="size">size at 96 DPI</param>
		/// <param name="vertical">true to scale by the vertical DPI, else by the horizontal one</param>
		public static int DPISize(Control control, int size, bool vertical)
		{
			using(Graphics graphics = control.CreateGraphics())
			{
				float dpi = vertical ? graphics.DpiY : graphics.DpiX;
				return (int)Math.Round(size * dpi / DESIGN_DPI);
			}
		}
	}
}
