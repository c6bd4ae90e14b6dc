/*
 * Exports product attribute details to the output file. RunInternal opens the output stream,
 * connects, and builds the attribute list, either from every attribute set with duplicates removed
 * by attribute id, or from the one set given. It then fetches each attribute's info, keeping the
 * entries that come back, and serializes that list. Any failure is logged and reported as
 * ConnectionFailed, but the file is still written with whichever list downloadList held at that
 * point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using Quaberia.Common.Serialization;

using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

using Quaberia.Ecommerce.Magento.OptionProviders;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.Ecommerce.Magento
{
    /// <summary>
    /// Exports attribute details for one attribute set, or for every set when the id is blank. The
    /// default set id is "4", and a non-numeric value stops the run before anything is listed.
    /// </summary>
    [HelpLink("magento/export-product-attributes.html")]
    [Task("Export Product Attributes","Workflow")]
    [Serializable]
    public class DownloadProductAttributes : DownloadBase
    {
        #region Task Properties

        [Category("Export Settings")]
        [DisplayName("Attribute Set ID")]
        [Description("ID of the attribute set to export. Leave blank to export all attribute sets")]
        [Editor(typeof(DynamicOptionTypeEditor<ProductAttributeSetOptionProvider, Site>), typeof(UITypeEditor))]
        public QuaberiaObject AttributeSetId { get; set; }
        #endregion

        #region Tasks

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DownloadProductAttributes() :
            base("product_attributes")
        {
           
            Name = "Export Product Attributes";
            AttributeSetId = new QuaberiaObject(QuaberiaObjectType.StaticValue, (string)"4");
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject Result = new QuaberiaObject(QuaberiaObjectType.FileValue);
            List<ProductAttribute> downloadList = new List<ProductAttribute>();
            try
            {
                // The stream is opened before connecting, so a file is written even when the
                // connection or the listing fails.
                using (Stream outputFileStream = OutputFile.OpenWrite("Output File"))
                {
                    try
                    {
                        if (Connect())
                        {
                            int attributeSetId;
                            if (string.IsNullOrEmpty((string)AttributeSetId))
                            {
                                // Blank exports every attribute set; an attribute in several sets is listed once.
                                foreach (ProductAttributeSet attributeSet in ProductAttributeSet.List(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId))
                                {
                                    // int.Parse throws on a non-numeric set_id. The catch below
                                    // then ends the run and writes the attributes gathered from
                                    // earlier sets.
                                    foreach (ProductAttribute listed in ProductAttribute.List(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword,
                                                                                              Site.SessionId, int.Parse(attributeSet.set_id)))
                                    {
                                        // Exists scans the whole list, so the first occurrence of
                                        // an attribute id is kept and later copies are skipped.
                                        if (!downloadList.Exists(a => a.attribute_id == listed.attribute_id)) { downloadList.Add(listed); }
                                    }
                                }
                            }
                            else if (int.TryParse((string)AttributeSetId, out attributeSetId))
                            {
                                // A single set needs no duplicate check, so its list is taken as
                                // is.
                                downloadList = new List<ProductAttribute>(ProductAttribute.List(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword,
                                                                                                Site.SessionId, attributeSetId));
                            }
                            else
                            {
                                // Caught below and logged, so the run ends with ConnectionError
                                // and writes an empty file.
                                throw new Exception("Please provide a valid attribute set id; the value must be a whole number");
                            }


                            // With zero attributes the loop never runs, so the division by iCount
                            // is never reached. Example: with 3 attributes, progress reports 0, 33
                            // and 67, then 100 after the loop.
                            float iCount = InCount = downloadList.Count;
                            int itemIndex = 0;
                            List<ProductAttribute> validList = new List<ProductAttribute>();
                            // Declared outside the loop so the finally block can see it. Resetting
                            // it to null there keeps one item's result from leaking into the next.
                            ProductAttribute productAttribute = null;

                            log.Info(string.Format("Downloading details for {0} attribute(s).", iCount));

                            foreach (ProductAttribute attribute in downloadList)
                            {
                                // Checked before each item; breaking leaves validList holding only
                                // the details fetched so far.
                                if (progress.Cancelled) break;
                                progress.Update(Convert.ToInt32(((float)itemIndex++ / iCount) * 100.0f));
                                try
                                {
                                    // Only attributes whose info call succeeds are kept. A failure
                                    // leaves productAttribute null, so that attribute is dropped
                                    // from the output.
                                    productAttribute = ProductAttribute.Info(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword,
                                                                            Site.SessionId, attribute.attribute_id);
                                    // If Info returns null, this line throws and the attribute is
                                    // dropped. If only GetExternalId throws, productAttribute is
                                    // already set, so the finally block still keeps it without the
                                    // external id assigned here.
                                    productAttribute.external_id = Core.RunTime.Truth.GetExternalId(productAttribute, productAttribute.internal_id, Parent.Id);
                                }
                                catch (Exception)
                                {
                                    // Logged for any exception from either call, whatever its
                                    // cause.
                                    log.Warning(string.Format("Failed to download the full option information for product attribute with id {0} as the response from the Magento API did not match the API documentation",
                                        attribute.attribute_id));
                                }
                                finally
                                {
                                    if (productAttribute != null) { validList.Add(productAttribute); }
                                    productAttribute = null;
                                }
                            }
                            // After a cancel, only the details fetched so far are written.
                            downloadList = validList;
                            validList = null;
                            progress.Update(100);
                            // Cancelled takes precedence over Success when the loop was left
                            // early.
                            LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;

                            // Result is only replaced on this path; otherwise the empty file value
                            // created at the start is returned.
                            Result = this.OutputFile.ToTaskReturnFile();
                        }
                        else
                        {
                            log.Error("Unable to connect to Magento.");
                            // downloadList is still empty here, so an empty list is serialized.
                            LastResult = ResultCode.ConnectionFailed;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Also catches the invalid attribute set id exception, so bad input is
                        // reported as a connection failure.
                        log.Error(ex);
                        LastResult = ResultCode.ConnectionFailed;
                    }
                    SerializeStreamHelper.Serialize<List<ProductAttribute>>(outputFileStream, downloadList);
                    log.Debug(string.Format("{0} product attributes saved to {1}", downloadList.Count, OutputFile), LogLevelEnum.Task);
                    // OutCount copies InCount and does not count the attributes actually written.
                    OutCount = InCount;
                }
            }
            catch (Exception ex)
            {
                // Catches failures to open or write the output file, after which nothing has been
                // serialized.
                log.Error(ex);
                LastResult = ResultCode.ConnectionFailed;
            }
            // Reached on every path, including the failure paths above.
            progress.Complete();

            return Result;
        }
        #endregion
    }
}
