namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum made up of predefined reference types
    ///     - AAO - Already assigned outbound AWB
    ///     - CU - Customer reference
    ///     - FF - Freeform reference number (as provided by the customer)
    ///     - FN - Freight tracking number
    ///     - IBC - Intermediate consignee
    ///     - LLR - Local Legislation Reference number for (Iran,Oman, Saudi Arabia and Qatar)
    ///     - OBC - Ultimate Consignee
    ///     - PRN - Export/import permit reference
    ///     - ACP - Airwaybill's Weight is Incorrectly Measured
    ///     - ACS - Airwaybill's Number of Pieces is Incorrectly Counted
    ///     - ACR - Customer Request
    ///     - CDN - Internal customer reference
    ///     - STD - Safety Data Sheet
    ///     - CO - Certificate of Origin
    /// </summary>
    public enum ReferenceTypeCodeEnum
    {
        /// <summary>
        /// Each name is written to JSON as declared and must match a reference type code the
        /// service accepts.
        /// </summary>
        AAO = 1,
        CU = 2,
        FF = 3,
        FN = 4,
        IBC = 5,
        LLR = 6,
        OBC = 7,
        PRN = 8,
        ACP = 9,
        ACS = 10,
        ACR = 11,
        CDN = 12,
        STD = 13,
        CO = 14
    }
}
