/*
 * An error envelope read after a failed request; the tasks log only ResponseStatus.Message and
 * leave Errors untyped.
 */
using System.Collections.Generic;

namespace Quaberia.SAAS.Workbook.Objects
{
    public class ApiResponse
    {
        public Response ResponseStatus { get; set; }
    }
    
    public class Response
    {
        public string ErrorCode { get; set; }
		public string Message { get; set; }
        public List<object> Errors { get; set; }
    }
}
