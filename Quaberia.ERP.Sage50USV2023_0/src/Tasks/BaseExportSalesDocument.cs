/*
 * Abstract settings base for sales document exports; it adds nothing to BaseExportDocument except
 * a parameterless constructor.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    using Quaberia.Core.Exceptions;
    using Quaberia.Core.Objects;
    using Quaberia.ERP.Sage50USV2023_0.Objects;

    public abstract class BaseExportSalesDocument : BaseExportDocument
    {
        #region Fields

        #endregion

        #region Constructors

        public BaseExportSalesDocument()
        {
        }

        #endregion
    }
}
