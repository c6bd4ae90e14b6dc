/*
 * Holds the batch import options shown in the editor and gives a one-line summary of them for
 * display.
 */
using System.ComponentModel;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public class BatchSettings
    {
        [Description("Set to true in order to import your records in batches. This is recommended for large imports. Please note, if one of the records in the batch fails then the entire batch will fail.")]
        public bool Enabled { get; set; } = false;
        [DisplayName("Batch Total")]
        [Description("The number of records to process per batch.")]
        public int BatchTotal { get; set; } = 100;

        public override string ToString()
        {
            if (Enabled)
            {
                // Only counts above 1 take the plural, so a total of 1 gives "Importing 1 record
                // per batch".
                if (BatchTotal > 1)
                {
                    return $"Importing {BatchTotal} records per batch";
                }
                else
                {
                    return $"Importing {BatchTotal} record per batch";
                }
            }
            else
            {
                return $"Batch importing disabled";
            }
        }
    }
}
