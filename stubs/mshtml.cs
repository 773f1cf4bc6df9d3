// Stand-in for the mshtml interop types of Internet Explorer's document object, which neither
// Mono nor these machines have. The document holds the page as text and finds its images; it
// renders no HTML. Print hands the page to the stand-in printer.
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace mshtml
{
	public interface IHTMLDocument2
	{
		void clear();
		void writeln(params object[] psarray);
		void close();
		object images { get; }
		bool execCommand(string cmdID, bool showUI, object value);
	}

	public interface IHTMLElementCollection : IEnumerable
	{
	}

	public interface IHTMLImgElement
	{
		string src { get; }
	}

	internal class HTMLDocument : IHTMLDocument2
	{
		private const string IMG_PATTERN = @"<img\b[^>]*?\bsrc\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))";
		private StringBuilder page = new StringBuilder();
		private Control browser;

		public HTMLDocument(Control browser)
		{
			this.browser = browser;
		}

		public string Html
		{
			get { return page.ToString(); }
		}

		public void clear()
		{
			page.Length = 0;
		}

		public void writeln(params object[] psarray)
		{
			foreach(object text in psarray)
				page.Append(text);
			page.Append('\n');
		}

		public void close()
		{
			browser.Text = System.Net.WebUtility.HtmlDecode(Regex.Replace(Html, "<[^>]*>", string.Empty));
		}

		public void Load(string html)
		{
			clear();
			page.Append(html);
			close();
		}

		public object images
		{
			get
			{
				HTMLElementCollection imageList = new HTMLElementCollection();
				foreach(Match img in Regex.Matches(Html, IMG_PATTERN, RegexOptions.IgnoreCase))
					imageList.Add(new HTMLImgElement(img.Groups[1].Value + img.Groups[2].Value + img.Groups[3].Value));
				return imageList;
			}
		}

		/// <summary>
		/// Any command other than Print returns false here, and showUI and value are ignored,
		/// whereas the real document carries out many other commands.
		/// </summary>
		public bool execCommand(string cmdID, bool showUI, object value)
		{
			if(!cmdID.Equals("Print", StringComparison.OrdinalIgnoreCase))
				return false;
			Printer.Print(Html, Printer.PRINT_FILE);
			return true;
		}
	}

	internal class HTMLElementCollection : ArrayList, IHTMLElementCollection
	{
	}

	internal class HTMLImgElement : IHTMLImgElement
	{
		private string source;

		public HTMLImgElement(string source)
		{
			this.source = source;
		}

		public string src
		{
			get { return source; }
		}
	}
}
