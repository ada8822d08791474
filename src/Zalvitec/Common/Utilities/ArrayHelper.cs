/*
 * Returns true for a null array or for one with no elements.
 */
using System;

namespace Zalvitec.Common.Utilities
{
	public static class ArrayHelper
	{
		public static bool IsNullOrEmpty(Array target)
		{
			return (target == null || target.Length < 1);
		}
	}
}
