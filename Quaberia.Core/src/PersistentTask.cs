/*
 * Base for tasks that hold a connection object, with HasConnection reporting whether one is set.
 */
namespace Quaberia.Core
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;

	[Serializable]
	public abstract class PersistentTask:Task
	{
		protected PersistentTask()
		{
		}

		#region Properties

		[Browsable(false)]
		[Category("Data Settings")]
		[DisplayName("Has Connection")]
		[Description("If the current task has valid persistent data.")]
		public bool HasConnection { get { return Connection != null; } }

		#endregion

		#region Variables

		[XmlIgnore]
		[Browsable(false)]
		[Category("Data Settings")]
		[DisplayName("Connection")]
		[Description("The persistent data.")]
		public object Connection
		{
			get { return _connection; }
			set { _connection = value; }
		}

		/// <summary>
		/// This field is static, so every PersistentTask of any derived type reads and writes this
		/// one value.
		/// </summary>
		private static object _connection;

		#endregion
	}
}
