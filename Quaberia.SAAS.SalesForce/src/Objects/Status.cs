/*
 * Holds a body text with an optional creation date.
 */
using System;
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.SalesForce.Objects
{
    public class Status
    {
        public DateTime? created_date { get; set; }

        public string body { get; set; }
    }
}
