/*
 * Each test opens the report module on its own copy of the shipped reports, language files and
 * data, then checks what the module lists or generates, or which error ID it throws. Generated
 * HTML is checked by substrings from the shipped data, view and language files, so editing those
 * files can break these tests.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace report.tests
{
	/// <summary>
	/// The module's jobs as the example joins them: open, initialise, list, generate, dealer lines,
	/// and the error paths they rest on.
	/// </summary>
	public class CMainReportsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds one instance per test, so each test gets a new folder, which Dispose
		/// deletes; tests that rewrite or add files leave the others untouched.
		/// </summary>
		private CReportFolder folder = new CReportFolder();

		public void Dispose()
		{
			folder.Dispose();
		}

		private static string Generate(CMainReports reports, string styleSheet, resource_handler.CResourceHandler language)
		{
			string html = string.Empty;
			reports.GenerateReport(styleSheet, language, ref html);
			return html;
		}

		[Fact]
		public void ReportInitWithAViewFindsEveryReportAndHandsTheViewOn()
		{
			CMainReports reports = folder.Open();

			Assert.Equal(2, reports.Count);
			// The period text comes only from the view file, so this shows that ReportInit passed
			// the view on to the stylesheet.
			Assert.Contains("<p class=\"period\">November 2026</p>", Generate(reports, folder.Sales, folder.English));
		}

		[Fact]
		public void ReportInitWithoutAViewHandsOnAnEmptyView()
		{
			CMainReports reports = folder.Module(false);
			reports.ReportInit(folder.Source, folder.English);

			Assert.Equal(2, reports.Count);
			// Without a view, the same paragraph is still written, but empty.
			Assert.Contains("<p class=\"period\"></p>", Generate(reports, folder.Sales, folder.English));
		}

		[Fact]
		public void ReportInfoResolvesTitleIDsAndKeepsUserTitles()
		{
			string stockFile = Path.Combine(folder.Reports, "Stock.xsl");
			// The Stock title becomes escaped literal text, which the report info gives back
			// decoded, while the Sales title is resolved to its English string.
			File.WriteAllText(stockFile, File.ReadAllText(stockFile).Replace(">Stock List<", ">Stock &amp; &lt;Parts&gt;<"));
			string info = string.Empty;
			folder.Open().GetReportInfo(ref info);
			XmlDocument docInfo = new XmlDocument();
			docInfo.LoadXml(info);

			XmlNode sales = docInfo.SelectSingleNode("/REPORTS/REPORT_INFO[FILE_PATH='" + folder.Sales + "']");
			Assert.Equal("Sales Report", sales["TITLE"].InnerText);
			Assert.Equal("True", sales["DEALER_INFO"].InnerText);
			Assert.Equal(2, sales["LANGUAGES"].ChildNodes.Count);
			XmlNode stock = docInfo.SelectSingleNode("/REPORTS/REPORT_INFO[FILE_PATH='" + stockFile + "']");
			Assert.Equal("Stock & <Parts>", stock["TITLE"].InnerText);
			Assert.Equal("False", stock["DEALER_INFO"].InnerText);
		}

		[Fact]
		public void GenerateReportIntoAStringHandsOnEveryParameter()
		{
			// A mirrored module with the Arabic handler translates the title and column headers
			// and adds dir rtl, while data values such as item names stay as they are in the
			// source.
			CMainReports reports = folder.Module(true);
			reports.ReportInit(folder.Source, folder.Arabic, folder.View);

			string html = Generate(reports, folder.Sales, folder.Arabic);

			Assert.Contains("<title>تقرير المبيعات</title>", html);
			// The reports folder itself reaches the stylesheet and is written into a content
			// attribute.
			Assert.Contains("content=\"" + folder.Reports + "\"", html);
			Assert.Contains("style=\"font-size:12pt\" dir=\"rtl\"", html);
			Assert.Contains("November 2026", html);
			Assert.Contains("<p class=\"application\">Enterprise Application</p>", html);
			Assert.Contains("<th>الصنف</th>", html);
			Assert.Contains("<td>Brake pads</td>", html);
		}

		[Fact]
		public void GenerateReportWritesAFileNamedAfterTheTitle()
		{
			folder.Open().GenerateReport(folder.Sales, folder.English);

			// The file overload writes into the reports folder, under the resolved title plus
			// .htm.
			Assert.Contains("<td>Spark plug</td>", File.ReadAllText(Path.Combine(folder.Reports, "Sales Report.htm")));
		}

		[Fact]
		public void DealerLinesAreAddedToTheSourceOrWrittenIntoIt()
		{
			CMainReports reports = folder.Open();
			reports.SetDealerInfo("Left", "Middle", "Right");
			string html = Generate(reports, folder.Sales, folder.English);
			Assert.Contains("<td>Left</td>", html);
			Assert.Contains("<td>Middle</td>", html);
			Assert.Contains("<td>Right</td>", html);

			reports = folder.Module(false);
			// The source already holds dealer lines. SetDealerInfo replaces them, a null line
			// gives an empty cell, and none of the old text remains.
			reports.ReportInit(folder.Source.Replace("</REPORT_DATA>", "<DEALER_INFO><LEFT>Old</LEFT><MIDDLE>Old</MIDDLE><RIGHT>Old</RIGHT></DEALER_INFO></REPORT_DATA>"), folder.English, folder.View);
			reports.SetDealerInfo("New left", null, "New right");
			html = Generate(reports, folder.Sales, folder.English);
			Assert.Contains("<td>New left</td>", html);
			Assert.Contains("<td></td>", html);
			Assert.Contains("<td>New right</td>", html);
			Assert.DoesNotContain("Old", html);
		}

		[Fact]
		public void DefaultConstructorOpensTheReportsFolderOfTheCurrentDirectory()
		{
			string before = Directory.GetCurrentDirectory();
			// The current directory is process-wide, so it is restored in finally; meanwhile the
			// default constructor finds the Reports folder under Root.
			Directory.SetCurrentDirectory(folder.Root);
			try
			{
				CMainReports reports = new CMainReports();
				reports.ReportInit(folder.Source, folder.English);
				string info = string.Empty;
				reports.GetReportInfo(ref info);
				XmlDocument docInfo = new XmlDocument();
				docInfo.LoadXml(info);
				// The sales stylesheet is picked out as the report with dealer info, because the
				// module supplies its path here.
				string sales = docInfo.SelectSingleNode("//REPORT_INFO[DEALER_INFO='True']/FILE_PATH").InnerText;

				Assert.Contains("<td>Oil filter</td>", Generate(reports, sales, folder.English));
			}
			finally
			{
				Directory.SetCurrentDirectory(before);
			}
		}

		[Fact]
		public void ConstructorRefusesAMissingFolderAndABadResourceXml()
		{
			string resourceXml = File.ReadAllText(folder.EnglishFile);

			// A missing folder, then null, empty and unclosed resource XML, each mapped to its
			// error ID.
			Assert.Equal((uint)EXCEPTIONS.SOURCE_REPORT_PATH_UNEXIST, CReportFolder.ErrorOf(() => new CMainReports(Path.Combine(folder.Root, "Missing"), resourceXml, false)));
			Assert.Equal((uint)EXCEPTIONS.BAD_RESOURCE_XML, CReportFolder.ErrorOf(() => new CMainReports(folder.Reports, null, false)));
			Assert.Equal((uint)EXCEPTIONS.BAD_RESOURCE_XML, CReportFolder.ErrorOf(() => new CMainReports(folder.Reports, string.Empty, false)));
			Assert.Equal((uint)EXCEPTIONS.BAD_RESOURCE_XML, CReportFolder.ErrorOf(() => new CMainReports(folder.Reports, "<root>", false)));
		}

		[Fact]
		public void ReportInitRefusesAMissingHandlerAndBadInput()
		{
			CMainReports reports = folder.Module(false);
			string noMirrored = Path.Combine(folder.Root, "NoMirrored.xml");
			// An empty MIRRORED string is refused with its own error ID.
			File.WriteAllText(noMirrored, "<root><data name=\"MIRRORED\"></data></root>");

			Assert.Equal((uint)EXCEPTIONS.CURRENT_RES_UNINITIALIZED, CReportFolder.ErrorOf(() => reports.ReportInit(folder.Source, null, folder.View)));
			Assert.Equal((uint)EXCEPTIONS.MIRRORED_RES_STR_ERROR, CReportFolder.ErrorOf(() => reports.ReportInit(folder.Source, new resource_handler.CResourceHandler(noMirrored))));
			Assert.Equal((uint)EXCEPTIONS.BAD_VIEW_XML, CReportFolder.ErrorOf(() => reports.ReportInit(folder.Source, folder.English, "<VIEW>")));
			Assert.Equal((uint)EXCEPTIONS.BAD_REPORT_SOURCE_XML, CReportFolder.ErrorOf(() => reports.ReportInit("<REPORT_DATA>", folder.English)));

			// One stylesheet with an incomplete report_info comment makes ReportInit fail for the
			// whole folder.
			File.WriteAllText(Path.Combine(folder.Reports, "Broken.xsl"), "<!-- <report_info><TITLE>T</TITLE><USER_TITLE/><DEALER_INFO>NO</DEALER_INFO></report_info> -->");
			Assert.Equal((uint)EXCEPTIONS.INCOMPLETE_REPORT_INFO, CReportFolder.ErrorOf(() => reports.ReportInit(folder.Source, folder.English)));
		}

		[Fact]
		public void GenerateReportRefusesAStylesheetOutsideTheList()
		{
			CMainReports reports = folder.Open();
			string outside = Path.Combine(folder.Root, "Sales.xsl");
			// An identical copy outside the reports folder is refused, so GenerateReport goes by
			// the listed path, not by the file's content.
			File.Copy(folder.Sales, outside);

			Assert.Equal((uint)EXCEPTIONS.ITEM_NOT_FOUND, CReportFolder.ErrorOf(() => Generate(reports, outside, folder.English)));
		}
	}
}
