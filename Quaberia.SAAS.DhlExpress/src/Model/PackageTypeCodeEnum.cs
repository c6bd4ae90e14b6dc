using System.Runtime.Serialization;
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
        /// leading underscore. Their EnumMember values, which StringEnumConverter writes, carry
        /// the code without that underscore.
        /// </summary>
        [EnumMember(Value = "3BX")] _3BX = 1,
        [EnumMember(Value = "2BC")] _2BC = 2,
        [EnumMember(Value = "2BP")] _2BP = 3,
        CE1 = 4,
        [EnumMember(Value = "7BX")] _7BX = 5,
        [EnumMember(Value = "6BX")] _6BX = 6,
        [EnumMember(Value = "4BX")] _4BX = 7,
        [EnumMember(Value = "2BX")] _2BX = 8,
        [EnumMember(Value = "1CE")] _1CE = 9,
        WB1 = 10,
        WB3 = 11,
        XPD = 12,
        [EnumMember(Value = "8BX")] _8BX = 13,
        [EnumMember(Value = "5BX")] _5BX = 14,
        WB6 = 15,
        TBL = 16,
        TBS = 17,
        WB2 = 18
    }
}
