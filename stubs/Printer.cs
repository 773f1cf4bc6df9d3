// Stand-in for a printer, which these machines don't have: writes the page it is given to a
// file in the folder that REPORT_PRINTER_DIR names, else in the temp folder, and says so.
using System;
using System.IO;
using System.Text;

namespace mshtml
{
	internal class Printer
	{
		public const string PRINT_FILE = "print.htm";
		public const string PREVIEW_FILE = "preview.htm";

		public static void Print(string page, string fileName)
		{
			string folder = Environment.GetEnvironmentVariable("REPORT_PRINTER_DIR");
			if(folder == null || folder.Length == 0)
				folder = Path.GetTempPath();
			string path = Path.Combine(folder, fileName);
			File.WriteAllText(path, page, Encoding.UTF8);
			Console.WriteLine("Printer stand-in: wrote " + path);
		}
	}
}
