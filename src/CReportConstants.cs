/*
 * Shared constants for the report module: full control type names that CReportView compares
 * against Type.ToString() while walking its panels, resource keys passed to a resource handler,
 * XML tag names and literal tag pairs, path separators, file extensions and button caption keys.
 * All members are const, so each value is compiled into the code that uses it.
 */
namespace report
{
	public class CReportConstants
	{
		/// <summary>
		/// Full type names as Type.ToString() returns them; CReportView matches child controls
		/// against these exact strings, so a renamed type or a subclass does not match.
		/// </summary>
		public const string CONTROL_BUTTON = "System.Windows.Forms.Button";
		public const string CONTROL_BROWSER = "AxSHDocVw.AxWebBrowser";
		public const string CONTROL_PANEL = "panel_template.CPanelTemplate";
		public const string ABOUT_BLANK = "about:blank";

		// VIEW
		public const string REPORT_DIR_PARAM = "sReportDir";
		public const string VIEW_FILE_PARAM = "sViewXml";
		public const string TITLE_PARAM = "sTitle";
		public const string RTL_PARAM = "bRTL";
		public const string RES_PARAM = "sResXml";
		public const string FONT_SIZE_PARAM = "fontSize";

		/// <summary>
		/// These are resource keys, not displayed text; CReportView passes REPORT_BROWSER_TITLE to
		/// the resource handler to get the window caption.
		/// </summary>
		public const string FONT_SIZE = "FONT_SIZE";
		public const string REPORT_VIEW_TITLE = "REPORT_VIEW_TITLE";
		public const string REPORT_BROWSER_TITLE = "REPORT_BROWSER_TITLE";

		// XML TAGS
		public const string DATA = "data";
		public const string NAME = "name";
		public const string REPORTS = "Reports";

		public const string SINGLE_SLASH = "/";
		public const string DOUBLE_FSLASH = "//";
		/// <summary>
		/// Despite the name this is one backslash character, the escaped literal; CReportView joins
		/// directories and file names with it.
		/// </summary>
		public const string DOUBLE_BSLASH = "\\";
		public const string DOT = ".";
		public const string XSL_TYPE = "*.xsl";

		/// <summary>
		/// Verbatim regex from an opening report_info tag to a closing one; '.*' is greedy, and
		/// without RegexOptions.Singleline it does not cross a line break.
		/// </summary>
		public const string REPORT_PATTERN = @"\<report_info\>.*\</report_info>";

		// VIEW XML TAGS
		public const string REPORT_INFO = "REPORT_INFO";
		public const string TITLE = "TITLE";
		public const string USER_TITLE = "USER_TITLE";
		public const string DEALER_INFO = "DEALER_INFO";
		public const string LEFT = "LEFT";
		public const string MIDDLE = "MIDDLE";
		public const string RIGHT = "RIGHT";
		public const string LANGUAGES = "LANGUAGES";
		public const string LANGUAGE_ID = "LANGUAGE_ID";
		public const string FILE_PATH = "FILE_PATH";
		public const string YES = "YES";
		public const string NO = "NO";

		public const bool OVERWRITE = true;
		/// <summary>
		/// Resource key read by CReportView: the value "1" selects right-to-left, any other
		/// non-empty value left-to-right, and an empty value makes the view constructor throw.
		/// </summary>
		public const string MIRRORED = "MIRRORED";
		public const string DEFAULT_VIEW_XML = "<DEFAULT_VIEW></DEFAULT_VIEW>";

		public const string APP_NAME = "APP_NAME";
		public const string COMP_SOURCE = "Reports";
		/// <summary>
		/// Separator that CReportView puts between a numeric error id and an exception's original
		/// Source.
		/// </summary>
		public const string PIPE = "|";
		public const string COMMA_SPACE = ", ";
		/// <summary>
		/// Command name passed to IHTMLDocument2.execCommand to print the loaded document.
		/// </summary>
		public const string EXEC_PRINT = "Print";

		// ReportsInfo tags
		public const string REPORTS_TAG = "<REPORTS>";
		public const string REPORTS_ENDTAG = "</REPORTS>";
		public const string REPORT_TAG = "<REPORT_INFO>";
		public const string REPORT_ENDTAG = "</REPORT_INFO>";
		public const string TITLE_TAG = "<TITLE>";
		public const string TITLE_ENDTAG = "</TITLE>";
		public const string DEALER_TAG = "<DEALER_INFO>";
		public const string DEALER_ENDTAG = "</DEALER_INFO>";
		public const string PATH_TAG = "<FILE_PATH>";
		public const string PATH_ENDTAG = "</FILE_PATH>";
		public const string LANG_TAG = "<LANGUAGES>";
		public const string LANG_ENDTAG = "</LANGUAGES>";
		public const string LANGID_TAG = "<LANGUAGE_ID>";
		public const string LANGID_ENDTAG = "</LANGUAGE_ID>";

		public const string URN_GUI = "urn:GUIRes";
		public const string URI_FILE = "file:///";
		public const string HTM_EXT = ".htm";
		public const string HTML_EXT = ".html";

		/// <summary>
		/// Caption resource keys; CReportView maps its own button control names onto these keys.
		/// </summary>
		public const string BUTTON_PREV = "BUTTON_PREV";
		public const string BUTTON_PRINT = "BUTTON_PRINT";
		public const string BUTTON_SAVE = "BUTTON_SAVE";
		public const string BUTTON_EMAIL = "BUTTON_EMAIL";
		public const string BUTTON_CLOSE = "BUTTON_CLOSE";
		public const int MAX_PATH = 256;
	}
}
