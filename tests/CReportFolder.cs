using System;
using System.IO;
using custom_exception;
using resource_handler;

namespace report.tests
{
	/// <summary>
	/// A new folder for each test holding a copy of the shipped reports, language files and data.
	/// </summary>
	public class CReportFolder : IDisposable
	{
		public readonly string Root;
		public readonly string Reports;
		public readonly string EnglishFile;
		public readonly CResourceHandler English;
		public readonly CResourceHandler Arabic;
		public readonly string Source;
		public readonly string View;

		public CReportFolder()
		{
			Root = Path.Combine(Path.GetTempPath(), "report-tests-" + Guid.NewGuid().ToString("N"));
			Reports = Path.Combine(Root, "Reports");
			string shipped = AppDomain.CurrentDomain.BaseDirectory;
			foreach(string folder in new string[] { "Reports", "Languages", "Data" })
			{
				Directory.CreateDirectory(Path.Combine(Root, folder));
				foreach(string file in Directory.GetFiles(Path.Combine(shipped, folder)))
					File.Copy(file, Path.Combine(Path.Combine(Root, folder), Path.GetFileName(file)));
			}
			EnglishFile = Path.Combine(Root, "Languages/English.xml");
			English = new CResourceHandler(EnglishFile);
			Arabic = new CResourceHandler(Path.Combine(Root, "Languages/Arabic.xml"));
			Source = File.ReadAllText(Path.Combine(Root, "Data/source.xml"));
			View = File.ReadAllText(Path.Combine(Root, "Data/view.xml"));
		}

		public string Sales
		{
			get { return Path.Combine(Reports, "Sales.xsl"); }
		}

		/// <summary>
		/// The module on this folder, as the example opens it
		/// </summary>
		public CMainReports Module(bool right2Left)
		{
			return new CMainReports(Reports, File.ReadAllText(EnglishFile), right2Left);
		}

		/// <summary>
		/// The module on this folder, initialised with the view
		/// </summary>
		public CMainReports Open()
		{
			CMainReports reports = Module(false);
			reports.ReportInit(Source, English, View);
			return reports;
		}

		/// <summary>
		/// The error ID of the exception that the action throws
		/// </summary>
		public static uint ErrorOf(Action action)
		{
			Exception thrown = null;
			try
			{
				action();
			}
			catch(Exception ex)
			{
				thrown = ex;
			}
			Xunit.Assert.NotNull(thrown);
			Xunit.Assert.True(CCustomException.CheckErrorIDExsists(thrown), thrown.ToString());
			return uint.Parse(thrown.Source.Split('|')[0]);
		}

		public void Dispose()
		{
			foreach(string file in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
				File.SetAttributes(file, FileAttributes.Normal);
			Directory.Delete(Root, true);
		}
	}
}
