/*
 * Shared base for the Magento tasks. It holds the Site that derived tasks use for every remote
 * call, and Connect fills it, so Connect must succeed before Site is read. Connect resolves the
 * Site from ConnectionPointer through the parent's connection service, then opens a session on the
 * persistent connection service. Two private helpers copy the URL, user and password between Site
 * and the workflow variables.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
	[Serializable]
	[SystemAttribute( "Ecommerce", "Magento", "Version 1" )]
	public abstract class MagentoBase : Core.Task, ILicense, IConvertableConnectionTask<Site>
	{
		protected Site Site { get; set; }

		[Category( "Connection Settings" )]
		[DisplayName( "Magento Connection" )]
		[Description( "The connection to magento" )]
		[Editor( typeof( ConnectionTypeEditor<Site> ), typeof( UITypeEditor ) )]
		public ConnectionPointer<Site> ConnectionPointer { get; set; }

		public MagentoBase()
		{
			Name = "Base Magento Task";

			// Set the defaults
			ConnectionPointer = new ConnectionPointer<Site>();
		}

		private void SiteToWorkflow()
		{
			// Only the password is upserted with the last argument set to true.
			Parent.Variables.Upsert( "MAGENTO.URL", Site.Url, false );
			Parent.Variables.Upsert( "MAGENTO.USER", Site.User, false );
			Parent.Variables.Upsert( "MAGENTO.PASSWORD", Site.Password, true );
		}

		private void WorkflowToSite()
		{
			// Builds a new Site from the three variables alone, replacing whatever Site held
			// before.
			Site = new Site();
			Site.Url = Parent.Variables.Search( "MAGENTO.URL" );
			Site.User = Parent.Variables.Search( "MAGENTO.USER" );
			Site.Password = Parent.Variables.Search( "MAGENTO.PASSWORD" );
		}

		public bool Connect()
		{
			bool sessionSuccess = false;

			// get the connection in preparation for connection
			Site = ConnectionPointer.GetConnection( Parent.ConnectionService );

			if ( Site != null )
			{
				// pass in the persistent connection service, as we're dealing with session id's here
				// that remain active for some time after we close the session
				sessionSuccess = Site.Connect( PersistentConnectionService.Instance, Parent.Log );
			}
			else
			{
				Parent.Log.Error( string.Format( "No connection to {0} has been selected in the task settings.", "Magento" ) );
			}

			// False both when no connection is selected and when Site.Connect fails.
			return sessionSuccess;
		}
	}
}
