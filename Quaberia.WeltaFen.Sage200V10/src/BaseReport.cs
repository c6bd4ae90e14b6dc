/*
 * Holds the settings and run state shared by the invoice tasks that act on one sales order. These
 * are the document number to look up, the success and fail XML files, the Failed and Successful
 * company containers that collect the order, and a log field. Subclasses set the file defaults,
 * fill the containers inside RunInternal and serialize each one to its matching file.
 */
namespace WeltaFen.Sage200V10
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using WeltaFen.Objects;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;

    using XmlSerializer = Quaberia.Common.Serialization.SerializeStreamHelper;

    /// <summary>
    /// Sales Order Report Base
    /// </summary>
    [Serializable]
    public abstract class BaseReport : BaseSage200Task
    {
        #region Public Properties

        /// <summary>
        /// Fail File
        /// </summary>
        [Category("Report Settings"), DisplayName("Fail File")]
        [Description("The XML file containing the sales order that has failed to print.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Document Number
        /// </summary>
        [Category("Report Settings"), DisplayName("Document Number")]
        [Description("The Document Number of the Sales Order to Acknowledge.")]
        public QuaberiaObject DocumentNumber { get; set; }

        /// <summary>
        /// Success File
        /// </summary>
        [Category("Report Settings"), DisplayName("Success File")]
        [Description("The XML file containing the sales order that has successfully printed.")]
        public QuaberiaObject SuccessFile { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public BaseReport() : base()
        {
            // Only DocumentNumber gets a default here. FailFile and SuccessFile stay null until a
            // subclass constructor assigns them, as PostInvoice and PrintInvoice do before their
            // RunInternal opens the files.
            this.DocumentNumber = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Failed Sales Orders
        /// </summary>
        protected Company Failed { get; set; }

        /// <summary>
        /// Successful Sales Orders
        /// </summary>
        protected Company Successful { get; set; }
        #endregion

        #region Internal Variables

        /// <summary>
        /// Logging object.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore()]
        internal ILog _log;
        #endregion
    }
}
