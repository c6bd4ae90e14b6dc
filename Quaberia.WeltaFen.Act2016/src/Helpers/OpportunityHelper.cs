/*
 * Fills ACT! opportunities from sales order data by resolving status and sales stage, adding each
 * order item as an opportunity product, copying custom fields and setting the record manager.
 * SetProducts drives the per-item path: UpdateItemPrice rewrites the item's price in place,
 * GetProduct finds or creates the ACT! product, and an opportunity product linked to the
 * opportunity is saved. Product failures stop the import and are rethrown, while custom field
 * failures are only logged and skipped.
 */
using Act.Framework;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using Act.Framework.Opportunities;
using Product = Act.Framework.Opportunities.Product;
using Act.Framework.Users;
using System;
using System.ComponentModel;
using WeltaFen.Objects;

namespace WeltaFen.Act2016.Helpers
{
    public static class OpportunityHelper
    {
        /// <summary>
        /// Only exact, case-sensitive status names match. Anything else, including null or "open",
        /// throws.
        /// </summary>
        public static OpportunityStatus GetStatus(string statusName, ActFramework eng)
        {
            switch (statusName)
            {
                case "Inactive":
                    return OpportunityStatus.Inactive;
                case "Lost":
                    return OpportunityStatus.Lost;
                case "Open":
                    return OpportunityStatus.Open;
                case "Won":
                    return OpportunityStatus.Won;
                default:
                    throw new Exception(string.Format("Status not found: {0}", statusName));
            }
        }

        /// <summary>
        /// Takes the first stage of the first sales process ACT! returns. It throws if there is no
        /// process or if that first process has no stages; later processes are not tried.
        /// </summary>
        public static Stage GetStage(ActFramework eng)
        {
            var mgr = new StageManager(eng);
            var processes = mgr.Processes;
            if (processes.Length > 0)
            {
                var process = processes[0];
                if (process.Stages.Length > 0)
                {
                    return process.Stages[0];
                }
            }
            throw new Exception("No processes / stages setup in ACT!");
        }

        /// <summary>
        /// Every process with a matching name is searched, so when two processes share a name the
        /// first matching stage in either one is returned. It throws when no stage matches, even if
        /// the process itself exists.
        /// </summary>
        public static Stage GetStage(string processName, string stageName, ActFramework eng)
        {
            var mgr = new StageManager(eng);
            foreach (var process in mgr.Processes)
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
            throw new Exception(string.Format("Stage not found: {0}", stageName));
        }

        /// <summary>
        /// Rewrites the item's UnitPrice in place to a per-unit price that includes tax. The
        /// discount percentage is held aside and both discount fields are nulled while the price is
        /// worked out. Afterwards the percentage is restored and the amount is left null.
        /// </summary>
        public static void UpdateItemPrice(bool vatInclusive, Item quaberiaItem)
        {
            var unitDiscountPercentage = quaberiaItem.UnitDiscountPercentage ?? 0f;
            quaberiaItem.UnitDiscountPercentage = null;
            quaberiaItem.UnitDiscountAmount = null;
            // Price with tax
            if (vatInclusive)
            {
                quaberiaItem.CalculateNetPrice();
                var unitPrice = quaberiaItem.UnitPrice ?? 0f;
                var qtyOrdered = quaberiaItem.QtyOrdered ?? 0f;
                // Scales the price to a line total so the shared division below brings it back:
                // UnitPrice 10 with QtyOrdered 3 becomes 30, then 10 again. With no quantity, or a
                // quantity of zero, the price stays per unit.
                quaberiaItem.UnitPrice = qtyOrdered > 0f ? unitPrice * qtyOrdered : unitPrice;
            }
            // Price without tax
            else
            {
                // UK price doesn't include tax, so we'll need to add this because ACT is US centric
                quaberiaItem.UnitPrice = quaberiaItem.TotalNet + quaberiaItem.TotalTax;
            }
            // Restores the saved percentage; an item that had none now holds 0 instead of null.
            quaberiaItem.UnitDiscountPercentage = unitDiscountPercentage;

            // Divide by quantity to get individual unit price to be consistent with other imports
            if (quaberiaItem.QtyOrdered > 0f)
            {
                // A null or zero quantity skips this step because the lifted comparison is false.
                // On the tax-exclusive path, TotalNet 30 plus TotalTax 6 over quantity 3 gives 12.
                quaberiaItem.UnitPrice = quaberiaItem.UnitPrice / quaberiaItem.QtyOrdered;
            }
        }

        /// <summary>
        /// Prices are treated as tax-inclusive when the order says so, or when the order leaves
        /// VatInclusive unset and PricesIncludeTax is true; an explicit false on the order
        /// overrides PricesIncludeTax. Items are processed in order and each is saved before the
        /// next, so a failure leaves earlier items attached to the opportunity and skips the rest.
        /// </summary>
        public static void SetProducts(Opportunity opportunity, SalesOrder salesOrder, ActFramework eng, bool PricesIncludeTax, bool autoCreateProducts)
        {
            for (var i = 0; i < salesOrder.SalesOrderItems.Count; i++)
            {
                var quaberiaItem = salesOrder.SalesOrderItems[i];
                try
                {
                    UpdateItemPrice((salesOrder.VatInclusive.HasValue && salesOrder.VatInclusive.Value) ||
                        (PricesIncludeTax && !salesOrder.VatInclusive.HasValue), quaberiaItem);
                    // The nullable floats reach Convert.ToDecimal boxed, so a null quantity,
                    // discount or price becomes 0.
                    var quantity = Convert.ToDecimal(quaberiaItem.QtyOrdered);
                    var discount = Convert.ToDecimal(quaberiaItem.UnitDiscountPercentage);
                    var price = Convert.ToDecimal(quaberiaItem.UnitPrice);

                    // lookup / auto create product
                    var product = GetProduct(eng, quaberiaItem, autoCreateProducts);

                    // create an opportunity product mapped to the product
                    var oProduct = eng.Products.OpportunityProductManager.CreateCustomEntity();
                    oProduct.Name = quaberiaItem.Name;
                    oProduct.ItemNumber = product.ItemNumber;
                    oProduct.Quantity = quantity;
                    // Cost comes from the matched ACT! product, while price, quantity and discount
                    // come from the order item.
                    oProduct.Cost = product.Cost;
                    oProduct.Price = price;
                    oProduct.Discount = discount;

                    // insert item into opportunity
                    oProduct.SetOpportunities(eng.Opportunities.GetOpportunityAsOpportunityList(opportunity));
                    oProduct.Update();
                }
                catch (Exception ex)
                {
                    // The error is recorded on the item before rethrowing, so the item keeps the
                    // reason even though the whole call fails.
                    quaberiaItem.Errors.Add(new Error("Import Error", string.Format("An error occurred while attempting to add the product to the opportunity : {0}", ex.Message)));
                    throw new Exception(string.Format("An error occurred while adding products to the opportunity"), ex);
                }
            }
        }

        /// <summary>
        /// Looks up by Sku first, then by name. A product is created only when both lookups miss
        /// and autoCreateProducts is set; otherwise the method throws and names both keys, with
        /// nulls shown as empty.
        /// </summary>
        private static Product GetProduct(ActFramework eng, WeltaFen.Objects.Item item, bool autoCreateProducts)
        {
            Product product = null;
            //lookup by itemnumber
            product = eng.Products.GetProductByItemNumber(item.Sku);
            //lookup by name
            if (product == null)
            {
                product = eng.Products.GetProductByName(item.Name);
            }
            // auto create
            if (product == null)
            {
                if (autoCreateProducts)
                {
                    product = CreateProduct(eng, item);
                }
                else
                {
                    throw new Exception(string.Format("Could not find product with item number '{0}' or name '{1}' in ACT! products and the Auto Create Product is currently turned off", item.Sku ?? string.Empty, item.Name ?? string.Empty));
                }
            }
            return product;
        }

        public static Product CreateProduct(ActFramework actFramework, Item quaberiaItem)
        {
            Product product = null;

            // Rejects null, empty or whitespace names. A null Sku becomes an empty item number,
            // and the price is the item's UnitPrice, which SetProducts has already reduced to a
            // per-unit price.
            if (!string.IsNullOrWhiteSpace(quaberiaItem.Name))
            {
                product = actFramework.Products.CreateProduct(quaberiaItem.Name, quaberiaItem.Sku ?? string.Empty, Convert.ToDecimal(quaberiaItem.UnitPrice), decimal.Zero);
            }
            else
            {
                throw new Exception(string.Format("Cannot create a product with an empty name"));
            }

            return product;
        }

        /// <summary>
        /// Each custom field is addressed as TBL_OPPORTUNITY plus the column name of the descriptor
        /// whose display name equals the field name, or plus the field name itself if no descriptor
        /// matches. The descriptor's property type decides how the string value is parsed; Int32
        /// and unlisted types receive the string unchanged. A failure on one field is logged when
        /// logging is available, and the loop moves on to the next field.
        /// </summary>
        public static void SetFields(Opportunity opportunity, SalesOrder salesOrder, ActFramework eng)
        {
            foreach (var field in salesOrder.CustomFields)
            {
                try
                {
                    var name = string.Format("TBL_OPPORTUNITY.{0}", field.Name);
                    foreach (var fieldDescriptor in eng.Opportunities.GetFieldDescriptors())
                    {
                        if (fieldDescriptor.DisplayName.ToString() == field.Name)
                        {
                            name = string.Format("TBL_OPPORTUNITY.{0}", fieldDescriptor.ColumnName);
                            break;
                        }
                    }

                    var type = ((PropertyDescriptor)eng.Opportunities.GetFieldDescriptor(name, true)).PropertyType;
                    switch (type.Name)
                    {
                        case "DateTime":
                            opportunity.OpportunityFields[name, true] = DateTime.Parse(field.Value);
                            break;
                        case "Decimal":
                            opportunity.OpportunityFields[name, true] = decimal.Parse(field.Value);
                            break;
                        case "Boolean":
                            opportunity.OpportunityFields[name, true] = bool.Parse(field.Value);
                            break;
                        default:
                            opportunity.OpportunityFields[name, true] = field.Value;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    if (Quaberia.Core.RunTime.CanLog)
                    {
                        Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(ex);
                    }
                }
            }
        }

        public static void SetRecordManager(ref Opportunity opportunity, User user, ActFramework eng)
        {
            // Does nothing when either the opportunity or the user is null.
            if (opportunity != null && user != null)
            {
                opportunity.SetRecordManager(user);
            }
        }
    }
}
