/*
 * Describes one order-line status change read from an import file. The import task validates it,
 * posts it and records any failures in Errors.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Quaberia.SAAS.DDTrackPlus.API.Model.Orders;
using Quaberia.SAAS.DDTrackPlus.Enums;
using Quaberia.SAAS.DDTrackPlus.Interfaces;

namespace Quaberia.SAAS.DDTrackPlus.Model
{
    public class OrderStatusUpdate : IImportable
    {
        #region Properties

        [JsonIgnore]
        public string ExternalID { get; set; }

        [JsonProperty("OrderLineId")]
        public string OrderLineID { get; set; }

        public OrderStatus? Status { get; set; }

        /// <summary>
        /// Named by the ShouldSerialize convention, so a serializer that honors it omits Errors
        /// when the list is null or empty.
        /// </summary>
        public bool ShouldSerializeErrors()
        {
            return (Errors != null && Errors.Any());
        }

        [JsonIgnore]
        public List<Error> Errors { get; set; } = new List<Error>();
        #endregion Properties

        #region Constructors

        public OrderStatusUpdate()
        {
        }

        /// <summary>
        /// Wraps the single OrderLineID in a one-element list. Status is not carried over, so the
        /// status must be conveyed by the endpoint the request goes to.
        /// </summary>
        public static implicit operator OrderStatusUpdates(OrderStatusUpdate orderStatusUpdate)
            {
                return new OrderStatusUpdates
                {
                    OrderLineIDs = new List<string>() {
                        orderStatusUpdate.OrderLineID
                    }
                };
            }

        #endregion Constructors
    }
}
