using System;

namespace Lorletor.Util
{
	public static class Check
	{
		public static void Require(bool condition, string message)
		{
			if (!condition) throw new ArgumentException(message);
		}
	}
}
