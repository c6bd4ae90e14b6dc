/*
 * Task that exports Xero contacts as XeroContact objects through the date-filterable download
 * base. It has an option to include archived contacts, and its default output is
 * xero_export_contacts.xml.
 */
using AutoMapper;
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Extensions;
using Xero.Api.Common;
using Xero.Api.Core.Endpoints;
using Xero.Api.Core.Model;
using Xero.Api.Core.Response;
using XContact = Quaberia.SAAS.Xero.Objects.XeroContact;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Export Contacts", "Workflow")]
    [HelpLink("xero/export-contacts.html")]
    public class DownloadContacts : BaseXeroDateFilterableDownload<XContact, IContactsEndpoint, ContactsEndpoint, Contact, ContactsResponse>
    {
        #region Task Properties

        /// <summary>
        /// Defaults to false, so archived contacts are left out unless this is set.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Include Archived")]
        [Description("Set to true to include archived contacts in the export.")]
        public bool IncludeArchived { get; set; }

        #endregion Task Properties

        #region Constructors

        public DownloadContacts() : base("contacts")
        {
            Name = "Export Contacts";

            IncludeArchived = false;
        }

        #endregion Constructors

        #region GetDateFilterableEndpoint

        /// <summary>
        /// The endpoint is configured on each call with the current IncludeArchived value, so the
        /// value the property has when the endpoint is requested is the one applied.
        /// </summary>
        public override IXeroReadEndpoint<ContactsEndpoint, Contact, ContactsResponse> GetDateFilterableEndpoint()
        {
            return XeroApi.Contacts.IncludeArchived(IncludeArchived);
        }

        #endregion GetDateFilterableEndpoint
    }
}
