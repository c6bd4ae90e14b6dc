/*
 * Maps CLR types onto the four FindConditionsType categories by exact type comparison. Each Is*
 * family pairs a non-nullable check with its nullable counterpart, and GetValueType tries them in
 * the order text, numeric, date-time, boolean, throwing ArgumentException for any other type.
 */
using System;
using Lorletor.Extensions;

namespace VelriRen.Apis.FindConditions
{
	public static class TypeExtensions
	{
		public static bool IsString(this Type type)
		{
			return type == typeof(string);
		}

		public static bool IsNumeric(this Type type)
		{
			return IsNonNullableNumeric(type) || IsNullableNumeric(type);
		}

		public static bool IsNonNullableNumeric(this Type type)
		{
			// Only exact matches count, so byte, sbyte, char, enums and subclasses are not treated
			// as numeric here.
			return
				type == typeof(Int16) ||
				type == typeof(UInt16) ||
				type == typeof(Int32) ||
				type == typeof(UInt32) ||
				type == typeof(Int64) ||
				type == typeof(UInt64) ||
				type == typeof(float) ||
				type == typeof(double) ||
				type == typeof(decimal);
		}

		public static bool IsNullableNumeric(this Type type)
		{
			return
				type == typeof(Int16?) ||
				type == typeof(UInt16?) ||
				type == typeof(Int32?) ||
				type == typeof(UInt32?) ||
				type == typeof(Int64?) ||
				type == typeof(UInt64?) ||
				type == typeof(float?) ||
				type == typeof(double?) ||
				type == typeof(decimal?);
		}

		public static bool IsBoolean(this Type type)
		{
			return IsNonNullableBoolean(type) || IsNullableBoolean(type);
		}

		public static bool IsNonNullableBoolean(this Type type)
		{
			return type == typeof(bool);
		}

		public static bool IsNullableBoolean(this Type type)
		{
			return type == typeof(bool?);
		}

		public static bool IsDateTime(this Type type)
		{
			return IsNonNullableDateTime(type) || IsNullableDateTime(type);
		}

		public static bool IsNullableDateTime(this Type type)
		{
			return type == typeof(DateTime?);
		}

		public static bool IsNonNullableDateTime(this Type type)
		{
			return type == typeof(DateTime);
		}


		/// <summary>
		/// Example: typeof(int?) fails IsString, passes IsNullableNumeric and returns Numeric;
		/// typeof(object) matches no check and throws, so any field with such a type throws once
		/// its value is parsed.
		/// </summary>
		public static FindConditionsType GetValueType(this Type type)
		{
			if (IsString(type))
				return FindConditionsType.Text;

			if (IsNumeric(type))
				return FindConditionsType.Numeric;

			if (IsDateTime(type))
				return FindConditionsType.DateTime;

			if (IsBoolean(type))
				return FindConditionsType.Boolean;

			throw new ArgumentException("Could not convert {0} into a ValueType.".FormatWith(type.Name));
		}
	}
}
