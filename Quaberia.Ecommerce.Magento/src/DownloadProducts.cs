using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Helpers;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento
{
	/// <summary>
	/// Task that exports the shop's product list to the output file, optionally fetching full
	/// detail per product. The file is always written, even after a failure or cancel, so it may
	/// hold a partial list.
	/// </summary>
	[Serializable]
	[Task("Export Products", "Workflow")]
	[HelpLink( "magento/export-products.html" )]
	public class DownloadProducts : FilterableDownloadBase
	{
	
		#region Properties

		[Category( "Export Settings" )]
		[DisplayName( "Export Detailed" )]
		[Description( "Set to true to export detailed product information" )]
		public bool DownloadDetails { get; set; }

		#endregion

		public DownloadProducts()
			: base("products")
		{
			Name = "Export Products";

			// Set the defaults
			DownloadDetails = false;
		}


		/// <summary>
		/// The outer catch covers failures opening the output file, in which case nothing is
		/// written and the return object stays an empty File object.
		/// </summary>
		protected override QuaberiaObject RunInternal( IProgress progress, ILog log, QuaberiaObject input )
		{
			progress.Update( 0 );

			// Pre-assign so there is always something to return
			var returnObject = new QuaberiaObject( QuaberiaObjectType.FileValue );
			// Starts empty so an early connection failure still serialises an empty list rather
			// than null.
			var products = new List<Product>();

			try
			{
				// open the output file, this is not technically necessary,
				// but it confirms that the output path is valid and we can write to it before
				// polling the connection and waiting for the download to complete
				using ( Stream outputStream = OutputFile.OpenWrite( "Output File" ) )
				{
					// This inner catch keeps the output stream open so the partial product list
					// below is still written when the connection or listing fails.
					try
					{
						if ( !Connect() )
						{
							log.Error( "Unable to connect to Magento." );
							LastResult = ResultCode.Fail;
						}
						else
						{
							XmlRpcStruct filters = GetFilters();
							LogFilters( filters );
							// retrieve the list of products from Magento
							products = new List<Product>( Product.List( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, filters ) );

							// set our "total" steps in the progress indicator to the total product count
							// we can then do x/y*100 to get a percentage progress
							float totalCount = InCount = products.Count;
							log.Info( string.Format( "Downloading {0} products(s).", totalCount ) );

							// Detail mode costs one extra server call per product, and each
							// product's updated_at moves the working download-from value forward.
							if ( DownloadDetails )
							{
								var detailedProducts = new List<Product>();
								// Reused across iterations; each successful call replaces it, so a
								// failed fetch never adds the previous product twice.
								var detailedProduct = new Product();

								foreach ( Product product in products )
								{
									// bail if we've been cancelled
									if ( progress.Cancelled )
									{
										// Stopping here keeps only the products processed so far,
										// so a cancelled detailed export writes a shorter list
										// than InCount.
										break;
									}

									try
									{
										// update the progress indicator with our progress..
										// .. even if this record fails
										progress.Update( Convert.ToInt32( ( OutCount++ / totalCount ) * 100 ) );

										// With 200 products, the 50th call reports 49/200*100,
										// which rounds to 25%; OutCount counts attempts, failures
										// included.
										detailedProduct = Product.Info( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, product.product_id );
										UpdateWorkingDownloadFrom( detailedProduct.updated_at );
										// Set after UpdateWorkingDownloadFrom, so a failure here
										// still moves the download window even though the basic
										// record is kept.
										detailedProduct.external_id = Core.RunTime.Truth.GetExternalId( detailedProduct, detailedProduct.internal_id, Parent.Id );
										// Added last, so a failure above keeps only the basic record.
										detailedProducts.Add( detailedProduct );
									}
									catch ( Exception ex )
									{
										// Product update failed, just keep the original record
										detailedProducts.Add( product );
										log.Error( ex );
										ErrorCount++;
									}
								}

								// Assign the detailed list as our product list
								// GC will handle the product list after the loop
								products = detailedProducts;
								detailedProducts = null;
							}
							else
							{
								// Without detail there are no per-product dates, so the current
								// UTC time in sortable "s" format becomes the next window start.
								UpdateWorkingDownloadFrom( DateTime.UtcNow.ToString("s") );
                                OutCount = InCount;
							}

							// update the progress indicator to show we're complete
							progress.Update( 100 );

							// set our return code based on if the workflow has been cancelled or not
							LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;

							// output a return file based on the name of the output file
							returnObject = OutputFile.ToTaskReturnFile();

							// Set the new modifed filter for the next run
							SetDownloadFrom();
						}
					}
					catch ( Exception ex )
					{
						// log all other errors and return with a failure
						log.Error( ex );
						LastResult = ResultCode.Fail;
					}

					// always write the (maybe partial) results to the output file
					outputStream.Serialize( products );
					log.Debug( string.Format( "{0} products saved to {1}", products.Count, OutputFile ), LogLevelEnum.Task );
				}
			}
			catch ( Exception ex )
			{
				log.Error( ex );
				LastResult = ResultCode.Fail;
			}

			// Runs on every path, including failures, so the progress indicator is always closed.
			progress.Complete();
			return returnObject;
		}
	}
}
