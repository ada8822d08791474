/*
 * Holds the fixed text the service uses for command-line switches, event log entries, email
 * bodies, license results and startup errors. Most are composite format strings whose numbered
 * placeholders a caller fills. Some carry HTML line breaks and others use \r\n, so each must go to
 * an output that renders its own style.
 */
namespace Zalvitec.ixleVan.Service.ConstantsEnums
{
	class ServiceConstants
	{
		internal const string APPLICATION_DIRECTORY_TOKEN = "$AppPath$";
		internal const string COMMANDLINE_ARGUMENT_DEBUG = "DEBUG";
		internal const string COMMANDLINE_ARGUMENT_DEBUG_DELAYED = "DEBUG_DELAYED";
		/// <summary>
		/// Ends with a colon and no error text; EMAIL_ERROR_MSG2 opens with line breaks and takes
		/// that text as its {0}.
		/// </summary>
		internal const string EMAIL_ERROR_MSG1 = "Job {0} (ID: {1}) encountered a problem during replication from {2} to {3}.  The exact error message was:";
		internal const string EMAIL_ERROR_MSG2 = "<br><br>{0}<br><br>Note that a detailed log of the replication is attached to this email.  If you cannot resolve this problem on your own, Fabrikam support team will require the attached log to determine the cause of the problem and advise you on the resolution.<br><br>Regards,<br>Fabrikam Team";
		/// <summary>
		/// Takes four values in order: the attempt number, the total attempts, the wait in seconds,
		/// then the issue text. For example, 2, 5, 30 gives "attempt 2 of 5 ... again in 30
		/// seconds".
		/// </summary>
		internal const string EVENTLOG_DATABASE_CONNECTION_STARTUP_RETRY_MESSAGE = "ixleVan attempted to startup but encountered an issue connecting to the database.  This is attempt {0} of {1}.  ixleVan will attempt to connect to the database again in {2} seconds. \r\nIssue:\r\n{3}";
		internal const string CONNECTION_STRING_REGISTRY_ERROR = "ixleVan attempted to startup but encountered an issue with the database connection string. The exact error message was: {0}";
		internal const string SERVICE_STARTUP_EXCEPTION = "{0} encountered an error during startup. The exact error message was: {1}.";
		internal const string EVENTLOG_GENERAL_ERROR_MSG = "ixleVan has encountered a problem.  The exact error message was:<br><br>{0}<br><br>If you cannot resolve this problem on your own contact the Fabrikam support team to advise you on the resolution.<br><br>Regards,<br>Fabrikam Team";
		/// <summary>
		/// Same message as the HTML form above, with the breaks replaced by spaces for outputs that
		/// show raw text.
		/// </summary>
		internal const string EVENTLOG_GENERAL_NONHTML_ERROR_MSG = "ixleVan has encountered a problem.  The exact error message was: {0}  If you cannot resolve this problem on your own contact the Fabrikam support team to advise you on the resolution.  Regards, The Fabrikam Team";
		internal const string EVENTLOG_JOBFAILED_ERROR_MSG = "{0}<br><br>Note that a detailed log of the replication can be found at: {1}.<br><br>If you cannot resolve this problem on your own, Fabrikam support team will require the attached log to determine the cause of the problem and advise you on the resolution.<br><br>Regards,<br>Fabrikam Team";
		/// <summary>
		/// Formatting with "X" yields "X Service".
		/// </summary>
		internal const string EVENTLOG_NAME = "{0} Service";
		/// <summary>
		/// Puts the message and the stack trace on separate lines.
		/// </summary>
		internal const string EXCEPTION_MSG = "Message: {0}\r\nStackTrace: {1}";
		internal const string LICENSE_FAILED_MSG = "A {0} licensing issue has occurred.  Issue: {1}.\r\nPlease contact Fabrikam sales or support for further assistance.";
		internal const string LICENSE_SUCCESS_MSG = "{0} license valid::LicenseType:{1}";
		internal const string SERVICE_NAME = "ixleVan Pro Service";
		internal const string SERVICE_STATUS_TEXT = "Service Status: {0}";
		internal const string START_SUCCESS_MSG = "{0} Service successfully started.";
		internal const string STOP_SUCCESS_MSG = "{0} Service succesfully stopped.";
	}
}
