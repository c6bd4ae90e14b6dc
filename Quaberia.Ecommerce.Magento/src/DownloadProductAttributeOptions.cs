/*
 * Exports the option values of one or more product attributes from Magento into the task's output
 * file. RunInternal opens the output stream and connects. It then reads the Attribute setting as
 * either a list of attributes or a single static value, and passes each attribute to
 * GetAttributeOptions, gathering every result into one list. That list is serialized to the output
 * file whether or not the fetch succeeded, so a failed run still leaves a file holding whatever
 * was gathered before the error.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task("Export Product Attribute Options", "Workflow")]
    [HelpLink("magento/export-attribute-options.html")]
    public class DownloadProductAttributeOptions : DownloadBase
    {
        #region Properties

        #region Attribute Settings

        /// <summary>
        /// Only ListValue and StaticValue types are accepted at run time; any other type aborts the
        /// export with an error logged and LastResult set to ConnectionFailed.
        /// </summary>
        [Category("Attribute Settings")]
        [DisplayName("Attribute")]
        [Description("The ID or name of the attribute to list the values of.")]
        public QuaberiaObject Attribute { get; set; }

        #endregion

        #endregion

        #region Constructors

        public DownloadProductAttributeOptions()
            : base("product_attribute_options")
        {
            Name = "Export Product Attribute Options";

            // Defaults to a single static value; switching the type to ListValue makes the run
            // fetch the options of each listed attribute in turn.
            Attribute = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion

        #region Methods

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject taskReturnObject = new QuaberiaObject(QuaberiaObjectType.FileValue);

            // Starts empty so the serialize step below always has a list to write, even when
            // connecting fails or an exception is thrown before anything is fetched.
            var exported = new System.Collections.Generic.List<ProductAttributeOption>();

            try
            {
                using (System.IO.Stream outStream = OutputFile.OpenWrite("Output File"))
                {
                    try
                    {
                        if (Connect())
                        {
                            if (Attribute.Type == QuaberiaObjectType.ListValue)
                            {
                                var attributes = (System.Collections.Generic.List<string>)Attribute;
                                int i = 0;
                                int attributeCount = attributes.Count;
                                // Progress is taken before the increment, so with 4 attributes the
                                // updates are 0, 25, 50 and 75; progress.Complete at the end
                                // brings it to 100.
                                foreach (string attribute in (System.Collections.Generic.List<string>)Attribute)
                                {
                                    exported.AddRange(GetAttributeOptions(attribute));
                                    progress.Update((int)((i++ / (float)attributeCount) * 100));
                                }
                            }
                            else if (Attribute.Type == QuaberiaObjectType.StaticValue)
                            {
                                string attribute = (string)Attribute;
                                // The single-attribute case replaces the list rather than
                                // appending to it, since nothing has been collected at this point.
                                exported = GetAttributeOptions(attribute);
                            }
                            else
                            {
                                throw new QuaberiaException("You must choose either a static or list value for the Attribute task setting.");
                            }

                            InCount = exported.Count;
                            LastResult = ResultCode.Success;
                            // The file object is only returned on success; on any failure the
                            // method returns the empty FileValue created above.
                            taskReturnObject = OutputFile.ToTaskReturnFile();
                        }
                        else
                        {
                            log.Error("Unable to connect to Magento.");
                            LastResult = ResultCode.ConnectionFailed;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        // Any exception here, including one thrown while fetching options, is
                        // reported as ConnectionFailed, and execution still continues to the
                        // serialize step.
                        LastResult = ResultCode.ConnectionFailed;
                    }

                    Quaberia.Common.Serialization.SerializeStreamHelper.Serialize(
                        outStream,
                        exported);

                    log.Debug(string.Format("{0} product attribute options saved to {1}", exported.Count, OutputFile));
                    // OutCount copies InCount, which a successful run sets to the number of
                    // options written.
                    OutCount = InCount;
                }
            }
            catch (Exception ex)
            {
                // Catches failures from opening the output file or serializing into it, which the
                // inner handler does not cover.
                log.Error(ex);
                LastResult = ResultCode.ConnectionFailed;
            }

            progress.Complete();

            return taskReturnObject;
        }

        /// <summary>
        /// Only called after Connect has returned true, passing the site's URL, keep-alive flag,
        /// HTTP credentials and session id to ProductAttribute.Options.
        /// </summary>
        private System.Collections.Generic.List<ProductAttributeOption> GetAttributeOptions(string attribute)
        {
            return new System.Collections.Generic.List<ProductAttributeOption>(
                ProductAttribute.Options(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, attribute)
                    .Select(o =>
                    {
                        // Each option is stamped with the attribute it came from, so options from
                        // several attributes stay distinguishable once merged into one list.
                        o.attribute = attribute;
                        return o;
                    }).ToList());
        }

        #endregion
    }
}
