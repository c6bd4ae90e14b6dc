/*
 * Describes one object type to export, the properties to take from it, and nested settings for
 * associated object types, which together form a tree edited in a property grid. The parent task
 * is not serialized and is pushed down the whole tree each time it is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.CRM.HubSpot.Api;
using Quaberia.CRM.HubSpot.DynamicOptionProviders;
using Quaberia.CRM.HubSpot.Helpers;
using Quaberia.CRM.HubSpot.Tasks;
using Quaberia.CRM.HubSpot.TypeConverters;
using Quaberia.CRM.HubSpot.UI;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.HubSpot.Objects
{
	public class ObjectExportSettings
	{
		private ExportObjects _parentTask;

		[DisplayName("Associations")]
		[Description("Used to export associated objects from HubSpot.")]
		[TypeConverter(typeof(ObjectExportSettingsListTypeConverter))]
		[Editor(typeof(ObjectExportSettingsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public List<ObjectExportSettings> Associations { get; set; }

		[DisplayName("Object Type")]
		[Description("Select an object type to export from HubSpot.")]
		[Editor(typeof(DynamicOptionTypeEditor<ObjectTypeOptionProvider, HubSpotConnection>), typeof(System.Drawing.Design.UITypeEditor))]
		public QuaberiaObject ObjectType { get; set; }

		[DisplayName("Properties")]
		[Description("The list of properties (i.e. fields) to export for each record.")]
		[Editor(typeof(PropertyExportSettingsTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public PropertyExportSettings Properties { get; set; }
		
		/// <summary>
		/// Entries added to Associations after ParentTask is set don't receive it until ParentTask
		/// is assigned again.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public ExportObjects ParentTask
		{
			get => _parentTask;
			set
			{
				_parentTask = value;

				// Pass through to any sub-collections
				if (Associations != null)
				{
					foreach (var association in Associations)
					{
						// Assigning through the child's own setter recurses, so associations of
						// associations get the task at any depth.
						association.ParentTask = value;
					}
				}
			}
		}

		public ObjectExportSettings()
		{
			Associations = new List<ObjectExportSettings>();
			// A new entry starts with a static contacts object type, all properties and no
			// associations.
			ObjectType = new QuaberiaObject(QuaberiaObjectType.StaticValue, Consts.Default.ContactsDataType);
			Properties = new PropertyExportSettings();
		}

		public override string ToString()
		{
			if (ObjectType.HasValue)
			{
				var associationCount = Associations?.Count ?? 0;

				// Builds a summary such as "… - All Properties (excluding hidden & archived), 2
				// Associations", where a null Associations list counts as 0 and exactly one gives
				// the singular form.
				var message = associationCount == 1 ? "1 Association" : $"{associationCount} Associations";
				return $"{ObjectType} - {Properties}, {message}";
			}

			return "Please select an Object Type";
		}
	}
}
