/*
 * Combines hash codes by multiplying the running value by 37 and adding the next one, with a null
 * object contributing 0. Reading HashCode before anything has been added throws, while GetHashCode
 * returns 0 in that state.
 */
using System;

namespace Lorletor.Util
{
	public class PrimeMultiplyAdditionHashCodeHelper : IHashCodeHelper
	{
		private int _hashCode;
		private int _index;
		private bool _initialized;

		public PrimeMultiplyAdditionHashCodeHelper()
		{
			_initialized = false;
			_index = 0;
		}

		public void AddObjectToHashCode(object obj)
		{
			int objHashCode = obj != null ? obj.GetHashCode() : 0;
			AddHashCodeValueToHashCode(objHashCode);
		}

		public void AddHashCodeValueToHashCode(int hashCode)
		{
			// Starting from 0, adding 3 and then 5 gives 3 and then 3 * 37 + 5 = 116.
			HashCode = _hashCode * 37 + hashCode;
			_index++;
		}

		public int HashCode
		{
			get
			{
				if (!_initialized) throw new InvalidOperationException("You must add an object to be hashed before " +
																	   "HashCode has any meaning.");
				return _hashCode;
			}
			private set
			{
				_initialized = true;
				_hashCode = value;
			}
		}

		public override int GetHashCode()
		{
			if (!_initialized) return 0;
			return HashCode;
		}
	}
}
