/*
 * Names a list of order responses, so a JSON array reply deserializes straight into it.
 */
using System.Collections.Generic;

namespace Quaberia.SAAS.Mintsoft.API.Model.Order
{
    public class MintsoftOrderResponse : List<OrderResponse>
    {
    }
}
