/*
 * Converts between the program's own opportunity-conversion, product and project types and the
 * same-named types in the OpportunityConversionApiService, ProductApiService and ProjectApiService
 * namespaces, in both directions. Each GetApi method builds a newly constructed service object
 * from a local one, each GetLocal method builds a local object from a service one, and both kinds
 * return null when given null. Nested data is passed to the mapper for its element type: products
 * pass bundle components to the component mappers, work plans pass phases to the phase mappers,
 * and phases pass child phases, tickets and summary info onward, recursing through the phase tree.
 * The local side holds collections as List<T>, while the service side mostly uses arrays, so each
 * direction switches between copying by Count and index and copying by Length and ToList.
 * Enum-typed fields move between each side's own enum type by handing their ToString() text to
 * GetEnumValue.
 */
using DorteRen.OpportunityConversionApiService;
using DorteRen.ProductApiService;
using DorteRen.ProjectApiService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorteRen
{
    internal partial class MappingHelper
    {
        #region "OpportunityToTicketConversion"

        /// <summary>
        /// Builds a new service-side ticket conversion from the local one. The opportunity id,
        /// ticket id, description and the three include-all flags are copied straight across. Each
        /// of the three id lists (notes, docs, products) is copied into a freshly sized array. A
        /// null local object yields null, so callers must check the result before sending it
        /// anywhere.
        /// </summary>
        internal OpportunityConversionApiService.OpportunityToTicketConversion GetApiOpportunityToTicketConversion(OpportunityToTicketConversion opportunityToTicketConversion, OpportunityConversionApiService.OpportunityToTicketConversion api2OpportunityToTicketConversion)
        {
            if (opportunityToTicketConversion == null)
            {
                return null;
            }

            OpportunityConversionApiService.OpportunityToTicketConversion api1OpportunityToTicketConversion = new OpportunityConversionApiService.OpportunityToTicketConversion();
            api1OpportunityToTicketConversion.OpportunityId = opportunityToTicketConversion.OpportunityId;
            api1OpportunityToTicketConversion.Description = opportunityToTicketConversion.Description;
            api1OpportunityToTicketConversion.TicketId = opportunityToTicketConversion.TicketId;
            api1OpportunityToTicketConversion.IncludeAllNotes = opportunityToTicketConversion.IncludeAllNotes;
            // An empty list is handled the same as a null one: IncludedNotes is not assigned at
            // all, so it keeps whatever the new service object starts with rather than becoming a
            // zero-length array.
            if (opportunityToTicketConversion.IncludedNotes != null && opportunityToTicketConversion.IncludedNotes.Count > 0)
            {
                // The array is sized from Count and filled index by index, so order is kept; for
                // example, the list [12, 7] becomes an int[2] holding 12 at index 0 and 7 at index
                // 1.
                api1OpportunityToTicketConversion.IncludedNotes = new int[opportunityToTicketConversion.IncludedNotes.Count];
                for (int i = 0; i < opportunityToTicketConversion.IncludedNotes.Count; i++)
                {
                    api1OpportunityToTicketConversion.IncludedNotes[i] = opportunityToTicketConversion.IncludedNotes[i];
                }
            }
            // The include-all flag and the explicit id list are copied independently, and neither
            // overrides the other here, so any rule for combining them lies with the receiver of
            // this object.
            api1OpportunityToTicketConversion.IncludeAllDocs = opportunityToTicketConversion.IncludeAllDocs;
            if (opportunityToTicketConversion.IncludedDocs != null && opportunityToTicketConversion.IncludedDocs.Count > 0)
            {
                // Doc ids use an int?[] rather than an int[] because the local IncludedDocs holds
                // nullable ints. Null entries therefore survive the copy; for example, [3, null]
                // becomes a two-slot array with null in slot 1.
                api1OpportunityToTicketConversion.IncludedDocs = new int?[opportunityToTicketConversion.IncludedDocs.Count];
                for (int i = 0; i < opportunityToTicketConversion.IncludedDocs.Count; i++)
                {
                    api1OpportunityToTicketConversion.IncludedDocs[i] = opportunityToTicketConversion.IncludedDocs[i];
                }
            }
            api1OpportunityToTicketConversion.IncludeAllProducts = opportunityToTicketConversion.IncludeAllProducts;
            // As with notes and docs, a null or empty product list leaves IncludedProducts
            // unassigned on the service object.
            if (opportunityToTicketConversion.IncludedProducts != null && opportunityToTicketConversion.IncludedProducts.Count > 0)
            {
                api1OpportunityToTicketConversion.IncludedProducts = new int[opportunityToTicketConversion.IncludedProducts.Count];
                for (int i = 0; i < opportunityToTicketConversion.IncludedProducts.Count; i++)
                {
                    api1OpportunityToTicketConversion.IncludedProducts[i] = opportunityToTicketConversion.IncludedProducts[i];
                }
            }
            return api1OpportunityToTicketConversion;
        }

        /// <summary>
        /// This reverses GetApiOpportunityToTicketConversion, turning a service-side ticket
        /// conversion back into the local type. Scalars are copied directly, and each non-empty id
        /// array is turned into a new List by ToList. Because of that, the local object owns its
        /// own lists and later edits to them do not touch the service object's arrays.
        /// </summary>
        internal OpportunityToTicketConversion GetLocalOpportunityToTicketConversion(OpportunityConversionApiService.OpportunityToTicketConversion opportunityToTicketConversion)
        {
            if (opportunityToTicketConversion == null)
            {
                return null;
            }

            OpportunityToTicketConversion localOpportunityToTicketConversion = new OpportunityToTicketConversion();
            localOpportunityToTicketConversion.OpportunityId = opportunityToTicketConversion.OpportunityId;
            localOpportunityToTicketConversion.Description = opportunityToTicketConversion.Description;
            localOpportunityToTicketConversion.TicketId = opportunityToTicketConversion.TicketId;
            localOpportunityToTicketConversion.IncludeAllNotes = opportunityToTicketConversion.IncludeAllNotes;
            // A null or zero-length array leaves the local list unassigned. An empty list sent out
            // through GetApiOpportunityToTicketConversion and read back here therefore returns as
            // the local constructor's default, not as an empty list.
            if(opportunityToTicketConversion.IncludedNotes != null && opportunityToTicketConversion.IncludedNotes.Length > 0)
            {
                localOpportunityToTicketConversion.IncludedNotes = opportunityToTicketConversion.IncludedNotes.ToList<int>();
            }
            localOpportunityToTicketConversion.IncludeAllDocs = opportunityToTicketConversion.IncludeAllDocs;
            if (opportunityToTicketConversion.IncludedDocs != null && opportunityToTicketConversion.IncludedDocs.Length > 0)
            {
                // ToList<int?> keeps null doc ids in place, matching the nullable element type
                // used on the service side.
                localOpportunityToTicketConversion.IncludedDocs = opportunityToTicketConversion.IncludedDocs.ToList<int?>();
            }
            localOpportunityToTicketConversion.IncludeAllProducts = opportunityToTicketConversion.IncludeAllProducts;
            if (opportunityToTicketConversion.IncludedProducts != null && opportunityToTicketConversion.IncludedProducts.Length > 0)
            {
                localOpportunityToTicketConversion.IncludedProducts = opportunityToTicketConversion.IncludedProducts.ToList<int>();
            }
            return localOpportunityToTicketConversion;
        }

        #endregion

        #region "OpportunityToSalesOrderConversion"

        /// <summary>
        /// This has the same shape as the ticket conversion mapper, with SalesOrderId in place of
        /// TicketId. It is a separate method because the service exposes a distinct
        /// OpportunityToSalesOrderConversion type. Any change to the shared fields or list rules
        /// must therefore be made in both mappers to keep them consistent.
        /// </summary>
        internal OpportunityConversionApiService.OpportunityToSalesOrderConversion GetApiOpportunityToSalesOrderConversion(OpportunityToSalesOrderConversion opportunityToSalesOrderConversion, OpportunityConversionApiService.OpportunityToSalesOrderConversion api2OpportunityToSalesOrderConversion)
        {
            if (opportunityToSalesOrderConversion == null)
            {
                return null;
            }

            OpportunityConversionApiService.OpportunityToSalesOrderConversion api1OpportunityToSalesOrderConversion = new OpportunityConversionApiService.OpportunityToSalesOrderConversion();
            api1OpportunityToSalesOrderConversion.OpportunityId = opportunityToSalesOrderConversion.OpportunityId;
            api1OpportunityToSalesOrderConversion.Description = opportunityToSalesOrderConversion.Description;
            api1OpportunityToSalesOrderConversion.SalesOrderId = opportunityToSalesOrderConversion.SalesOrderId;
            api1OpportunityToSalesOrderConversion.IncludeAllNotes = opportunityToSalesOrderConversion.IncludeAllNotes;
            // A null or empty notes list is skipped, so the service object's IncludedNotes is left
            // at its initial value.
            if (opportunityToSalesOrderConversion.IncludedNotes != null && opportunityToSalesOrderConversion.IncludedNotes.Count > 0)
            {
                // The copy keeps the note order by index; a local list of three ids yields an
                // int[3] in the same sequence.
                api1OpportunityToSalesOrderConversion.IncludedNotes = new int[opportunityToSalesOrderConversion.IncludedNotes.Count];
                for (int i = 0; i < opportunityToSalesOrderConversion.IncludedNotes.Count; i++)
                {
                    api1OpportunityToSalesOrderConversion.IncludedNotes[i] = opportunityToSalesOrderConversion.IncludedNotes[i];
                }
            }
            api1OpportunityToSalesOrderConversion.IncludeAllDocs = opportunityToSalesOrderConversion.IncludeAllDocs;
            if (opportunityToSalesOrderConversion.IncludedDocs != null && opportunityToSalesOrderConversion.IncludedDocs.Count > 0)
            {
                // The docs array is nullable-int, like in the ticket variant, so a null doc id in
                // the list is carried over unchanged.
                api1OpportunityToSalesOrderConversion.IncludedDocs = new int?[opportunityToSalesOrderConversion.IncludedDocs.Count];
                for (int i = 0; i < opportunityToSalesOrderConversion.IncludedDocs.Count; i++)
                {
                    api1OpportunityToSalesOrderConversion.IncludedDocs[i] = opportunityToSalesOrderConversion.IncludedDocs[i];
                }
            }
            api1OpportunityToSalesOrderConversion.IncludeAllProducts = opportunityToSalesOrderConversion.IncludeAllProducts;
            // The same empty-means-skip rule applies to products.
            if (opportunityToSalesOrderConversion.IncludedProducts != null && opportunityToSalesOrderConversion.IncludedProducts.Count > 0)
            {
                api1OpportunityToSalesOrderConversion.IncludedProducts = new int[opportunityToSalesOrderConversion.IncludedProducts.Count];
                for (int i = 0; i < opportunityToSalesOrderConversion.IncludedProducts.Count; i++)
                {
                    api1OpportunityToSalesOrderConversion.IncludedProducts[i] = opportunityToSalesOrderConversion.IncludedProducts[i];
                }
            }
            return api1OpportunityToSalesOrderConversion;
        }

        /// <summary>
        /// This converts a service sales-order conversion into the local type. Each non-empty array
        /// becomes a new List through ToList, and a null or zero-length array leaves the matching
        /// local list unassigned.
        /// </summary>
        internal OpportunityToSalesOrderConversion GetLocalOpportunityToSalesOrderConversion(OpportunityConversionApiService.OpportunityToSalesOrderConversion opportunityToSalesOrderConversion)
        {
            if (opportunityToSalesOrderConversion == null)
            {
                return null;
            }

            OpportunityToSalesOrderConversion localOpportunityToSalesOrderConversion = new OpportunityToSalesOrderConversion();
            localOpportunityToSalesOrderConversion.OpportunityId = opportunityToSalesOrderConversion.OpportunityId;
            localOpportunityToSalesOrderConversion.Description = opportunityToSalesOrderConversion.Description;
            localOpportunityToSalesOrderConversion.SalesOrderId = opportunityToSalesOrderConversion.SalesOrderId;
            localOpportunityToSalesOrderConversion.IncludeAllNotes = opportunityToSalesOrderConversion.IncludeAllNotes;
            // The check uses Length because this side's IncludedNotes is an array; both null and
            // zero elements fall through without assignment.
            if (opportunityToSalesOrderConversion.IncludedNotes != null && opportunityToSalesOrderConversion.IncludedNotes.Length > 0)
            {
                localOpportunityToSalesOrderConversion.IncludedNotes = opportunityToSalesOrderConversion.IncludedNotes.ToList<int>();
            }
            localOpportunityToSalesOrderConversion.IncludeAllDocs = opportunityToSalesOrderConversion.IncludeAllDocs;
            if (opportunityToSalesOrderConversion.IncludedDocs != null && opportunityToSalesOrderConversion.IncludedDocs.Length > 0)
            {
                // Nullable doc ids are kept in their positions by ToList<int?>.
                localOpportunityToSalesOrderConversion.IncludedDocs = opportunityToSalesOrderConversion.IncludedDocs.ToList<int?>();
            }
            localOpportunityToSalesOrderConversion.IncludeAllProducts = opportunityToSalesOrderConversion.IncludeAllProducts;
            if (opportunityToSalesOrderConversion.IncludedProducts != null && opportunityToSalesOrderConversion.IncludedProducts.Length > 0)
            {
                localOpportunityToSalesOrderConversion.IncludedProducts = opportunityToSalesOrderConversion.IncludedProducts.ToList<int>();
            }
            return localOpportunityToSalesOrderConversion;
        }
        #endregion

        #region "Product"

        /// <summary>
        /// Builds a service Product from a local one by copying every scalar field by the same
        /// name, including Cost, Price and PriceAttribute. Bundle components are then mapped one by
        /// one through GetApiComponent. A null product yields null.
        /// </summary>
        internal ProductApiService.Product GetApiProduct(Product product, ProductApiService.Product api2Product)
        {
            if (product == null)
            {
                return null;
            }

            ProductApiService.Product api1Product = new ProductApiService.Product();
            api1Product.Id = product.Id;
            api1Product.ItemIdentifier = product.ItemIdentifier;
            api1Product.Description = product.Description;
            api1Product.Type = product.Type;
            api1Product.Category = product.Category;
            api1Product.Subcategory = product.Subcategory;
            api1Product.Uom = product.Uom;
            api1Product.Cost = product.Cost;
            api1Product.Price = product.Price;
            api1Product.Taxable = product.Taxable;
            api1Product.LongDescription = product.LongDescription;
            api1Product.Inactive = product.Inactive;
            api1Product.Serialized = product.Serialized;
            api1Product.Manufacturer = product.Manufacturer;
            api1Product.Vendor = product.Vendor;
            api1Product.VendorSku = product.VendorSku;
            api1Product.Class = product.Class;
            api1Product.IsPhaseProduct = product.IsPhaseProduct;
            api1Product.ManufacturerPartNumber = product.ManufacturerPartNumber;
            api1Product.PriceAttribute = product.PriceAttribute;
            // Unlike the opportunity conversions, the service Product holds its components in a
            // List rather than an array. Components are therefore appended with Add instead of
            // being written into a pre-sized array. An empty local list leaves BundleComponents
            // unassigned.
            if (product.BundleComponents != null && product.BundleComponents.Count > 0)
            {
                api1Product.BundleComponents = new List<ProductApiService.Component>();
                foreach (Component component in product.BundleComponents)
                {
                    // Each component goes through GetApiComponent. A null entry in the local list
                    // becomes a null entry here, because that method returns null for null input,
                    // so positions stay aligned with the source list.
                    api1Product.BundleComponents.Add(GetApiComponent(component, new ProductApiService.Component()));
                }
            }

            return api1Product;
        }

        /// <summary>
        /// This reverses GetApiProduct: it copies the same set of scalar fields back into a new
        /// local Product, then maps bundle components through GetLocalComponent. A null service
        /// product yields null.
        /// </summary>
        internal Product GetLocalProduct(ProductApiService.Product product)
        {
            if (product == null)
            {
                return null;
            }

            Product localProduct = new Product();
            localProduct.Id = product.Id;
            localProduct.ItemIdentifier = product.ItemIdentifier;
            localProduct.Description = product.Description;
            localProduct.Type = product.Type;
            localProduct.Category = product.Category;
            localProduct.Subcategory = product.Subcategory;
            localProduct.Uom = product.Uom;
            localProduct.Cost = product.Cost;
            localProduct.Price = product.Price;
            localProduct.Taxable = product.Taxable;
            localProduct.LongDescription = product.LongDescription;
            localProduct.Inactive = product.Inactive;
            localProduct.Serialized = product.Serialized;
            localProduct.Manufacturer = product.Manufacturer;
            localProduct.Vendor = product.Vendor;
            localProduct.VendorSku = product.VendorSku;
            localProduct.Class = product.Class;
            localProduct.IsPhaseProduct = product.IsPhaseProduct;
            localProduct.ManufacturerPartNumber = product.ManufacturerPartNumber;
            localProduct.PriceAttribute = product.PriceAttribute;

            // The service side's BundleComponents is also a List, so Count is checked here rather
            // than Length. When it is null or empty, the local BundleComponents is left
            // unassigned.
            if (product.BundleComponents != null && product.BundleComponents.Count > 0)
            {
                localProduct.BundleComponents = new List<Component>();
                foreach (ProductApiService.Component component in product.BundleComponents)
                {
                    // A null component in the service list becomes a null entry in the local list,
                    // since GetLocalComponent returns null for null input.
                    localProduct.BundleComponents.Add(GetLocalComponent(component));
                }
            }
            return localProduct;
        }

        /// <summary>
        /// A component is a leaf in product mapping: every field it sets is a direct scalar copy in
        /// one object initializer, with no nested conversion. That includes its own ids (Id,
        /// ParentId, ProductId, ItemId), the display flags (HidePrice, HideItemId and so on), and
        /// its Warehouse and Bin.
        /// </summary>
        internal ProductApiService.Component GetApiComponent(Component component, ProductApiService.Component api2Component)
        {
            if (component == null)
            {
                return null;
            }

            ProductApiService.Component api1Component = new ProductApiService.Component() {
                Id = component.Id,
                SequenceNumber = component.SequenceNumber,
                ParentId = component.ParentId,
                Quantity = component.Quantity,
                ProductId = component.ProductId,
                ItemId = component.ItemId,
                HidePrice = component.HidePrice,
                HideItemId = component.HideItemId,
                HideDescription = component.HideDescription,
                HideQuantity = component.HideQuantity,
                Warehouse = component.Warehouse,
                Bin = component.Bin,
                ItemIdentifier = component.ItemIdentifier,
                Description = component.Description,
                Cost = component.Cost,
                Price = component.Price,
                Taxable = component.Taxable,
                Inactive = component.Inactive,
                Serialized = component.Serialized
            };

            return api1Component;
        }

        /// <summary>
        /// This mirrors GetApiComponent field for field. A member added to Component must be added
        /// to both initializers, or it will be dropped in one direction.
        /// </summary>
        internal Component GetLocalComponent(ProductApiService.Component component)
        {
            if (component == null)
            {
                return null;
            }

            Component localComponent = new Component()
            {
                Id = component.Id,
                SequenceNumber = component.SequenceNumber,
                ParentId = component.ParentId,
                Quantity = component.Quantity,
                ProductId = component.ProductId,
                ItemId = component.ItemId,
                HidePrice = component.HidePrice,
                HideItemId = component.HideItemId,
                HideDescription = component.HideDescription,
                HideQuantity = component.HideQuantity,
                Warehouse = component.Warehouse,
                Bin = component.Bin,
                ItemIdentifier = component.ItemIdentifier,
                Description = component.Description,
                Cost = component.Cost,
                Price = component.Price,
                Taxable = component.Taxable,
                Inactive = component.Inactive,
                Serialized = component.Serialized
            };

            return localComponent;
        }

        /// <summary>
        /// Flat copy of a product search result. The field names here differ from Product in casing
        /// (SubCategory, UOM, VendorSKU rather than Subcategory, Uom, VendorSku), because this is a
        /// separate type. The type also carries UpdatedBy and LastUpdated, but has no
        /// PriceAttribute or bundle components, so a Product and a ProductFindResult cannot share a
        /// mapper.
        /// </summary>
        internal ProductApiService.ProductFindResult GetApiProductFindResult(ProductFindResult productFindResult, ProductApiService.ProductFindResult api2ProductFindResult)
        {
            if (productFindResult == null)
            {
                return null;
            }

            return new ProductApiService.ProductFindResult
            {
                Id = productFindResult.Id,
                ItemIdentifier = productFindResult.ItemIdentifier,
                Description = productFindResult.Description,
                Type = productFindResult.Type,
                Category = productFindResult.Category,
                SubCategory = productFindResult.SubCategory,
                UOM = productFindResult.UOM,
                Cost = productFindResult.Cost,
                Price = productFindResult.Price,
                Taxable = productFindResult.Taxable,
                Class = productFindResult.Class,
                IsPhaseProduct = productFindResult.IsPhaseProduct,
                Inactive = productFindResult.Inactive,
                LongDescription = productFindResult.LongDescription,
                Serialized = productFindResult.Serialized,
                Manufacturer = productFindResult.Manufacturer,
                Vendor = productFindResult.Vendor,
                VendorSKU = productFindResult.VendorSKU,
                ManufacturerPartNumber = productFindResult.ManufacturerPartNumber,
                UpdatedBy = productFindResult.UpdatedBy,
                LastUpdated = productFindResult.LastUpdated
            };
        }

        /// <summary>
        /// This is the field-for-field reverse of GetApiProductFindResult, copying the same
        /// members, including UpdatedBy and LastUpdated, into a new local result.
        /// </summary>
        internal ProductFindResult GetLocalProductFindResult(ProductApiService.ProductFindResult productFindResult)
        {
            if (productFindResult == null)
            {
                return null;
            }

            return new ProductFindResult
            {
                Id = productFindResult.Id,
                ItemIdentifier = productFindResult.ItemIdentifier,
                Description = productFindResult.Description,
                Type = productFindResult.Type,
                Category = productFindResult.Category,
                SubCategory = productFindResult.SubCategory,
                UOM = productFindResult.UOM,
                Cost = productFindResult.Cost,
                Price = productFindResult.Price,
                Taxable = productFindResult.Taxable,
                Class = productFindResult.Class,
                IsPhaseProduct = productFindResult.IsPhaseProduct,
                Inactive = productFindResult.Inactive,
                LongDescription = productFindResult.LongDescription,
                Serialized = productFindResult.Serialized,
                Manufacturer = productFindResult.Manufacturer,
                Vendor = productFindResult.Vendor,
                VendorSKU = productFindResult.VendorSKU,
                ManufacturerPartNumber = productFindResult.ManufacturerPartNumber,
                UpdatedBy = productFindResult.UpdatedBy,
                LastUpdated = productFindResult.LastUpdated
            };
        }

        /// <summary>
        /// Carries only ProductId and WarehouseBinId across; nothing else is copied in either
        /// direction. A field added to these quantity types must be added here and in
        /// GetLocalProductQuantityOnHand to take part in mapping.
        /// </summary>
        internal ProductApiService.ProductQuantityOnHand GetApiProductQuantityOnHand(ProductQuantityOnHand productQuantityOnHand, ProductApiService.ProductQuantityOnHand api2ProductQuantityOnHand)
        {
            if (productQuantityOnHand == null)
            {
                return null;
            }

            return new ProductApiService.ProductQuantityOnHand
            {
                ProductId = productQuantityOnHand.ProductId,
                WarehouseBinId = productQuantityOnHand.WarehouseBinId

            };
        }

        /// <summary>
        /// This is the reverse of GetApiProductQuantityOnHand, copying only the same two ids.
        /// </summary>
        internal ProductQuantityOnHand GetLocalProductQuantityOnHand(ProductApiService.ProductQuantityOnHand productQuantityOnHand)
        {
            if (productQuantityOnHand == null)
            {
                return null;
            }

            return new ProductQuantityOnHand
            {
                ProductId = productQuantityOnHand.ProductId,
                WarehouseBinId = productQuantityOnHand.WarehouseBinId
            };
        }

        #endregion

        #region "Project"

        /// <summary>
        /// Flat copy of a project search result, including the estimated start and end dates,
        /// ClosedFlag and ClosedDate, and the company id and identifier. The copy contains no
        /// collections and no enum conversion.
        /// </summary>
        internal ProjectApiService.ProjectFindResult GetApiProjectFindResult(ProjectFindResult projectFindResult, ProjectApiService.ProjectFindResult api2ProjectFindResult)
        {
            if (projectFindResult == null)
            {
                return null;
            }

            return new ProjectApiService.ProjectFindResult
            {
                Id = projectFindResult.Id,
                ProjectName = projectFindResult.ProjectName,
                BillingMethod = projectFindResult.BillingMethod,
                ProjectType = projectFindResult.ProjectType,
                Description = projectFindResult.Description,
                Status = projectFindResult.Status,
                ProjectManager = projectFindResult.ProjectManager,
                Contact = projectFindResult.Contact,
                CompanyIdentifier = projectFindResult.CompanyIdentifier,
                ClosedFlag = projectFindResult.ClosedFlag,
                EstimatedStartDate = projectFindResult.EstimatedStartDate,
                EstimatedEndDate = projectFindResult.EstimatedEndDate,
                ClosedDate = projectFindResult.ClosedDate,
                CompanyId = projectFindResult.CompanyId,
                UpdatedBy = projectFindResult.UpdatedBy,
                LastUpdated = projectFindResult.LastUpdated
            };
        }

        /// <summary>
        /// This is the field-for-field reverse of GetApiProjectFindResult.
        /// </summary>
        internal ProjectFindResult GetLocalProjectFindResult(ProjectApiService.ProjectFindResult projectFindResult)
        {
            if (projectFindResult == null)
            {
                return null;
            }

            return new ProjectFindResult
            {
                Id = projectFindResult.Id,
                ProjectName = projectFindResult.ProjectName,
                BillingMethod = projectFindResult.BillingMethod,
                ProjectType = projectFindResult.ProjectType,
                Description = projectFindResult.Description,
                Status = projectFindResult.Status,
                ProjectManager = projectFindResult.ProjectManager,
                Contact = projectFindResult.Contact,
                CompanyIdentifier = projectFindResult.CompanyIdentifier,
                ClosedFlag = projectFindResult.ClosedFlag,
                EstimatedStartDate = projectFindResult.EstimatedStartDate,
                EstimatedEndDate = projectFindResult.EstimatedEndDate,
                ClosedDate = projectFindResult.ClosedDate,
                CompanyId = projectFindResult.CompanyId,
                UpdatedBy = projectFindResult.UpdatedBy,
                LastUpdated = projectFindResult.LastUpdated
            };
        }

        /// <summary>
        /// A work plan is mapped here only through its phase list. Each phase is converted by
        /// GetApiProjectPhase into the array slot with the same index, and that call in turn brings
        /// along the phase's child phases, tickets and summary info.
        /// </summary>
        internal ProjectApiService.ProjectWorkPlan GetApiProjectWorkPlan(ProjectWorkPlan projectWorkPlan, ProjectApiService.ProjectWorkPlan api2ProjectWorkPlan)
        {
            if (projectWorkPlan == null)
            {
                return null;
            }

            ProjectApiService.ProjectWorkPlan api1ProjectWorkPlan = new ProjectApiService.ProjectWorkPlan();

            // A null or empty phase list leaves the service work plan's Phases unassigned. The
            // returned plan is then an otherwise empty new object rather than null.
            if (projectWorkPlan.Phases != null && projectWorkPlan.Phases.Count > 0)
            {
                api1ProjectWorkPlan.Phases = new ProjectApiService.ProjectPhase[projectWorkPlan.Phases.Count];
                for (int i = 0; i < projectWorkPlan.Phases.Count; i++)
                {
                    // A null phase in the local list yields a null slot in the array, because
                    // GetApiProjectPhase returns null for null input.
                    api1ProjectWorkPlan.Phases[i] = GetApiProjectPhase(projectWorkPlan.Phases[i], new ProjectApiService.ProjectPhase());
                }
            }


            return api1ProjectWorkPlan;
        }

        /// <summary>
        /// This converts a service work plan into the local type. The phase array is walked in
        /// order, and each phase is appended to a new List through GetLocalProjectPhase.
        /// </summary>
        internal ProjectWorkPlan GetLocalProjectWorkPlan(ProjectApiService.ProjectWorkPlan projectWorkPlan)
        {
            if (projectWorkPlan == null)
            {
                return null;
            }

            ProjectWorkPlan localProjectWorkPlan = new ProjectWorkPlan();
            // The array is checked with Length; when it is null or has no phases, the local Phases
            // property is left unassigned.
            if (projectWorkPlan.Phases != null && projectWorkPlan.Phases.Length > 0)
            {
                localProjectWorkPlan.Phases = new List<ProjectPhase>();
                foreach (ProjectApiService.ProjectPhase projectPhase in projectWorkPlan.Phases)
                {
                    localProjectWorkPlan.Phases.Add(GetLocalProjectPhase(projectPhase));
                }
            }

            return localProjectWorkPlan;
        }

        /// <summary>
        /// Copies the phase's scalar fields and converts its three billing enums. It then recurses
        /// into the ParentPhase entries, maps the Tickets list, and maps the summary info. The
        /// recursion continues until it reaches phases with no ParentPhase entries, so the phase
        /// graph passed in must be finite and contain no cycles for the call to return.
        /// </summary>
        internal ProjectApiService.ProjectPhase GetApiProjectPhase(ProjectPhase projectPhase, ProjectApiService.ProjectPhase api2ProjectPhase)
        {
            if (projectPhase == null)
            {
                return null;
            }

            ProjectApiService.ProjectPhase api1ProjectPhase = new ProjectApiService.ProjectPhase();
            api1ProjectPhase.Id = projectPhase.Id;
            api1ProjectPhase.ProjectId = projectPhase.ProjectId;
            api1ProjectPhase.Description = projectPhase.Description;
            api1ProjectPhase.ProjectBoardId = projectPhase.ProjectBoardId;
            api1ProjectPhase.AgreementId = projectPhase.AgreementId;
            api1ProjectPhase.ParentPhaseId = projectPhase.ParentPhaseId;
            api1ProjectPhase.WbsCode = projectPhase.WbsCode;
            if (projectPhase.BillingMethodIdentifier != null)
            {
                // The local BillingMethodIdentifier is passed to GetEnumValue as its ToString()
                // text to obtain the service-side BillingMethods value, so the conversion goes by
                // name rather than by numeric value. When the source is null, the assignment is
                // skipped and the target keeps its initial value.
                api1ProjectPhase.BillingMethodIdentifier = GetEnumValue<ProjectApiService.BillingMethods>(projectPhase.BillingMethodIdentifier.ToString());
            }
            if (projectPhase.PhaseBillTime != null)
            {
                // PhaseBillTime and PhaseBillExpenses both convert to the service BillableOptions
                // enum in the same way, by name through GetEnumValue.
                api1ProjectPhase.PhaseBillTime = GetEnumValue<ProjectApiService.BillableOptions>(projectPhase.PhaseBillTime.ToString());
            }
            if (projectPhase.PhaseBillExpenses != null)
            {
                api1ProjectPhase.PhaseBillExpenses = GetEnumValue<ProjectApiService.BillableOptions>(projectPhase.PhaseBillExpenses.ToString());
            }
            api1ProjectPhase.BillableTimeInvoice = projectPhase.BillableTimeInvoice;
            api1ProjectPhase.BillableExpenseInvoice = projectPhase.BillableExpenseInvoice;
            api1ProjectPhase.MarkAsMilestone = projectPhase.MarkAsMilestone;
            api1ProjectPhase.BillSeparately = projectPhase.BillSeparately;
            api1ProjectPhase.Notes = projectPhase.Notes;
            api1ProjectPhase.DateDeadline = projectPhase.DateDeadline;

            // Each ParentPhase entry is mapped by a recursive call and stored at the same index.
            // For example, a phase with two entries yields a ProjectPhase[2] whose slots are fully
            // mapped phases, each with its own entries, tickets and summary info converted in
            // turn.
            if (projectPhase.ParentPhase != null && projectPhase.ParentPhase.Count > 0)
            {
                api1ProjectPhase.ParentPhase = new ProjectApiService.ProjectPhase[projectPhase.ParentPhase.Count];
                for (int i = 0; i < projectPhase.ParentPhase.Count; i++)
                {
                    api1ProjectPhase.ParentPhase[i] = GetApiProjectPhase(projectPhase.ParentPhase[i], new ProjectApiService.ProjectPhase());
                }
            }

            // Tickets are mapped one by one through GetApiProjectTicket into an array of the same
            // length and order. A null or empty list leaves Tickets unassigned.
            if (projectPhase.Tickets != null && projectPhase.Tickets.Count > 0)
            {
                api1ProjectPhase.Tickets = new ProjectApiService.ProjectTicket[projectPhase.Tickets.Count];
                for (int i = 0; i < projectPhase.Tickets.Count; i++)
                {
                    api1ProjectPhase.Tickets[i] = GetApiProjectTicket(projectPhase.Tickets[i], new ProjectApiService.ProjectTicket());
                }
            }

            // The summary info is converted only when it is present, through
            // GetApiProjectPhaseSummaryInfo.
            if (projectPhase.ProjectPhaseSummaryInfo != null)
            {
                api1ProjectPhase.ProjectPhaseSummaryInfo = GetApiProjectPhaseSummaryInfo(projectPhase.ProjectPhaseSummaryInfo, new ProjectApiService.ProjectPhaseSummaryInfo());
            }

            return api1ProjectPhase;
        }

        /// <summary>
        /// This is the reverse of GetApiProjectPhase. It copies the same scalars and converts the
        /// billing enums to the local BillingMethods and BillableOptions by name. It then rebuilds
        /// the ParentPhase and Tickets arrays as Lists and maps the summary info, recursing through
        /// nested phases under the same finite, acyclic requirement.
        /// </summary>
        internal ProjectPhase GetLocalProjectPhase(ProjectApiService.ProjectPhase projectPhase)
        {
            if (projectPhase == null)
            {
                return null;
            }

            ProjectPhase localProjectPhase = new ProjectPhase();
            localProjectPhase.Id = projectPhase.Id;
            localProjectPhase.ProjectId = projectPhase.ProjectId;
            localProjectPhase.Description = projectPhase.Description;
            localProjectPhase.ProjectBoardId = projectPhase.ProjectBoardId;
            localProjectPhase.AgreementId = projectPhase.AgreementId;
            localProjectPhase.ParentPhaseId = projectPhase.ParentPhaseId;
            localProjectPhase.WbsCode = projectPhase.WbsCode;
            if (projectPhase.BillingMethodIdentifier != null)
            {
                // The service enum's ToString() text is handed to GetEnumValue to obtain the local
                // BillingMethods value. A value is only carried across if GetEnumValue can turn
                // that name into the local type.
                localProjectPhase.BillingMethodIdentifier = GetEnumValue<BillingMethods>(projectPhase.BillingMethodIdentifier.ToString());
            }
            if (projectPhase.PhaseBillTime != null)
            {
                localProjectPhase.PhaseBillTime = GetEnumValue<BillableOptions>(projectPhase.PhaseBillTime.ToString());
            }
            if (projectPhase.PhaseBillExpenses != null)
            {
                localProjectPhase.PhaseBillExpenses = GetEnumValue<BillableOptions>(projectPhase.PhaseBillExpenses.ToString());
            }
            localProjectPhase.BillableTimeInvoice = projectPhase.BillableTimeInvoice;
            localProjectPhase.BillableExpenseInvoice = projectPhase.BillableExpenseInvoice;
            localProjectPhase.MarkAsMilestone = projectPhase.MarkAsMilestone;
            localProjectPhase.BillSeparately = projectPhase.BillSeparately;
            localProjectPhase.Notes = projectPhase.Notes;
            localProjectPhase.DateDeadline = projectPhase.DateDeadline;

            // Nested phases are rebuilt in array order by recursive calls. A null or zero-length
            // array leaves the local ParentPhase unassigned rather than empty.
            if (projectPhase.ParentPhase != null && projectPhase.ParentPhase.Length > 0)
            {
                localProjectPhase.ParentPhase = new List<ProjectPhase>();
                foreach (ProjectApiService.ProjectPhase p in projectPhase.ParentPhase)
                {
                    localProjectPhase.ParentPhase.Add(GetLocalProjectPhase(p));
                }
            }

            // Each service ticket becomes a local ticket through GetLocalProjectTicket, appended
            // in order.
            if (projectPhase.Tickets != null && projectPhase.Tickets.Length > 0)
            {
                localProjectPhase.Tickets = new List<ProjectTicket>();
                foreach (ProjectApiService.ProjectTicket p in projectPhase.Tickets)
                {
                    localProjectPhase.Tickets.Add(GetLocalProjectTicket(p));
                }
            }

            // The summary info is mapped through GetLocalProjectPhaseSummaryInfo only when it is
            // present; otherwise the local property keeps its initial value.
            if (projectPhase.ProjectPhaseSummaryInfo != null)
            {
                localProjectPhase.ProjectPhaseSummaryInfo = GetLocalProjectPhaseSummaryInfo(projectPhase.ProjectPhaseSummaryInfo);
            }

            return localProjectPhase;
        }

        /// <summary>
        /// Copies a ticket's scalar fields: its ids, status, service classification, dates, billing
        /// fields, WbsCode and BudgetHours. It converts Severity and Impact by name through
        /// GetEnumValue and hands the summary info to GetApiProjectTicketSummaryInfo.
        /// GetApiProjectPhase calls it once for each ticket.
        /// </summary>
        internal ProjectApiService.ProjectTicket GetApiProjectTicket(ProjectTicket projectTicket, ProjectApiService.ProjectTicket api2ProjectTicket)
        {
            if (projectTicket == null)
            {
                return null;
            }

            ProjectApiService.ProjectTicket api1ProjectTicket = new ProjectApiService.ProjectTicket();
            api1ProjectTicket.Id = projectTicket.Id;
            api1ProjectTicket.Summary = projectTicket.Summary;
            api1ProjectTicket.DetailDescription = projectTicket.DetailDescription;
            api1ProjectTicket.ProjectId = projectTicket.ProjectId;
            api1ProjectTicket.PhaseId = projectTicket.PhaseId;
            api1ProjectTicket.ContactId = projectTicket.ContactId;
            api1ProjectTicket.AddressId = projectTicket.AddressId;
            api1ProjectTicket.SiteNameIdentifier = projectTicket.SiteNameIdentifier;
            api1ProjectTicket.AgreementId = projectTicket.AgreementId;
            api1ProjectTicket.OpportunityId = projectTicket.OpportunityId;
            api1ProjectTicket.Status = projectTicket.Status;
            api1ProjectTicket.ServiceTypeId = projectTicket.ServiceTypeId;
            api1ProjectTicket.ServiceSubTypeId = projectTicket.ServiceSubTypeId;
            api1ProjectTicket.ServiceItemId = projectTicket.ServiceItemId;
            api1ProjectTicket.SourceId = projectTicket.SourceId;
            api1ProjectTicket.ServiceLocationId = projectTicket.ServiceLocationId;
            // Severity goes to GetEnumValue as its ToString() text to obtain the service Severity
            // enum. When the local value is null, the service field is left at its initial value.
            if (projectTicket.Severity != null)
            {
                api1ProjectTicket.Severity = GetEnumValue<ProjectApiService.Severity>(projectTicket.Severity.ToString());
            }
            // Impact follows the same by-name conversion into the service Impact enum.
            if (projectTicket.Impact != null)
            {
                api1ProjectTicket.Impact = GetEnumValue<ProjectApiService.Impact>(projectTicket.Impact.ToString());
            }
            api1ProjectTicket.PriorityId = projectTicket.PriorityId;
            api1ProjectTicket.RequiredDate = projectTicket.RequiredDate;
            api1ProjectTicket.Billable = projectTicket.Billable;
            api1ProjectTicket.AssignedResources = projectTicket.AssignedResources;
            api1ProjectTicket.ParentPhaseId = projectTicket.ParentPhaseId;
            api1ProjectTicket.RecType = projectTicket.RecType;
            api1ProjectTicket.BillingMethod = projectTicket.BillingMethod;
            api1ProjectTicket.WbsCode = projectTicket.WbsCode;
            api1ProjectTicket.BudgetHours = projectTicket.BudgetHours;

            // The ticket's summary info is mapped only when present; a ticket without one leaves
            // the service field unassigned.
            if (projectTicket.ProjectTicketSummaryInfo != null)
            {
                api1ProjectTicket.ProjectTicketSummaryInfo = GetApiProjectTicketSummaryInfo(projectTicket.ProjectTicketSummaryInfo, new ProjectApiService.ProjectTicketSummaryInfo());
            }

            return api1ProjectTicket;
        }

        /// <summary>
        /// This is the reverse of GetApiProjectTicket. It copies the same scalar fields and
        /// converts Severity and Impact from the service enums into the local ones by name.
        /// GetLocalProjectPhase calls it once for each ticket.
        /// </summary>
        internal ProjectTicket GetLocalProjectTicket(ProjectApiService.ProjectTicket projectTicket)
        {
            if (projectTicket == null)
            {
                return null;
            }

            ProjectTicket localProjectTicket = new ProjectTicket();
            localProjectTicket.Id = projectTicket.Id;
            localProjectTicket.Summary = projectTicket.Summary;
            localProjectTicket.DetailDescription = projectTicket.DetailDescription;
            localProjectTicket.ProjectId = projectTicket.ProjectId;
            localProjectTicket.PhaseId = projectTicket.PhaseId;
            localProjectTicket.ContactId = projectTicket.ContactId;
            localProjectTicket.AddressId = projectTicket.AddressId;
            localProjectTicket.SiteNameIdentifier = projectTicket.SiteNameIdentifier;
            localProjectTicket.AgreementId = projectTicket.AgreementId;
            localProjectTicket.OpportunityId = projectTicket.OpportunityId;
            localProjectTicket.Status = projectTicket.Status;
            localProjectTicket.ServiceTypeId = projectTicket.ServiceTypeId;
            localProjectTicket.ServiceSubTypeId = projectTicket.ServiceSubTypeId;
            localProjectTicket.ServiceItemId = projectTicket.ServiceItemId;
            localProjectTicket.SourceId = projectTicket.SourceId;
            localProjectTicket.ServiceLocationId = projectTicket.ServiceLocationId;
            // The service Severity's ToString() text is handed to GetEnumValue for the local
            // Severity type. When the source is null, the conversion is skipped.
            if (projectTicket.Severity != null)
            {
                localProjectTicket.Severity = GetEnumValue<Severity>(projectTicket.Severity.ToString());
            }
            if (projectTicket.Impact != null)
            {
                localProjectTicket.Impact = GetEnumValue<Impact>(projectTicket.Impact.ToString());
            }
            localProjectTicket.PriorityId = projectTicket.PriorityId;
            localProjectTicket.RequiredDate = projectTicket.RequiredDate;
            localProjectTicket.Billable = projectTicket.Billable;
            localProjectTicket.AssignedResources = projectTicket.AssignedResources;
            localProjectTicket.ParentPhaseId = projectTicket.ParentPhaseId;
            localProjectTicket.RecType = projectTicket.RecType;
            localProjectTicket.BillingMethod = projectTicket.BillingMethod;
            localProjectTicket.WbsCode = projectTicket.WbsCode;
            localProjectTicket.BudgetHours = projectTicket.BudgetHours;

            // Summary info goes through GetLocalProjectTicketSummaryInfo only when present, so a
            // missing summary stays at the local ticket's initial value.
            if (projectTicket.ProjectTicketSummaryInfo != null)
            {
                localProjectTicket.ProjectTicketSummaryInfo = GetLocalProjectTicketSummaryInfo(projectTicket.ProjectTicketSummaryInfo);
            }

            return localProjectTicket;
        }
        #endregion
    }
}
