// Stand-in for the Act! CRM framework (Act.Framework): the opportunity and product members that the
// WeltaFen Act! parts call: the record manager's name, fields by name, the user fields (the custom
// fields of opportunities, in order), product lines added to an opportunity, products by item
// number or name, and lookup and list forms without sort criteria.
using System;
using System.Linq;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.Users;

namespace Act.Framework.Opportunities
{
    public partial class Opportunity
    {
        /// <summary>The display name of the record manager (empty when none is set).</summary>
        public string Manager
        {
            get
            {
                User user = RecordManagerID == Guid.Empty ? null : Framework.Users.GetUser(RecordManagerID);
                return user == null ? string.Empty : user.DisplayName;
            }
        }

        public ContactList GetContacts() { return GetContacts(null); }

        public ContactList Contacts { get { return GetContacts(null); } }

        public EntityFields OpportunityFields { get { return Fields; } }

        /// <summary>The display name of the user who created the opportunity (empty when not known).</summary>
        public string CreatorName
        {
            get
            {
                object id = Record["TBL_OPPORTUNITY.CREATEUSERID"];
                User user = id is Guid ? Framework.Users.GetUser((Guid)id) : null;
                return user == null ? string.Empty : user.DisplayName;
            }
        }

        public string ProcessName
        {
            get { return Stage == null || Stage.Process == null ? string.Empty : Stage.Process.Name; }
        }

        public OpportunityProduct[] Products { get { return GetProducts(null).ToArray(); } }

        /// <summary>Adds a product line to the opportunity (stored at once).</summary>
        public void AddProduct(string name, string itemNumber, decimal cost, decimal price, decimal quantity, decimal discount)
        {
            OpportunityProduct line = Framework.Products.OpportunityProductManager.CreateCustomEntity();
            line.Name = name;
            line.ItemNumber = itemNumber;
            line.Cost = cost;
            line.Price = price;
            line.Quantity = quantity;
            line.Discount = discount;
            line.DiscountPrice = price * (1 - discount / 100);
            line.OpportunityID = ID;
            line.Update();
        }

        public void SetOpportunityField(int index, object value)
        {
            OpportunityFields[index] = value;
        }

        public void SetManager(User user, ActFramework framework)
        {
            SetRecordManager(user);
        }
    }

    public partial class OpportunityManager
    {
        public OpportunityList GetOpportunities() { return GetOpportunities(null); }

        public OpportunityList GetOpportunityAsOpportunityList(Opportunity opportunity) { return new OpportunityList { opportunity }; }

        /// <summary>The display names of the user fields (the custom fields of opportunities), in order.</summary>
        public string[] GetUserFieldLabels()
        {
            return EntityFields.UserFields(Kind, Framework).Select(d => d.DisplayName).ToArray();
        }

        public MutableEntityFieldDescriptor GetFieldDescriptor(string name, bool isReal)
        {
            return new MutableEntityFieldDescriptor(EntityFields.Descriptor(Kind, Framework, name, isReal));
        }

        /// <summary>A new opportunity at the stage (not stored until its Update()).</summary>
        public Opportunity CreateOpportunity(string name, OpportunityStatus status, Stage stage, DateTime estimatedCloseDate, bool isPrivate)
        {
            Opportunity opportunity = CreateOpportunity();
            opportunity.Name = name;
            opportunity.Status = status;
            opportunity.Stage = stage;
            opportunity.EstimatedCloseDate = estimatedCloseDate;
            opportunity.Record["TBL_OPPORTUNITY.ISPRIVATE"] = isPrivate;
            opportunity.Record["TBL_OPPORTUNITY.CREATEUSERID"] = Framework.CurrentUser.ID;
            return opportunity;
        }
    }

    public partial class Stage
    {
        /// <summary>The probability (percent) that an opportunity at this stage closes.</summary>
        public int Probability
        {
            get { object value = _record["TBL_STAGE.PROBABILITY"]; return value == null ? 0 : Convert.ToInt32(value); }
        }
    }

    public partial class ProductManager
    {
        public ProductList GetProducts() { return GetProducts(null); }

        /// <summary>The first product with the item number (null for none or an empty number).</summary>
        public Product GetProductByItemNumber(string itemNumber)
        {
            return string.IsNullOrEmpty(itemNumber) ? null : GetProducts(null).FirstOrDefault(p => p.ItemNumber == itemNumber);
        }

        public Product GetProductByName(string name)
        {
            return string.IsNullOrEmpty(name) ? null : GetProducts(null).FirstOrDefault(p => p.Name == name);
        }
    }

    public partial class OpportunityProduct
    {
        /// <summary>Makes the line a line of the (first) opportunity of the list.</summary>
        public void SetOpportunities(OpportunityList opportunities)
        {
            OpportunityID = opportunities.Count > 0 ? opportunities[0].ID : Guid.Empty;
        }
    }
}
