/*
 * Represents a range of whole numbers in which each end can be missing, inclusive or exclusive,
 * and answers whether a number lies in it. The char constructor takes interval brackets and maps
 * them to boundary types. It then hands off to the main constructor, whose only check is that a
 * present lower bound does not exceed a present upper bound.
 */
using System;
using Lorletor.DomainDrivenDesign;
using Lorletor.Util;

namespace Lorletor.Numeric
{
	public class WholeNumberRange : ValueObject
	{
		private readonly long? _lowerBound;
		private readonly NumericRangeBoundaryType _lowerBoundType;
		private readonly long? _upperBound;
		private readonly NumericRangeBoundaryType _upperBoundType;

		public WholeNumberRange(long? lowerBound, long? upperBound)
			: this(NumericRangeBoundaryType.Inclusive, lowerBound, upperBound, NumericRangeBoundaryType.Inclusive) { }

		public WholeNumberRange(char lowerBoundInclusiveOrExclusive, long? lowerBound, long? upperBound, char upperBoundInclusiveOrExclusive)
			: this(ParseLowerBoundType(lowerBoundInclusiveOrExclusive), lowerBound, upperBound, ParseUpperBoundType(upperBoundInclusiveOrExclusive)) { }

		public WholeNumberRange(NumericRangeBoundaryType lowerBoundType, long? lowerBound, long? upperBound, NumericRangeBoundaryType upperBoundType)
		{
			// The check runs only when both bounds are present. Equal bounds are allowed, so (5,
			// 5) with both ends exclusive is accepted yet includes no number.
			if (lowerBound != null && upperBound != null) Check.Require(lowerBound.Value <= upperBound.Value,
				"The lower bound cannot be greater than the upper bound.");

			_lowerBoundType = lowerBoundType;
			_lowerBound = lowerBound;
			_upperBound = upperBound;
			_upperBoundType = upperBoundType;
		}

		[ValueItem]
		public NumericRangeBoundaryType LowerBoundType
		{
			get { return _lowerBoundType; }
		}

		[ValueItem] public long? LowerBound
		{
			get { return _lowerBound; }
		}

		[ValueItem] public long? UpperBound
		{
			get { return _upperBound; }
		}

		[ValueItem] public NumericRangeBoundaryType UpperBoundType
		{
			get { return _upperBoundType; }
		}

		/// <summary>
		/// Interior points are tested first, and then each inclusive end is tested for equality.
		/// For [1, 5), 1 is included through the inclusive lower end, while 5 fails both the strict
		/// test and the exclusive upper end.
		/// </summary>
		public bool Includes(long number)
		{
			if (LowerBound != null && UpperBound != null)
			{
				if (LowerBound.Value < number && number < UpperBound.Value) return true;
				if (LowerBoundType == NumericRangeBoundaryType.Inclusive && number == LowerBound.Value) return true;
				if (UpperBoundType == NumericRangeBoundaryType.Inclusive && number == UpperBound.Value) return true;
			}
			else if (LowerBound != null)
			{
				// With no upper bound, every number above the lower bound is included.
				if (LowerBound.Value < number) return true;
				if (LowerBoundType == NumericRangeBoundaryType.Inclusive && number == LowerBound.Value) return true;
			}
			else if (UpperBound != null)
			{
				if (number < UpperBound.Value) return true;
				if (UpperBoundType == NumericRangeBoundaryType.Inclusive && number == UpperBound.Value) return true;
			}

			return false;
		}

		/// <summary>
		/// '(' means exclusive and '[' means inclusive. Any other character throws
		/// ArgumentException, before the range is built.
		/// </summary>
		private static NumericRangeBoundaryType ParseLowerBoundType(char c)
		{
			switch (c)
			{
				case '(': return NumericRangeBoundaryType.Exclusive;
				case '[': return NumericRangeBoundaryType.Inclusive;
				default: throw new ArgumentException("Use either '(' or '[' to specify an exclusive or inclusive lower bound, respectively.");
			}
		}

		private static NumericRangeBoundaryType ParseUpperBoundType(char c)
		{
			switch (c)
			{
				case ')': return NumericRangeBoundaryType.Exclusive;
				case ']': return NumericRangeBoundaryType.Inclusive;
				default: throw new ArgumentException("Use either ')' or ']' to specify an exclusive or inclusive upper bound, respectively.");
			}
		}
	}
}
