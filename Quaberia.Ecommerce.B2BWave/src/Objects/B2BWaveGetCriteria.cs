namespace Quaberia.Ecommerce.B2BWave.Objects
{
    /// <summary>
    /// The query parameters the lookups send.
    /// </summary>
    public static class B2BWaveGetCriteria
    {
        public enum CommonGetCriteriaEnum
        {
            id_eq,

            code_eq,

            name_eq
        }
    }
}
