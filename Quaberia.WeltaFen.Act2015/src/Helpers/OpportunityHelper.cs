using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Opportunities;
using Product = Act.Framework.Opportunities.Product;
using Act.Framework.Users;
using System;
using System.Linq;
using WeltaFen.Objects;
using Quaberia.Core;

namespace WeltaFen.Act2015.Helpers
{
    public static class OpportunityHelper
    {
        public static OpportunityStatus GetStatus(string statusName, ActFramework eng)
        {
            // Matching is case sensitive, so "open" throws the same way as an unknown name.
            switch (statusName)
            {
                case "Inactive":
                    return Act.Framework.Opportunities.OpportunityStatus.Inactive;
                case "Lost":
                    return Act.Framework.Opportunities.OpportunityStatus.Lost;
                case "Open":
                    return Act.Framework.Opportunities.OpportunityStatus.Open;
                case "Won":
                    return Act.Framework.Opportunities.OpportunityStatus.Won;
                default:
                    throw new Exception(string.Format("Status not found: {0}", statusName));
            }
        }

        /// <summary>
        /// This overload always takes the first stage of the first process and throws when either
        /// list is empty.
        /// </summary>
        public static Stage GetStage(ActFramework eng)
        {
            StageManager manager = new StageManager(eng);
            Process[] processes = manager.Processes;
            if (processes.Length > 0)
            {
                if (processes[0].Stages.Length > 0)
                {
                    return processes[0].Stages[0];
                }
            }
            throw new Exception("No processes / stages setup in ACT!");
        }

        public static Stage GetStage(string processName, string stageName, ActFramework eng)
        {
            StageManager manager = new StageManager(eng);
            Process[] processes = manager.Processes;
            // Processes are searched in order and the first stage with the given name wins; a
            // stage of that name in another process is ignored.
            foreach (Process process in processes)
            {
                if (process.Name == processName)
                {
                    foreach (Stage stage in process.Stages)
                    {
                        if (stage.Name == stageName)
                        {
                            return stage;
                        }
                    }
                }
            }
            // The same exception is thrown whether the process or the stage is missing.
            throw new Exception(string.Format("Stage not found: {0}", stageName));
        }

        /// <summary>
        /// Updates the unit price of an item to ensure that the correct value is set
        /// in advance of applying a vat inclusive / vat exclusive price
        /// </summary>
        /// <param name="vatInclusive"></param>
        /// <param name="quaberiaItem"></param>
        public static void UpdateItemPrice(bool vatInclusive, Objects.Item quaberiaItem)
        {
            // Store the discount
            double discount = quaberiaItem.UnitDiscountPercentage ?? 0;

            // Clear out the unitdiscounts
            quaberiaItem.UnitDiscountPercentage = null;
            // Both discounts are cleared so the net and tax totals below are worked out without a
            // discount.
            quaberiaItem.UnitDiscountAmount = null;

            // For vat ex orders don't include the tax, however for vat inc orders
            // we need to include the tax as part of the value
            if (vatInclusive)
            {
                // Ensure that the total net and tax is populated before we use it below
                quaberiaItem.CalculateNetPrice();
                double amount = quaberiaItem.UnitPrice ?? 0;
                double qty = quaberiaItem.QtyOrdered ?? 0;
                // UnitPrice becomes the line total for now, for example 12.50 times 4 gives 50,
                // and is divided back below.
                quaberiaItem.UnitPrice = (qty > 0) ? amount * qty : amount;
            }
            else
            {
                // TotalNet and TotalTax are read here without a CalculateNetPrice call in this
                // branch.
                quaberiaItem.UnitPrice = (quaberiaItem.TotalNet + quaberiaItem.TotalTax);
            }

            // Update the discount
            quaberiaItem.UnitDiscountPercentage = discount;

            // Update the unit price so that we have the unit value rather than the value for
            // the whole order
            if (quaberiaItem.QtyOrdered > 0)
            {
                // Dividing by quantity turns the line total back into a per-unit value, for
                // example 60 over 4 gives 15; with zero quantity the total stays as the price.
                quaberiaItem.UnitPrice = (quaberiaItem.UnitPrice / quaberiaItem.QtyOrdered);
            }
        }

        /// <summary>
        /// Creates an ACT! product and assigns quantities, prices and discounts
        /// </summary>
        public static void SetProducts(Opportunity opportunity, SalesOrder salesOrder,
            ActFramework eng, bool PricesIncludeTax, bool autoCreateProducts)
        {
            // Items are handled in order and the first failure stops the loop, so products already
            // added stay on the opportunity.
            for (int i = 0; i < salesOrder.SalesOrderItems.Count; i++)
            {
                Item item = salesOrder.SalesOrderItems[i];
                try
                {
                    // Update the item pricing
                    UpdateItemPrice((salesOrder.VatInclusive.HasValue && salesOrder.VatInclusive.Value) || 
                        (PricesIncludeTax && !salesOrder.VatInclusive.HasValue), item);

                    // Product info
                    decimal qty = System.Convert.ToDecimal(item.QtyOrdered);
                    // UnitDiscountPercentage was reset to the saved discount, so a null discount
                    // arrives here as zero.
                    decimal discount = System.Convert.ToDecimal(item.UnitDiscountPercentage);
                    decimal price = System.Convert.ToDecimal(item.UnitPrice);

                    // Get the product from ACT!
                    Product product = GetProduct(eng, item, autoCreateProducts);

                    // Add the product to the opportunity
                    OpportunityProduct oProduct = eng.Products.OpportunityProductManager.CreateCustomEntity();
                    oProduct.Name = item.Name;
                    oProduct.ItemNumber = product.ItemNumber;
                    oProduct.Quantity = qty;
                    // Cost always comes from the ACT! product, while the price comes from the
                    // order item.
                    oProduct.Cost = product.Cost;
                    oProduct.Price = price;
                    oProduct.Discount = discount;
                    oProduct.SetOpportunities(eng.Opportunities.GetOpportunityAsOpportunityList(opportunity));
                    oProduct.Update();
                }
                catch (Exception ex)
                {
                    // The error is recorded on the item before the exception is rethrown, so the
                    // item still shows why it failed.
                    item.Errors.Add(new Error("Import Error", string.Format("An error occurred while attempting to add the product to the opportunity : {0}", ex.Message)));
                    throw new Exception(string.Format("An error occurred while adding products to the opportunity"), ex);
                }
            }
        }

        /// <summary>
        /// Gets the actual TBL_PRODUCT that the imported item maps to
        /// </summary>
        /// <param name="eng"></param>
        /// <param name="item"></param>
        /// <param name="autoCreateProducts"></param>
        /// <returns></returns>
        private static Product GetProduct(ActFramework eng, Objects.Item item, bool autoCreateProducts)
        {
            // Start with the ExternalProductId (ItemNumber)
            Product prod = null;
            // SKU is tried first, then the name, so a SKU match takes priority over a product with
            // the same name.
            prod = eng.Products.GetProductByItemNumber(item.Sku);

            // Failing that try by matching name
            if (prod == null)
            {
                prod = eng.Products.GetProductByName(item.Name);
            }

            // Failing that if we are set to autocreate products, forge a link between the item
            // and the new product ourselves
            if (prod == null)
            {
                if (autoCreateProducts)
                {
                    // A created product takes the item's UnitPrice, which has already been
                    // converted to a per-unit value.
                    prod = CreateProduct(eng, item);
                }
                else
                {
                    throw new Exception(
                        string.Format("Could not find product with item number '{0}' or name '{1}' in ACT! products and the Auto Create Product is currently turned off",
                            item.Sku ?? string.Empty,
                            item.Name ?? string.Empty
                        )
                    );
                }
            }
            return prod;
        }

        /// <summary>
        /// Creates the ACT! product from the order item
        /// </summary>
        /// <returns></returns>
        public static Product CreateProduct(ActFramework actFramework, Objects.Item quaberiaItem)
        {
            Product actProduct = null;

            if (!string.IsNullOrWhiteSpace(quaberiaItem.Name))
            {
                // A null SKU is stored as an empty item number and the cost is always zero.
                actProduct = actFramework.Products.CreateProduct(quaberiaItem.Name, quaberiaItem.Sku ?? string.Empty,
                    System.Convert.ToDecimal(quaberiaItem.UnitPrice), decimal.Zero
                );
            }
            else
            {
                throw new Exception(string.Format("Cannot create a product with an empty name"));
            }
            return actProduct;
        }

        /// <summary>
        /// Sets the fields
        /// </summary>
        public static void SetFields(Opportunity opportunity, SalesOrder salesOrder, ActFramework eng)
        {
            foreach (CustomField field in salesOrder.CustomFields)
            {
                try
                {
                    // With no display name match, the custom field name is used as the column
                    // name.
                    string fieldName = string.Format("TBL_OPPORTUNITY.{0}", field.Name);

                    foreach (Act.Framework.ComponentModel.DBFieldDescriptor dbfd in eng.Opportunities.GetFieldDescriptors())
                    {
                        // A display name match replaces the default column name with that field's
                        // real column.
                        if (dbfd.DisplayName.ToString() == field.Name)
                        {
                            fieldName = string.Format("TBL_OPPORTUNITY.{0}", dbfd.ColumnName);
                            break;
                        }
                    }
                    // Lookup the field descriptor
                    Act.Framework.MutableEntities.MutableEntityFieldDescriptor fieldDescriptor = eng.Opportunities.GetFieldDescriptor(fieldName, true);

                    // Values are parsed by the column's type, so a value that fails to parse
                    // throws and is caught below.
                    switch (fieldDescriptor.PropertyType.Name)
                    {
                        case "DateTime":
                            opportunity.OpportunityFields[fieldName, true] = DateTime.Parse(field.Value);
                            break;
                        case "Decimal":
                            opportunity.OpportunityFields[fieldName, true] = decimal.Parse(field.Value);
                            break;
                        case "Boolean":
                            opportunity.OpportunityFields[fieldName, true] = bool.Parse(field.Value);
                            break;
                        default:
                            opportunity.OpportunityFields[fieldName, true] = field.Value;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A field that fails is logged and skipped; the rest are still set and nothing
                    // is rethrown.
                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(ex);
                    }
                }
            }
        }


        /// <summary>
        /// Sets the record manager of the opportunity to the specified user
        /// </summary>
        /// <param name="user"></param>
        public static void SetRecordManager(ref Opportunity opportunity, User user, ActFramework eng)
        {
            // A null opportunity or user leaves the record manager unchanged without any error.
            if (opportunity != null && user != null)
            {
                opportunity.SetRecordManager(user);
            }
        }
    }
}
