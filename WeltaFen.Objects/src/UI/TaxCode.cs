/*
 * Pairs a tax code number with its code text, and shows itself as the code.
 */
namespace WeltaFen.Objects.UI
{
    public class TaxCode
    {
        public int Number { get; set; }
        public string Code { get; set; }

        public override string ToString()
        {
            return this.Code;
        }
    }
}
