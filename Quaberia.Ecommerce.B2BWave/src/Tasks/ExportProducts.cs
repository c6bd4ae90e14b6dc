/*
 * Exports B2B Wave products, turning each optional filter setting that has a value into one query
 * parameter for products.json. Parameters starts from the base class's parameters and adds only
 * the filters that are set, so every chosen filter is sent in the same request. Code and name
 * filters take their match type from an operator setting, while category and status always match
 * exactly and description always matches by containment.
 */
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.B2BWave.Objects;
using Quaberia.Core.Objects;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
    [System.Serializable]
    [Task("Export Products", "Workflow")]
    [HelpLink("b2b-wave/export-products.html")]
    public class ExportProducts : B2BWaveBaseExportTask<Product>
    {
		#region [ Properties ]

        [Category("Filter Settings")]
        [DisplayName("Category ID")]
        [Description("Optionally filter the export from B2B wave by product category id. This has to be an exact match (eq).")]
        public QuaberiaObject ProductCategoryID { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Code")]
        [Description("Optionally filter the export from B2B wave by product code")]
        public QuaberiaObject ProductCode { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Code Operator")]
        [Description("Optionally filter the export from B2B wave by product code")]
        public OperatorEnum ProductCodeOperator { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Description")]
        [Description("Optionally filter the export from B2B wave by product description. This has to be a wildcard match (cont).")]
        public QuaberiaObject ProductDescription { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Name")]
        [Description("Optionally filter the export from B2B wave by product name")]
        public QuaberiaObject ProductName { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Name Operator")]
        [Description("Either filter name for an exact match (eq) or a wildcard match (cont)")]
        public OperatorEnum ProductNameOperator { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Status")]
        [Description("Optionally filter the export from B2B wave by product status")]
        public QuaberiaObject ProductStatusID { get; set; }

        #endregion

        public ExportProducts() : base("products")
        {
            this.Name = "Export Products";
            this.ProductCategoryID = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.ProductCode = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.ProductCodeOperator = OperatorEnum.eq;
            this.ProductDescription = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.ProductName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.ProductNameOperator = OperatorEnum.eq;
            this.ProductStatusID = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override string Resource()
        {
            return "products.json";
        }

        protected override Dictionary<string, List<string>> Parameters()
        {
            // Keys added below must not already be in the base parameters, since Dictionary.Add
            // throws on a duplicate key.
            Dictionary<string, List<string>> parameters = base.Parameters();

            if (this.ProductCategoryID.HasValue)
            {
                parameters.Add("category_id_eq", new List<string> { (string)this.ProductCategoryID });
            }

            if (this.ProductCode.HasValue)
            {
                // Key is built from the operator's name: with ProductCodeOperator set to cont and
                // code "AB", the query sends code_cont=AB, a containment match; the default eq
                // sends code_eq=AB.
                string queryKey = "code_" + this.ProductCodeOperator.ToString();

                parameters.Add(queryKey, new List<string> { (string)this.ProductCode });
            }

            if (this.ProductDescription.HasValue)
            {
                // Description always uses cont, so any product whose description contains the
                // value matches.
                parameters.Add("description_cont", new List<string> { (string)this.ProductDescription });
            }

            if (this.ProductName.HasValue)
            {
                // Same scheme as the code filter: eq gives name_eq, cont gives name_cont.
                string queryKey = "name_" + this.ProductNameOperator.ToString();

                parameters.Add(queryKey, new List<string> { (string)this.ProductName });
            }

			if (this.ProductStatusID.HasValue)
			{
				parameters.Add("status_id_eq", new List<string> { (string)this.ProductStatusID });
			}

			return parameters;
        }
    }
}
