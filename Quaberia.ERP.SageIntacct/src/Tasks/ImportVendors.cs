/*
 * Imports vendor records into Sage Intacct on top of a shared import task base class. The vendor
 * record itself is validated, looked up, prepared and turned into create or update functions by
 * VendorHelper. Each contact element embedded in a vendor's XML becomes a sub-import item, and
 * ContactHelper handles those items. Sub-import items carry their state from step to step on the
 * items themselves: the ShouldImport flag selects which contacts take part, and the Exists flag
 * picks between create and update.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Intacct.SDK.Functions;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageIntacct.Helpers;
using Quaberia.ERP.SageIntacct.Model.Import;

#endregion

namespace Quaberia.ERP.SageIntacct.Tasks;


[HelpLink("sage-intacct/import-vendors.html")]
[Task("Import Vendors", "Workflow")]
public class ImportVendors : SageIntacctBaseImportTask
{
    [Category("Import Settings")]
    [DisplayName("Auto Create Contacts")]
    [Description("Set this option to true to create a contact when one doesn't already exist.")]
    public bool AutoCreateContacts { get; set; }

    public ImportVendors() : base("vendors")
    {
        Name = "Import Vendors";
    }

    protected override string FindQueryFilterFieldName => "NAME";

    protected override string IdFieldName => "VENDORID";
    public override string ObjectName => "VENDOR";
    protected override string Root => "VENDORS";
    protected override string Row => "VENDOR";

    protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.VENDOR";

    protected override string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem importItem)
    {
        return VendorHelper.GetFriendlyIdentifier(importItem);
    }

    /// <summary>
    /// Yields zero to three sub-imports, in the order DISPLAYCONTACT, PAYTO, RETURNTO. For example,
    /// vendor XML holding only a PAYTO element yields a single contact item.
    /// </summary>
    protected override List<QuaberiaSageIntacctImportItem> GenerateSubImports(QuaberiaSageIntacctQueueItem queueItem)
    {
        var subImports = new List<QuaberiaSageIntacctImportItem>();

        var xml = queueItem.ImportItem.Xml;
        AddContactToSubImportItems(ref subImports, xml, "DISPLAYCONTACT");
        AddContactToSubImportItems(ref subImports, xml, "PAYTO");
        AddContactToSubImportItems(ref subImports, xml, "RETURNTO");

        return subImports;
    }

    /// <summary>
    /// Every call here uses the default index, so each generated contact item gets index 1.
    /// </summary>
    private void AddContactToSubImportItems(ref List<QuaberiaSageIntacctImportItem> subImports, XElement xml,
        string contactElementName, int index = 1)
    {
        var displayContact = xml.Element(contactElementName);
        // A vendor without this contact element adds nothing, and nothing fails.
        if (displayContact == null)
        {
            return;
        }

        // AutoCreateContacts is passed through to ContactHelper, so the setting applies to every
        // contact of the vendor.
        subImports.Add(ContactHelper.GenerateImportItem(displayContact, index, AutoCreateContacts));
    }

    protected override (bool, List<QuaberiaSageIntacctImportItemError>) PreValidate(ref QuaberiaSageIntacctImportItem importItem)
    {
        return VendorHelper.PreValidate(importItem);
    }

    protected override (bool, List<QuaberiaSageIntacctImportItemError>) PreValidateSubImportItems(ref QuaberiaSageIntacctQueueItem queueItem)
    {
        var errors = new List<QuaberiaSageIntacctImportItemError>();

        // Only contacts marked ShouldImport are checked. Errors from every failing contact are
        // gathered, so one invalid contact makes the whole result false.
        foreach (var subImportItem in queueItem.SubImportItems.Where(sii => sii.ShouldImport))
        {
            var result = ContactHelper.PreValidate(subImportItem);
            if (!result.Item1)
            {
                errors.AddRange(result.Item2);
            }
        }

        return (errors.Count == 0, errors);
    }

    protected override IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem importItem)
    {
        return VendorHelper.GenerateFindQueryFilter(importItem);
    }

    protected override (bool, List<QuaberiaSageIntacctImportItemError>) SubImportItemsExist(
        ref QuaberiaSageIntacctQueueItem queueItem)
    {
        var errors = new List<QuaberiaSageIntacctImportItemError>();

        // Runs over all sub-items, including those not marked ShouldImport. The lookup result is
        // written onto each item, and nothing is ever added to errors here.
        foreach (var subImportItem in queueItem.SubImportItems)
        {
            // Contacts are found with ContactHelper's filter rather than the vendor's NAME filter.
            CheckIfRecordExistsAndUpdateImportItem(subImportItem, ContactHelper.GenerateFindQueryFilter, true);
        }

        return (errors.Count == 0, errors);
    }

    protected override void ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctQueueItem importQueueItem)
    {
        var result = VendorHelper.ValidateAndPrepareImportQueueItem(importQueueItem.ImportItem);

        // Vendor errors are appended to the queue item, but the contacts below are still prepared
        // either way.
        if (!result.Item1)
        {
            importQueueItem.Errors.AddRange(result.Item2);
        }

        foreach (var subImportItem in importQueueItem.SubImportItems.Where(sii => sii.ShouldImport))
        {
            ContactHelper.PrepareImportQueueItem(subImportItem);
        }
    }

    protected override IFunction GenerateImportItemCreateFunction(QuaberiaSageIntacctImportItem importItem)
    {
        return VendorHelper.GenerateCreateFunction(importItem.Xml);
    }

    protected override IFunction GenerateImportItemUpdateFunction(QuaberiaSageIntacctImportItem importItem)
    {
        return VendorHelper.GenerateUpdateFunction(importItem.Xml);
    }

    protected override void GenerateAndSetSubImportItemFunctions(List<QuaberiaSageIntacctImportItem> subImportItems)
    {
        foreach (var subImportItem in subImportItems.Where(sii => sii.ShouldImport))
        {
            // Exists, set earlier during the existence check, decides whether the contact is
            // updated or created.
            subImportItem.Function = subImportItem.Exists
                ? ContactHelper.GenerateUpdateFunction(subImportItem.Xml)
                : ContactHelper.GenerateCreateFunction(subImportItem.Xml);
        }
    }
}
