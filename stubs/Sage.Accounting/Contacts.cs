// Stand-in for the Sage 200 SDK (Sage.Accounting): the contacts of customers and suppliers, their
// roles and their contact values (telephone, mobile, fax, e-mail, web address), written by hand
// over the company store. A value's type is a row of SYSContactType (by name, made when first used).
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	/// <summary>The contact value types, by the names the accounts program gives them.</summary>
	public static class ContactTypes
	{
		public static string NameOf(ContactNumberTypeEnum type)
		{
			switch (type)
			{
				case ContactNumberTypeEnum.Fax: case ContactNumberTypeEnum.FAX: return "Fax Number";
				case ContactNumberTypeEnum.Mobile: case ContactNumberTypeEnum.MOBILE: return "Mobile Number";
				case ContactNumberTypeEnum.Email: case ContactNumberTypeEnum.EMAIL: return "E-mail Address";
				case ContactNumberTypeEnum.Website: case ContactNumberTypeEnum.WEBSITE: return "Web Address";
				default: return "Telephone Number";
			}
		}

		/// <summary>The key of the type's SYSContactType row; made when <paramref name="create"/> and missing, else 0.</summary>
		public static long KeyOf(string name, bool create)
		{
			CompanyStore store = CompanyStore.Active;
			StoreRow row = store.Table("SYSContactType").FirstOrDefault(r => string.Equals(Convert.ToString(Query.Value(r, "Name")), name, StringComparison.OrdinalIgnoreCase));
			if (row == null)
			{
				if (!create) return 0;
				row = store.Insert("SYSContactType", new StoreRow { ["Name"] = name });
				store.Save();
			}
			return Convert.ToInt64(row["SYSContactTypeID"]);
		}
	}

	public partial class PersistentCustomer
	{
		public Sage.Accounting.SalesLedger.CustomerContacts Contacts => Children<Sage.Accounting.SalesLedger.CustomerContacts>();
	}
}

namespace Sage.Accounting.SalesLedger
{
	public partial class CustomerContacts : PersistentObjectCollection<CustomerContact>
	{
		/// <summary>A new contact of the customer (written by its Update).</summary>
		public CustomerContact AddNew(Customer customer)
		{
			CustomerContact contact = AddNew();
			contact.Row["SLCustomerAccountID"] = customer.KeyValue;
			contact.Customer = customer;
			return contact;
		}
	}

	public partial class CustomerContact
	{
		private CustomerContactValues ValuesOf(ContactNumberTypeEnum type)
		{
			CustomerContactValues values = Children<CustomerContactValues>();
			values.Query.Filters.Add(new Filter("SYSContactTypeID", ContactTypes.KeyOf(ContactTypes.NameOf(type), false)));
			return values;
		}

		public CustomerContactValues Telephones => ValuesOf(ContactNumberTypeEnum.Telephone);
		public CustomerContactValues Mobiles => ValuesOf(ContactNumberTypeEnum.Mobile);
		public CustomerContactValues Faxes => ValuesOf(ContactNumberTypeEnum.Fax);
		public CustomerContactValues Emails => ValuesOf(ContactNumberTypeEnum.Email);
		public CustomerContactValues Websites => ValuesOf(ContactNumberTypeEnum.Website);

		public CustomerContactRoles ContactRoles => Children<CustomerContactRoles>();

		/// <summary>The contact's link to the role, or null.</summary>
		public CustomerContactRole GetRole(Sage.Accounting.SystemManager.SYSTraderContactRole role)
		{
			CustomerContactRoles roles = ContactRoles;
			roles.Query.Filters.Add(new Filter("SYSTraderContactRoleID", role.KeyValue));
			return roles.First;
		}
	}

	public partial class CustomerContactValues
	{
		/// <summary>A new value of the given type for the contact (written by its Update).</summary>
		public CustomerContactValue AddNew(CustomerContact contact, ContactNumberTypeEnum type, bool preferred)
		{
			CustomerContactValue value = AddNew();
			value.Row["SLCustomerContactID"] = contact.KeyValue;
			value.Row["SYSContactTypeID"] = ContactTypes.KeyOf(ContactTypes.NameOf(type), true);
			value.IsPreferredValue = preferred;
			return value;
		}
	}

	public partial class CustomerContactValue
	{
		public string Value { get => Get<string>("ContactValue"); set => Set("ContactValue", value); }
	}

	/// <summary>A contact's role (row of SLCustomerContactRole).</summary>
	[PersistentObject("SLCustomerContactRole")]
	public partial class CustomerContactRole : PersistentObject
	{
		public bool IsPreferredContact { get => Get<bool>("IsPreferredContactForRole"); set => Set("IsPreferredContactForRole", value); }
		public Sage.Accounting.SystemManager.SYSTraderContactRole Role => GetRef<Sage.Accounting.SystemManager.SYSTraderContactRole>("SYSTraderContactRoleID");
	}

	public partial class CustomerContactRoles : PersistentObjectCollection<CustomerContactRole>
	{
		public CustomerContactRole AddNew(CustomerContact contact, Sage.Accounting.SystemManager.SYSTraderContactRole role, bool preferred)
		{
			CustomerContactRole link = AddNew();
			link.Row["SLCustomerContactID"] = contact.KeyValue;
			link.Row["SYSTraderContactRoleID"] = role.KeyValue;
			link.IsPreferredContact = preferred;
			return link;
		}
	}
}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class Supplier
	{
		public SupplierContacts Contacts => Children<SupplierContacts>();
	}

	public partial class SupplierContacts : PersistentObjectCollection<SupplierContact>
	{
		public SupplierContact AddNew(Supplier supplier)
		{
			SupplierContact contact = AddNew();
			contact.Row["PLSupplierAccountID"] = supplier.KeyValue;
			return contact;
		}
	}

	public partial class SupplierContact
	{
		private SupplierContactValues ValuesOf(ContactNumberTypeEnum type)
		{
			SupplierContactValues values = Children<SupplierContactValues>();
			values.Query.Filters.Add(new Filter("SYSContactTypeID", ContactTypes.KeyOf(ContactTypes.NameOf(type), false)));
			return values;
		}

		public SupplierContactValues Telephones => ValuesOf(ContactNumberTypeEnum.Telephone);
		public SupplierContactValues Mobiles => ValuesOf(ContactNumberTypeEnum.Mobile);
		public SupplierContactValues Faxes => ValuesOf(ContactNumberTypeEnum.Fax);
		public SupplierContactValues Emails => ValuesOf(ContactNumberTypeEnum.Email);
		public SupplierContactValues Websites => ValuesOf(ContactNumberTypeEnum.Website);
	}

	public partial class SupplierContactValues
	{
		public SupplierContactValue AddNew(SupplierContact contact, ContactNumberTypeEnum type, bool preferred)
		{
			SupplierContactValue value = AddNew();
			value.Row["PLSupplierContactID"] = contact.KeyValue;
			value.Row["SYSContactTypeID"] = ContactTypes.KeyOf(ContactTypes.NameOf(type), true);
			value.IsPreferredValue = preferred;
			return value;
		}
	}

	public partial class SupplierContactValue
	{
		public string Value { get => Get<string>("ContactValue"); set => Set("ContactValue", value); }
	}
}

namespace Sage.Accounting.SystemManager
{
	public partial class SYSTraderContactRoles : PersistentObjectCollection<SYSTraderContactRole> { }

	public partial class SYSTraderContactRolesFactory
	{
		/// <summary>The contact roles of the company (SYSTraderContactRole rows).</summary>
		public SYSTraderContactRoles FetchRolesUsedForSalesContacts(bool includeMandatory) => new SYSTraderContactRoles();
	}
}

namespace Sage.Accounting.TradeLedger
{
	public partial class PaymentGroups : PersistentObjectCollection<PaymentGroup> { }

	public partial class PaymentGroupsFactory
	{
		public PaymentGroups CreateNew() => new PaymentGroups();
	}
}
