/*
 * Describes a business and its subscriptions as data objects. Business holds address and contact
 * details, a demo flag and a list of Subscription records.
 */
using System;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects.Country;

namespace WeltaFen.SageOne.Api.Objects.UserAccount
{
    public class Business : BaseSageOneObject
    {
        public DateTime? created_at { get; set; }
        public DateTime? updated_at { get; set; }
        public string name { get; set; }
        public string address_line_1 { get; set; }
        public string address_line_2 { get; set; }
        public string city { get; set; }
        public string postal_code { get; set; }
        public Country.Country country { get; set; }
        public string region { get; set; }
        public string telephone { get; set; }
        public string mobile { get; set; }
        public string website { get; set; }
        /// <summary>
        /// Plain bool, unlike the nullable flags elsewhere, so a missing value reads as false.
        /// </summary>
        public bool is_demo { get; set; }
        public List<Subscription> subscriptions { get; set; }

        /// <summary>
        /// Returns the displayed_as value inherited from BaseSageOneObject, so an unset display
        /// name gives null here.
        /// </summary>
        public override string ToString()
        {
            return displayed_as;
        }
    }

    /// <summary>
    /// Subscription record with timestamps, a plain bool active flag that defaults to false, and a
    /// separate status string.
    /// </summary>
    public class Subscription : BaseSageOneObject
    {
        public DateTime? created_at { get; set; }
        public DateTime? updated_at { get; set; }
        public bool active { get; set; }
        public string status { get; set; }
    }
}
