/*
 * A line of an advance receipt, adding no members to DocumentLine.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class AdvanceReceiptLine : DocumentLine
    {
    }
}
