/*
 * Names the four output formats offered for printing DPD labels.
 */
namespace Quaberia.SAAS.DPD.Enums
{
    public enum LabelFormatEnum
    {
        HTML,
        Citizen,
        Eltron,
        PDF
    }
}
