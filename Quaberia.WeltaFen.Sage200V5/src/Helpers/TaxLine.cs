/*
 * Holds a net amount and a tax amount, both starting at zero.
 */
namespace WeltaFen.Sage200V5.Helpers
{
  internal class TaxLine
  {
    public double NetAmount { get; set; }

    public double TaxAmount { get; set; }

    public TaxLine()
    {
      NetAmount = 0;
      TaxAmount = 0L;
    }
  }
}
