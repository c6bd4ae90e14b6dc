namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum to identify reference type code
    ///     - ACL - Attaches a freeform reference
    ///     - CID - Customer invoice reference
    ///     - CN - Credit note
    ///     - CU - Customer reference
    ///     - ITN - Internal transfer number
    ///     - MRN - Movement reference number
    ///     - OID - Other reference number
    ///     - PON - Purchase order number
    ///     - RMA - Return material authorisation
    ///     - AAM - Additional reference number
    ///     - ABT - Procurement Indicator for Import to BHR
    ///     - ADA - Authorization Document Number for ABT Shipments
    ///     - AES - Automated export system (AES) reference
    ///     - AFD - Reference number for Algeria customs declaration
    ///     - ANT - Procurement Indicator for Import to KWT or QAT
    ///     - BKN - Reference number of a booking
    ///     - BOL - Bill of landing
    ///     - CDN - Internal customer reference
    ///     - COD - Cost Centre
    ///     - DSC - Distribution Centre
    ///     - FF - Bill of lading
    ///     - FN - Freight tracking number
    ///     - FTR - Required for shipments to India â€“ KYC exception number.
    ///             When value in FTR is 1, pass 0 in FC of shipperDetails;
    ///             When value in FTR is 0, pass 1 in FC of shipperDetails;
    ///             When value in FTR is 2/3/4/5/7, pass 2 in FC of shipperDetails;
    ///             When value in FTR is 8, pass 8 in FC of shipperDetails;
    ///             When value in FTR is 9/10/11/12/13, pass 9 in FC of shipperDetails
    ///     - HWB - House Airway bill number
    ///     - IBC - Intermediate Consignee
    ///     - IPP - Import Permit Application Number
    ///     - LLR - Local legislation reference
    ///     - MAB - Master airway bill number
    ///     - MWB - Master/house airway bill numbers
    ///     - OBC - Ultimate Consignee
    ///     - PD - Delivery note
    ///     - PRN - Export/ import permit reference
    ///     - RTL - Release to location
    ///     - SID - Shipper reference number
    ///     - SS - Supplier site
    ///     - SWN - Shipping Work Order Number
    /// </summary>
    public enum InvoiceReferenceTypeCodeEnum
    {
        /// <summary>
        /// Names are serialized as is, so each member must match the code the service expects. UCN
        /// is a member here even though the summary above does not list it.
        /// </summary>
        ACL = 1,
        CID = 2,
        CN = 3,
        CU = 4,
        ITN = 5,
        UCN = 6,
        MRN = 7,
        OID = 8,
        PON = 9,
        RMA = 10,
        AAM = 11,
        ABT = 12,
        ADA = 13,
        AES = 14,
        AFD = 15,
        ANT = 16,
        BKN = 17,
        BOL = 18,
        CDN = 19,
        COD = 20,
        DSC = 21,
        FF = 22,
        FN = 23,
        FTR = 24,
        HWB = 25,
        IBC = 26,
        IPP = 27,
        LLR = 28,
        MAB = 29,
        MWB = 30,
        OBC = 31,
        PD = 32,
        PRN = 33,
        RTL = 34,
        SID = 35,
        SS = 36,
        SWN = 37,
    }
}
