namespace Quaberia.SaaS.SugarCRM
{
	/// <summary>
	/// What the import does with each record: creates it, updates the record of its id, or either.
	/// </summary>
	public enum OperationTypeEnum
	{
		Insert,
		Update,
		Upsert
	}
}
