/*
 * Returns true for a null list or for one whose Count is zero.
 */
using System;
using System.Collections;

namespace Zalvitec.Common.Utilities
{
	public static class ListHelper
	{
		public static bool IsNullOrEmpty(IList target)
		{
			return (target == null || target.Count < 1);
		}
	}
}
