using Quaberia.SAAS.Mintsoft.API.Interfaces;
using Quaberia.SAAS.Mintsoft.API.Model;
using Quaberia.SAAS.Mintsoft.Interfaces;

namespace Quaberia.SAAS.Mintsoft.Tasks
{
    /// <summary>
    /// Base for the imports of records that carry lines (orders and ASNs).
    /// </summary>
    public abstract class BaseMintsoftImportModelWithItemsTask<TMintsoft, TMintsoftItem, TMintsoftResponse> : BaseMintsoftImportTask<TMintsoft, TMintsoftResponse>
        where TMintsoft : BaseMintsoftObject, IModelWithClient, IModelWithWarehouse, IImportModel, IModelWithItems<TMintsoftItem>, new()
        where TMintsoftItem : Item
        where TMintsoftResponse : BaseMintsoftResponseObject, new()
    {
    }
}
