/*
 * Fourteen marketplace codes, one for each DateSettings property; AE, value 0, is the default.
 */
namespace Quaberia.Ecommerce.Amazon
{
    public enum ServiceUrl
    {
        AE = 0,
        CA = 1,
        DE = 2,
        EG = 3,
        ES = 4,
        FR = 5,
        IN = 6,
        IT = 7,
        NL = 8,
        SA = 9,
        SE = 10,
        TR = 11,
        UK = 12,
        US = 13
    }
}
