/*
 * Builds HTML reports by running XSL stylesheets found in a reports directory over one source XML
 * document. The output is returned as a string, written to an .htm file in that directory, or
 * shown in a CReportView dialog. A constructor fixes the directory. ReportInit then loads the
 * source and view XML and scans every stylesheet for an embedded report description, turning each
 * valid one into a ReportItem in reportItemsList. GenerateReport and DisplayReport look up the
 * item whose FilePath matches the requested stylesheet, optionally write the dealer lines from
 * SetDealerInfo into the source document, and pass title, direction, font size, view and resource
 * XML to the stylesheet as parameters. Public paths report failures as CCustomException, and other
 * exceptions get an error code and PIPE prefixed to their Source before being rethrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Collections;
using System.Text.RegularExpressions;
using resource_handler;
using custom_exception;

using System.Text;
using System.Security;
using System.Runtime.InteropServices;

namespace report
{
	/// <summary>
	/// A reposatory for implementing report generation.
    /// Assist in producing the job in one part here, and send the output to the GUI part.
    /// (loop on the array and read all files in the report directory to get their info.)
    /// (generatr XSL and HTML pages.)
	/// </summary>
    public class CMainReports : IReports
    {
        #region Private Attributes
        /// <summary>
        /// Input to every transform. Each ReportInit replaces it, and AppendDealerInfo edits it in
        /// place, so dealer lines stay in it until the next ReportInit.
        /// </summary>
        private XmlDocument docReportSource;
        /// <summary>
        /// Directory scanned for stylesheets. It is also passed to the stylesheet as
        /// REPORT_DIR_PARAM, used as the output folder for .htm files, and handed to CReportView.
        /// </summary>
        private string reportsPath;
        /// <summary>
        /// Set only by the three-argument ReportInit. While it is null, GenerateReport builds a
        /// view from DEFAULT_VIEW_XML instead.
        /// </summary>
        private XmlDocument docCurrentView;
        /// <summary>
        /// Handler given to ReportInit. It resolves resource-key titles in GetReportInfo and is
        /// handed to CReportView, while transforms use the handler passed to GenerateReport.
        /// </summary>
        private CResourceHandler currentResHandler;
        /// <summary>
        /// Stays null until ReportInit runs FindReports. Count then reports 0, and SetCurrentReport
        /// cannot find any report.
        /// </summary>
        private ArrayList reportItemsList;
        /// <summary>
        /// Entry chosen by the last SetCurrentReport call. Being a struct it is a copy of the list
        /// entry, though its Languages list is the same object.
        /// </summary>
        private ReportItem currentReport;
        /// <summary>
        /// The three dealer lines start empty and change only through SetDealerInfo. They reach the
        /// source document through AppendDealerInfo.
        /// </summary>
        private string leftDealer;
        private string middleDealer;
        private string rightDealer;
        private bool isRight2Left;
        /// <summary>
        /// Raw resource XML from the three-argument constructor. docReportResource holds its parsed
        /// form and stays null when the default constructor is used.
        /// </summary>
        private string resourceXml;
        private XmlDocument docReportResource;
        /// <summary>
        /// Starts as CReportConstants.APP_NAME and is only forwarded to CReportView.
        /// </summary>
        private string appNameID;
        #endregion  // Private Attributes

        /// <summary>
        /// Win32 call that writes the long form of a path, with 8.3 short components expanded, into
        /// the buffer, up to buffersize characters. ToLongPathName is its only user here.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern UInt32 GetLongPathName(string shortname,StringBuilder longnamebuff,UInt32 buffersize);

        #region Properties
        /// <summary>
        /// Resource string ID of the application name
        /// </summary>
        public string AppNameID
        {
            get
            {
                return appNameID;
            }
            set
            {
                appNameID = value;
            }
        }
        /// <summary>
        /// Number of reports found
        /// </summary>
        public int Count
        {
            get
            {
                // Before the first ReportInit the list is null, and this returns 0 instead of
                // failing. GetReportInfo relies on that.
                if (reportItemsList != null)
                    return reportItemsList.Count;
                return 0;
            }
        }
        #endregion // Properties
        
        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
		public CMainReports()
		{
			// Same field setup as the overloaded constructor, except that resourceXml stays null
			// and isRight2Left false.
			try
			{
                docReportSource = null;
                // Depends on the process's current directory at construction time. No resource XML
                // is loaded on this path, so sResXml is left out of the transform.
                reportsPath = Directory.GetCurrentDirectory() + "\\Reports";
                docCurrentView = null;
                reportItemsList = null;
                leftDealer = string.Empty;
                middleDealer = string.Empty;
                rightDealer = string.Empty;
                isRight2Left = false;
                appNameID = CReportConstants.APP_NAME;
                // The directory must exist when the object is built. Otherwise
                // SOURCE_REPORT_PATH_UNEXIST is thrown and no instance is created.
                if (!Directory.Exists(reportsPath))
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.SOURCE_REPORT_PATH_UNEXIST, this.GetType().ToString(), "CMainReports", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }
            }
            catch(CCustomException exceptUnknown)
            {
                // CCustomException instances pass through unchanged. Only the general catch below
                // adds an error code.
                throw exceptUnknown;
            }
            catch(Exception exceptUnknown)
            {
                // Source gets the CREATE_MAIN_MODULE code and PIPE in front only when
                // CheckErrorIDExsists returns false for the exception. For example, Source
                // "mscorlib" becomes the code, the pipe, then "mscorlib".
                if(!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.CREATE_MAIN_MODULE).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
		}// CMainReports
        /// <summary>
        /// Overload Constructor
        /// Providing a wider set of input to assure the ability to
        /// extend and assure the independency for this module
        /// </summary>
        /// <param name="reportsFilePath">Path to the source reports files</param>
        /// <param name="reportResourceXml">XML content holding generic strings for the GUI of this module</param>
        /// <param name="right2Left">Determine wether the GUI of this module is mirrored or not</param>
        public CMainReports(string reportsFilePath,string reportResourceXml,bool right2Left)
        {
            try
            {
                docReportSource = null;
                docCurrentView = null;
                // Path is converted to its long form because GetItem compares stylesheet paths
                // exactly against the names Directory.GetFiles builds from this value. A
                // short-name directory would otherwise never match a long-name path given by the
                // caller.
                reportsPath = ToLongPathName(reportsFilePath);
                reportItemsList = null;
                leftDealer = string.Empty;
                middleDealer = string.Empty;
                rightDealer = string.Empty;
                // Only an initial direction. Each ReportInit overwrites it from the MIRRORED
                // string of its handler.
                isRight2Left = right2Left;
                resourceXml = reportResourceXml;
                appNameID = CReportConstants.APP_NAME;
                if (!Directory.Exists(reportsPath))
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.SOURCE_REPORT_PATH_UNEXIST, this.GetType().ToString(), "CMainReports", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }

                // Resource XML is mandatory on this path. Null, empty and unparsable text all end
                // in BAD_RESOURCE_XML.
                if (resourceXml != null && !resourceXml.Equals(string.Empty))
                {
                    try
                    {
                        docReportResource = new XmlDocument();
                        // A null XmlResolver keeps LoadXml from fetching external DTDs or entities
                        // referenced in the supplied text.
                        docReportResource.XmlResolver = null;
                        docReportResource.LoadXml(resourceXml);
                    }
                    catch (Exception)
                    {
                        CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.BAD_RESOURCE_XML, this.GetType().ToString(), "CMainReports", Environment.StackTrace.ToString());
                        throw exceptMsg;
                    }
                }
                else
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.BAD_RESOURCE_XML, this.GetType().ToString(), "ReportInit", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }
            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
                // Same tagging as in the default constructor, using the CREATE_MAIN_MODULE code.
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.CREATE_MAIN_MODULE).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// CMainReports
        #endregion // Constructor

        #region Public Members
        /// <summary>
        /// Provide a basic initialization for the
        /// settings, prepare the documment and create
        /// an full array list describing all the source reports
        /// </summary>
        /// <param name="xmlSource">Source file</param>
        /// <param name="currentResHandler">current handler in use</param>
        /// <param name="currentViewXml">Contain xml content describe the transformation value to the XSLT</param>
        public void ReportInit(string xmlSource,CResourceHandler currentResHandler,string currentViewXml)
        {
            try
            {
                // Handler must be present and its MIRRORED string non-empty. "1" selects
                // right-to-left, and any other non-empty value, such as "0", selects
                // left-to-right.
                if (currentResHandler != null)
                {
                    this.currentResHandler = currentResHandler;
                    string isMirrored = currentResHandler.GetString(CReportConstants.MIRRORED);
                    if (isMirrored.Equals(string.Empty))
                    {
                        CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.MIRRORED_RES_STR_ERROR, this.GetType().ToString(), "ReportInit", Environment.StackTrace.ToString());
                        throw exceptMsg;
                    }
                    else
                        isRight2Left = (isMirrored.Equals("1"))? true: false;
                }
                else
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.CURRENT_RES_UNINITIALIZED, this.GetType().ToString(), "ReportInit", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }
                // View Xml File
                if (currentViewXml != null && !currentViewXml.Equals(string.Empty))
                {
                    try
                    {
                        docCurrentView = new XmlDocument();
                        docCurrentView.XmlResolver = null;
                        docCurrentView.LoadXml(currentViewXml);
                    }
                    catch
                    {
                        CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.BAD_VIEW_XML, this.GetType().ToString(), "ReportInit", Environment.StackTrace.ToString());
                        throw exceptMsg;
                    }
                }
                else
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.BAD_VIEW_XML, this.GetType().ToString(), "ReportInit", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }
                
                // Source is parsed last, so a bad handler or view is reported first. A new
                // document replaces the old one, which drops any dealer node added earlier;
                // AppendDealerInfo recreates it on the next generation.
                try
                {
                    docReportSource = new XmlDocument();
                    docReportSource.XmlResolver = null;
                    docReportSource.LoadXml(xmlSource);
                }
                catch
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.BAD_REPORT_SOURCE_XML, this.GetType().ToString(), "ReportInit", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }

                // Directory is rescanned on every init, so stylesheets added or removed since the
                // last call are picked up. A stylesheet with an incomplete description makes the
                // whole init fail.
                FindReports();
            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.INIT_REPORTS).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// ReportInit
        /// <summary>
        /// Provide a basic initialization for the
        /// settings, prepare the documment and create
        /// an full array list describing all the source reports
        /// </summary>
        /// <param name="xmlSource">Source file</param>
        /// <param name="currentResHandler">current handler in use</param>
        public void ReportInit(string xmlSource, CResourceHandler currentResHandler)
        {
            // Same steps as the three-argument overload, but docCurrentView is left untouched. A
            // view loaded by an earlier call stays in effect, and if none was ever loaded
            // GenerateReport uses DEFAULT_VIEW_XML.
            try
            {
                if (currentResHandler != null)
                {
                    this.currentResHandler = currentResHandler;
                    string isMirrored = currentResHandler.GetString(CReportConstants.MIRRORED);
                    if (isMirrored.Equals(string.Empty))
                    {
                        CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.MIRRORED_RES_STR_ERROR, this.GetType().ToString(), "ReportInit", Environment.StackTrace.ToString());
                        throw exceptMsg;
                    }
                    else
                        isRight2Left = (isMirrored.Equals("1")) ? true : false;
                }
                else
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.CURRENT_RES_UNINITIALIZED, this.GetType().ToString(), "ReportInit", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }

                try
                {
                    docReportSource = new XmlDocument();
                    docReportSource.XmlResolver = null;
                    docReportSource.LoadXml(xmlSource);
                }
                catch
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.BAD_REPORT_SOURCE_XML, this.GetType().ToString(), "ReportInit", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }

                // Same rescan as the other overload. Its failures reach the INIT_REPORTS handler
                // below.
                FindReports();
            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.INIT_REPORTS).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// ReportInit (2 parameters)
        /// <summary>
        /// Present the HTML preview in the GUI
        /// </summary>
        /// <param name="styleSheetFile"></param>
        /// <param name="langResHandler"></param>
        public void DisplayReport(string styleSheetFile,CResourceHandler langResHandler)
        {
            try
            {
                string htmlBuffer = string.Empty;
                string title = currentReport.Title;

                // GenerateReport must run before the title is resolved, because it calls
                // SetCurrentReport. The title read above may belong to the previously selected
                // report and is recomputed here.
                GenerateReport(styleSheetFile, langResHandler,ref htmlBuffer);

                // Report Title
                if (currentReport.IsTitleID == true)
                    title = langResHandler.GetString(currentReport.Title);
                else
                    title = currentReport.Title;

                // Dialog receives the handler from ReportInit rather than langResHandler, plus the
                // generated HTML, the resolved title, the reports directory and appNameID.
                CReportView viewReport = new CReportView(currentResHandler,htmlBuffer,title, reportsPath, appNameID);
                viewReport.ShowDialog();
            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.DISPLAY_REPORTS).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// DisplayReport
		/// <summary>
		/// Generat report
		/// </summary>
		/// <param name="styleSheetFile">Source full path - XSL</param>
		/// <param name="languageResHandler">Current language</param>
		/// <param name="htmlBuffer">Output buffer</param>
		public void GenerateReport(string styleSheetFile, CResourceHandler languageResHandler, ref string htmlBuffer)
		{
            try
            {
                string title = string.Empty;
                bool isRTL = false;
                string isMirrored;
				
				String DefaultFontSizeStr;
				float DefaultFontSize = 0;
                
				// Direction and font size both come from the language handler passed in, not from
				// the one given to ReportInit.
				isMirrored = languageResHandler.GetString(CReportConstants.MIRRORED);
				
				DefaultFontSizeStr = languageResHandler.GetString(CReportConstants.FONT_SIZE);
				// Example: FONT_SIZE "10.5" gives 10.5, and "0" parses but fails the check below.
				// An empty string throws from ConvertStringToFloat before that check is reached.
				ConvertStringToFloat(DefaultFontSizeStr,ref DefaultFontSize);
				
                // A missing MIRRORED string and a non-positive font size share the
                // MIRRORED_RES_STR_ERROR code.
                if (isMirrored.Equals(string.Empty) || (DefaultFontSize <= 0))
				{
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.MIRRORED_RES_STR_ERROR, this.GetType().ToString(), "GenerateReport", Environment.StackTrace.ToString());
                    throw exceptMsg;
				}
                else
                    isRTL = (isMirrored.Equals("1")) ? true : false;

                // Selects the ReportItem whose FilePath equals styleSheetFile. ReportInit must
                // already have filled reportItemsList and docReportSource.
                SetCurrentReport(styleSheetFile);
                
                // Insert dealer information if needed
                if (currentReport.HasDealerInfo == true)
				{ 
                     // Dealer lines are written into docReportSource itself. They remain visible
                     // to later reports built from the same source until the next ReportInit.
                     AppendDealerInfo();
				}

				// Load XmlDocuments
				XmlElement rootSource = docReportSource.DocumentElement;
                // A navigator over the root element is the input of the transform.
                XPathNavigator navigatorSource = rootSource.CreateNavigator();

                XPathNavigator navigatorCurrentView = null;
                if (docCurrentView != null)
                {
                    XmlElement rootView = docCurrentView.DocumentElement;
                    navigatorCurrentView = rootView.CreateNavigator();
                }
                else
                {
                    // Fallback for when no view XML was loaded, for example after only the
                    // two-argument ReportInit.
                    XmlDocument docDummyView = new XmlDocument();
                    docDummyView.LoadXml(CReportConstants.DEFAULT_VIEW_XML);
                    XmlElement rootDummyView = docDummyView.DocumentElement;
                    navigatorCurrentView = rootDummyView.CreateNavigator();
                }


                // docReportResource exists only when the three-argument constructor was used.
                // Otherwise sResXml is left out, so the stylesheet's own default applies.
                XPathNavigator navigatorResource = null;
                if (docReportResource != null)
                {
                    XmlElement rootResource = docReportResource.DocumentElement;
                    navigatorResource = rootResource.CreateNavigator();
                }
				
				// Prepare an XslTransform object for the transformation
                XslTransform transform = new XslTransform();
                // Passed to Transform so that URIs the stylesheet requests while running, such as
                // through document(), can be resolved.
                XmlUrlResolver stylesheetResolver = new XmlUrlResolver();

                // Create a StringWriter to which to output the result
                StringWriter writer = new StringWriter();

                // Try to load the specific stylesheet for the requested language
                try
                {
                    // Stylesheet is read from disk by path. Any failure here, including a file
                    // removed since SetCurrentReport checked it, becomes CANNOT_LOAD_XSLT.
                    transform.Load(styleSheetFile);
                }
                catch
                {
                    //report does not exist.
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.CANNOT_LOAD_XSLT, this.GetType().ToString(), "GenerateReport", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }

                // Report Title
                if (currentReport.IsTitleID == true)
                {
                    // When no user title was given, the stored title is a resource key, looked up
                    // in the language handler passed in. A user title is used exactly as written.
                    title = languageResHandler.GetString(currentReport.Title);
                }
                else
                {
                    title = currentReport.Title;
                }

                // Supply any relevant extension objects and parameters to scripts in the style sheet
                XsltArgumentList arguments = new XsltArgumentList();
                // Language handler is exposed to the stylesheet as an extension object under the
                // URN_GUI namespace, so the stylesheet can call its methods.
                arguments.AddExtensionObject(CReportConstants.URN_GUI, languageResHandler);
                arguments.AddParam(CReportConstants.REPORT_DIR_PARAM, string.Empty, reportsPath);
                arguments.AddParam(CReportConstants.TITLE_PARAM, string.Empty, title);
                arguments.AddParam(CReportConstants.VIEW_FILE_PARAM, string.Empty, navigatorCurrentView);
                // RES_PARAM is supplied only when a resource document was parsed. Otherwise the
                // stylesheet sees no such parameter.
                if (navigatorResource != null)
                    arguments.AddParam(CReportConstants.RES_PARAM, string.Empty, navigatorResource);
                // Direction goes in as a boolean and font size as a float, both validated above.
                arguments.AddParam(CReportConstants.RTL_PARAM, string.Empty, isRTL);
				arguments.AddParam(CReportConstants.FONT_SIZE_PARAM, string.Empty, DefaultFontSize);
			 	
                // Run the XSL transformation
                try
                {
                    // Output collects in an in-memory StringWriter and is copied to htmlBuffer
                    // only after the whole transform succeeds. On failure htmlBuffer keeps the
                    // caller's value.
                    transform.Transform(navigatorSource, arguments, writer, stylesheetResolver);
                    htmlBuffer = writer.GetStringBuilder().ToString();
                }
                catch
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.XSLT_TRANSFORMATION_FAILED, this.GetType().ToString(), "GenerateReport", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }
            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.GENERATE_REPORT).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// GenerateReport
		/// <summary>
		/// Generate report file
		/// </summary>
		/// <param name="styleSheetFile">Source full path - XSL</param>
		/// <param name="languageResHandler">Current language</param>
		public void GenerateReport(string styleSheetFile, CResourceHandler languageResHandler)
		{
			// Declared outside the try so the general catch below can close it.
			StreamWriter writer = null;
			
            try
			{
                string title = string.Empty;
                string htmlFile = string.Empty;
                bool isRTL = false;
                string isMirrored;
				
				string DefaultFontSizeStr;
				float DefaultFontSize = 0;
				
				isMirrored = languageResHandler.GetString(CReportConstants.MIRRORED);
				
				DefaultFontSizeStr = languageResHandler.GetString(CReportConstants.FONT_SIZE);
				// Same validation as the string-returning overload: an empty MIRRORED string or a
				// non-positive font size raises MIRRORED_RES_STR_ERROR.
				ConvertStringToFloat(DefaultFontSizeStr,ref DefaultFontSize);
				
                if (isMirrored.Equals(string.Empty) || (DefaultFontSize <= 0))
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.MIRRORED_RES_STR_ERROR, this.GetType().ToString(), "GenerateReport", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }
                else
                    isRTL = (isMirrored.Equals("1")) ? true : false;

                // Same lookup as in the other overload. The chosen item's title also names the
                // output file below.
                SetCurrentReport(styleSheetFile);
                
                // Insert dealer information if needed
                if (currentReport.HasDealerInfo == true)
				{ 
                     // Same in-place update of docReportSource as in the other overload.
                     AppendDealerInfo();
				}

                // Load XmlDocuments
				XmlElement rootSource = docReportSource.DocumentElement;
                XPathNavigator navigatorSource = rootSource.CreateNavigator();
				
				XPathNavigator navigatorCurrentView = null;
                if (docCurrentView != null)
                {
                    XmlElement rootView = docCurrentView.DocumentElement;
                    navigatorCurrentView = rootView.CreateNavigator();
                }
                else
                {
                    XmlDocument docDummyView = new XmlDocument();
                    docDummyView.LoadXml(CReportConstants.DEFAULT_VIEW_XML);
                    XmlElement rootDummyView = docDummyView.DocumentElement;
                    navigatorCurrentView = rootDummyView.CreateNavigator();
                }


                XPathNavigator navigatorResource = null;
                if (docReportResource != null)
                {
                    XmlElement rootResource = docReportResource.DocumentElement;
                    navigatorResource = rootResource.CreateNavigator();
                }
				
                // Prepare an XslTransform object for the transformation
                XslTransform transform = new XslTransform();
                XmlUrlResolver stylesheetResolver = new XmlUrlResolver();

                // Try to load the specific stylesheet for the requested language
                try
                {
                    transform.Load(styleSheetFile);
                }
                catch
                {
                    //report does not exist.
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.CANNOT_LOAD_XSLT, this.GetType().ToString(), "GenerateReport", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }

                // Report Title
                if (currentReport.IsTitleID == true)
                {
                    title = languageResHandler.GetString(currentReport.Title);
                }
                else
                {
                    title = currentReport.Title;
                }

                // Redirect output to a file named after the report title.
                htmlFile = reportsPath + CReportConstants.DOUBLE_BSLASH + title + CReportConstants.HTM_EXT;
                // Passing false overwrites any existing file of that name. Example: title "Sales"
                // gives reportsPath, DOUBLE_BSLASH, "Sales", then HTM_EXT. A title with characters
                // not allowed in file names makes this constructor throw, ending in the
                // GENERATE_REPORT handler.
                writer = new StreamWriter(htmlFile, false);

                // Supply any relevant extension objects and parameters to scripts in the style sheet
                XsltArgumentList arguments = new XsltArgumentList();
                arguments.AddExtensionObject(CReportConstants.URN_GUI, languageResHandler);
                arguments.AddParam(CReportConstants.REPORT_DIR_PARAM, string.Empty, reportsPath);
                arguments.AddParam(CReportConstants.TITLE_PARAM, string.Empty, title);
                arguments.AddParam(CReportConstants.VIEW_FILE_PARAM, string.Empty, navigatorCurrentView);
                if (navigatorResource != null)
                    arguments.AddParam(CReportConstants.RES_PARAM, string.Empty, navigatorResource);
                arguments.AddParam(CReportConstants.RTL_PARAM, string.Empty, isRTL);
				arguments.AddParam(CReportConstants.FONT_SIZE_PARAM, string.Empty, DefaultFontSize);

                // Run the XSL transformation
                try
                {
                    // Transform writes straight into the file. The writer is closed right after,
                    // so the file is complete when the method returns.
                    transform.Transform(navigatorSource, arguments, writer, stylesheetResolver);
                    writer.Close();
                }
                catch
                {
                    // The CCustomException handler below does not close the writer, so close it here.
                    writer.Close();
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.XSLT_TRANSFORMATION_FAILED, this.GetType().ToString(), "GenerateReport", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }
            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
				// Covers failures after the file was opened but outside the transform's own try,
				// such as while building the argument list.
				if (writer != null)
					writer.Close();
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.GENERATE_REPORT).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// GenerateReport (2 parameters)
        /// <summary>
        /// Prepare an XML buffer contain a list of all reports.
        /// A Reposatory.
        /// </summary>
        /// <param name="xmlBuffer">A string buffer to collect the XML</param>
        public void GetReportInfo(ref string xmlBuffer)
        {
            try
            {
                // With no reports, or before any ReportInit, the result is an empty string rather
                // than an empty REPORTS element.
                if (this.Count > 0)
                {
                    // Caller's buffer is overwritten, not appended to. Example: two catalogued
                    // reports give REPORTS_TAG, two REPORT_TAG…REPORT_ENDTAG blocks in list order,
                    // then REPORTS_ENDTAG.
                    xmlBuffer = string.Empty;
                    xmlBuffer += CReportConstants.REPORTS_TAG;
                    for (int i = 0; i < reportItemsList.Count; i++)
                    {
                        // Entries appear in list order, which is the order FindReports received
                        // the files in.
                        GetItemAsXml(ref xmlBuffer, i);
                    }
                    xmlBuffer += CReportConstants.REPORTS_ENDTAG;
                }
                else
                    xmlBuffer = string.Empty;
            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.GET_REPORT_INFO).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// GetReportInfo
        /// <summary>
        /// Set the dealer information lines
        /// </summary>
        /// <param name="left"></param>
        /// <param name="middle"></param>
        /// <param name="right"></param>
        public void SetDealerInfo(string left, string middle, string right)
        {
            // Set dealer information if needed
            if (left != null)
                leftDealer = left;
            // A null argument keeps the earlier value, while an empty string clears it. The values
            // reach the document only when a report flagged for dealer info is generated.
            if (middle != null)
                middleDealer = middle;
            if (right != null)
                rightDealer = right;
        }// SetDealerInfo
        #endregion // Public Members


        #region Private Members

        #region Found Attributes
        /// <summary>
        /// Cache the given style sheet path so only one look-up
        /// could possible to be done per class object
        /// </summary>
        /// <param name="styleSheetFile">Path to the XSL file</param>
        private void SetCurrentReport(string styleSheetFile)
        {
            try
            {
                // File existence is checked before the list search. A missing file gives
                // CURRENT_REPORT_UNFOUND. An existing file FindReports did not catalogue, such as
                // one added after ReportInit or one without a description, gives ITEM_NOT_FOUND
                // from GetItem.
                if (styleSheetFile == null || styleSheetFile.Equals(string.Empty) || !File.Exists(styleSheetFile))
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.CURRENT_REPORT_UNFOUND, this.GetType().ToString(), "SetCurrentReport", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }
                else
                {
                    int index = -1;
                    GetItem(styleSheetFile, ref index);
                    // GetItem either sets a valid index or throws, so the cast and indexing here
                    // see a real entry.
                    currentReport = (ReportItem)reportItemsList[index];
                }
            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.SET_CURRENT_REPORT).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// SetCurrentReport
        /// <summary>
        /// Prepare the entier list of reports
        /// </summary>
        private void FindReports()
        {
            // Rebuilds the list from scratch, discarding entries from an earlier scan.
            reportItemsList = new ArrayList();

            // Directory.GetFiles searches only the top directory and prefixes each matching name
            // with reportsPath. These strings become the FilePath keys GetItem compares against.
            string[] xslFiles = Directory.GetFiles(reportsPath, CReportConstants.XSL_TYPE);
            string info = string.Empty;
            foreach (string xslFile in xslFiles)
            {
                SearchReport(xslFile, ref info);
                // Files without a description block are skipped. A block with missing or invalid
                // fields makes AddItem throw, which stops the scan.
                if (!info.Equals(string.Empty))
                    AddItem(info, xslFile);
            }
        }// FindReports
        /// <summary>
        /// Provide the given report XML content
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="xmlResults"></param>
        private void SearchReport(string reportFile, ref string xmlResults)
        {
            try
            {
                xmlResults = String.Empty;

                StreamReader sr = new StreamReader(reportFile);
                string fileBuffer = sr.ReadToEnd();

                // IgnoreCase and Singleline let the pattern span line breaks regardless of letter
                // case. Only the first match is kept, and no match gives an empty Value.
                xmlResults = Regex.Match(fileBuffer, CReportConstants.REPORT_PATTERN, RegexOptions.IgnoreCase | RegexOptions.Singleline).Value;

                sr.Close();
            }
            catch
            {
                // Any read or match failure, including a file that cannot be opened, surfaces as
                // SEARCH_REPORT.
                CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.SEARCH_REPORT, this.GetType().ToString(), "SearchReport", Environment.StackTrace.ToString());
                throw exceptMsg;
            }
        }// SearchReport
        /// <summary>
        /// Update the document with the dealer information
        /// </summary>
        private void AppendDealerInfo()
        {
            try
            {
                // GetElementsByTagName searches the whole document, so a DEALER_INFO element at
                // any depth counts as present. Only the first one found is updated.
                XmlNodeList elemList = docReportSource.GetElementsByTagName(CReportConstants.DEALER_INFO);
                if (elemList == null || elemList.Count == 0)
                {
                    // No dealer info node, create it
                    XmlNode newNode = docReportSource.CreateNode(XmlNodeType.Element, CReportConstants.DEALER_INFO, string.Empty);
                    XmlNode leftNode = docReportSource.CreateNode(XmlNodeType.Element, CReportConstants.LEFT, string.Empty);
                    XmlNode middleNode = docReportSource.CreateNode(XmlNodeType.Element, CReportConstants.MIDDLE, string.Empty);
                    XmlNode rightNode = docReportSource.CreateNode(XmlNodeType.Element, CReportConstants.RIGHT, string.Empty);
                    leftNode.InnerText = leftDealer;
                    middleNode.InnerText = middleDealer;
                    rightNode.InnerText = rightDealer;
                    newNode.AppendChild(leftNode);
                    newNode.AppendChild(middleNode);
                    newNode.AppendChild(rightNode);
                    docReportSource.DocumentElement.AppendChild(newNode);
                }
                else
                {
                    // Have dealer info node, update it
                    XmlNodeList itemList = elemList[0].ChildNodes;
                    // Children are matched by name. An existing node missing one of the three is
                    // not completed, and other children are left as they are.
                    if (itemList != null && itemList.Count > 0)
                    {
                        foreach (XmlNode item in itemList)
                        {
                            if (item.Name.Equals(CReportConstants.LEFT))
                                item.InnerText = leftDealer;
                            else if (item.Name.Equals(CReportConstants.MIDDLE))
                                item.InnerText = middleDealer;
                            else if (item.Name.Equals(CReportConstants.RIGHT))
                                item.InnerText = rightDealer;
                        }

                    }
                }
            }
            catch
            {
                // Any failure while reading or changing the document becomes DEALER_INFO_ERROR.
                CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.DEALER_INFO_ERROR, this.GetType().ToString(), "AppendDealerInfo", Environment.StackTrace.ToString());
                throw exceptMsg;
            }
        }// AppendDealerInfo
        #endregion // Found Attributes


        #region ArrayList Methods
        /// <summary>
        /// Insert the given report item into the entier reports list.
        /// </summary>
        /// <param name="xmlInfoBuffer"></param>
        /// <param name="filePath"></param>
        private void AddItem(string xmlInfoBuffer, string filePath)
        {
            string title = string.Empty;
            string userTitle = string.Empty;
            string useTitle = string.Empty;
            string dealerInfo = string.Empty;
            bool usingAppTitle = false;
            ArrayList languages = new ArrayList();

            try
            {
                // Description block is parsed as its own document, so it must be well-formed XML
                // with a single root element.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmlInfoBuffer);

                // Get report title - default value
                RetrieveValue(doc, CReportConstants.TITLE, ref title);

                // Check first for user report title
                RetrieveValue(doc, CReportConstants.USER_TITLE, ref userTitle);
                // RetrieveValue throws when an element is absent, so both TITLE and USER_TITLE
                // must exist even though only one is used. Example: empty USER_TITLE and TITLE
                // "RPT_A" give useTitle "RPT_A" with IsTitleID true, later resolved through
                // GetString.
                if (userTitle.Equals(string.Empty) == true)
                {
                    useTitle = title;
                    usingAppTitle = true;
                }
                else
                {
                    useTitle = userTitle;
                }

                // Get supported languages
                RetrieveList(doc, CReportConstants.LANGUAGES, ref languages);

                // Get dealer info.
                RetrieveValue(doc, CReportConstants.DEALER_INFO, ref dealerInfo);
                // Upper-cased before the comparisons with YES and NO below.
                dealerInfo = dealerInfo.ToUpper();

                bool hasDealerInfo = false;
                if (dealerInfo.Equals(CReportConstants.YES))
                    hasDealerInfo = true;

                // Rejects a description whose chosen title is empty, that lists no languages, or
                // whose dealer flag is neither YES nor NO.
                if ((useTitle.Equals(string.Empty)) ||
                    (languages.Count <= 0) ||
                    (dealerInfo.Equals(string.Empty)) ||
                    ((!dealerInfo.Equals(CReportConstants.YES) && (!dealerInfo.Equals(CReportConstants.NO)))))
                {
                    CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.INCOMPLETE_REPORT_INFO, this.GetType().ToString(), "AddItem", Environment.StackTrace.ToString());
                    throw exceptMsg;
                }


                // usingAppTitle is stored as IsTitleID, marking the title as a resource key.
                ReportItem rpEntry = new ReportItem(useTitle, usingAppTitle, filePath, languages, hasDealerInfo);
                reportItemsList.Add(rpEntry);

            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
                // Failures not already carrying an ID are tagged with INCOMPLETE_REPORT_INFO, so a
                // malformed description block reports the same code as a missing field.
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.INCOMPLETE_REPORT_INFO).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// AddItem
        /// <summary>
        /// Refer to the field ID, in order to provide the inner Text (node)
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="fieldID"></param>
        /// <param name="nodeValue"></param>
        private void RetrieveValue(XmlDocument xmlDoc, string fieldID, ref string nodeValue)
        {
            // Output is cleared before the search, so the caller never keeps an older value.
            nodeValue = string.Empty;
            // XPath is DOUBLE_FSLASH followed by the field name. Only the first match is used, and
            // its InnerText includes the text of any nested elements.
            XmlNodeList elemList = xmlDoc.SelectNodes(CReportConstants.DOUBLE_FSLASH + fieldID);
            if (elemList == null || elemList.Count <= 0)
            {
                CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.INCOMPLETE_REPORT_INFO, this.GetType().ToString(), "RetrieveValue", Environment.StackTrace.ToString());
                throw exceptMsg;
            }
            nodeValue = elemList[0].InnerText;
		}// RetrieveValue
        /// <summary>
        /// Refer to the field ID handling list nodes only
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="listID"></param>
        /// <param name="valuesList"></param>
        private void RetrieveList(XmlDocument xmlDoc, string listID, ref ArrayList valuesList)
        {            
            string value = string.Empty;
            // Caller's list is replaced by a new one rather than added to.
            valuesList = new ArrayList();
            XmlNodeList elemList = xmlDoc.SelectNodes(CReportConstants.DOUBLE_FSLASH + listID);
            if (elemList == null || elemList.Count <= 0)
            {
                CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.INCOMPLETE_REPORT_INFO, this.GetType().ToString(), "RetrieveList", Environment.StackTrace.ToString());
                throw exceptMsg;
            }

            XmlNode listRootNode = elemList[0];
            // First matching element must have children. Each child node's InnerText becomes one
            // entry, in document order.
            if (listRootNode == null || !listRootNode.HasChildNodes)
            {
                CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.INCOMPLETE_REPORT_INFO, this.GetType().ToString(), "RetrieveList", Environment.StackTrace.ToString());
                throw exceptMsg;
            }
            foreach (XmlNode listStringNode in listRootNode.ChildNodes)
            {
                valuesList.Add(listStringNode.InnerText);
            }
        }// RetrieveList
        /// <summary>
        /// Provide an entry (item) in the array list according to the given path (file)
        /// </summary>
        /// <param name="styleSheetFile"></param>
        /// <param name="index"></param>
        private void GetItem(string styleSheetFile, ref int index)
        {
            bool found = false;
            // Linear search with case-sensitive ordinal comparison of the full path. The first
            // match wins.
            for (int i = 0; i < reportItemsList.Count; i++)
            {
                if (((ReportItem)reportItemsList[i]).FilePath.Equals(styleSheetFile) == true)
                {
                    found = true;
                    index = i;
                    break;
                }
            }
            // Without a match, index keeps the caller's value and ITEM_NOT_FOUND is thrown.
            if (found == false)
            {
                CCustomException exceptMsg = CCustomExceptionHandler.CreateException((uint)EXCEPTIONS.ITEM_NOT_FOUND, this.GetType().ToString(), "GetItem", Environment.StackTrace.ToString());
                throw exceptMsg;
            }
        }// GetItem
        /// <summary>
        /// Provide an XML buffer for a specific Item in the array list
        /// </summary>
        /// <param name="xmlBuffer"></param>
        /// <param name="index"></param>
        private void GetItemAsXml(ref string xmlBuffer, int index)
        {
            try
            {
                // Values are escaped as they are joined in. Each entry's child order is TITLE,
                // FILE_PATH, LANGUAGES, DEALER_INFO.
                xmlBuffer += CReportConstants.REPORT_TAG;
                // Last argument is ignored for these four tags; only LANGID_TAG entries use it,
                // set by the recursion for languages.
                GetItemMemberAsXml(CReportConstants.TITLE_TAG,ref xmlBuffer, index, 0);
                GetItemMemberAsXml(CReportConstants.PATH_TAG, ref xmlBuffer, index, 0);
                GetItemMemberAsXml(CReportConstants.LANG_TAG, ref xmlBuffer, index, 0);
                GetItemMemberAsXml(CReportConstants.DEALER_TAG, ref xmlBuffer, index, 0);
                xmlBuffer += CReportConstants.REPORT_ENDTAG;
            }
            catch (CCustomException exceptUnknown)
            {
                throw exceptUnknown;
            }
            catch (Exception exceptUnknown)
            {
                if (!CCustomException.CheckErrorIDExsists(exceptUnknown))
                    exceptUnknown.Source = ((uint)EXCEPTIONS.GET_REPORT_INFO).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
                CCustomException.Rethrow(exceptUnknown);
            }
        }// GetItemAsXml
        /// <summary>
        /// A helping methods called by GetItemAsXml
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="xmlMember"></param>
        /// <param name="reportIndex"></param>
        /// <param name="index"></param>
        private void GetItemMemberAsXml(string tag, ref string xmlMember, int reportIndex, int index)
        {
            // Switch compares the tag text itself, so the tag constants double as selectors. Any
            // other tag appends nothing.
            ReportItem currentItem = (ReportItem)reportItemsList[reportIndex];
            switch (tag)
            {
                case CReportConstants.TITLE_TAG:
                    if (currentItem.IsTitleID == true)
                    {
                        // Resource-key titles are resolved through the handler given to
                        // ReportInit, so the list shows them in that handler's language.
                        xmlMember += CReportConstants.TITLE_TAG + SecurityElement.Escape(currentResHandler.GetString(currentItem.Title)) + CReportConstants.TITLE_ENDTAG;
                    }
                    else
                    {
                        xmlMember += CReportConstants.TITLE_TAG + SecurityElement.Escape(currentItem.Title) + CReportConstants.TITLE_ENDTAG;
                    }
                    break;
                case CReportConstants.PATH_TAG:
                    xmlMember += CReportConstants.PATH_TAG + SecurityElement.Escape(currentItem.FilePath) + CReportConstants.PATH_ENDTAG;
                    break;
                case CReportConstants.DEALER_TAG:
                    // Convert.ToString on a bool writes "True" or "False", unescaped.
                    xmlMember += CReportConstants.DEALER_TAG + Convert.ToString(currentItem.HasDealerInfo) + CReportConstants.DEALER_ENDTAG;
                    break;
                case CReportConstants.LANG_TAG:
                    xmlMember += CReportConstants.LANG_TAG;
                    // Calls itself once per language with LANGID_TAG and that language's position.
                    // Example: languages {"en", "fr"} give LANG_TAG, two LANGID elements, then
                    // LANG_ENDTAG.
                    for (int i = 0; i < currentItem.Languages.Count; i++)
                    {
                        GetItemMemberAsXml(CReportConstants.LANGID_TAG,ref xmlMember, reportIndex, i);
                    }
                    xmlMember += CReportConstants.LANG_ENDTAG;
                    break;
                case CReportConstants.LANGID_TAG:
                    xmlMember += CReportConstants.LANGID_TAG + SecurityElement.Escape((string)currentItem.Languages[index]) + CReportConstants.LANGID_ENDTAG;
                    break;
                default:break;
            }
        }// GetItemMemberAsXml
        #endregion // ArrayList Methods
        #endregion // Private Members

		#region " GetLongPathName "
		public static string ToLongPathName(string shortName)
		{
			// Buffer capacity is MAX_PATH characters, and that capacity is passed to the call as
			// the size limit.
			StringBuilder longPathNameBuffer = 
				new StringBuilder(CReportConstants.MAX_PATH);
			UInt32 bufferSize = (UInt32)longPathNameBuffer.Capacity;
			GetLongPathName(shortName,longPathNameBuffer,bufferSize);
			// Returns whatever text GetLongPathName placed in the buffer.
			return longPathNameBuffer.ToString();
		}
		#endregion
		
		/// <summary>
		/// Convert a string into a float var
		/// if the sourceString contain an non-numeric chars
		/// then it throws an exception.
		/// </summary>
		/// <param name="sourceString">The source string</param>
		/// <param name="destNumber">The destination float var</param>
		private void ConvertStringToFloat(string sourceString,ref float destNumber)
		{
			try
			{
				// Null or empty input raises CANNOT_CONVERT_STRING_TO_NUMBER. NumberStyles.Float
				// accepts surrounding spaces, a sign, a decimal point and an exponent, so "1e1"
				// gives 10, but a thousands separator fails.
				if (sourceString != null && sourceString.Length > 0)
					//Make Sure to convert to Float Using US Format (otherwize you may get int conversion from arabic Dlls)
					destNumber = float.Parse(sourceString,System.Globalization.NumberStyles.Float,System.Globalization.NumberFormatInfo.InvariantInfo);
				else
				{
					CCustomException exceptMsg = new CCustomException((uint) EXCEPTIONS.CANNOT_CONVERT_STRING_TO_NUMBER, this.GetType().ToString(), "ConvertStringToFloat", Environment.StackTrace.ToString());
					throw exceptMsg;
				}
			}
			catch(Exception exceptUnknown)
			{
				// Every failure gets this code prefixed to its Source before Rethrow, including
				// the exception thrown just above and a FormatException from Parse.
				exceptUnknown.Source = ((uint)EXCEPTIONS.CANNOT_CONVERT_STRING_TO_NUMBER).ToString() + CReportConstants.PIPE + exceptUnknown.Source;
				CCustomException.Rethrow(exceptUnknown);
			}
		}

        #region ReportItem
        /// <summary>
        /// Describe a single source report
        /// </summary>
        private struct ReportItem
        {
            private string path;
            private string title;
            /// <summary>
            /// True when title is a resource key to look up rather than text to show.
            /// </summary>
            private bool isID;
            private bool dealerInfo;
            /// <summary>
            /// Reference to the list built by RetrieveList. Copies of this struct, such as
            /// currentReport, share the same list object.
            /// </summary>
            private ArrayList languages;

            /// <summary>
            /// Stores the values exactly as given. AddItem has already checked them, so no checks
            /// are made here.
            /// </summary>
            public ReportItem(string titleText, bool isTitleID, string filePath, ArrayList languagesList, bool hasDealerInfo)
            {
                path = filePath;
                title = titleText;
                dealerInfo = hasDealerInfo;
                languages = languagesList;
                isID = isTitleID;
            }

            public string Title
            {
                get
                {
                    return title;
                }
            }

            public string FilePath
            {
                get
                {
                    return path;
                }
            }

            public ArrayList Languages
            {
                get
                {
                    return languages;
                }
                set
                {
                    languages = value;
                }
            }

            public bool HasDealerInfo
            {
                get
                {
                    return dealerInfo;
                }
            }

            public bool IsTitleID
            {
                get
                {
                    return isID;
                }
            }
        }// ReportItem
        #endregion // ReportItem
		
    } //end CMainReports
}
