/*
 * Common shape that lets helpers read records as a list from any response wrapper.
 */
using System.Collections.Generic;

namespace Quaberia.Ecommerce.BigCommerceV3.Interfaces
{
    public interface IApiResponse<T>
    {
        List<T> GetRecords();
    }
}
