namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum containing reference types
    ///     - AFE - Allowed freight expenses
    ///     - BRD - Bread crumbs
    ///     - DGC - Cost FOB
    ///     - AAJ - Indicator for goods under BIS license OR Detail License Number (DLN) OR Department of Transport
    ///     Permit(In most cases the permit number assigned based on the type of hazardous goods
    ///             and the classification assigned) OR supplementary license number issued by CUC
    ///     - INB - INCO number/number for corporation
    ///     - MAK - Machine attribute key
    ///     - ALX - Data in this field identifies whether a license is required or not
    ///     - PAN - Part number
    ///     - PON - Purchase order number
    ///     - ABW - Reference number for goods under License Exception OR Company License Number
    ///     - SE - Handling code for attribute and or model
    ///     - SON - Serial number
    ///     - OID - Other reference number for the line item
    ///     - DTC - Document type code (DTC) - Customs documentation type
    ///     - DTM - Document type code (DTM)
    ///     - DTQ - Document type code (DTQ) - Invoice print type
    ///     - DTR - Document type code (DTR) - Waybill print type
    ///     - ITR - Tariff identification code
    ///     - MID - The manufacturer's identification for the good
    ///     - OED - An electronic Type code (OED) - Customs documentation sub-type
    ///     - OET - An electronic Type code (OET) - Customs documentation file format type for Documentation
    ///     - OOR - Country of origin codes for the list of country names - defined in accordance with ISO 3166-1-alpha-2:
    ///     http://www.iso.org/iso/country_codes
    ///     - SME - The top level group classification (HS codes as defined here: http://www.wcotradetools.org/en/harmonized-system)
    ///     - USM - Unit of measure for the quantity
    ///     - AAM - Additional reference number  for the line item
    ///     - CFR - Contract # - can be assigned to all line items
    ///     - DOM - Is the good Manufactured in India (Yes/No)
    ///     - FOR - Is the good assembled in India OR imported in a kit and assembled in India(Yes/No)
    ///     - USG - Brand specification from Union Ministry of General Management and Food Security, GOI to the trader
    ///     - MAT - Access for licences to China MOFCOM
    ///     - NLR - Number of labels required for Brazilian customs
    /// </summary>
    public enum LineItemReferenceTypeCodeEnum
    {
        /// <summary>
        /// Each member name is the exact code written to JSON. AAM and PON also appear in
        /// InvoiceReferenceTypeCodeEnum, but the two enums are separate types and are not
        /// interchangeable.
        /// </summary>
        AFE = 1,
        BRD = 2,
        DGC = 3,
        AAJ = 4,
        INB = 5,
        MAK = 6,
        ALX = 7,
        PAN = 8,
        PON = 9,
        ABW = 10,
        SE = 11,
        SON = 12,
        OID = 13,
        DTC = 14,
        DTM = 15,
        DTQ = 16,
        DTR = 17,
        ITR = 18,
        MID = 19,
        OED = 20,
        OET = 21,
        OOR = 22,
        SME = 23,
        USM = 24,
        AAM = 25,
        CFR = 26,
        DOM = 27,
        FOR = 28,
        USG = 29,
        MAT = 30,
        NLR = 31
    }
}
