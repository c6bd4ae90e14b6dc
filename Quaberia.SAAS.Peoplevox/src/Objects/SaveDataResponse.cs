/*
 * Holds a list of error messages, created empty so callers can add to it without a null check.
 */
using System.Collections.Generic;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    public class SaveDataResponse
    {
        public List<string> Errors { get; set; }

        public SaveDataResponse()
        {
            Errors = new List<string>();
        }
    }
}
