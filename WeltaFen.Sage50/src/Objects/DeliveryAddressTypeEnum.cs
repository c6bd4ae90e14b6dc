namespace WeltaFen.Sage50.Objects
{
    /// <summary>
    /// The ADDRESS_TYPE of a delivery address: the account's default delivery address, or another one.
    /// </summary>
    public enum DeliveryAddressTypeEnum
    {
        Default = 0,
        Additional = 1
    }
}
