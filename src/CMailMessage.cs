using System;
using System.Collections;
using System.Runtime.InteropServices;
using custom_exception;

namespace common
{
	/// <summary>
	/// A mail message handed to the system's active mail client through Simple MAPI.
	/// </summary>
	public class CMailMessage
	{
		#region Simple MAPI
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiFileDesc
		{
			public int reserved;
			public int flags;
			public int position;
			public string pathName;
			public string fileName;
			public IntPtr fileType;
		}

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

		private const int MAPI_LOGON_UI = 0x00000001;
		private const int MAPI_DIALOG = 0x00000008;
		private const int SUCCESS_SUCCESS = 0;
		private const int MAPI_USER_ABORT = 1;
		/// <summary>
		/// No position in the text for the attachment
		/// </summary>
		private const int NO_POSITION = -1;
		/// <summary>
		/// The error ID of e-mailing a report
		/// </summary>
		private const uint SEND_MAIL_ERROR = 2321;
		#endregion

		private IntPtr ownerHandle;
		private ArrayList attachments;

		/// <summary>
		/// Mail message
		/// </summary>
		/// <param name="right2Left">whether the application is mirrored; the mail client keeps its own layout</param>
		/// <param name="ownerHandle">handle of the window that owns the mail client's window</param>
		public CMailMessage(bool right2Left, IntPtr ownerHandle)
		{
			this.ownerHandle = ownerHandle;
			this.attachments = new ArrayList();
		}

		/// <summary>
		/// Adds a file to the message
		/// </summary>
		/// <param name="path">path of the file</param>
		public void Attach(string path)
		{
			attachments.Add(path);
		}

		/// <summary>
		/// Hands the message to the mail client, whose dialog lets the user complete and send it
		/// </summary>
		/// <param name="subject">subject</param>
		/// <param name="text">text of the message</param>
		public void Send(string subject, string text)
		{
			MapiMessage message = new MapiMessage();
			int descSize = Marshal.SizeOf(typeof(MapiFileDesc));
			int filesWritten = 0;
			message.subject = subject;
			message.noteText = text;
			message.fileCount = attachments.Count;
			message.files = Marshal.AllocHGlobal(descSize * attachments.Count);
			try
			{
				for(int i = 0; i < attachments.Count; i++)
				{
					MapiFileDesc fileDesc = new MapiFileDesc();
					fileDesc.position = NO_POSITION;
					fileDesc.pathName = (string)attachments[i];
					Marshal.StructureToPtr(fileDesc, new IntPtr(message.files.ToInt64() + (i * descSize)), false);
					filesWritten++;
				}

				int result = MAPISendMail(IntPtr.Zero, ownerHandle, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
				if(result != SUCCESS_SUCCESS && result != MAPI_USER_ABORT)
				{
					CCustomException ex = CCustomExceptionHandler.CreateException(SEND_MAIL_ERROR, this.GetType().ToString(), "Send", System.Environment.StackTrace.ToString());
					throw ex;
				}
			}
			finally
			{
				for(int i = 0; i < filesWritten; i++)
				{
					Marshal.DestroyStructure(new IntPtr(message.files.ToInt64() + (i * descSize)), typeof(MapiFileDesc));
				}
				Marshal.FreeHGlobal(message.files);
			}
		}

		/// <summary>
		/// Empties the message for the next one
		/// </summary>
		public void Reset()
		{
			attachments.Clear();
		}
	}
}
