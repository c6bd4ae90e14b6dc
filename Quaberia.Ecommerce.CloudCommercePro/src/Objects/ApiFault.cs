using System.Runtime.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// Models the API Fault that can be returned as part
    /// of the CloudCommerceProApiService API response.
    /// </summary>
    public class ApiFault
    {
        /// <summary>
        /// Filled only by the customer and order operators; faults from the product, product range
        /// and transaction services leave this null.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
        public int RequestNodeIndex { get; set; }
        /// <summary>
        /// Holds the enum name as text rather than the enum, so faults from the five services,
        /// whose enum types all differ, fit one property.
        /// </summary>
        public string ErrorCodeType { get; set; }
        public string Detail { get; set; }
        public string ElementName { get; set; }
        public int ErrorCode { get; set; }
        public string FaultType { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// This operator allows the implicit construction of an api fault.
        /// We have 5 different entity service api endpoints that
        /// are mapped on the CloudCommerceProApiService interface in a number
        /// of places. In order to prevent the compiler being confused when
        /// we have this many methods where an ApiFault might well be returned,
        /// I've created an ApiFaultList to deal with the appropriate api endpoint
        /// and return an ApiFaultList from any method where we expect ApiFaults
        /// to be returned.
        /// </summary>
        /// <param name="apiFault">The fault that was associated to the response</param>
        public static implicit operator
            ApiFault(CloudCommerceProApiCustomerService.ApiFault apiFault)
        {
            // A null source fault throws NullReferenceException on the first member read, and none
            // of these operators checks for null.
            ApiFault newApiFault = new ApiFault();
            newApiFault.ExtensionData = apiFault.ExtensionData;
            newApiFault.RequestNodeIndex = apiFault.RequestNodeIndex;
            // ToString on an enum gives its member name, or the number as text when the value has
            // no named member.
            newApiFault.ErrorCodeType = apiFault.ccpApiErrorCodeType.ToString();
            newApiFault.Detail = apiFault.Detail;
            newApiFault.ElementName = apiFault.ElementName;
            newApiFault.ErrorCode = apiFault.ErrorCode;
            newApiFault.FaultType = apiFault.FaultType.ToString();
            newApiFault.Message = apiFault.Message;

            return newApiFault;
        }

        public static implicit operator
            ApiFault(CloudCommerceProApiOrderService.ApiFault apiFault)
        {
            ApiFault newApiFault = new ApiFault();
            newApiFault.ExtensionData = apiFault.ExtensionData;
            newApiFault.RequestNodeIndex = apiFault.RequestNodeIndex;
            newApiFault.ErrorCodeType = apiFault.ccpApiErrorCodeType.ToString();
            newApiFault.Detail = apiFault.Detail;
            newApiFault.ElementName = apiFault.ElementName;
            newApiFault.ErrorCode = apiFault.ErrorCode;
            newApiFault.FaultType = apiFault.FaultType.ToString();
            newApiFault.Message = apiFault.Message;

            return newApiFault;
        }

        /// <summary>
        /// Unlike the customer and order overloads, ExtensionData is not copied here, so any
        /// unknown elements on the fault are dropped.
        /// </summary>
        public static implicit operator
            ApiFault(CloudCommerceProApiProductService.ApiFault apiFault)
        {
            ApiFault newApiFault = new ApiFault();
            newApiFault.RequestNodeIndex = apiFault.RequestNodeIndex;
            newApiFault.ErrorCodeType = apiFault.ccpApiErrorCodeType.ToString();
            newApiFault.Detail = apiFault.Detail;
            newApiFault.ElementName = apiFault.ElementName;
            newApiFault.ErrorCode = apiFault.ErrorCode;
            newApiFault.FaultType = apiFault.FaultType.ToString();
            newApiFault.Message = apiFault.Message;

            return newApiFault;
        }

        /// <summary>
        /// ExtensionData is not copied here either.
        /// </summary>
        public static implicit operator
            ApiFault(CloudCommerceProApiProductRangeService.ApiFault apiFault)
        {
            ApiFault newApiFault = new ApiFault();
            newApiFault.RequestNodeIndex = apiFault.RequestNodeIndex;
            newApiFault.ErrorCodeType = apiFault.ccpApiErrorCodeType.ToString();
            newApiFault.Detail = apiFault.Detail;
            newApiFault.ElementName = apiFault.ElementName;
            newApiFault.ErrorCode = apiFault.ErrorCode;
            newApiFault.FaultType = apiFault.FaultType.ToString();
            newApiFault.Message = apiFault.Message;

            return newApiFault;
        }

        /// <summary>
        /// ExtensionData is not copied here either.
        /// </summary>
        public static implicit operator
            ApiFault(CloudCommerceProApiTransactionService.ApiFault apiFault)
        {
            ApiFault newApiFault = new ApiFault();
            newApiFault.RequestNodeIndex = apiFault.RequestNodeIndex;
            newApiFault.ErrorCodeType = apiFault.ccpApiErrorCodeType.ToString();
            newApiFault.Detail = apiFault.Detail;
            newApiFault.ElementName = apiFault.ElementName;
            newApiFault.ErrorCode = apiFault.ErrorCode;
            newApiFault.FaultType = apiFault.FaultType.ToString();
            newApiFault.Message = apiFault.Message;

            return newApiFault;
        }
    }
}
