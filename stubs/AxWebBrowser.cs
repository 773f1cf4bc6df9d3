// Stand-in for AxSHDocVw.AxWebBrowser, the ActiveX host of Internet Explorer's WebBrowser
// control, which neither Mono nor these machines have (Mono's AxHost has no ActiveX). It loads
// about:blank or a file as its document, raises NavigateError when it can't read the file, and
// shows the page's text as its Text: it renders no HTML. Print preview hands the page to the
// stand-in printer.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using mshtml;
using SHDocVw;

namespace AxSHDocVw
{
	public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object sender, DWebBrowserEvents2_NavigateErrorEvent e);

	public class DWebBrowserEvents2_NavigateErrorEvent
	{
		public object uRL;

		public DWebBrowserEvents2_NavigateErrorEvent(object uRL)
		{
			this.uRL = uRL;
		}
	}

	public class AxWebBrowser : Control, ISupportInitialize
	{
		private const string ABOUT_BLANK = "about:blank";
		private HTMLDocument document;
		private tagREADYSTATE readyState;
		private ContainerControl containingControl;
		private AxHost.State ocxState;

		public event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;

		public AxWebBrowser()
		{
			document = new HTMLDocument(this);
			readyState = tagREADYSTATE.READYSTATE_UNINITIALIZED;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public ContainerControl ContainingControl
		{
			get { return containingControl; }
			set { containingControl = value; }
		}

		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		public object Document
		{
			get { return document; }
		}

		public tagREADYSTATE ReadyState
		{
			get { return readyState; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Navigate(string URL, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
		{
			string page = string.Empty;
			if(!URL.Equals(ABOUT_BLANK))
			{
				try
				{
					page = File.ReadAllText(URL);
				}
				catch(Exception)
				{
					readyState = tagREADYSTATE.READYSTATE_COMPLETE;
					if(NavigateError != null)
						NavigateError(this, new DWebBrowserEvents2_NavigateErrorEvent(URL));
					return;
				}
			}
			document.Load(page);
			readyState = tagREADYSTATE.READYSTATE_COMPLETE;
		}

		public void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
		{
			if(cmdID == OLECMDID.OLECMDID_PRINTPREVIEW)
				Printer.Print(document.Html, Printer.PREVIEW_FILE);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}
	}
}
