/*
 * Shows a generated HTML report in an embedded web browser control on a form with print preview,
 * print, save-as, email and close buttons. The constructor checks the HTML and the resource
 * handler, builds the controls, writes the HTML to a .htm file named after the title in the
 * reports directory, and navigates the browser to it, blocking until the page loads or a
 * navigation error is raised. Saving and emailing read the img elements of the loaded document to
 * find the image files in the reports directory that must go with the HTML. Failures surface as
 * CCustomException instances or as exceptions whose Source is prefixed with a numeric id and a
 * pipe.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Xml;
using System.Text;
using AxSHDocVw;
using mshtml;
using SHDocVw;
using re = resource_handler;
using fdlg = custom_filedialog;
using custom_exception;
using common;

namespace report
{
	/// <summary>
	/// GUI control layout for CReports.
	/// </summary>
	public class CReportView : form_template.CFormTemplate
	{
		#region Constants
		/// <summary>
		/// Names given to the buttons in InitializeComponent; MapControlsAndRes and Control_Clicked
		/// switch on these names, so a button with any other Name gets no caption and no action.
		/// </summary>
		private const string BUTTON_PREV        = "RPT_PRINT_PREV_BTN";
		private const string BUTTON_PRINT       = "RPT_PRINT_BTN";
		private const string BUTTON_SAVE        = "RPT_SAVE_AS_BTN";
		private const string BUTTON_EMAIL       = "RPT_EMAIL_BTN";
		private const string BUTTON_CLOSE       = "RPT_CLOSE_BTN";
		private const string SAVE_FILTER        = "REPORT_SAVE_FILTER";
		/// <summary>
		/// Design-time pixel sizes that OnLoad scales with DPI.DPISize: the gap between buttons and
		/// the border allowance.
		/// </summary>
		private const int VERT_SPACE_10 = 10;
		private const int BORDER = 40;
		#endregion

		#region Data members for CReportView
		/// <summary>
		/// Set by the NavigateError handler and polled by the wait loop in Navigate; cleared at the
		/// start of each navigation.
		/// </summary>
		private bool       navigateError;
		/// <summary>
		/// Right-to-left flag taken from the MIRRORED resource; it is also handed to the mail
		/// message and the save dialog.
		/// </summary>
		private bool       isRight2Left;

		private re.CResourceHandler currentResHandler;
		
		/// <summary>
		/// Full path of the working copy, reportsPath plus title plus .htm; WriteReport compares
		/// its target against this path to decide whether images must be copied.
		/// </summary>
		private string     tempFile;
		private string     reportsPath;
		private string     reportTitle;
		/// <summary>
		/// The HTML kept in memory; every WriteReport call writes this string, not the browser's
		/// current document.
		/// </summary>
		private string     content;
		private string     appNameID;

		/// <summary>
		/// Bare image file names referenced by the loaded document; LoadImages builds a new list on
		/// each call.
		/// </summary>
		private ArrayList  imagesList;
		#endregion

		#region Control definintions
		private panel_template.CPanelTemplate pnlContainer;
		private panel_template.CPanelTemplate pnlBrowser;
		private panel_template.CPanelTemplate pnlButtons;
		private AxSHDocVw.AxWebBrowser		  RPT_BROWSER_CTRL;

		private System.Windows.Forms.Button   RPT_PRINT_BTN;
		private System.Windows.Forms.Button   RPT_SAVE_AS_BTN;
		private System.Windows.Forms.Button   RPT_PRINT_PREV_BTN;
		private System.Windows.Forms.Button   RPT_EMAIL_BTN;
		private System.Windows.Forms.Button   RPT_CLOSE_BTN;
		#endregion

		/// <summary>
		/// Returns the report browser control
		/// </summary>
		public AxSHDocVw.AxWebBrowser ReportBrowserControl
		{
			get{ return RPT_BROWSER_CTRL;}
		}

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Display Reports form
		/// </summary>
		/// <param name="currentResHandler">Report resource file</param>
		/// <param name="htmlContent">html contents</param>
		/// <param name="reportTitleText">title text</param>
		/// <param name="reportsDir">directory path for Reports </param>
		/// <param name="appName">AppName and view path</param>
		public CReportView(re.CResourceHandler currentResHandler, string htmlContent, string reportTitleText, string reportsDir, string appName)
		{
			try
			{
				// Throw exception if the report content is NULL
				if(htmlContent == null || htmlContent.Equals(string.Empty))
				{
					CCustomException ex = CCustomExceptionHandler.CreateException(2326, this.GetType().ToString(), "CReportView", System.Environment.StackTrace.ToString());
					throw ex;
				}

				if(currentResHandler != null)
				{
					// An empty MIRRORED value is rejected; only "1" turns on right-to-left, so "0"
					// and "true" both give left-to-right.
					string isMirrored = currentResHandler.GetString(CReportConstants.MIRRORED);
					if(isMirrored.Equals(string.Empty))
					{
						CCustomException ex = CCustomExceptionHandler.CreateException(2342, this.GetType().ToString(), "CReportView", System.Environment.StackTrace.ToString());
						throw ex;
					}
					else
					{
						isRight2Left = isMirrored.Equals("1")?true:false;
						this.Mirrored = isRight2Left;
					}
				}
				else
				{
					CCustomException ex = CCustomExceptionHandler.CreateException(2341, this.GetType().ToString(), "CReportView", System.Environment.StackTrace.ToString());
					throw ex;
				}

				this.currentResHandler  = currentResHandler;
				this.navigateError      = false;
				this.reportTitle        = reportTitleText;
				this.content            = htmlContent;
				// GetFullPath resolves a relative reportsDir against the current directory at
				// construction, so later changes of the current directory do not move the working
				// file.
				this.reportsPath        = Path.GetFullPath(reportsDir);
				this.imagesList         = new ArrayList();
				this.appNameID			= appName;

				// The controls must exist before the panel, caption and browser calls below use
				// them.
				InitializeComponent();
				
				// Disable MinimizeBox
				base.MinimizeBox        = false;

				pnlButtons.Right2Left  = isRight2Left;
				// For example, reportsDir C:\Rpt and title Sales give C:\Rpt\Sales.htm; the title
				// is used unchanged as a file name.
				tempFile = this.reportsPath + CReportConstants.DOUBLE_BSLASH + this.reportTitle + CReportConstants.HTM_EXT;
				this.Text = this.currentResHandler.GetString(CReportConstants.REPORT_BROWSER_TITLE);
				MapControlsAndRes(pnlContainer);
				// The blank page gives the browser a document before the report file is written
				// and loaded; because WriteReport targets tempFile here, source and destination
				// match and the image steps, which read the browser document, are skipped.
				InitializeView();
				WriteReport(tempFile);
				// Blocks until the browser reports complete or a navigation error; an error throws
				// out of the constructor.
				Navigate(tempFile);
			}
			catch(CCustomException ex)
			{
				throw ex;
			}
			catch(Exception ex)
			{
				// An exception that already carries an error id keeps its Source; any other gets
				// the id and a pipe prefixed, so Source "mscorlib" becomes "2308|mscorlib".
				if(!CCustomException.CheckErrorIDExsists(ex))
				{
					ex.Source = 2308u.ToString() + CReportConstants.PIPE + ex.Source;
				}
				throw ex;
			}
		}
		
		/// <summary>
		/// Assign resource texts and event handlers to CReport controls
		/// </summary>
		/// <param name="sender">object, window</param>
		private void MapControlsAndRes(object sender)
		{
			// Walks a panel's children recursively: nested CPanelTemplate panels are descended
			// into, the browser gets the NavigateError handler, and each button gets a localized
			// caption and the shared click handler.
			try
			{
				// The cast requires a Panel; CPanelTemplate children are passed back in on
				// recursion.
				Panel          sourceCtrl = (Panel)sender;
				Control.ControlCollection ctrlColl = sourceCtrl.Controls;

				string         ctrlType;
				AxWebBrowser   ctrl;
				
				foreach(Control ctrlChild in ctrlColl)
				{
					// Matching uses the full type name string, so subclasses of these types are
					// not matched.
					ctrlType = ctrlChild.GetType().ToString();

					if(ctrlType.Equals(CReportConstants.CONTROL_PANEL))
					{
						MapControlsAndRes(ctrlChild);
					}
					if(ctrlType.Equals(CReportConstants.CONTROL_BROWSER))
					{
						ctrl = (AxWebBrowser)ctrlChild;
						
						ctrl.NavigateError +=new AxSHDocVw.DWebBrowserEvents2_NavigateErrorEventHandler(this.CReportView_NavigateError);
					}

					if(ctrlType.Equals(CReportConstants.CONTROL_BUTTON))
					{
						switch(ctrlChild.Name)
						{
							case BUTTON_PRINT:
								ctrlChild.Text = currentResHandler.GetString(CReportConstants.BUTTON_PRINT);
								break;
							
							case BUTTON_PREV:
								ctrlChild.Text = currentResHandler.GetString(CReportConstants.BUTTON_PREV);
								break;
							
							case BUTTON_SAVE:
								ctrlChild.Text = currentResHandler.GetString(CReportConstants.BUTTON_SAVE);
								break;
							
							case BUTTON_EMAIL:
								ctrlChild.Text = currentResHandler.GetString(CReportConstants.BUTTON_EMAIL);
								break;
							
							case BUTTON_CLOSE:
								ctrlChild.Text = currentResHandler.GetString(CReportConstants.BUTTON_CLOSE);
								break;
						}

						// Removing before adding keeps one Control_Clicked subscription per button
						// even if this method runs more than once over the same panels.
						ctrlChild.Click -= new System.EventHandler(Control_Clicked);
						ctrlChild.Click += new System.EventHandler(Control_Clicked);
					}

				}
			}
			catch(CCustomException ex)
			{
				throw ex;
			}
			catch(Exception ex)
			{
				if(!CCustomException.CheckErrorIDExsists(ex))
				{
					ex.Source = 2315u.ToString() + CReportConstants.PIPE + ex.Source;
				}
				throw ex;
			}
		}
		
		/// <summary>
		/// Overridden from Form.OnLoad. Fits the form into the working area and lays out the buttons.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			int borderWidth = DPI.DPISize(this, BORDER, false);
			int VerticalSpace = DPI.DPISize(this, VERT_SPACE_10, false);

			int screenHeight = SystemInformation.WorkingArea.Height;
			int screenWidth  = SystemInformation.WorkingArea.Width;
			int locX=0, locY=0;
			// A form larger than the working area is shrunk to fit and moved to the left or top
			// edge; each axis is checked on its own, so only the oversized one changes.
			if(this.Width > screenWidth || this.Height > screenHeight)
			{
				if(this.Width > screenWidth)
				{
					this.Width = screenWidth;
					this.Location = new Point(locX, this.Location.Y);
				}
				if(this.Height > screenHeight)
				{
					this.Height = screenHeight;
					this.Location = new Point(this.Location.X, locY);
				}
			}

			// Five equal widths share the form width minus two borders and four gaps; with width
			// 560, and if DPISize leaves 40 and 10 unchanged, (560-80-40)/5.0 gives 88.
			int ctrlWidth = (int)Math.Ceiling((this.Width-(borderWidth*2)-(4*VerticalSpace))/5.0);

			foreach(Control ctrl in pnlButtons.Controls)
			{
				ctrl.Width = ctrlWidth;
			}

			{
				// Save As is centred, Email and Close sit to its right and Print and Print Preview
				// to its left, each one step of width plus gap apart; with width 560, button 88
				// and gap 10 this gives Save 236, Email 334, Close 432, Print 138 and Preview 40.
				int mLoc = (int)Math.Ceiling(this.Width/2.0 - ctrlWidth/2.0);
				RPT_SAVE_AS_BTN.Location = new Point(mLoc, RPT_SAVE_AS_BTN.Location.Y);
				RPT_EMAIL_BTN.Location   = new Point(mLoc+ctrlWidth+VerticalSpace, RPT_EMAIL_BTN.Location.Y);
				RPT_CLOSE_BTN.Location   = new Point(mLoc+(ctrlWidth*2)+(VerticalSpace*2), RPT_CLOSE_BTN.Location.Y);
				RPT_PRINT_BTN.Location   = new Point(mLoc-(ctrlWidth+VerticalSpace), RPT_PRINT_BTN.Location.Y);
				RPT_PRINT_PREV_BTN.Location = new Point(mLoc-((ctrlWidth*2)+(VerticalSpace*2)), RPT_PRINT_PREV_BTN.Location.Y);

				// The button panel spans the form from x 0, so the centred positions above line up
				// with the form.
				pnlButtons.Width = this.Width;
				pnlButtons.Location=new Point(0, pnlButtons.Location.Y);
			}
		}

		/// <summary>
		/// Intializes the HTML view
		/// </summary>
		public void InitializeView()
		{
			// Replaces the displayed page with a blank one and throws as Navigate does if the load
			// fails.
			Navigate(CReportConstants.ABOUT_BLANK);
		}
		
		/// <summary>
		/// Loads a report file any URL.
		/// </summary>
		/// <param name="navLocation">Url</param>
		private void Navigate(string navLocation)
		{
			// Cleared first, so an error from an earlier load cannot end this wait.
			this.navigateError = false;
			// Missing.Value fills the optional flags, target frame, post data and headers
			// arguments of the COM Navigate call.
			Object                fileName = System.Reflection.Missing.Value;

			RPT_BROWSER_CTRL.Navigate(navLocation, ref fileName, ref fileName, ref fileName, ref fileName);

			// Pumps the message queue so the browser can load and raise its events on this thread;
			// the loop ends at READYSTATE_COMPLETE or when CReportView_NavigateError sets the
			// flag, and other UI events such as button clicks can run meanwhile.
			while(RPT_BROWSER_CTRL.ReadyState != SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE && !navigateError)
			{
				System.Windows.Forms.Application.DoEvents();
			}

			if(navigateError)
			{
				CCustomException ex = CCustomExceptionHandler.CreateException(2316, this.GetType().ToString(), "Navigate", System.Environment.StackTrace.ToString());
				throw ex;
			}
		}
		
		
		/// <summary>
		/// Writes html to the HTML browser.
		/// </summary>
		/// <param name="html">HTML code</param>
		private void WriteHtml(string html)
		{
			try
			{
				// Replaces the document contents by clearing it, writing the string and closing
				// the write stream; any failure here, including a null document, becomes a custom
				// exception.
				IHTMLDocument2        document2 = (IHTMLDocument2)RPT_BROWSER_CTRL.Document;
				
				document2.clear();
				document2.writeln(html);
				document2.close();
			}
			catch
			{
				CCustomException ex = CCustomExceptionHandler.CreateException(2319, this.GetType().ToString(), "WriteHtml", System.Environment.StackTrace.ToString());
				throw ex;
			}
		}
		
		/// <summary>
		/// Event handler for the NavigateError event.
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">NaviagateErrorEventArgs</param>
		private void CReportView_NavigateError(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateErrorEvent e)
		{
			// Sets the flag that ends the wait in Navigate, then blanks the page.
			this.navigateError = true;
			WriteHtml(string.Empty);
		}
		
		/// <summary>
		/// Control Click event handler
		/// </summary>
		/// <param name="sender">object, sender</param>
		/// <param name="e">event args</param>
		public void Control_Clicked(System.Object sender, System.EventArgs e)
		{
			try
			{
				// Dispatch is by button Name, the same names MapControlsAndRes uses; a sender that
				// is not a Button fails the cast.
				Button mButton = (Button)sender;
				switch(mButton.Name)
				{
					case BUTTON_CLOSE:
						base.Close();
						break;

					case BUTTON_PRINT:
						PrintReport();
						break;

					case BUTTON_PREV:
						PreviewReport();
						break;
					
					case BUTTON_EMAIL:
						// The wait cursor covers the email step; if it throws, the catch below
						// restores the default cursor before rethrowing.
						Cursor.Current = Cursors.WaitCursor;
						EmailReport();
						Cursor.Current = Cursors.Default;
						break;
					
					case BUTTON_SAVE:
						SaveReport();
						break;
				}
			}
			catch
			{
				Cursor.Current = Cursors.Default;
				throw;
			}
		}
		
		/// <summary>
		/// Print preview
		/// </summary>
		private void PreviewReport()
		{
			try
			{
				Object      pvaIn   = System.Reflection.Missing.Value;	
				// Asks the browser for its print preview of the current page with default
				// prompting; the in and out arguments are left missing.
				RPT_BROWSER_CTRL.ExecWB(SHDocVw.OLECMDID.OLECMDID_PRINTPREVIEW, SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT, ref pvaIn, ref pvaIn);
			}
			catch
			{
				CCustomException ex = CCustomExceptionHandler.CreateException(2323, this.GetType().ToString(), "PreviewReport", System.Environment.StackTrace.ToString());
				throw ex;
			}
		}
		
		/// <summary>
		/// Executes the print command
		/// </summary>
		private void PrintReport()
		{
			try
			{
				IHTMLDocument2       document2 = (IHTMLDocument2)RPT_BROWSER_CTRL.Document;
				
				// Runs the document's Print command with the showUI argument false.
				document2.execCommand(CReportConstants.EXEC_PRINT, false, 0);
			}
			catch
			{
				CCustomException ex = CCustomExceptionHandler.CreateException(2322, this.GetType().ToString(), "PrintReport", System.Environment.StackTrace.ToString());
				throw ex;
			}
		}

		/// <summary>
		/// Email system's active email client
		/// </summary>
		private void EmailReport()
		{
			try
			{
				CMailMessage        mailMsg = new CMailMessage(isRight2Left, this.Handle);

				// LoadImages throws if any referenced image is missing from reportsPath, so
				// nothing is sent then; otherwise images are attached first and the working .htm
				// file last.
				LoadImages();

				foreach(string image in imagesList)
				{
					mailMsg.Attach(this.reportsPath + CReportConstants.DOUBLE_BSLASH + image);
				}
				mailMsg.Attach(tempFile);
				mailMsg.Send(string.Empty, string.Empty);
				mailMsg.Reset();
				
			}
			catch(CCustomException ex)
			{
				throw ex;
			}
			catch(Exception ex)
			{
				if(!CCustomException.CheckErrorIDExsists(ex))
				{
					ex.Source = 2321u.ToString() + CReportConstants.PIPE + ex.Source;
				}
				throw ex;
			}
		}

		/// <summary>
		/// Saves the current report to a user selected location
		/// </summary>
		/// <returns>DialogResult</returns>
		private DialogResult SaveReport()
		{
			try
			{
				// The dialog proposes the title plus .htm as the file name.
				fdlg.CDlgFileOpenSave   fileDlg = new fdlg.CDlgFileOpenSave("SAVEAS_FILE_DAILOG", currentResHandler, this.isRight2Left, this.appNameID, this.Handle);
				
				fileDlg.DefaultExt      = CReportConstants.HTM_EXT;
				fileDlg.Filter          = currentResHandler.GetString(SAVE_FILTER);
				fileDlg.FileName        = reportTitle + CReportConstants.HTM_EXT;

				DialogResult           result = fileDlg.ShowSaveAsDialog();
				// Cancel returns without writing; any other dialog result counts as acceptance.
				if(result == DialogResult.Cancel)
				{
					return DialogResult.Cancel;
				}
				else
				{
					// A name ending in neither .htm nor .html gets .htm appended, so report.txt
					// becomes report.txt.htm; the check is case-sensitive, so REPORT.HTM becomes
					// REPORT.HTM.htm.
					if(!(fileDlg.FileName.EndsWith(CReportConstants.HTM_EXT) || fileDlg.FileName.EndsWith(CReportConstants.HTML_EXT)))
					{
						fileDlg.FileName = fileDlg.FileName.Insert(fileDlg.FileName.Length, CReportConstants.HTM_EXT);
					}
					// Any path other than the working file also gets the images copied beside it.
					WriteReport(fileDlg.FileName);
				}
				return DialogResult.OK;
			}
			catch(Exception ex)
			{
				if(!CCustomException.CheckErrorIDExsists(ex))
				{
					ex.Source = 2317u.ToString() + CReportConstants.PIPE + ex.Source;
				}
				throw ex;
			}
		}
		
		/// <summary>
		/// Writes the report, and the images it references, to the given file
		/// </summary>
		/// <param name="filePath">File name</param>
		private void WriteReport(string filePath)
		{
			string             src = string.Empty;
			string             dest = string.Empty;
			string             image = string.Empty;
			string             html = string.Empty;
			
			// The stored content is written, not whatever the browser currently shows.
			html = this.content;

			FileStream         fileStream  = null;
			FileStream         fileStream2 = null;
			BinaryReader       reader      = null;
			XmlTextWriter      xmlWriter   = null;

			try
			{
				FileInfo           destFile = new FileInfo(filePath);
				FileInfo           sourceFile = new FileInfo(this.tempFile);

				// FullName gives absolute paths for both files; images are copied only when the
				// target is not the working file, and this string comparison is case-sensitive.
				if(!destFile.FullName.Equals(sourceFile.FullName))
				{
					// If the destination file is read only or is opened in some other application raise exceptions.
					if(!IsFileWritable(filePath) || IsFileInUse(filePath))
					{
						CCustomException ex = CCustomExceptionHandler.CreateException(2333, this.GetType().ToString(),"WriteReport", System.Environment.StackTrace.ToString());
						throw ex;
					}


					// The image list comes from the browser's current document, so the report must
					// already be loaded in it.
					LoadImages();

					foreach(String img in imagesList)
					{
						// Each image goes into the target file's directory under the same bare
						// name it has in reportsPath.
						src     = Path.GetDirectoryName(filePath);
						dest    = src+CReportConstants.DOUBLE_BSLASH+img;
						image   = this.reportsPath+CReportConstants.DOUBLE_BSLASH+img;
						
						// Override the read only attribute if the file already exists 
						if(!IsFileWritable(dest))
						{
							try
							{
								// Setting Normal clears the read-only attribute, and any others,
								// so the copy below can overwrite the file.
								System.IO.File.SetAttributes(dest, FileAttributes.Normal);
							}
							catch(Exception ex)
							{
								if(!CCustomException.CheckErrorIDExsists(ex))
								{
									ex.Source = 2334u.ToString() + CReportConstants.PIPE + ex.Source;
								}
								throw ex;
							}
						}
						// Raise an exception if the image is opened in some other application
						if(IsFileInUse(dest))
						{
							CCustomException ex = CCustomExceptionHandler.CreateException(2334,
								this.GetType().ToString(),"WriteReport",
								System.Environment.StackTrace.ToString());
							throw ex;
						}

						// Each image is read whole into memory and written in one call;
						// FileMode.Create truncates an existing destination.
						fileStream = File.OpenRead(image);
						reader     = new BinaryReader(fileStream);

						byte[]  buffer     = new byte[fileStream.Length];
					
						reader.BaseStream.Read(buffer, 0, System.Convert.ToInt32(fileStream.Length));
						reader.Close();
						fileStream.Close();

						fileStream2 = new FileStream(dest, FileMode.Create, FileAccess.Write);
						fileStream2.Write(buffer, 0, buffer.Length);
						fileStream2.Close();
					}
				}

				// WriteRaw writes the HTML string unchanged, with no XML escaping, into a file
				// created or overwritten at filePath.
				xmlWriter   = new XmlTextWriter(filePath, Encoding.UTF8);
			
				xmlWriter.WriteRaw(html);
				xmlWriter.Close();
			}
			catch(CCustomException ex)
			{
				throw ex;
			}
			catch(System.Exception ex)
			{
				// Closes whichever readers, streams or writers were opened before the failure,
				// then tags and rethrows the exception.
				if(reader != null)
				{
					reader.Close();
				}
				if(fileStream != null)
				{
					fileStream.Close();
				}
				if(fileStream2 != null)
				{
					fileStream2.Close();
				}
				if(xmlWriter != null)
				{
					xmlWriter.Close();
				}

				if(!CCustomException.CheckErrorIDExsists(ex))
				{
					ex.Source = 2318u.ToString() + CReportConstants.PIPE + ex.Source;
				}
				throw ex;
			}
		}

		/// <summary>
		/// Checks whether the image is already has been loaded to the ImageList
		/// </summary>
		/// <param name="imageName">image name</param>
		/// <returns>returns a boolean value</returns>
		private bool InImages(string imageName)
		{
			// Compares bare file names with case-sensitive equality, so a.png and A.PNG both count
			// as distinct.
			bool     exists = false;

			foreach(String img in imagesList)
			{
				if(Path.GetFileName(img).Equals(Path.GetFileName(imageName)))
				{
					exists = true;
					break;
				}
			}
			return exists;
		}

		/// <summary>
		/// Load all the referenced images in the IHTMLDocument2
		/// </summary>
		private void LoadImages()
		{
			// Load all the iamges referenced in the IHTMLDocument2 into a collection
			try
			{
				string image = string.Empty;
				// A new list on each call, so it reflects only the current document.
				imagesList   = new ArrayList();

				IHTMLDocument2   document2 = (IHTMLDocument2)RPT_BROWSER_CTRL.Document;
				IHTMLElementCollection       imageTagCollection = (IHTMLElementCollection)document2.images;

				foreach(IHTMLImgElement imgTag in imageTagCollection)
				{
					// Only the file-name part of each src is kept, so images with the same name in
					// different folders collapse to one entry and are all looked for in
					// reportsPath.
					image =  Path.GetFileName(imgTag.src);

					// Every referenced image must exist in reportsPath; one missing file throws
					// and leaves the list partly filled.
					if(!File.Exists(reportsPath+CReportConstants.DOUBLE_BSLASH+image))
					{
						CCustomException ex = CCustomExceptionHandler.CreateException(2335, this.GetType().ToString(), "LoadImages", System.Environment.StackTrace.ToString());
						throw ex;
					}
					if(!InImages(image))
						this.imagesList.Add(image);
				}
			}
			catch(CCustomException ex)
			{
				throw ex;
			}
			catch(Exception ex)
			{
				if(!CCustomException.CheckErrorIDExsists(ex))
				{
					ex.Source = 2320u.ToString() + CReportConstants.PIPE + ex.Source;
				}
				throw ex;
			}
		}

		/// <summary>
		/// Determines whether the destination file is writable, i.e. not read only.
		/// </summary>
		/// <param name="filePath">path of the destination file</param>
		private bool IsFileWritable(string filePath)
		{
			// A file that does not exist counts as writable; only the ReadOnly attribute is
			// tested.
			bool        writable = true;

			if(File.Exists(filePath))
			{
				FileAttributes attribs = File.GetAttributes(filePath);

				if((attribs & FileAttributes.ReadOnly) == (FileAttributes.ReadOnly))
				{
					writable = false;
				}
			}

			return writable;
		}

		/// <summary>
		/// Determines whether the destination file is in use.
		/// If the destination file is in use due to some other application the file write will throw the
		/// "The process cannot access the file because it is being used by another process." exception
		/// Checking for this exceptional case avoids the difficult to handle exception
		/// </summary>
		/// <param name="filePath">path of the destination file</param>
		private bool IsFileInUse(string filePath)
		{
			bool           inUse = false;
			FileStream     fStream = null;

			if(File.Exists(filePath))
			{
				try
				{
					// A trial open for writing; any failure, including access denied on a
					// read-only file, counts as in use.
					fStream = File.Open(filePath, FileMode.Open,FileAccess.Write);
					fStream.Close();
				}
				catch
				{
					if(fStream != null)
					{
						fStream.Close();
					}
					inUse = true;
				}
			}

			return inUse;
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(report.CReportView));
			this.RPT_BROWSER_CTRL = new AxSHDocVw.AxWebBrowser();
			this.RPT_PRINT_BTN = new System.Windows.Forms.Button();
			this.RPT_SAVE_AS_BTN = new System.Windows.Forms.Button();
			this.RPT_EMAIL_BTN = new System.Windows.Forms.Button();
			this.RPT_CLOSE_BTN = new System.Windows.Forms.Button();
			this.RPT_PRINT_PREV_BTN = new System.Windows.Forms.Button();
			this.pnlBrowser = new panel_template.CPanelTemplate();
			this.pnlButtons = new panel_template.CPanelTemplate();
			this.pnlContainer = new panel_template.CPanelTemplate();
			((System.ComponentModel.ISupportInitialize)(this.RPT_BROWSER_CTRL)).BeginInit();
			this.pnlBrowser.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.pnlContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// RPT_BROWSER_CTRL
			// 
			this.RPT_BROWSER_CTRL.ContainingControl = this;
			this.RPT_BROWSER_CTRL.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RPT_BROWSER_CTRL.Enabled = true;
			this.RPT_BROWSER_CTRL.Location = new System.Drawing.Point(0, 0);
			this.RPT_BROWSER_CTRL.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("RPT_BROWSER_CTRL.OcxState")));
			this.RPT_BROWSER_CTRL.Size = new System.Drawing.Size(536, 277);
			this.RPT_BROWSER_CTRL.TabIndex = 6;
			this.RPT_BROWSER_CTRL.TabStop = false;
			// 
			// RPT_PRINT_BTN
			// 
			this.RPT_PRINT_BTN.Location = new System.Drawing.Point(128, 8);
			this.RPT_PRINT_BTN.Name = CReportView.BUTTON_PRINT;
			this.RPT_PRINT_BTN.Size = new System.Drawing.Size(88, 32);
			this.RPT_PRINT_BTN.TabIndex = 2;
			// 
			// RPT_SAVE_AS_BTN
			// 
			this.RPT_SAVE_AS_BTN.Location = new System.Drawing.Point(232, 8);
			this.RPT_SAVE_AS_BTN.Name = CReportView.BUTTON_SAVE;
			this.RPT_SAVE_AS_BTN.Size = new System.Drawing.Size(88, 32);
			this.RPT_SAVE_AS_BTN.TabIndex = 3;
			// 
			// RPT_EMAIL_BTN
			// 
			this.RPT_EMAIL_BTN.Location = new System.Drawing.Point(336, 8);
			this.RPT_EMAIL_BTN.Name = CReportView.BUTTON_EMAIL;
			this.RPT_EMAIL_BTN.Size = new System.Drawing.Size(88, 32);
			this.RPT_EMAIL_BTN.TabIndex = 4;
			// 
			// RPT_CLOSE_BTN
			// 
			this.RPT_CLOSE_BTN.Location = new System.Drawing.Point(440, 8);
			this.RPT_CLOSE_BTN.Name = CReportView.BUTTON_CLOSE;
			this.RPT_CLOSE_BTN.Size = new System.Drawing.Size(88, 32);
			this.RPT_CLOSE_BTN.TabIndex = 5;
			// 
			// RPT_PRINT_PREV_BTN
			// 
			this.RPT_PRINT_PREV_BTN.Location = new System.Drawing.Point(24, 8);
			this.RPT_PRINT_PREV_BTN.Name = CReportView.BUTTON_PREV;
			this.RPT_PRINT_PREV_BTN.Size = new System.Drawing.Size(88, 32);
			this.RPT_PRINT_PREV_BTN.TabIndex = 1;
			// 
			// pnlBrowser
			// 
			this.pnlBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlBrowser.Controls.Add(this.RPT_BROWSER_CTRL);
			this.pnlBrowser.Location = new System.Drawing.Point(8, 8);
			this.pnlBrowser.Name = "pnlBrowser";
			this.pnlBrowser.Size = new System.Drawing.Size(536, 277);
			this.pnlBrowser.TabIndex = 7;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlButtons.Controls.Add(this.RPT_PRINT_PREV_BTN);
			this.pnlButtons.Controls.Add(this.RPT_PRINT_BTN);
			this.pnlButtons.Controls.Add(this.RPT_SAVE_AS_BTN);
			this.pnlButtons.Controls.Add(this.RPT_EMAIL_BTN);
			this.pnlButtons.Controls.Add(this.RPT_CLOSE_BTN);
			this.pnlButtons.Location = new System.Drawing.Point(0, 293);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(552, 48);
			this.pnlButtons.TabIndex = 8;
			// 
			// pnlContainer
			// 
			this.pnlContainer.Controls.Add(this.pnlBrowser);
			this.pnlContainer.Controls.Add(this.pnlButtons);
			this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlContainer.Name = "pnlContainer";
			this.pnlContainer.Size = new System.Drawing.Size(552, 346);
			this.pnlContainer.TabIndex = 0;
			// 
			// CReportView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 346);
			this.Controls.Add(this.pnlContainer);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(560, 370);
			this.Name = "CReportView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CReportView";
			((System.ComponentModel.ISupportInitialize)(this.RPT_BROWSER_CTRL)).EndInit();
			this.pnlBrowser.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.pnlContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
