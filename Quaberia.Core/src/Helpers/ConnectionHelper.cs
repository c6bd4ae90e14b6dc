/*
 * Reflection helpers for connection types and workflow tasks. They read a connection type's
 * display name and help link from attributes, create instances through the parameterless
 * constructor, convert incoming values, often strings, to a property's type before setting it,
 * share one connection pointer across every matching task property, and parse expiry notification
 * addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Forms;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Helpers
{
	public static class ConnectionHelper
	{
		#region Public Instance Methods

		/// <summary>
		/// Uses the first ConnectionTypeNameAttribute declared on the type itself, not inherited;
		/// without one, or if reading attributes throws, the plain type name is returned.
		/// </summary>
		public static string GetConnectionTypeName(Type connectionType)
		{
			string typeName = connectionType.Name;

			try
			{
				object[] attributes = connectionType.GetCustomAttributes(typeof(ConnectionTypeNameAttribute), inherit: false);

				if (attributes != null && attributes.Length > 0)
				{
					typeName = ((ConnectionTypeNameAttribute)attributes[0]).Name;
				}
			}
			catch
			{ }

			return typeName;
		}

		/// <summary>
		/// Unlike the name lookup, inherited HelpLinkAttribute counts, so a subclass gets its base
		/// class link; otherwise a default documentation link is returned.
		/// </summary>
		public static string GetConnectionHelpLink(Type connectionType)
		{
			string link = "https://docs.example/workflow/documentation/" + "49-connections";

			try
			{
				object[] attributes = connectionType.GetCustomAttributes(typeof(HelpLinkAttribute), inherit: true);

				if (attributes != null && attributes.Length > 0)
				{
					link = ((HelpLinkAttribute)attributes[0]).Link;
				}
			}
			catch
			{ }

			return link;
		}

		public static Connection CreateInstance(Type connectionType)
		{
			ConstructorInfo constructor = connectionType.GetConstructor(Type.EmptyTypes);

			if (constructor == null)
			{
				throw new Exception(string.Format("There is no parameterless constructor for the {0} type.", connectionType.Name));
			}

			return (Connection)constructor.Invoke(null);
		}

		/// <summary>
		/// Cases are tried in order: null, or an empty string for a Nullable property, sets null; a
		/// non-string instance of a subclass of the property type is assigned as is; strings become
		/// enums, Guids or QuaberiaObject; anything else goes through Convert.ChangeType, e.g. "42"
		/// becomes 42 for an int property.
		/// </summary>
		public static void SetPropertyValue(PropertyInfo property, Connection connection, object value)
		{
			bool nullable = false;
			Type propertyType = property.PropertyType;

			//handle the "Nullable<...>" types
			if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
			{
				nullable = true;
				// Conversion then targets the underlying type, e.g. int for int?, and the boxed
				// result is assignable to the nullable property.
				propertyType = propertyType.GetGenericArguments()[0];
			}

			if (value == null || (nullable && value is string && string.IsNullOrEmpty(value as string)))
			{
				property.SetValue(connection, null);
			}
			else if (!(value is String) && value.GetType().IsSubclassOf(propertyType))
			{
				//then the value type is a custom type, because its not a string and is derived from the property type

				property.SetValue(connection, value);
			}
			else
			{
				if (value is String)
				{
					string textValue = value as string;

					//handle enums
					if (propertyType.IsEnum)
					{
						property.SetValue(connection, Enum.Parse(propertyType, textValue));
						return;
					}
					else if (propertyType == typeof(Guid))
					{
						property.SetValue(connection, new Guid(textValue));
						return;
					}
					else if (propertyType == typeof(QuaberiaObject))
					{
						property.SetValue(connection, (QuaberiaObject)textValue);
						return;
					}
				}

				//otherwise just do a normal type conversion
				property.SetValue(connection, Convert.ChangeType(value, propertyType));
			}
		}

		public static void SetAllConnections<T>(Workflow workflow, ConnectionPointer<T> connectionPointer)
			where T : Connection
		{
			SetAllConnections(workflow.Tasks, connectionPointer);
		}

		/// <summary>
		/// Sets the same pointer instance on each public property typed ConnectionPointer of
		/// exactly T, and recurses into tasks held by repeaters.
		/// </summary>
		private static void SetAllConnections<T>(List<Task> tasks, ConnectionPointer<T> connectionPointer)
			where T : Connection
		{
			foreach (var task in tasks)
			{
				foreach (PropertyInfo property in task.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(x => (x.PropertyType.IsGenericType && x.PropertyType.GetGenericTypeDefinition() == typeof(ConnectionPointer<>) && x.PropertyType.GetGenericArguments()[0] == typeof(T))).ToList())
				{
					property.SetValue(task, connectionPointer);
				}

				var repeater = task as IRepeater;

				if (repeater != null)
				{
					SetAllConnections(repeater.Tasks, connectionPointer);
				}
			}
		}

		public static MailAddressCollection GetExpiryNotificationAddressCollection(IExpiryNotificationConnection expiryNotificationConnection)
		{
			var expiryNotificationAddresses = new MailAddressCollection();

			// Commas and semicolons both separate addresses; any piece MailAddress rejects,
			// including an empty one from a trailing separator, throws with that piece in the
			// message.
			foreach (string item in expiryNotificationConnection.ExpiryNotificationAddresses.Split(new[] { ',', ';' }))
			{
				try
				{
					expiryNotificationAddresses.Add(new MailAddress(item));
				}
				catch (Exception ex)
				{
					throw new Exception($"The email address '{item}' is invalid: {ex.Message}");
				}
			}

			return expiryNotificationAddresses;
		}

		#endregion
	}
}
