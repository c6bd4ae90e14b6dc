namespace Quaberia.Ecommerce.B2BWave.Objects
{
    public enum OperatorEnum
    {
        eq,

        cont
    }

    public enum MatchCustomersEnum
    {
        Email,

        CompanyName,

        Name
    }

    public enum MatchProductsEnum
    {
        Code,

        Name
    }
}
