using System.Windows.Forms;

namespace form_template
{
	/// <summary>
	/// The application's base form
	/// </summary>
	public class CFormTemplate : Form
	{
		/// <summary>
		/// Lays the form out right-to-left when true
		/// </summary>
		public bool Mirrored
		{
			get
			{
				return this.RightToLeftLayout;
			}
			set
			{
				this.RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
				this.RightToLeftLayout = value;
			}
		}
	}
}
