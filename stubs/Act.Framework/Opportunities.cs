// Stand-in for the Act! CRM framework (Act.Framework): opportunities, the sales processes and
// their stages, the product catalogue and the product lines of opportunities, over the stand-in
// database's "opportunity", "process", "stage", "product" and "opportunityproduct" records. An
// opportunity holds its contacts, companies and groups under its "contacts", "companies" and
// "groups" links; a product line names its opportunity in OPPORTUNITYID.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Users;
using Act.Shared.Collections;

namespace Act.Framework.Opportunities
{
    public enum OpportunityStatus
    {
        Open = 0,
        Won = 1,
        Lost = 2,
        Inactive = 3,
        Closed = 4,
        Pending = 5,
        Scheduled = 6
    }

    public partial class Opportunity : MutableEntity, ISupportDataExchangeEntity
    {
        internal Opportunity(ActFramework framework, ActRecord record) : base(framework, record) { }

        public string Name { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
        public OpportunityStatus Status { get { return (OpportunityStatus)Get<int>("STATUS"); } set { Set("STATUS", (int)value); } }
        public int Probability { get { return Get<int>("PROBABILITY"); } set { Set("PROBABILITY", value); } }
        public DateTime OpenDate { get { return Get<DateTime>("OPENDATE"); } set { Set("OPENDATE", value); } }
        public DateTime EstimatedCloseDate { get { return Get<DateTime>("ESTIMATEDCLOSEDATE"); } set { Set("ESTIMATEDCLOSEDATE", value); } }
        public DateTime ActualCloseDate { get { return Get<DateTime>("ACTUALCLOSEDATE"); } set { Set("ACTUALCLOSEDATE", value); } }
        public object Competitor { get { return Get<string>("COMPETITOR"); } set { Set("COMPETITOR", value == null ? null : value.ToString()); } }
        public object Reason { get { return Get<string>("REASON"); } set { Set("REASON", value == null ? null : value.ToString()); } }
        public decimal ProductTotal { get { return Get<decimal>("TOTAL"); } }
        public Guid RecordManagerID { get { return Get<Guid>("RECORDMANAGERID"); } }
        public Guid ManageUserID { get { return Get<Guid>("MANAGEUSERID"); } }

        public void SetRecordManager(User user)
        {
            Set("RECORDMANAGERID", user == null ? (object)null : user.ID);
        }

        /// <summary>The stage (and through it the process) of the opportunity.</summary>
        public Stage Stage
        {
            get
            {
                Guid stageId = Get<Guid>("STAGEID");
                ActRecord record = stageId == Guid.Empty ? null : Database.Find("stage", stageId);
                return record == null ? null : new Stage(Framework, record);
            }
            set
            {
                Set("STAGEID", value == null ? (object)null : value.ID);
            }
        }

        public ContactList GetContacts(SortCriteria[] sortCriteria) { return Own<ContactList, Contact>("contacts", "contact").Sorted(sortCriteria); }
        public CompanyList GetCompanies(SortCriteria[] sortCriteria) { return Own<CompanyList, Company>("companies", "company").Sorted(sortCriteria); }
        public GroupList GetGroups(SortCriteria[] sortCriteria) { return Own<GroupList, Group>("groups", "group").Sorted(sortCriteria); }

        public ContactList ContactList { get { return GetContacts(null); } set { SetOwn("contacts", value); } }

        /// <summary>The links are set to exactly the given ids (and stored when the opportunity updates).</summary>
        public void UpdateContacts(Guid[] ids, object options) { SetLinkIds("contacts", ids); }
        public void UpdateContacts(Contact[] contacts, object options) { SetLinkIds("contacts", contacts.Select(c => c.ID).ToArray()); }
        public void UpdateCompanies(Guid[] ids, object options) { SetLinkIds("companies", ids); }
        public void UpdateGroups(Guid[] ids, object options) { SetLinkIds("groups", ids); }

        public CompanyList GetAssociatedCompanies(CompanyManager manager) { return GetCompanies(null); }
        public GroupList GetAssociatedGroups(GroupManager manager) { return GetGroups(null); }
        public void SetAssociatedCompanies(CompanyList companies) { SetOwn("companies", companies); }
        public void SetAssociatedGroups(GroupList groups) { SetOwn("groups", groups); }

        private void SetLinkIds(string linkName, Guid[] ids)
        {
            List<Guid> links = Record.GetLinks(linkName);
            links.Clear();
            if (ids != null) links.AddRange(ids.Distinct());
            if (!IsNew) Database.Put(Record);
        }

        public Act.Framework.Notes.NoteList GetNotes() { return Holders<Act.Framework.Notes.NoteList, Act.Framework.Notes.Note>("note", "opportunities"); }
        public Act.Framework.Histories.HistoryList GetHistories() { return Holders<Act.Framework.Histories.HistoryList, Act.Framework.Histories.History>("history", "opportunities"); }
        public Act.Framework.Activities.ActivityList GetActivities() { return Holders<Act.Framework.Activities.ActivityList, Act.Framework.Activities.Activity>("activity", "opportunities"); }

        /// <summary>The histories about the opportunity that carry an attached document.</summary>
        public Act.Framework.Histories.HistoryList GetDocuments()
        {
            Act.Framework.Histories.HistoryList documents = GetHistories();
            documents.RemoveAll(h => string.IsNullOrEmpty(h.AttachmentFileName));
            return documents;
        }

        /// <summary>The product lines of the opportunity.</summary>
        public CustomEntityList<OpportunityProduct> GetProducts(SortCriteria[] sortCriteria)
        {
            return Framework.ListOf<CustomEntityList<OpportunityProduct>, OpportunityProduct>(Database.Records("opportunityproduct").Where(r => ID.Equals(r["TBL_OPPORTUNITY_PRODUCT.OPPORTUNITYID"]))).Sorted(sortCriteria);
        }

        public void RemoveProducts(OpportunityProduct[] products) { RemoveProducts(ID, products); }

        public void RemoveProducts(Guid opportunityId, OpportunityProduct[] products)
        {
            foreach (OpportunityProduct product in products)
                if (opportunityId.Equals(product.OpportunityID))
                    Database.Remove("opportunityproduct", product.ID);
        }

        /// <summary>Stores the opportunity with its product total (the sum of its lines' adjusted price times quantity).</summary>
        public override void Update()
        {
            Set("TOTAL", GetProducts(null).Sum(p => p.DiscountPrice * p.Quantity));
            base.Update();
        }
    }

    public partial class OpportunityList : EntityList<Opportunity>
    {
    }

    public partial class OpportunityManager : EntityManager<Opportunity, OpportunityList>
    {
        internal OpportunityManager(ActFramework framework) : base(framework, "opportunity") { }

        public Opportunity CreateOpportunity()
        {
            Opportunity opportunity = Create();
            opportunity.OpenDate = DateTime.Now;
            opportunity.Status = OpportunityStatus.Open;
            opportunity.Stage = new StageManager(Framework).Processes.Take(1).SelectMany(p => p.Stages).FirstOrDefault();
            return opportunity;
        }

        /// <summary>A new opportunity with its name, stage, probability, reason, total, estimated close date and privacy.</summary>
        public Opportunity CreateOpportunity(string name, Stage stage, int probability, object reason, decimal total, DateTime estimatedCloseDate, bool isPrivate)
        {
            Opportunity opportunity = CreateOpportunity();
            opportunity.Name = name;
            opportunity.Stage = stage;
            opportunity.Probability = probability;
            opportunity.Reason = reason;
            opportunity.EstimatedCloseDate = estimatedCloseDate;
            opportunity.Record["TBL_OPPORTUNITY.ISPRIVATE"] = isPrivate;
            return opportunity;
        }

        public void DeleteOpportunity(Opportunity opportunity) { Delete(opportunity); }

        public void DeleteMutableEntity(MutableEntity entity) { Framework.Database.Remove(Kind, entity.ID); }

        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria) { return GetAll(sortCriteria); }

        public OpportunityList GetOpportunitiesByID(SortCriteria[] sortCriteria, Guid[] ids) { return GetByID(sortCriteria, ids); }

        /// <summary>The opportunities with the ids (all with no ids).</summary>
        public OpportunityList GetOpportunities(Guid[] ids, SortCriteria[] sortCriteria, object filter = null) { return ids == null ? GetAll(sortCriteria) : GetByID(sortCriteria, ids); }

        /// <summary>The opportunities that hold the contact.</summary>
        public OpportunityList GetContactOpportunities(SortCriteria[] sortCriteria, Contact contact, bool includePrivate)
        {
            return ListOf(Framework.Database.Records(Kind).Where(r => r.Links.ContainsKey("contacts") && r.Links["contacts"].Contains(contact.ID))).Sorted(sortCriteria);
        }
    }

    /// <summary>A sales process: a name and its stages.</summary>
    public partial class Process
    {
        private readonly ActFramework _framework;
        private readonly ActRecord _record;

        internal Process(ActFramework framework, ActRecord record)
        {
            _framework = framework;
            _record = record;
        }

        public Guid ID { get { return _record.Id; } }
        public string Name { get { return (string)_record["TBL_PROCESS.NAME"]; } set { _record["TBL_PROCESS.NAME"] = value; } }

        public Stage[] Stages
        {
            get { return _framework.Database.Records("stage").Where(r => ID.Equals(r["TBL_STAGE.PROCESSID"])).Select(r => new Stage(_framework, r)).ToArray(); }
        }
    }

    /// <summary>A stage of a sales process.</summary>
    public partial class Stage
    {
        private readonly ActFramework _framework;
        private readonly ActRecord _record;

        internal Stage(ActFramework framework, ActRecord record)
        {
            _framework = framework;
            _record = record;
        }

        public Guid ID { get { return _record.Id; } }
        public string Name { get { return (string)_record["TBL_STAGE.NAME"]; } set { _record["TBL_STAGE.NAME"] = value; } }

        public Process Process
        {
            get
            {
                object processId = _record["TBL_STAGE.PROCESSID"];
                ActRecord process = processId is Guid ? _framework.Database.Find("process", (Guid)processId) : null;
                return process == null ? null : new Process(_framework, process);
            }
        }
    }

    /// <summary>The sales processes of the database.</summary>
    public partial class StageManager
    {
        private readonly ActFramework _framework;

        public StageManager(ActFramework framework)
        {
            _framework = framework;
        }

        public Process[] Processes
        {
            get { return _framework.Database.Records("process").Select(r => new Process(_framework, r)).ToArray(); }
        }
    }

    /// <summary>A product of the catalogue.</summary>
    public partial class Product : MutableEntity
    {
        internal Product(ActFramework framework, ActRecord record) : base(framework, record) { }

        // A catalogue product is stored as soon as one of its values changes.
        public string Name { get { return Get<string>("NAME"); } set { Set("NAME", value); Store(); } }
        public string ItemNumber { get { return Get<string>("ITEMNUMBER"); } set { Set("ITEMNUMBER", value); Store(); } }
        public decimal Price { get { return Get<decimal>("PRICE"); } set { Set("PRICE", value); Store(); } }
        public decimal Cost { get { return Get<decimal>("COST"); } set { Set("COST", value); Store(); } }

        private void Store()
        {
            if (!IsNew) Update();
        }
    }

    public partial class ProductList : EntityList<Product>
    {
    }

    public partial class ProductManager : EntityManager<Product, ProductList>
    {
        internal ProductManager(ActFramework framework) : base(framework, "product") { }

        private OpportunityProductManager _opportunityProductManager;

        public OpportunityProductManager OpportunityProductManager
        {
            get { return _opportunityProductManager ?? (_opportunityProductManager = new OpportunityProductManager(Framework)); }
        }

        /// <summary>Adds a product to the catalogue (stored at once).</summary>
        public Product CreateProduct(string name, string itemNumber, decimal price, decimal cost)
        {
            Product product = Create();
            product.Name = name;
            product.ItemNumber = itemNumber;
            product.Price = price;
            product.Cost = cost;
            product.Update();
            return product;
        }

        public void DeleteProducts(Product[] products)
        {
            foreach (Product product in products) Delete(product);
        }

        public ProductList GetProducts(SortCriteria[] sortCriteria) { return GetAll(sortCriteria); }

        public ProductList GetProductsByID(SortCriteria[] sortCriteria, Guid[] ids) { return GetByID(sortCriteria, ids); }
    }

    /// <summary>A product line of an opportunity.</summary>
    public partial class OpportunityProduct : CustomEntity
    {
        internal OpportunityProduct(ActFramework framework, ActRecord record) : base(framework, record) { }

        public string Name { get { return Get<string>("NAME"); } set { Set("NAME", value); } }
        public string ItemNumber { get { return Get<string>("ITEMNUMBER"); } set { Set("ITEMNUMBER", value); } }
        public decimal Price { get { return Get<decimal>("PRICE"); } set { Set("PRICE", value); } }
        public decimal Cost { get { return Get<decimal>("COST"); } set { Set("COST", value); } }
        public decimal Quantity { get { return Get<decimal>("QUANTITY"); } set { Set("QUANTITY", value); } }
        public decimal Discount { get { return Get<decimal>("DISCOUNT"); } set { Set("DISCOUNT", value); } }
        public decimal DiscountPrice { get { return Get<decimal>("DISCOUNTPRICE"); } set { Set("DISCOUNTPRICE", value); } }
        public Guid OpportunityID { get { return Get<Guid>("OPPORTUNITYID"); } set { Set("OPPORTUNITYID", value); } }
        public Guid ProductID { get { return Get<Guid>("PRODUCTID"); } set { Set("PRODUCTID", value); } }
    }

    /// <summary>The manager of opportunity product lines.</summary>
    public partial class OpportunityProductManager : CustomEntityManager<OpportunityProduct>
    {
        internal OpportunityProductManager(ActFramework framework) : base(framework, "opportunityproduct") { }
    }
}

namespace Act.Framework.CustomEntities
{
    /// <summary>An entity of a secondary record kind (such as opportunity product lines).</summary>
    public abstract partial class CustomEntity : MutableEntity
    {
        protected CustomEntity(ActFramework framework, ActRecord record) : base(framework, record) { }
    }

    public partial class CustomEntityList<T> : EntityList<T> where T : CustomEntity
    {
    }

    public abstract partial class CustomEntityManager<T> : EntityManager<T, CustomEntityList<T>> where T : CustomEntity
    {
        protected CustomEntityManager(ActFramework framework, string kind) : base(framework, kind) { }

        public T CreateCustomEntity() { return Create(); }

        public CustomEntityList<T> GetEntities(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return ids == null ? GetAll(sortCriteria) : GetByID(sortCriteria, ids);
        }
    }
}
