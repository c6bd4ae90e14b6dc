/*
 * Common result shape with a success flag and a message list that the constructor creates, so
 * callers can append messages without a null check.
 */
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using System.Collections.Generic;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
    public class BaseResult
    {
        #region Public Members
        public bool Success { get; set; }
        public List<string> Messages { get; set; }
        #endregion

        #region Constructors

        public BaseResult()
        {
            Messages = new List<string>();
        }

        #endregion
    }
}
