/*
 * Sends a status change with a comment to Magento orders, one record at a time, through the upload
 * base class. Initialise resolves the configured stage and default comment into working fields
 * once per run. UploadRecord uses those fields for each OrderInfo, and DeInitialise clears them,
 * so UploadRecord relies on Initialise having run first. A record's own comment takes priority
 * over the default. A failed call is logged and attached to the record as an error instead of
 * being thrown.
 */
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
	[Serializable]
	[Task( "Update Orders", "Workflow" )]
	[HelpLink( "magento/import-order-status-update.html" )]
	public class UpdateOrders : UploadBase<OrderInfo>
	{
		#region Properties

		[Category( "Import Settings" )]
		[DisplayName( "Notify Stage" )]
		[Description( "The new status to set the orders to." )]
		public QuaberiaObject NotifyStage { get; set; }

		[Category( "Import Settings" )]
		[DisplayName( "Default Comment" )]
		[Description( "The comment to attribute to the order stage update, if not provided in the input XML." )]
		public QuaberiaObject Comment { get; set; }

		[Category( "Import Settings" )]
		[DisplayName( "Notify Customer" )]
		[Description( "Set to true to notify the customer of the update." )]
		public bool NotifyCustomer { get; set; }

		private string _workingNotifyStage;
		private string _workingComment;

		#endregion
		public UpdateOrders()
			: base("orders")
		{
			Name = "Update Orders";

			// Set the defaults
			Comment = new QuaberiaObject( QuaberiaObjectType.StaticValue, "Order updated by Quaberia." );
			NotifyStage = new QuaberiaObject( QuaberiaObjectType.StaticValue );
			NotifyCustomer = false;

			// Don't reprocess, there's no need for this in magento
			PreventReprocessing = true;
		}

		protected override void Initialise()
		{
			_workingNotifyStage = QuaberiaObjectHelper.GetObjectValue( NotifyStage, true, true, false );
			_workingComment = QuaberiaObjectHelper.GetObjectValue( Comment, true, true, false );
		}

		protected override bool UploadRecord( OrderInfo order )
		{
			bool returnValue = false;

			try
			{
				if ( string.IsNullOrEmpty( order.comment ) )
				{
					// AddComment gets an empty string rather than null when neither the record nor
					// the default has a comment.
					order.comment = !string.IsNullOrEmpty( _workingComment ) ? _workingComment : string.Empty;
				}

				// The value AddComment returns becomes the record's success, and an exception
				// leaves it false.
				returnValue = Order.AddComment( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, order.increment_id, _workingNotifyStage, order.comment, NotifyCustomer );
			}
			catch ( Exception ex )
			{
				Parent.Log.Error( string.Format( "Error setting the status of order {0}.\n\t\t\t{1}", order.increment_id, ex.Message ) );
				order.Errors.Add( new Objects.Error( "Validation Error", ex.Message ) );
			}

			return returnValue;
		}

		protected override void DeInitialise()
		{
			_workingNotifyStage = null;
			_workingComment = null;
		}
	}
}
