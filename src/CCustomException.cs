using System;
using System.Runtime.ExceptionServices;

namespace custom_exception
{
	/// <summary>
	/// An exception that carries its error ID. The ID stands at the front of Source, followed by
	/// a pipe, the same form the catch blocks give to any other exception they tag.
	/// </summary>
	public class CCustomException : Exception
	{
		private const string PIPE = "|";
		private string creationStackTrace;

		/// <summary>
		/// Creates the exception of the given error ID
		/// </summary>
		/// <param name="id">error ID</param>
		/// <param name="className">class that raised it</param>
		/// <param name="methodName">method that raised it</param>
		/// <param name="stackTrace">stack trace where it was created</param>
		public CCustomException(uint id, string className, string methodName, string stackTrace)
			: base("Error " + id.ToString() + " in " + className + "." + methodName)
		{
			this.creationStackTrace = stackTrace;
			this.Source = id.ToString() + PIPE + className;
		}

		/// <summary>
		/// The stack trace where the exception was thrown, else where it was created
		/// </summary>
		public override string StackTrace
		{
			get
			{
				string thrownTrace = base.StackTrace;
				return (thrownTrace != null) ? thrownTrace : creationStackTrace;
			}
		}

		/// <summary>
		/// Whether the exception already carries an error ID, so that only the innermost catch
		/// block adds its own.
		/// </summary>
		/// <param name="exception">exception to check</param>
		public static bool CheckErrorIDExsists(Exception exception)
		{
			if(exception is CCustomException)
				return true;

			string source = exception.Source;
			if(source == null)
				return false;

			int pipeIndex = source.IndexOf(PIPE);
			uint id;
			return pipeIndex > 0 && UInt32.TryParse(source.Substring(0, pipeIndex), out id);
		}

		/// <summary>
		/// Throws the exception on, keeping its stack trace
		/// </summary>
		/// <param name="exception">exception to throw</param>
		public static void Rethrow(Exception exception)
		{
			ExceptionDispatchInfo.Capture(exception).Throw();
		}
	}

	/// <summary>
	/// Creates the exceptions of the application's error IDs
	/// </summary>
	public class CCustomExceptionHandler
	{
		/// <summary>
		/// Returns the exception of the given error ID
		/// </summary>
		/// <param name="id">error ID</param>
		/// <param name="className">class that raises it</param>
		/// <param name="methodName">method that raises it</param>
		/// <param name="stackTrace">stack trace where it is raised</param>
		public static CCustomException CreateException(uint id, string className, string methodName, string stackTrace)
		{
			return new CCustomException(id, className, methodName, stackTrace);
		}
	}
}
