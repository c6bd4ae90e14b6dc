namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    ///     An enum made up of predefined charge types
    ///     - ADMIN - Charge from customs for administoration tasks - only permitted in Indonesia(ID)
    ///     - DELIVERY - Charge to cover the cost of final delivery of the item
    ///     - DOCUMENTATION - Charge from customs for documentation tasks - only permitted in Indonesia(ID)
    ///     - EXPEDITE - Charge from customs for expedited processing
    ///     - EXPORT - Charge from customs for export - only permitted in Indonesia(ID)
    ///     - FREIGHT - Charge for the package
    ///     - FUEL_SURCHARGE - Fuel Surcharge
    ///     - LOGISTIC - Charge from customs for logistic tasks
    ///     - OTHER - Other charges
    ///     - PACKAGING - Charge from customs for packaging - only permitted in Indonesia(ID)
    ///     - PICKUP - Charge from customs for pick up from the sender
    ///     - HANDLING -Charge from customs for handling
    ///     - VAT(local tax)-
    ///     - VAT(UK-to-UK shipments only)
    ///     - INSURANCE -Charge from customs for insurance of the item
    ///     - REVERSE_CHARGE - Charge from customs to reverse any charges imposed on incoming goods
    /// </summary>
    public enum ChargeTypeCodeEnum
    {
        /// <summary>
        /// The lowercase names become the JSON values, because StringEnumConverter writes member
        /// names as declared. Renaming a member changes the value sent to the service.
        /// </summary>
        admin = 1,
        delivery = 2,
        documentation = 3,
        expedite = 4,
        export = 5,
        freight = 6,
        fuel_surcharge = 7,
        logistic = 8,
        other = 9,
        packaging = 10,
        pickup = 11,
        handling = 12,
        vat = 13,
        insurance = 14,
        reverse_charge = 15
    }
}
