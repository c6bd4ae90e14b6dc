/*
 * Outcomes of a stock transfer; the default value is NoSubAssemblies, not Success.
 */
namespace WeltaFen.Sage50.Objects {
    public enum StockTransferResultEnum {
        NoSubAssemblies,
        InsufficientSubComponents,
        InvalidType,
        Error,
        Success
    }
}
