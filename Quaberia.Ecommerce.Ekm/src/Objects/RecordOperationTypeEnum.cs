namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// Whether an import may create records, update them, or both.
	/// </summary>
	public enum RecordOperationTypeEnum
	{
		Upsert,
		Insert,
		Update
	}
}
