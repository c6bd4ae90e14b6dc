namespace Quaberia.SAAS.Brightpearl.Objects
{
	/// <summary>
	/// Patch operation
	/// </summary>
	public enum PatchOperationEnum
	{
		/// <summary>
		/// The add
		/// </summary>
		add,
		/// <summary>
		/// The remove
		/// </summary>
		remove,
		/// <summary>
		/// The replace
		/// </summary>
		replace,
		/// <summary>
		/// The move
		/// </summary>
		move,
		/// <summary>
		/// The copy
		/// </summary>
		copy,
		/// <summary>
		/// The test
		/// </summary>
		test
	}
}
