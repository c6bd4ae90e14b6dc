using System;
using System.ComponentModel;
using Quaberia.Core;

namespace Quaberia.Ecommerce.ChannelAdvisor
{
	/// <summary>
	/// Base for the Channel Advisor tasks: holds the account the service calls are made for.
	/// </summary>
	[Serializable]
	public abstract class BaseTask : Task
	{
		/// <summary>
		/// The Channel Advisor account (its ID) that the calls are made for.
		/// </summary>
		[Category("Connection Settings"), DisplayName("Account ID"), Description("The Channel Advisor account (its ID) that the calls are made for.")]
		public string AccountId { get; set; }

		/// <summary>
		/// Whether the task has an account to call the service for.
		/// </summary>
		protected bool Connect()
		{
			if (string.IsNullOrWhiteSpace(AccountId))
			{
				Parent.Log.Error("No Channel Advisor account ID has been given in the task settings.");
				return false;
			}
			return true;
		}
	}
}
