using System;
using System.Collections;
using JetBrains.Annotations;

namespace Lorletor.Extensions
{
	public static class ObjectExtensionsForSequenceEquality
	{
		/// <summary>
		/// Determines whether two sequences are equal by comparing the elements by using their <see cref="Object.Equals(object)">
		/// Equals</see> method or, if the elements are enumerable objects or strings, by comparing the elements using their
		/// type-specific <see cref="O:Lorletor.Extensions.PotentialSequenceEqual">PotentialSequenceEqual</see> and <see cref="M:Lorletor.Extensions.SequenceEqual">SequenceEqual</see> 
		/// methods.
		/// </summary>
		/// <remarks>
		/// If two objects are both enumerable, but neither are strings, then their elements will be compared using the <see cref="M:Lorletor.Extensions.SequenceEqual">
		/// SequenceEqual</see> method. If two objects are enumerable strings, then they will be compared using their <see cref="String.Equals(string)">
		/// Equals</see> method. Otherwise, their elements will be compared using the <see cref="Object.Equals(object)">Equals</see>
		/// method.
		/// </remarks>
		[ContractAnnotation("null <= halt"), Pure]
		public static bool PotentialSequenceEqual<T>(this T thisObj, T obj)
		{
			T thisObject = thisObj;
			T objectToCompare = obj;

			// Two nulls count as equal; a null receiver against a non-null argument counts as
			// unequal.
			if (thisObject == null && objectToCompare == null) return true;
			if (thisObject == null && objectToCompare != null) return false;

			//
			//	Handle the special case where both objects are strings.
			//

			var thisObjectAsString = thisObject as string;
			// Two strings are compared with Equals and never char by char, though a string is also
			// IEnumerable.
			var objectToCompareAsString = objectToCompare as string;

			if (thisObjectAsString != null && objectToCompareAsString != null)
				return thisObject.Equals(objectToCompare);

			//
			//	Handle the special case where both objects implement IEnumerable.
			//

			var thisObjectAsEnumerable = thisObject as IEnumerable;
			var objectToCompareAsEnumerable = objectToCompare as IEnumerable;

			// When neither value is enumerable, this falls back to plain Equals; a non-null
			// receiver with a null argument reaches here and returns false.
			if (thisObjectAsEnumerable == null && objectToCompareAsEnumerable == null)
				return thisObject.Equals(objectToCompare);

			// If only one side is enumerable the values are unequal, even when the other holds the
			// same content.
			if (thisObjectAsEnumerable == null && objectToCompareAsEnumerable != null)
				return false;
			if (thisObjectAsEnumerable != null && objectToCompareAsEnumerable == null)
				return false;

			return thisObjectAsEnumerable.SequenceEqual(objectToCompareAsEnumerable);
		}

		/// <summary>
		/// Determines whether two sequences are equal by comparing the elements by using their <see cref="Object.Equals(object)">
		/// Equals</see> method or, if the elements are enumerable objects or strings, by comparing the elements using their
		/// type-specific <see cref="O:Lorletor.Extensions.PotentialSequenceEqual">PotentialSequenceEqual</see> and <see cref="M:Lorletor.Extensions.SequenceEqual">SequenceEqual</see> 
		/// methods.
		/// </summary>
		/// <remarks>
		/// If two objects are both enumerable, but neither are strings, then their elements will be compared using the <see cref="M:Lorletor.Extensions.SequenceEqual">
		/// SequenceEqual</see> method. If two objects are enumerable strings, then they will be compared using their <see cref="String.Equals(string)">
		/// Equals</see> method. Otherwise, their elements will be compared using the <see cref="Object.Equals(object)">Equals</see>
		/// method.
		/// </remarks>
		[Pure]
		public static bool SequenceEqual(this IEnumerable thisEnumerable, IEnumerable enumerableToCompare)
		{
			// The argument's enumerator is walked by hand alongside the receiver's foreach, so
			// both advance in lockstep.
			IEnumerator thisEnumerator = enumerableToCompare.GetEnumerator();
			foreach (object thisObject in thisEnumerable)
			{
				// The argument ran out first, so it is shorter and the sequences differ.
				if (!thisEnumerator.MoveNext()) return false;
				// Each pair of elements goes back through PotentialSequenceEqual, so nested
				// sequences are compared to any depth.
				if (!thisObject.PotentialSequenceEqual(thisEnumerator.Current)) return false;
			}
			// Equal only if the argument is exhausted too; one leftover element means it is
			// longer.
			return !thisEnumerator.MoveNext();
		}
	}
}
