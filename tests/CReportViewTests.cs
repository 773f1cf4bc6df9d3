/*
 * DisplayReport shows each view modally and returns only after it closes, so each test first
 * starts a timer that polls the open forms and then drives the window it finds. Exceptions raised
 * inside a tick are kept in failure and rethrown once DisplayReport returns, so that a failed
 * assertion reaches xUnit. Print, preview and mail output lands in folders named by environment
 * variables, and the tests read the files from there.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using resource_handler;
using Xunit;

namespace report.tests
{
	/// <summary>
	/// The report view as DisplayReport opens it: display, Print preview, Print, Save As, E-mail
	/// and Close. Each modal window is answered from a Windows Forms timer started before it.
	/// </summary>
	public class CReportViewTests : IDisposable
	{
		private CReportFolder folder = new CReportFolder();
		private Exception failure;

		public void Dispose()
		{
			folder.Dispose();
		}

		/// <summary>
		/// Runs the action, from a timer, on the first shown form that matches
		/// </summary>
		private void WhenShown(Predicate<Form> match, Action<Form> action)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach(Form form in Application.OpenForms)
				{
					if(form.Visible && match(form))
					{
						// The timer is disposed before the action runs, because an action that
						// opens a modal window keeps pumping messages and would fire this tick
						// again.
						timer.Dispose();
						try
						{
							action(form);
						}
						catch(Exception ex)
						{
							// Only the first failure is kept and rethrown.
							if(failure == null)
								failure = ex;
						}
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Displays the sales report, runs the action on the view, then closes it with its Close button
		/// </summary>
		private void Display(CMainReports reports, CResourceHandler language, Action<CReportView> action)
		{
			WhenShown(form => form is CReportView, delegate(Form view)
			{
				try
				{
					action((CReportView)view);
				}
				finally
				{
					// Closing in finally lets DisplayReport return even after a failed assertion;
					// otherwise the test would hang.
					Click(view, "RPT_CLOSE_BTN");
				}
			});
			reports.DisplayReport(folder.Sales, language);
			if(failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
		}

		private static Control Find(Control parent, string name)
		{
			// Searches all descendants; a missing name throws on the empty result.
			return parent.Controls.Find(name, true)[0];
		}

		private static void Click(Control view, string buttonName)
		{
			((Button)Find(view, buttonName)).PerformClick();
		}

		/// <summary>
		/// Answers the next file dialog with the given path, and its overwrite question with OK
		/// </summary>
		private void SaveAs(string path)
		{
			// The file dialog is taken to be the first visible form, other than a view, that has
			// an accept button; the file name goes into its editable combo box.
			WhenShown(form => !(form is CReportView) && form.AcceptButton != null, delegate(Form dialog)
			{
				foreach(Control child in dialog.Controls)
				{
					if(child is ComboBox && ((ComboBox)child).DropDownStyle == ComboBoxStyle.DropDown)
						child.Text = path;
				}
				// The overwrite question is awaited before OK is clicked, because the click opens
				// it modally and does not return until it is answered.
				if(File.Exists(path))
					WhenShown(form => form != dialog && !(form is CReportView), question => ((Button)question.AcceptButton).PerformClick());
				((Button)dialog.AcceptButton).PerformClick();
			});
		}

		[Fact]
		public void DisplayShowsTheWrittenPageWithCaptionsFromTheHandler()
		{
			Display(folder.Open(), folder.English, delegate(CReportView view)
			{
				string page = File.ReadAllText(Path.Combine(folder.Reports, "Sales Report.htm"));
				Assert.Contains("<td>Spark plug</td>", page);
				Assert.Contains("Spark plug", view.ReportBrowserControl.Text);
				Assert.Equal("Report Viewer", view.Text);
				Assert.Equal("Print Preview", Find(view, "RPT_PRINT_PREV_BTN").Text);
				Assert.Equal("E-mail", Find(view, "RPT_EMAIL_BTN").Text);
				Assert.False(view.Mirrored);
			});

			CMainReports arabicReports = folder.Module(true);
			arabicReports.ReportInit(folder.Source, folder.Arabic, folder.View);
			Display(arabicReports, folder.Arabic, delegate(CReportView view)
			{
				Assert.Equal("إغلاق", Find(view, "RPT_CLOSE_BTN").Text);
				Assert.True(view.Mirrored);
				Assert.True(view.RightToLeftLayout);
			});
		}

		[Fact]
		public void PrintAndPrintPreviewHandThePageToThePrinter()
		{
			string printer = Path.Combine(folder.Root, "printer");
			Directory.CreateDirectory(printer);
			Environment.SetEnvironmentVariable("REPORT_PRINTER_DIR", printer);

			Display(folder.Open(), folder.English, delegate(CReportView view)
			{
				Click(view, "RPT_PRINT_BTN");
				Click(view, "RPT_PRINT_PREV_BTN");
			});

			Assert.Contains("<td>Spark plug</td>", File.ReadAllText(Path.Combine(printer, "print.htm")));
			Assert.Contains("<td>Spark plug</td>", File.ReadAllText(Path.Combine(printer, "preview.htm")));
		}

		[Fact]
		public void NavigatingToAMissingPageRaisesTheNavigateError()
		{
			Display(folder.Open(), folder.English, delegate(CReportView view)
			{
				MethodInfo navigate = typeof(CReportView).GetMethod("Navigate", BindingFlags.NonPublic | BindingFlags.Instance);
				// Navigate is private and reached by reflection, so the TargetInvocationException
				// is unwrapped to let ErrorOf read the tagged inner exception.
				Assert.Equal(2316u, CReportFolder.ErrorOf(delegate
				{
					try
					{
						navigate.Invoke(view, new object[] { Path.Combine(folder.Root, "missing.htm") });
					}
					catch(TargetInvocationException ex)
					{
						ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
					}
				}));
			});
		}

		[Fact]
		public void SaveAsWritesThePageWithItsImagesAndRefusesAReadOnlyTarget()
		{
			string saved = Path.Combine(folder.Root, "saved");
			Directory.CreateDirectory(saved);
			string readOnly = Path.Combine(saved, "locked.htm");
			File.WriteAllText(readOnly, "locked");
			File.SetAttributes(readOnly, FileAttributes.ReadOnly);

			Display(folder.Open(), folder.English, delegate(CReportView view)
			{
				// A name given without an extension is saved as copy.htm, with the page's images
				// copied beside it.
				SaveAs(Path.Combine(saved, "copy"));
				Click(view, "RPT_SAVE_AS_BTN");

				SaveAs(readOnly);
				// The existing read-only file is confirmed for overwrite, and then the save fails
				// with its error ID and leaves the file unchanged.
				Assert.Equal(2333u, CReportFolder.ErrorOf(() => Click(view, "RPT_SAVE_AS_BTN")));
			});

			Assert.Contains("<td>Spark plug</td>", File.ReadAllText(Path.Combine(saved, "copy.htm")));
			Assert.True(File.Exists(Path.Combine(saved, "blank.gif")));
			Assert.Equal("locked", File.ReadAllText(readOnly));
		}

		[Fact]
		public void EmailHandsThePageAndItsImagesToTheMailClient()
		{
			string outbox = Path.Combine(folder.Root, "outbox");
			Directory.CreateDirectory(outbox);
			Environment.SetEnvironmentVariable("REPORT_MAIL_OUTBOX", outbox);

			Display(folder.Open(), folder.English, view => Click(view, "RPT_EMAIL_BTN"));

			// The mailed page is expected in the outbox under the report's title, together with
			// its images.
			Assert.Contains("<td>Spark plug</td>", File.ReadAllText(Path.Combine(outbox, "Sales Report.htm")));
			Assert.True(File.Exists(Path.Combine(outbox, "blank.gif")));
		}
	}
}
