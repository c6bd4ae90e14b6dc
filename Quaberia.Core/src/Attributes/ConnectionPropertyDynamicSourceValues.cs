using Quaberia.Authentication.Core;
using Quaberia.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// An attribute to assign dynamic values to a connection's property based on a dynamic source
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class ConnectionPropertyDynamicSourceValues : Attribute
    {
        /// <summary>
        /// Specifies if the value element allows overtype. 
        /// </summary>
        /// <returns>True if yes, false otherwise.</returns>
        public abstract bool AllowOvertype();

        /// <summary>
        /// Gets the possible value list based on the source.
        /// </summary>
        /// <returns>The list of possible values.</returns>
        public abstract IList GetDataSource();

        /// <summary>
        /// Gets the display member in the source.
        /// </summary>
        /// <returns>The member name to be used/displayed for the validated values.</returns>
        public abstract string GetDisplayMember();

        /// <summary>
        /// Gets the value member in the source.
        /// </summary>
        /// <returns>The member name to be used/displayed for the validated values.</returns>
        public abstract string GetValueMember();
    }

    /// <summary>
    /// Offers the machine's installed time zones as a fixed choice list; overtype is off, so only
    /// listed zones can be picked.
    /// </summary>
    public class ConnectionPropertyTimeZoneInfoDefaultValues : ConnectionPropertyDynamicSourceValues
    {
        public override bool AllowOvertype()
        {
            return false;
        }

        public override IList GetDataSource()
        {
            // The zones come from the operating system, so the list can differ from machine to
            // machine.
            return TimeZoneInfo.GetSystemTimeZones();
        }

        public override string GetDisplayMember()
        {
            // The user sees each zone's DisplayName, while its Id is the value that gets stored.
            return "DisplayName";
        }

        public override string GetValueMember()
        {
            return "Id";
        }
    }
}
