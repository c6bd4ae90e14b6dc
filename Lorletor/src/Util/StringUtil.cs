/*
 * Builds a string of the requested length from random UTF-16 code units in 0–65534, using a new
 * Random on each call.
 */
using System;
using System.Text;
using JetBrains.Annotations;

namespace Lorletor.Util
{
	public static class StringUtil
	{
		public static string CreateStringOfRandomCharacters(int length)
		{
			var r = new Random();
			var characterBuilder = new StringBuilder();

			for (int i = 0; i < length; i++)
				characterBuilder.Append((char) r.Next(65535));

			return characterBuilder.ToString();
		}
	}
}
