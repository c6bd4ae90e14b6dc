/*
 * Option sets for selling-price terms, a three-state setting and fields to match on; each set's
 * values are numbered from zero.
 */
using System;

namespace WeltaFen.Sage200V5.Objects
{
  public enum NewSellingPriceTermsEnum
  {
    SetToZero,
    LinkToStandardPrice
  }

  [Serializable]
  public enum SageSettingEnum
  {
    Disabled,
    AsSage,
    Always
  }

  [Serializable]
  public enum MatchFieldsEnum
  {
    COMPANY_NAME,
    TELEPHONE,
    MOBILE,
    FAX,
    E_MAIL,
    WEBSITE,
    POSTCODE
  }
}
