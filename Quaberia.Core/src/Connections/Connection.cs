/*
 * Abstract base for stored connections: each new instance gets a fresh Guid and a default title,
 * and derives its type name and a storage folder keyed by its Id. Subclasses supply a connection
 * test and may override Upgrade.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core.Helpers;

namespace Quaberia.Core.Connections
{
	[Serializable]
	public abstract class Connection
	{
		[Browsable(false)]
		public Guid Id { get; set; }

		[Browsable(false)]
		public string Title { get; set; }

		[Browsable(false)]
		public string Type => ConnectionHelper.GetConnectionTypeName(GetType());

		[Browsable(false)]
		public virtual string Details => string.Empty;

		/// <summary>
		/// Not written to XML; ConnectionService restores it from the stored record after
		/// deserializing.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public bool IsDefault { get; set; }

		[Browsable(false)]
		public string SerializedByVersion { get; set; }

		[Browsable(false)]
		public string FileStorageDirectory => Path.Combine(RunTime.DataDirectory, "Connections", Id.ToString());

		[Browsable(false)]
		public bool IsRemote { get; set; }

		public abstract bool TestConnection(out string errorMsg);

		public Connection()
		{
			Id = Guid.NewGuid();
			Title = "New connection";
			IsDefault = false;
			SerializedByVersion = string.Empty;
			IsRemote = false;
		}

		public override string ToString()
		{
			return Title;
		}

		/// <summary>
		/// Returns false unless overridden; a true result makes ConnectionService save the upgraded
		/// connection again.
		/// </summary>
		public virtual bool Upgrade(Version serializedVersion)
		{
			return false;
		}
	}
}
