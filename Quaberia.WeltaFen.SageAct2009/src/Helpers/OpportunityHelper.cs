/*
 * Fills an ACT opportunity from a sales order. It resolves status and stage names, normalises item
 * prices, finds or creates products and adds them as lines, copies custom fields by label, and
 * assigns the manager. In SetProducts each item flows through UpdateItemPrice, which mutates it,
 * then through decimal conversion and GetProduct before AddProduct. The first failing item stops
 * the loop after recording an error on that item, and items added before it remain on the
 * opportunity.
 */
using System;
using Act.Framework;
using Act.Framework.Opportunities;
using Product = Act.Framework.Opportunities.Product;
using Act.Shared.Collections;
using WeltaFen.Objects;
using WeltaFen.SageAct2009.Extensions;

namespace WeltaFen.SageAct2009.Helpers
{
    public static class OpportunityHelper
    {
        

        /// <summary>
        /// Status names match case-sensitively; any other string, null included, falls to the
        /// default branch and throws.
        /// </summary>
        public static OpportunityStatus GetStatus(string statusName, ActFramework eng)
        {
            switch (statusName)
            {
                case "Inactive": return OpportunityStatus.Inactive;
                case "Lost": return OpportunityStatus.Lost;
                case "Open": return OpportunityStatus.Open;
                case "Won": return OpportunityStatus.Won;
                default: throw new System.Exception($"Status not found: {statusName}");
            }
        }

       
        /// <summary>
        /// Returns the first stage of the first process in StageManager order, and throws when
        /// there is no process or the first process has no stages.
        /// </summary>
        public static Stage GetStage(ActFramework eng)
        {
            StageManager mgr = new StageManager(eng);
            var processes = mgr.Processes;
            if (processes.Length > 0 && processes[0].Stages.Length > 0)
            {
                return processes[0].Stages[0];
            }
            else
            {
                throw new Exception("No processes / stages setup in ACT!");
            }
        }


        /// <summary>
        /// Every process with a matching name is searched in order; an unmatched process name also
        /// ends in the "Stage not found" exception.
        /// </summary>
        public static Stage GetStage(string processName, string stageName, ActFramework eng)
        {
            StageManager mgr = new StageManager(eng);
            var processes = mgr.Processes;
            foreach (var process in processes)
            {
                if (process.Name == processName)
                {
                    foreach (var stage in process.Stages)
                    {
                        if (stage.Name == stageName)
                        {
                            return stage;
                        }
                    }
                }
            }

            throw new System.Exception($"Stage not found: {stageName}");
        }

        public static void UpdateItemPrice(bool vatInclusive, Item quaberiaItem) 
        {

            // The discount is held aside and both discount fields are cleared while the price is
            // recomputed. The percentage is restored below, and a missing one comes back as 0.
            double discountPercentage = quaberiaItem.UnitDiscountPercentage.GetValueOrDefault();
            quaberiaItem.UnitDiscountPercentage = null; 
            
            quaberiaItem.UnitDiscountAmount = null;

            double? nullable;
            if (vatInclusive)
            {
                quaberiaItem.CalculateNetPrice();
                nullable = quaberiaItem.UnitPrice;
                var unitPrice = nullable.GetValueOrDefault();
                nullable = quaberiaItem.QtyOrdered;
                var qtyOrdered = nullable.GetValueOrDefault();
                // Multiplying gives a line total, e.g. 10 × 3 = 30, which the division below turns
                // back into 10 per unit. A quantity of 0 or less keeps the unit price as is.
                quaberiaItem.UnitPrice = qtyOrdered > 0.0 ? unitPrice * qtyOrdered : unitPrice;
            }
            else
            {
                // Exclusive path: the gross line total is TotalNet + TotalTax, e.g. 100 + 20 =
                // 120; it becomes null if either part is missing.
                nullable = quaberiaItem.TotalNet;
                var totalTax = quaberiaItem.TotalTax;
                double? grossTotal;
                if (!nullable.HasValue | !totalTax.HasValue) {
                   grossTotal = null;
                }
                else 
                {
                    grossTotal = new double?(nullable.GetValueOrDefault() + totalTax.GetValueOrDefault());
                }
                quaberiaItem.UnitPrice = grossTotal;
            }
            quaberiaItem.UnitDiscountPercentage = new double?(discountPercentage);
            nullable = quaberiaItem.QtyOrdered;
            // Only a positive quantity divides, e.g. 120 / 4 = 30 per unit. A null or non-positive
            // quantity leaves the line total as the unit price.
            if (nullable.GetValueOrDefault() > 0.0 & nullable.HasValue)
            {
                nullable = quaberiaItem.UnitPrice;
                var qtyOrdered = quaberiaItem.QtyOrdered;
                double? unitPrice;
                if (!nullable.HasValue | !qtyOrdered.HasValue)
                {
                    unitPrice = null;
                }
                else
                {
                    unitPrice = new double?(nullable.GetValueOrDefault() / qtyOrdered.GetValueOrDefault());
                }

                quaberiaItem.UnitPrice = unitPrice;
            }
        }

        public static void SetProducts(Opportunity opportunity, Objects.SalesOrder salesOrder, ActFramework eng,
            bool PricesIncludeTax, bool autoCreateProducts)
        {
            foreach (Item salesOrderItem in salesOrder.SalesOrderItems)
            {
                try
                {
                    // Prices count as tax-inclusive when the order says so, or when VatInclusive
                    // is unset and PricesIncludeTax is true. An explicit false on the order
                    // overrides the flag.
                    UpdateItemPrice(salesOrder.VatInclusive.HasValue && salesOrder.VatInclusive.Value ||
                                            PricesIncludeTax && !salesOrder.VatInclusive.HasValue, salesOrderItem);
                    // Convert.ToDecimal turns a null quantity, discount or price into 0.
                    decimal qtyOrdered = Convert.ToDecimal(salesOrderItem.QtyOrdered);
                    decimal discountPercentage = Convert.ToDecimal(salesOrderItem.UnitDiscountPercentage);
                    decimal unitPrice = Convert.ToDecimal(salesOrderItem.UnitPrice);
                    var product = GetProduct(eng, salesOrderItem, autoCreateProducts);
                    // Name, item number and cost come from the ACT product; price, quantity and
                    // discount come from the normalised item.
                    opportunity.AddProduct(product.Name, product.ItemNumber, product.Cost, unitPrice, qtyOrdered, discountPercentage);
                }
                catch (Exception ex)
                {
                    // The error is recorded on the item itself before rethrowing, so the caller
                    // can see which line failed.
                    salesOrderItem.Errors.Add(
                        new Error("Import Error",
                            $"An error occurred while attempting to add the product to the opportunity : {ex.Message}"));
                    throw new Exception($"An error occurred while adding products to the opportunity", ex);
                }
            }
        }

        /// <summary>
        /// Matches on Name only, without breaking, so the last product with that name wins. A
        /// missing product is created only when autoCreateProducts is true and throws otherwise.
        /// </summary>
        private static Product GetProduct(ActFramework eng,
            Objects.Item item, bool autoCreateProducts)
        {
            ProductList products = eng.Products.GetProducts((SortCriteria[])null);
            Product product = null;
            foreach (Product p in products)
            {
                if (p.Name == item.Name)
                {
                    product = p;
                }
            }

            if (product == null)
            {
                if (autoCreateProducts)
                {
                    product = CreateProduct(eng, item);
                }
                else
                {
                    throw new Exception(
                        $"Could not find product with item number '{(item.Sku ?? string.Empty)}' or name '{(item.Name ?? string.Empty)}' in ACT! products and the Auto Create Product is currently turned off");
                }
            }

            return product;
        }
        
        /// <summary>
        /// A null or whitespace name throws. A null Sku becomes an empty string, and a null
        /// UnitPrice gives a price of 0. When called from SetProducts the price is already
        /// per-unit.
        /// </summary>
        public static Product CreateProduct(ActFramework actFramework, Objects.Item quaberiaItem)
        {
            Product product = null;
            if (!string.IsNullOrWhiteSpace(quaberiaItem.Name))
            {
                product = actFramework.Products.CreateProduct(quaberiaItem.Name, quaberiaItem.Sku ?? string.Empty,
                    Convert.ToDecimal(quaberiaItem.UnitPrice), 0);
            }
            else
            {
                throw new Exception($"Cannot create a product with an empty name");
            }
            return product;
        }

        /// <summary>
        /// A label's index in GetUserFieldLabels is the field index passed to SetOpportunityField.
        /// Matching is case-sensitive, every matching label is set, and custom fields with no
        /// matching label are skipped.
        /// </summary>
        public static void SetFields(Opportunity opportunity, Objects.SalesOrder salesOrder, ActFramework eng)
        {
            string[] userFieldLabels = eng.Opportunities.GetUserFieldLabels();
            foreach (CustomField customField in salesOrder.CustomFields)
            {
                for (int i = 0; i < userFieldLabels.Length; i++)
                {
                    if (customField.Name == userFieldLabels[i])
                    {
                        opportunity.SetOpportunityField(i, customField.Value);
                    }
                }
            }
        }

        /// <summary>
        /// A null opportunity or null user makes this a no-op; the ref parameter is never
        /// reassigned.
        /// </summary>
        public static void SetRecordManager(ref Opportunity opportunity, Act.Framework.Users.User user,
            ActFramework eng)
        {
            if (opportunity != null && user != null)
            {
                opportunity.SetManager(user, eng);
            }
        }

        
    }
}
