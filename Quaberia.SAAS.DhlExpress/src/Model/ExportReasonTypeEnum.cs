namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum made up of export reason types
    ///     PERMANENT - Used when the items are being exported permanently - for example, to a person who has moved
    ///     abroad permanently
    ///     TEMPORARY - Used for goods that are only being sent abroad temporarily and will be returned, for example, exported
    ///     to allow participation in an exhibition
    ///     RETURN - Used if the shipment is a return shipment - use the code that is most relevant to the reason why the
    ///     article is being returned
    ///     USED_EXHIBITION_GOODS_TO_ORIGIN - Used if goods previously exported temporarily are being sent back to the country
    ///     of origin. The country of origin is who the items are being sent to in ExportDocument.importerReference
    ///     INTERCOMPANY_USE - Used if the goods are being sent within the same company - that is, the sender and recipient are
    ///     from different offices of the same company
    ///     COMMERCIAL_PURPOSE_OR_SALE - Used if the shipment is for commercial purposes (such as a sale) or customs defines it
    ///     as such
    ///     PERSONAL_BELONGINGS_OR_PERSONAL_USE - Used for goods that are not being sent to another company for non-commercial
    ///     purposes, that is, for personal use
    ///     SAMPLE - Used if the items are being exported as samples, for example, to a client or sub-contractor
    ///     GIFT - Used if the items are gifts, for example, to other business representatives or friends
    ///     RETURN_TO_ORIGIN - Used if the shipment is being returned to the country of origin
    ///     WARRANTY_REPLACEMENT - Used to replace faulty goods during the warranty period and if there is no charge
    ///     DIPLOMATIC_GOODS - Used if the items are sent to support a local diplomatic or consulate service
    ///     DEFENCE_MATERIAL - Used if the articles being exported are a defence material
    /// </summary>
    public enum ExportReasonTypeEnum
    {
        /// <summary>
        /// Members are written to JSON by name, so the spelling of each name is the value the
        /// service receives. "return" needs the @ prefix because it is a C# keyword.
        /// </summary>
        permanent = 1,
        temporary = 2,
        @return = 3,
        used_exhibition_goods_to_origin = 4,
        intercompany_use = 5,
        commercial_purpose_or_sale = 6,
        personal_belongings_or_personal_use = 7,
        sample = 8,
        gift = 9,
        return_to_origin = 10,
        warranty_replacement = 11,
        diplomatic_goods = 12,
        defence_material = 13
    }
}
