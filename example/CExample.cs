/*
 * Parses the command line, opens the report module, reads the list of reports it returns as XML,
 * writes each listed report into a string and into a file, and then displays each report in turn.
 * A bad command line prints the usage and returns 2. Any exception prints its error ID (or none)
 * with its message and returns 1.
 */
using System;
using System.IO;
using System.Xml;
using report;
using resource_handler;
using custom_exception;

namespace example
{
	/// <summary>
	/// Does the host application's part for the report module: loads a language file, opens the
	/// module on a reports folder, then lists, generates and displays its reports.
	/// </summary>
	class CExample
	{
		private const string USAGE = "usage: example <language file> <source data file> [--reports <reports folder>] [--view <view file>] [--dealer <left> <middle> <right>]\n"
			+ "Without --reports, the Reports folder of the current directory is used.";

		[STAThread]
		static int Main(string[] args)
		{
			string reportsFolder = null;
			string viewFile = null;
			string[] dealerLines = null;

			// Options start after the two file arguments. An unknown option, or one short of its
			// values, empties args so that the check below prints the usage: "a.xml b.xml --view"
			// returns 2.
			for(int i = 2; i < args.Length; i++)
			{
				if(args[i] == "--reports" && i + 1 < args.Length)
					reportsFolder = args[++i];
				else if(args[i] == "--view" && i + 1 < args.Length)
					viewFile = args[++i];
				else if(args[i] == "--dealer" && i + 3 < args.Length)
				{
					dealerLines = new string[] { args[i + 1], args[i + 2], args[i + 3] };
					// With the loop's own step, this skips the three dealer lines.
					i += 3;
				}
				else
					args = new string[0];
			}
			if(args.Length < 2)
			{
				Console.Error.WriteLine(USAGE);
				return 2;
			}

			try
			{
				CResourceHandler language = new CResourceHandler(args[0]);
				CMainReports reports;
				if(reportsFolder != null)
				{
					reportsFolder = Path.GetFullPath(reportsFolder);
					// Only this branch hands the module the language file's raw text and the
					// mirrored flag. The flag is set only when the MIRRORED string is exactly 1.
					reports = new CMainReports(reportsFolder, File.ReadAllText(args[0]), language.GetString(CReportConstants.MIRRORED) == "1");
				}
				else
				{
					// Here the folder path is built only for the Written lines below, since the
					// default constructor takes no path.
					reportsFolder = Directory.GetCurrentDirectory() + CReportConstants.DOUBLE_BSLASH + CReportConstants.REPORTS;
					reports = new CMainReports();
				}

				string source = File.ReadAllText(args[1]);
				if(viewFile != null)
					reports.ReportInit(source, language, File.ReadAllText(viewFile));
				else
					reports.ReportInit(source, language);
				if(dealerLines != null)
					reports.SetDealerInfo(dealerLines[0], dealerLines[1], dealerLines[2]);

				string info = string.Empty;
				reports.GetReportInfo(ref info);
				Console.WriteLine("Reports found: " + reports.Count);
				Console.WriteLine(info);
				if(reports.Count == 0)
					return 0;

				XmlDocument docInfo = new XmlDocument();
				docInfo.LoadXml(info);
				XmlNodeList reportList = docInfo.SelectNodes("/REPORTS/REPORT_INFO");
				foreach(XmlNode reportInfo in reportList)
				{
					string styleSheet = reportInfo[CReportConstants.FILE_PATH].InnerText;
					string html = string.Empty;
					// Each report is generated twice: first into a string, only to count its
					// characters, and then into its file.
					reports.GenerateReport(styleSheet, language, ref html);
					Console.WriteLine(styleSheet + ": " + html.Length + " characters of HTML");
					reports.GenerateReport(styleSheet, language);
					Console.WriteLine("Written: " + reportsFolder + CReportConstants.DOUBLE_BSLASH + reportInfo[CReportConstants.TITLE].InnerText + CReportConstants.HTM_EXT);
				}
				foreach(XmlNode reportInfo in reportList)
				{
					reports.DisplayReport(reportInfo[CReportConstants.FILE_PATH].InnerText, language);
				}
				return 0;
			}
			catch(Exception ex)
			{
				string id = CCustomException.CheckErrorIDExsists(ex) ? ex.Source.Split('|')[0] : "none";
				Console.Error.WriteLine("Error " + id + ": " + ex.Message);
				return 1;
			}
		}
	}
}
