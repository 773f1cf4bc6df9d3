using re = resource_handler;

namespace report
{	
	/// <summary>
	/// Interface for report implementation classes.
	/// </summary>
	public interface IReports
	{
		/// <summary>
		/// To intialize a new report to be displayed.
		/// </summary>
		/// <param name="xmlSource">xml source</param>
		/// <param name="currentResHandler">current localization resource handler</param>
		/// <param name="currentViewXml">current view xml</param>

		void ReportInit(string xmlSource, 
						re.CResourceHandler currentResHandler, 
						string currentViewXml );
		
		/// <summary>
		/// Same as the overload above but with no view XML.
		/// </summary>
		void ReportInit(string xmlSource, re.CResourceHandler currentResHandler);
		
		/// <summary>
		/// To generate a report
		/// </summary>
		/// <param name="styleSheetFile">style sheet file</param>
		/// <param name="languageResHandler">localization resource handler</param>
		/// <param name="htmlBuffer">html buffer</param>
		void GenerateReport(string styleSheetFile,
							re.CResourceHandler languageResHandler,
							ref string htmlBuffer );
		
		/// <summary>
		/// Same as the overload above, without returning the HTML through a reference parameter.
		/// </summary>
		void GenerateReport(string styleSheetFile, re.CResourceHandler languageResHandler);
		
		/// <summary>
		/// To display a generated report
		/// </summary>
		/// <param name="styleSheetFile">style sheet file</param>
		/// <param name="langResHandler">localization resource handler</param>
		void DisplayReport(string styleSheetFile, re.CResourceHandler langResHandler );
		
		/// <summary>
		/// To gert the report information
		/// </summary>
		/// <param name="xmlBuffer">xml buffer</param>
		void GetReportInfo(ref string xmlBuffer );
	} // IReports ends

}
