/*
 * Lists delivery address fields for matching; DESCRIPTION is 0 and FAX is 7.
 */
using System;

namespace WeltaFen.Sage50.Objects {
    [Serializable]
    public enum DeliveryAddressMatchFieldsEnum {
        DESCRIPTION,
        NAME,
        ADDRESS_1,
        ADDRESS_5,
        CONTACT_NAME,
        EMAIL,
        TELEPHONE,
        FAX
    }
}
