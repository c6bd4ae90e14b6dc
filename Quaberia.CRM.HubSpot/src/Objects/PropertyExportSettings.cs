/*
 * Decides which property names to export for an object type, either a fixed list or every defined
 * property with hidden and archived ones optionally filtered out, and describes that choice in
 * ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.CRM.HubSpot.Api;
using Quaberia.CRM.HubSpot.Api.Objects;
using Quaberia.CRM.HubSpot.Helpers;
using Quaberia.CRM.HubSpot.UI;

namespace Quaberia.CRM.HubSpot.Objects
{
	[Serializable]
	public class PropertyExportSettings
	{
		public bool ExportAll { get; set; }
		public bool IncludeHidden { get; set; }
		public bool IncludeArchived { get; set; }
		public List<String> SelectedProperties { get; set; }


		public PropertyExportSettings()
		{
			ExportAll = true;
			IncludeHidden = false;
			IncludeArchived = false;
			SelectedProperties = new List<String>();
		}
		
		/// <summary>
		/// With ExportAll, the names come from PropertyHelper's definitions for the type, and the
		/// filters are deferred Where calls that run only when the caller enumerates. Otherwise the
		/// stored list is returned as is.
		/// </summary>
		public IEnumerable<string> GetSelectedProperties(PropertyHelper propertyHelper, PropertyApi propertyApi, SchemaApi schemaApi, String objectType)
		{
			if (ExportAll)
			{
				IEnumerable<PropertyDefinition> properties = propertyHelper.GetProperties(objectType, propertyApi, schemaApi, true);
				if (!(IncludeHidden))
				{
					// Only properties flagged hidden are dropped, and the archived filter below
					// works the same way.
					properties = properties.Where(p => p.Hidden != true);
				}
				if (!(IncludeArchived))
				{
					properties = properties.Where(p => p.Archived != true);
				}
				return properties.Select(p => p.Name);
			}
            
			return SelectedProperties;
		}

		public override String ToString()
		{
			if (ExportAll)
			{
				var returnValue = "All Properties";
				// Lists only the exclusions in force; for example, IncludeHidden true with
				// IncludeArchived false gives "All Properties (excluding archived)", and both true
				// gives plain "All Properties".
				if (!IncludeHidden || !IncludeArchived)
				{
					returnValue += " (excluding ";
					if (!IncludeHidden && !IncludeArchived)
					{
						returnValue += "hidden & archived";
					}
					else
					{
						if (!IncludeHidden)
						{
							returnValue += "hidden";
						}
						else
						{
							returnValue += "archived";
						}
					}

					returnValue += ")";
				}
				return returnValue;
			}
			// Uses the singular only for exactly one, so 0 selected gives "0 Properties" and 1
			// gives "1 Property".
			return $"{SelectedProperties.Count()} {(SelectedProperties.Count() != 1 ? "Properties" : "Property")}";
		}
	}

}
