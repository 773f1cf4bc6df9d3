using System.Windows.Forms;

namespace panel_template
{
	/// <summary>
	/// The application's base panel
	/// </summary>
	public class CPanelTemplate : Panel
	{
		/// <summary>
		/// Lays the panel out right-to-left when true
		/// </summary>
		public bool Right2Left
		{
			get
			{
				return this.RightToLeft == RightToLeft.Yes;
			}
			set
			{
				this.RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
			}
		}
	}
}
