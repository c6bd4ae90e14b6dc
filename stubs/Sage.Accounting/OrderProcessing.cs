// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting.OrderProcessing the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting.OrderProcessing
{
	public enum DocumentStatusEnum { Cancelled, Complete, CompleteDelivered, Completed, Despatched, Dispute, DocumentLocked, DocumentOnHold, DocumentPartDelivered, DocumentStatus_Cancelled, DocumentStatus_InProgress, DocumentStatus_OnHold, DocumentStatus_Open, DocumentStatus_Posted, EnumDocumentStatusCancelled, EnumDocumentStatusLive, EnumDocumentStatusOnHold, Expired, InProgress, Invoiced, Live, OnHold, Ordered, OverCreditLimit, POP_Complete, PartDespatched, PartiallyReceived, Quotation, Received, Unknown, Unprocessed, ordStatusCancelled, ordStatusCompleted, ordStatusOnHold, ordStatusPartProcessed, ordStatusUnconfirmed, PrimaryKey }

}
