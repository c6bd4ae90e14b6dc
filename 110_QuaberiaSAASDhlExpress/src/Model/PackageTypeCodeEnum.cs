using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum made up of predefined package types
    ///     - 2BC
    ///     - 2BP
    ///     - 2BX
    ///     - 3BX
    ///     - 4BX
    ///     - 5BX
    ///     - 6BX
    ///     - 7BX
    ///     - 8BX
    ///     - CE1
    ///     _1CE
    ///     - WB1
    ///     - WB2
    ///     - WB3
    ///     - WB6
    ///     - XPD
    ///     - TBL
    ///     - TBS
    /// </summary>
    public enum PackageTypeCodeEnum
    {
        /// <summary>
        /// C# identifiers cannot start with a digit, so codes such as 3BX are declared with a
        /// leading underscore. StringEnumConverter writes the declared name, so that underscore is
        /// part of the value written.
        /// </summary>
        _3BX = 1,
        _2BC = 2,
        _2BP = 3,
        CE1 = 4,
        _7BX = 5,
        _6BX = 6,
        _4BX = 7,
        _2BX = 8,
        _1CE = 9,
        WB1 = 10,
        WB3 = 11,
        XPD = 12,
        _8BX = 13,
        _5BX = 14,
        WB6 = 15,
        TBL = 16,
        TBS = 17,
        WB2 = 18
    }
}
