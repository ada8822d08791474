/*
 * Joins one value's date with another value's time, down to the second; milliseconds and Kind are
 * dropped.
 */
using System;

namespace Zalvitec.Common.Utilities
{
	public static class DateTimeHelper
	{
		public static DateTime CombineDateAndTime(DateTime dateToUse, DateTime timeToUse)
		{
			return new DateTime(dateToUse.Year, dateToUse.Month, dateToUse.Day
				, timeToUse.Hour, timeToUse.Minute, timeToUse.Second);
		}
	}
}
