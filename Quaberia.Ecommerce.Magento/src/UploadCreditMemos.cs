/*
 * Creates credit memos against orders, one record at a time. UploadRecord first checks that the
 * record names an order, that the order exists and that it has been invoiced. Only then does it
 * create the memo and store the returned increment id on the record. Each failed check or
 * exception is logged and reported as false. Three settings decide whether a comment is sent and
 * whether the customer is notified.
 */
using System;
using System.ComponentModel;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.Magento.Helper;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task(Consts.Tasks.ImportCreditMemos,"Workflow")]
    [HelpLink(Consts.HelpLink.ImportCreditMemos)]
    public class UploadCreditMemos : UploadBase<CreditMemo>
    {
        /// <summary>
        /// Defaults: a comment text is set but not included, and the customer is not notified.
        /// PreventReprocessing is true here, while UploadImages sets it to false.
        /// </summary>
        public UploadCreditMemos()
            : base("credit_memos")
        {
            // Common --> Change based on component!
            Comment = new QuaberiaObject(default(QuaberiaObjectType), "Credit Memo created by Quaberia.");
            IncludeComment = false;
            NotifyCustomer = false;
            base.Name = Consts.Tasks.ImportCreditMemos;
            PreventReprocessing = true;
        }

        [Category("Import Settings")]
        [DisplayName(Consts.Settings.NotifyCustomer)]
        [Description(Consts.Settings.NotifyCustomerDescription)]
        public bool NotifyCustomer { get; set; }

        [Category("Import Settings")]
        [DisplayName(Consts.Settings.IncludeComment)]
        [Description(Consts.Settings.IncludeCommentDescription)]
        public bool IncludeComment { get; set; }

        [Category("Import Settings")]
        [DisplayName(Consts.Settings.Comment)]
        [Description(Consts.Settings.CommentDescription)]
        public QuaberiaObject Comment { get; set; }

        protected override bool UploadRecord(CreditMemo record)
        {
            try
            {
                // The checks run in order (id given, order exists, order invoiced), and each one
                // that fails logs its own message and returns false.
                if (!string.IsNullOrEmpty(record.order_increment_id))
                {
                    if (OrderHelper.OrderExists(record.order_increment_id, this.Site))
                    {
                        if (OrderHelper.OrderInvoiced(record.order_increment_id, this.Site))
                        {
                            string commentText = string.Empty;
                            // Comment text is sent only when IncludeComment is on and Comment
                            // holds a value. Otherwise an empty string goes to Create, and
                            // IncludeComment is passed alongside it either way.
                            if (IncludeComment && Comment.IsNotNullOrEmpty())
                                commentText = (string)Comment;

                            // Changes the record in place: increment_id becomes the id that Create
                            // returns.
                            record.increment_id = CreditMemo.Create(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, record.order_increment_id, record, commentText, NotifyCustomer, IncludeComment);
                        }
                        else
                        {
                            Parent.Log.Error(string.Format("There is no invoice associated with order '{0}'. You must invoice an order before creating a credit memo.", record.order_increment_id));
                            return false;
                        }
                    }
                    else
                    {
                        Parent.Log.Error(string.Format("There order '{0}' does not exist in Magento.", record.order_increment_id));
                        return false;
                    }
                }
                else
                {
                    Parent.Log.Error(string.Format("There is no order_increment_id specified on the credit memo.", record.order_increment_id));
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Also catches exceptions from the order checks, so a remote error fails this
                // record instead of leaving the method.
                Parent.Log.Error(string.Format("Error uploading record: '{0}'. {1}", record.order_increment_id, ex.Message));
                return false;
            }

            return true;
        }
    }

}
