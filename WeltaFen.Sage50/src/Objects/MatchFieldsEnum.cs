/*
 * Lists the fields a match can be made on, numbered by position from E_MAIL at 0 to ANALYSIS_6 at
 * 19.
 */
using System;

namespace WeltaFen.Sage50.Objects {
    [Serializable]
    public enum MatchFieldsEnum {
        /// <summary>
        /// Inserting a member shifts every later value, so stored numbers would name other fields.
        /// </summary>
        E_MAIL,
        E_MAIL2,
        E_MAIL3,
        E_MAIL4,
        E_MAIL5,
        E_MAIL6,
        NAME,
        ADDRESS_1,
        ADDRESS_5,
        CONTACT_NAME,
        DUNS_NUMBER,
        TELEPHONE,
        TELEPHONE_2,
        TRADE_CONTACT,
        ANALYSIS_1,
        ANALYSIS_2,
        ANALYSIS_3,
        ANALYSIS_4,
        ANALYSIS_5,
        ANALYSIS_6
    }
}
