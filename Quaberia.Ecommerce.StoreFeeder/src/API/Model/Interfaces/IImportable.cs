using System.Collections.Generic;
using Quaberia.Ecommerce.StoreFeeder.Model;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Interfaces
{
    /// <summary>
    /// A record that an import task sends; the errors met while importing it are kept with it.
    /// </summary>
    public interface IImportable
    {
        List<Error> Errors { get; set; }
    }
}
