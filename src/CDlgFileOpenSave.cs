using System;
using System.Windows.Forms;
using re = resource_handler;

namespace custom_filedialog
{
	/// <summary>
	/// The application's file dialog: its title comes from the language resources, with the
	/// application name before it, and it is owned by the window that opens it. Windows Forms'
	/// SaveFileDialog has no right-to-left setting of its own, so it keeps the system's layout.
	/// </summary>
	public class CDlgFileOpenSave
	{
		private const string TITLE_SEPARATOR = " - ";

		private string title;
		private IntPtr ownerHandle;
		private string defaultExt;
		private string filter;
		private string fileName;

		/// <summary>
		/// File dialog
		/// </summary>
		/// <param name="dialogID">resource string ID of the dialog title</param>
		/// <param name="resHandler">current localization resource handler</param>
		/// <param name="right2Left">whether the application is mirrored</param>
		/// <param name="appNameID">resource string ID of the application name</param>
		/// <param name="ownerHandle">handle of the owner window</param>
		public CDlgFileOpenSave(string dialogID, re.CResourceHandler resHandler, bool right2Left, string appNameID, IntPtr ownerHandle)
		{
			string appName = resHandler.GetString(appNameID);
			this.title = resHandler.GetString(dialogID);
			if(!appName.Equals(string.Empty))
				this.title = appName + TITLE_SEPARATOR + this.title;
			this.ownerHandle = ownerHandle;
			this.defaultExt = string.Empty;
			this.filter = string.Empty;
			this.fileName = string.Empty;
		}

		public string DefaultExt
		{
			get { return defaultExt; }
			set { defaultExt = value; }
		}

		public string Filter
		{
			get { return filter; }
			set { filter = value; }
		}

		/// <summary>
		/// The proposed file name; after OK, the chosen path
		/// </summary>
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		/// <summary>
		/// Shows the Save As dialog
		/// </summary>
		/// <returns>DialogResult</returns>
		public DialogResult ShowSaveAsDialog()
		{
			SaveFileDialog saveDlg = new SaveFileDialog();
			try
			{
				saveDlg.Title = title;
				saveDlg.DefaultExt = defaultExt;
				saveDlg.Filter = filter;
				saveDlg.FileName = fileName;

				DialogResult result = saveDlg.ShowDialog(Control.FromHandle(ownerHandle));
				if(result == DialogResult.OK)
					fileName = saveDlg.FileName;
				return result;
			}
			finally
			{
				saveDlg.Dispose();
			}
		}
	}
}
