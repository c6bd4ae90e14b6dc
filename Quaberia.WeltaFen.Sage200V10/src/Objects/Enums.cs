using System;

namespace WeltaFen.Sage200V10.Objects
{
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
