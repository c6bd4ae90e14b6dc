/*
 * Exports Sage 200 price bands and their stock item prices into one Company object serialized to
 * OutputFile. RunInternal runs the price band query and the price query, then AddPriceList pairs
 * each band with its prices through AddPrice. AddPrice also raises OpLock to the highest price
 * version seen. When ExportAll is off, only prices whose OpLock is above the stored value are
 * read, so OpLock carries progress from one run to the next.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Task to export the price bands of a company.
    /// </summary>
    [Serializable]
    public class ExportPriceBands : BaseSqlSage200Task
    {
        /// <summary>
        /// The outputted file.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("File to export to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Whether to export all records regardless of if they have been exported previously or not.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("By default only records modified since the last time this task was run will be exported.")]
        public Boolean ExportAll { get; set; }

        /// <summary>
        /// Creates a new ExportPriceBands
        /// </summary>
        public ExportPriceBands()
        {
            this.Name = "Export Price Bands";
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        /// <summary>
        /// Runs the export task.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(percentage: 0);

            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.FileValue);
            Company record = new Company();

            // Deprecated
            log.Warning($"This task been deprecated, re-add the task from the library.");
            try
            {
                // The output file is opened before connecting, so a failed connection still writes
                // an empty Company and returns the file, with LastResult set to Fail.
                using (Stream outputStream = this.OutputFile.OpenWrite("Output File"))
                {
                    if(this.Connect())
                    {
                        this.Query = Consts.PriceBands.Query;
                        System.Data.DataTable priceBands = this.ExecuteQuery(progress, log);

                        this.Query = Consts.Prices.Query;
                        // Incremental runs append an OpLock filter, and String.Format puts the
                        // OpLock kept from earlier AddPrice calls in place of {0}.
                        if (!this.ExportAll)
                        {
                            this.Query += " WHERE (CONVERT(bigint, StockItemPrice.OpLock) > {0})";
                            this.Query = String.Format(Query, this.OpLock);
                        }

                        System.Data.DataTable prices = ExecuteQuery(progress, log);

                        // The count is held as a float so the progress division below is not
                        // integer division; with four bands the updates are 0, 25, 50 and 75, and
                        // progress.Complete finishes the bar. With no bands the loop body never
                        // runs.
                        float priceBandsCount = priceBands.Rows.Count;
                        int fileProcessed = 0;

                        log.Debug($"Exported '{priceBandsCount}' price bands.");
                        log.Debug($"Exported '{prices.Rows.Count}' prices.");

                        foreach (System.Data.DataRow row in priceBands.Rows)
                        {
                            PriceList priceList = this.AddPriceList(row, prices);
                            // Bands with no prices in this run are left out, so incremental runs
                            // include only bands whose prices changed.
                            if (priceList.Prices.Count > 0)
                            {
                                record.PriceLists.Add(priceList);
                            }

                            progress.Update(Convert.ToInt32(fileProcessed++ / priceBandsCount * 100));
                        }
                        this.LastResult = ResultCode.Success;
                    }
                    else
                    {
                        this.LastResult = ResultCode.Fail;
                    }

                    SerializeStreamHelper.Serialize<Company>(outputStream, record);
                    result = this.OutputFile.ToTaskReturnFile();
                }
            }
            catch (Exception ex)
            {
                // On any exception the error is logged, and result stays the empty file value
                // created at the start.
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }

            progress.Complete();

            return result;
        }

        /// <summary>
        /// Name fills both Name and Reference and Code becomes the currency; the band's prices are
        /// picked with a DataTable filter on PriceBandId with the ID inserted unquoted, and each
        /// band scans the whole prices table.
        /// </summary>
        private PriceList AddPriceList(System.Data.DataRow row, System.Data.DataTable prices)
        {
            PriceList result = new PriceList();

            result.UniqueId = row.GetString("PriceBandID");
            result.Name = row.GetString("Name");
            result.Reference = row.GetString("Name");
            result.Currency = row.GetString("Code");
            result.Type = PriceListType.Basic;
            foreach (System.Data.DataRow priceRow in prices.Select($"PriceBandId = {result.UniqueId}"))
            {
                result.Prices.Add(this.AddPrice(priceRow));
            }
            return result;
        }

        /// <summary>
        /// Code serves as both the external reference and the stock code; the price goes into
        /// StoredPrice while Value is set to 0.
        /// </summary>
        private Price AddPrice(System.Data.DataRow row)
        {
            Price result = new Price();

            result.UniqueId = row.GetString("StockItemPriceID");
            result.ExternalReference = row.GetString("Code");
            result.StockCode = result.ExternalReference;
            result.StoredPrice = row.GetDouble("Price");
            result.Value = 0;

            long priceOpLock = row.GetLong("OpLock");
            // Keeps the highest OpLock seen so the next incremental run starts after it; for
            // example, prices with 10, 42 and 17 leave OpLock at 42 if it started lower.
            if (priceOpLock > this.OpLock) this.OpLock = priceOpLock;

            return result;
        }
    }
}
