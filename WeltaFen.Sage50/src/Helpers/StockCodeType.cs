/*
 * Kinds of stock code, numbered by position, so S3StockCode is 5.
 */
namespace WeltaFen.Sage50.Helpers {
    public enum StockCodeType {
        TrueStockCode,
        S1StockCode,
        S2StockCode,
        MessageStockCode,
        NonStockCode,
        S3StockCode
    } ;
}
