namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum made up of international commercial terms
    ///     - EXW
    ///     - FCA
    ///     - CPT
    ///     - CIP
    ///     - DAP
    ///     - DPU(DAT in Incoterms 2010)
    ///     - DDP
    ///     - FAS
    ///     - FOB
    ///     - CFR
    ///     - CIF
    ///     - DAF
    ///     - DAT
    ///     - DDU
    ///     - DEQ
    ///     - DES
    /// </summary>
    public enum IncotermEnum
    {
        /// <summary>
        /// The names are written to JSON as declared. The numeric values are never sent, so
        /// reordering the members does not change the output.
        /// </summary>
        EXW = 1,
        FCA = 2,
        CPT = 3,
        CIP = 4,
        DPU = 5,
        DAP = 6,
        DDP = 7,
        FAS = 8,
        FOB = 9,
        CFR = 10,
        CIF = 11,
        DAF = 12,
        DAT = 13,
        DDU = 14,
        DEQ = 15,
        DES = 16
    }
}
