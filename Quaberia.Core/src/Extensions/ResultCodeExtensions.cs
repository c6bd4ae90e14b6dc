/*
 * Counts Success, SuccessData, SuccessNoData and Break as successful result codes; every other
 * ResultCode counts as failure.
 */
using Quaberia.Core.Objects;

namespace Quaberia.Core.Extensions {
    public static class ResultCodeExtensions {
        public static bool Success(this ResultCode resultCode) {
            var isSuccess = false;
            if (resultCode == ResultCode.Success || resultCode == ResultCode.SuccessData || resultCode == ResultCode.SuccessNoData || resultCode == ResultCode.Break) {
                isSuccess = true;
            }
            return isSuccess;
        }
    }
}
