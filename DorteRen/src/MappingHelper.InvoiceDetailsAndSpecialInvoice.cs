/*
 * Converts invoice-related records between the local model types and the matching
 * InvoiceApiService types by copying them property by property. Most record kinds have a GetApi…
 * method (local to service) and a GetLocal… method (service to local). TimeDetail only has the
 * service-to-local direction, and SpecialInvoiceFindResult only has the local-to-service
 * direction. Each method returns null for null input and otherwise returns a new object. A special
 * invoice is converted top-down: its ApplyTo goes through the ApplyTo mappers, its products
 * through the SpecialInvoiceProduct mappers, and each product's bundle components through the
 * Component mappers. System.Linq supplies the Select and ToList calls that convert those lists.
 */
using System.Linq;

namespace DorteRen
{
    internal partial class MappingHelper
    {
        #region Invoice

        /// <summary>
        /// Builds a local TimeDetail from a service TimeDetail. Every value is assigned unchanged,
        /// with no rounding or recalculation of hours or amounts, so an ActualHours of 1.5 on the
        /// service object is 1.5 on the local one. There is no reverse method here, so time details
        /// only flow inward. If a property is added to either type, it must be listed here or it
        /// will silently stay at its default on the local object.
        /// </summary>
        internal TimeDetail GetLocalTimeDetail(InvoiceApiService.TimeDetail timeDetail)
        {
            // Return null if the timeDetail is null
            if (timeDetail == null) return null;

            // Return the new timeDetail
            return new TimeDetail
            {
                Billable = timeDetail.Billable,
                Date = timeDetail.Date,
                EndTime = timeDetail.EndTime,
                StartTime = timeDetail.StartTime,

                //Extended Properties   
                ActualHours = timeDetail.ActualHours,
                Adjustment = timeDetail.Adjustment,
                AgreementAdjustment = timeDetail.AgreementAdjustment,
                AgreementAmount = timeDetail.AgreementAmount,
                AgreementHours = timeDetail.AgreementHours,
                HourlyRate = timeDetail.HourlyRate,
                HourlyCost = timeDetail.HourlyCost,
                InvoicedAmount = timeDetail.InvoicedAmount,
                InvoicedHours = timeDetail.InvoicedHours,
                AgreementName = timeDetail.AgreementName,
                AgreementType = timeDetail.AgreementType,
                BusinessUnit = timeDetail.BusinessUnit,
                ChargeTo = timeDetail.ChargeTo,
                InternalNotes = timeDetail.InternalNotes,
                Location = timeDetail.Location,
                MemberIdentifier = timeDetail.MemberIdentifier,
                MemberName = timeDetail.MemberName,
                Notes = timeDetail.Notes,
                WorkRole = timeDetail.WorkRole,
                WorkType = timeDetail.WorkType,
                ProjectName = timeDetail.ProjectName,
                ProjectNumber = timeDetail.ProjectNumber,
                PhaseName = timeDetail.PhaseName,
                TicketNumber = timeDetail.TicketNumber,
                TicketSummary = timeDetail.TicketSummary
            };
        }

        /// <summary>
        /// Copies a local SalesTaxDetail into a new service SalesTaxDetail. The field list mirrors
        /// GetLocalSalesTaxDetail exactly, so a round trip through both methods returns the same
        /// values. Any property added to one method has to be added to the other, or it will be
        /// lost in one direction. Rate, limits and Amount are assigned as they are; nothing here
        /// computes tax from Rate and the taxable amounts.
        /// </summary>
        internal InvoiceApiService.SalesTaxDetail GetApiSalesTaxDetail(SalesTaxDetail salesTaxDetail, InvoiceApiService.SalesTaxDetail api2SalesTaxDetail)
        {
            // Return null if the salesTaxDetail is null
            if (salesTaxDetail == null) return null;

            // Return the new salesTaxDetail
            return new InvoiceApiService.SalesTaxDetail
            {
                // SalesTaxDetail properties
                TaxExpenses = salesTaxDetail.TaxExpenses,
                TaxProducts = salesTaxDetail.TaxProducts,
                TaxServices = salesTaxDetail.TaxServices,
                ApplySingleUnitLimit = salesTaxDetail.ApplySingleUnitLimit,
                TaxLevel = salesTaxDetail.TaxLevel,
                Amount = salesTaxDetail.Amount,
                Rate = salesTaxDetail.Rate,
                SingleUnitMax = salesTaxDetail.SingleUnitMax,
                SingleUnitMin = salesTaxDetail.SingleUnitMin,
                TaxableMax = salesTaxDetail.TaxableMax,

                //Extended Properties
                Caption = salesTaxDetail.Caption,
                RateType = salesTaxDetail.RateType,
                TaxAgencyXref = salesTaxDetail.TaxAgencyXref,
                TaxCodeXref = salesTaxDetail.TaxCodeXref
            };
        }
        /// <summary>
        /// Reverse of GetApiSalesTaxDetail: builds a local SalesTaxDetail from the service object
        /// with the same fourteen assignments. A null service object gives a null local object
        /// rather than an empty one, so callers must check for null before reading properties such
        /// as Rate or TaxLevel.
        /// </summary>
        internal SalesTaxDetail GetLocalSalesTaxDetail(InvoiceApiService.SalesTaxDetail salesTaxDetail)
        {
            // Return null if the salesTaxDetail is null
            if (salesTaxDetail == null) return null;

            // Return the new salesTaxDetail
            return new SalesTaxDetail
            {
                // SalesTaxDetail properties
                TaxExpenses = salesTaxDetail.TaxExpenses,
                TaxProducts = salesTaxDetail.TaxProducts,
                TaxServices = salesTaxDetail.TaxServices,
                ApplySingleUnitLimit = salesTaxDetail.ApplySingleUnitLimit,
                TaxLevel = salesTaxDetail.TaxLevel,
                Amount = salesTaxDetail.Amount,
                Rate = salesTaxDetail.Rate,
                SingleUnitMax = salesTaxDetail.SingleUnitMax,
                SingleUnitMin = salesTaxDetail.SingleUnitMin,
                TaxableMax = salesTaxDetail.TaxableMax,

                //Extended Properties
                Caption = salesTaxDetail.Caption,
                RateType = salesTaxDetail.RateType,
                TaxAgencyXref = salesTaxDetail.TaxAgencyXref,
                TaxCodeXref = salesTaxDetail.TaxCodeXref
            };
        }

        /// <summary>
        /// Copies a local AgreementDetail into a new service AgreementDetail. The amounts (time,
        /// expense, product, sales tax, fixed fee and billing) are copied individually and are not
        /// summed or checked against each other. BillingAmount stands apart from the shared block
        /// under its own group, but it is still a plain copy. Keep this list in step with
        /// GetLocalAgreementDetail.
        /// </summary>
        internal InvoiceApiService.AgreementDetail GetApiAgreementDetail(AgreementDetail agreementDetail, InvoiceApiService.AgreementDetail api2AgreementDetail)
        {
            // Return null if the agreementDetail is null
            if (agreementDetail == null) return null;

            // Return the new agreementDetail
            return new InvoiceApiService.AgreementDetail
            {
                // AgreementDetail properties
                Hours = agreementDetail.Hours,
                TimeAmount = agreementDetail.TimeAmount,
                ExpenseAmount = agreementDetail.ExpenseAmount,
                ProductAmount = agreementDetail.ProductAmount,
                SalesTaxAmount = agreementDetail.SalesTaxAmount,
                FixedFeeAmount = agreementDetail.FixedFeeAmount,
                AgreementName = agreementDetail.AgreementName,
                AgreementType = agreementDetail.AgreementType,
                DetailType = agreementDetail.DetailType,

                //Extended Properties
                BillingAmount = agreementDetail.BillingAmount
            };
        }
        /// <summary>
        /// Builds a local AgreementDetail from a service AgreementDetail using the same ten
        /// assignments as GetApiAgreementDetail, in the same order. Converting a local detail out
        /// and back therefore reproduces every listed value. Any property that is not listed ends
        /// up at its default on the new object.
        /// </summary>
        internal AgreementDetail GetLocalAgreementDetail(InvoiceApiService.AgreementDetail agreementDetail)
        {
            // Return null if the agreementDetail is null
            if (agreementDetail == null) return null;

            // Return the new agreementDetail
            return new AgreementDetail
            {
                // AgreementDetail properties
                Hours = agreementDetail.Hours,
                TimeAmount = agreementDetail.TimeAmount,
                ExpenseAmount = agreementDetail.ExpenseAmount,
                ProductAmount = agreementDetail.ProductAmount,
                SalesTaxAmount = agreementDetail.SalesTaxAmount,
                FixedFeeAmount = agreementDetail.FixedFeeAmount,
                AgreementName = agreementDetail.AgreementName,
                AgreementType = agreementDetail.AgreementType,
                DetailType = agreementDetail.DetailType,

                //Extended Properties
                BillingAmount = agreementDetail.BillingAmount
            };
        }

        /// <summary>
        /// Copies a local InvoiceFindResult into a new service InvoiceFindResult. This is a flat
        /// record: ids such as CompanyId, ContactId, ProjectId and AgreementId are copied next to
        /// their display names such as CompanyName and ProjectName. Nothing here checks that they
        /// still agree, so a caller that changes one must also change the other. Status and
        /// StatusId are copied separately in the same way.
        /// </summary>
        internal InvoiceApiService.InvoiceFindResult GetApiInvoiceFindResult(InvoiceFindResult invoiceFindResult, InvoiceApiService.InvoiceFindResult api2InvoiceFindResult)
        {
            // Return null if the invoiceFindResult is null
            if (invoiceFindResult == null) return null;

            // Return the new invoiceFindResult
            return new InvoiceApiService.InvoiceFindResult
            {
                // InvoiceFindResult properties
                Id = invoiceFindResult.Id,
                BillingTypeIdentifier = invoiceFindResult.BillingTypeIdentifier,
                AgreementName = invoiceFindResult.AgreementName,
                AgreementType = invoiceFindResult.AgreementType,
                BusinessUnit = invoiceFindResult.BusinessUnit,
                Location = invoiceFindResult.Location,
                CompanyName = invoiceFindResult.CompanyName,
                TicketNumber = invoiceFindResult.TicketNumber,
                TicketSummary = invoiceFindResult.TicketSummary,
                InvoiceDate = invoiceFindResult.InvoiceDate,
                DueDate = invoiceFindResult.DueDate,
                Status = invoiceFindResult.Status,
                InvoiceType = invoiceFindResult.InvoiceType,
                ProjectName = invoiceFindResult.ProjectName,
                PhaseName = invoiceFindResult.PhaseName,
                Territory = invoiceFindResult.Territory,
                Closed = invoiceFindResult.Closed,
                Email = invoiceFindResult.Email,
                InvoiceNumber = invoiceFindResult.InvoiceNumber,
                GlPosted = invoiceFindResult.GlPosted,
                GlBatchIdentifier = invoiceFindResult.GlBatchIdentifier,
                BillingDelivery = invoiceFindResult.BillingDelivery,
                RoutedMemberIdentifier = invoiceFindResult.RoutedMemberIdentifier,
                RoutedMemberName = invoiceFindResult.RoutedMemberName,
                InvoiceAmount = invoiceFindResult.InvoiceAmount,
                ContactId = invoiceFindResult.ContactId,
                CompanyId = invoiceFindResult.CompanyId,
                StatusId = invoiceFindResult.StatusId,
                PaidAmount = invoiceFindResult.PaidAmount,
                PaidDate = invoiceFindResult.PaidDate,
                ProjectId = invoiceFindResult.ProjectId,
                AgreementId = invoiceFindResult.AgreementId,
                UpdatedBy = invoiceFindResult.UpdatedBy,
                LastUpdated = invoiceFindResult.LastUpdated
            };
        }
        /// <summary>
        /// Builds a local InvoiceFindResult from a service one with the same thirty-five
        /// assignments as GetApiInvoiceFindResult. Amounts and dates are copied without conversion.
        /// For example, an InvoiceAmount of 250 with a PaidAmount of 100 stay 250 and 100, and no
        /// balance is derived here.
        /// </summary>
        internal InvoiceFindResult GetLocalInvoiceFindResult(InvoiceApiService.InvoiceFindResult invoiceFindResult)
        {
            // Return null if the invoiceFindResult is null
            if (invoiceFindResult == null) return null;

            // Return the new invoiceFindResult
            return new InvoiceFindResult
            {
                // InvoiceFindResult properties
                Id = invoiceFindResult.Id,
                BillingTypeIdentifier = invoiceFindResult.BillingTypeIdentifier,
                AgreementName = invoiceFindResult.AgreementName,
                AgreementType = invoiceFindResult.AgreementType,
                BusinessUnit = invoiceFindResult.BusinessUnit,
                Location = invoiceFindResult.Location,
                CompanyName = invoiceFindResult.CompanyName,
                TicketNumber = invoiceFindResult.TicketNumber,
                TicketSummary = invoiceFindResult.TicketSummary,
                InvoiceDate = invoiceFindResult.InvoiceDate,
                DueDate = invoiceFindResult.DueDate,
                Status = invoiceFindResult.Status,
                InvoiceType = invoiceFindResult.InvoiceType,
                ProjectName = invoiceFindResult.ProjectName,
                PhaseName = invoiceFindResult.PhaseName,
                Territory = invoiceFindResult.Territory,
                Closed = invoiceFindResult.Closed,
                Email = invoiceFindResult.Email,
                InvoiceNumber = invoiceFindResult.InvoiceNumber,
                GlPosted = invoiceFindResult.GlPosted,
                GlBatchIdentifier = invoiceFindResult.GlBatchIdentifier,
                BillingDelivery = invoiceFindResult.BillingDelivery,
                RoutedMemberIdentifier = invoiceFindResult.RoutedMemberIdentifier,
                RoutedMemberName = invoiceFindResult.RoutedMemberName,
                InvoiceAmount = invoiceFindResult.InvoiceAmount,
                ContactId = invoiceFindResult.ContactId,
                CompanyId = invoiceFindResult.CompanyId,
                StatusId = invoiceFindResult.StatusId,
                PaidAmount = invoiceFindResult.PaidAmount,
                PaidDate = invoiceFindResult.PaidDate,
                ProjectId = invoiceFindResult.ProjectId,
                AgreementId = invoiceFindResult.AgreementId,
                UpdatedBy = invoiceFindResult.UpdatedBy,
                LastUpdated = invoiceFindResult.LastUpdated
            };
        }

        /// <summary>
        /// Converts a local SpecialInvoice into a service SpecialInvoice, including its nested
        /// parts. ApplyTo is converted through GetApiApplyTo. SpecialInvoiceProducts is converted
        /// item by item through GetApiSpecialInvoiceProduct, keeping the original order: three
        /// products give a list of three, and a null entry stays a null entry at the same position.
        /// A null or empty product list becomes null, not an empty list, so the service side never
        /// receives an empty collection. The lambda is needed because GetApiSpecialInvoiceProduct
        /// takes a second argument, which a method group cannot supply.
        /// </summary>
        internal InvoiceApiService.SpecialInvoice GetApiSpecialInvoice(SpecialInvoice specialInvoice, InvoiceApiService.SpecialInvoice api2SpecialInvoice)
        {
            // Return null if the specialInvoice is null
            if (specialInvoice == null) return null;

            // Create a new specialInvoice
            InvoiceApiService.SpecialInvoice newSpecialInvoice = new InvoiceApiService.SpecialInvoice

            {
                // SpecialInvoice properties
                Id = specialInvoice.Id,
                CompanyId = specialInvoice.CompanyId,
                BillToCompanyId = specialInvoice.BillToCompanyId,
                ApplyTo = specialInvoice.ApplyTo != null ? GetApiApplyTo(specialInvoice.ApplyTo, new InvoiceApiService.ApplyTo()) : null,
                Attention = specialInvoice.Attention,
                AddressId = specialInvoice.AddressId,
                BillingTermsId = specialInvoice.BillingTermsId,
                Reference = specialInvoice.Reference,
                CustomerPO = specialInvoice.CustomerPO,
                InvoiceTemplateId = specialInvoice.InvoiceTemplateId,
                InvoiceEmailTemplateId = specialInvoice.InvoiceEmailTemplateId,
                AddToBatchEmailList = specialInvoice.AddToBatchEmailList,
                InvoiceNumber = specialInvoice.InvoiceNumber,
                InvoiceDate = specialInvoice.InvoiceDate,
                InvoiceTypeIdentifier = specialInvoice.InvoiceTypeIdentifier,
                InvoiceType = specialInvoice.InvoiceType,
                RestrictDownpayment = specialInvoice.RestrictDownpayment,
                BillingStatusId = specialInvoice.BillingStatusId,
                BillingStatus = specialInvoice.BillingStatus,
                LocationId = specialInvoice.LocationId,
                DepartmentId = specialInvoice.DepartmentId,
                TerritoryId = specialInvoice.TerritoryId,
                TopComment = specialInvoice.TopComment,
                BottomComment = specialInvoice.BottomComment,
                Total = specialInvoice.Total,
                Taxable = specialInvoice.Taxable,
                TaxCodeId = specialInvoice.TaxCodeId,
                InternalNotes = specialInvoice.InternalNotes,
                DownpaymentPreviouslyTaxed = specialInvoice.DownpaymentPreviouslyTaxed,

                //SpecialInvoice properties
                SpecialInvoiceProducts =
                    specialInvoice.SpecialInvoiceProducts != null && specialInvoice.SpecialInvoiceProducts.Count > 0
                        ? specialInvoice.SpecialInvoiceProducts.Select(
                            ((SpecialInvoiceProduct sip) => GetApiSpecialInvoiceProduct(sip, new InvoiceApiService.SpecialInvoiceProduct()))).ToList()
                        : null,
                DueDate = specialInvoice.DueDate,

                //Extended Properties
                ExpenseTotal = specialInvoice.ExpenseTotal,
                ProductTotal = specialInvoice.ProductTotal,
                PreviousProgressApplied = specialInvoice.PreviousProgressApplied,
                ServiceAdjustmentAmount = specialInvoice.ServiceAdjustmentAmount,
                AgreementAmount = specialInvoice.AgreementAmount,
                DownpaymentApplied = specialInvoice.DownpaymentApplied,
                InvoiceSubtotal = specialInvoice.InvoiceSubtotal,
                RemainingDownpayment = specialInvoice.RemainingDownpayment,
                SalesTax = specialInvoice.SalesTax,
                InvoiceTotal = specialInvoice.InvoiceTotal,
                AdjustmentReason = specialInvoice.AdjustmentReason,
                By = specialInvoice.By,
                Payments = specialInvoice.Payments,
                Credits = specialInvoice.Credits,
                InvoiceBalance = specialInvoice.InvoiceBalance
            };

            // The caller always gets a new service object, so changing it later does not change
            // the local specialInvoice it came from. Reference-typed property values assigned
            // above, however, are the same instances on both objects.
            return newSpecialInvoice;
        }
        /// <summary>
        /// Reverse of GetApiSpecialInvoice. ApplyTo goes through GetLocalApplyTo, and each product
        /// goes through GetLocalSpecialInvoiceProduct. Because that method takes only the product,
        /// it can be passed to Select directly as a method group. The same empty-to-null rule
        /// applies, so a service invoice with zero products becomes a local invoice whose
        /// SpecialInvoiceProducts is null. Code reading the result must handle null there rather
        /// than expect an empty list.
        /// </summary>
        internal SpecialInvoice GetLocalSpecialInvoice(InvoiceApiService.SpecialInvoice specialInvoice)
        {
            // Return null if the specialInvoice is null
            if (specialInvoice == null) return null;

            // Create a new specialInvoice
            SpecialInvoice newSpecialInvoice = new SpecialInvoice

            {
                // SpecialInvoice properties
                Id = specialInvoice.Id,
                CompanyId = specialInvoice.CompanyId,
                BillToCompanyId = specialInvoice.BillToCompanyId,
                ApplyTo = specialInvoice.ApplyTo != null ? GetLocalApplyTo(specialInvoice.ApplyTo) : null,
                Attention = specialInvoice.Attention,
                AddressId = specialInvoice.AddressId,
                BillingTermsId = specialInvoice.BillingTermsId,
                Reference = specialInvoice.Reference,
                CustomerPO = specialInvoice.CustomerPO,
                InvoiceTemplateId = specialInvoice.InvoiceTemplateId,
                InvoiceEmailTemplateId = specialInvoice.InvoiceEmailTemplateId,
                AddToBatchEmailList = specialInvoice.AddToBatchEmailList,
                InvoiceNumber = specialInvoice.InvoiceNumber,
                InvoiceDate = specialInvoice.InvoiceDate,
                InvoiceTypeIdentifier = specialInvoice.InvoiceTypeIdentifier,
                InvoiceType = specialInvoice.InvoiceType,
                RestrictDownpayment = specialInvoice.RestrictDownpayment,
                BillingStatusId = specialInvoice.BillingStatusId,
                BillingStatus = specialInvoice.BillingStatus,
                LocationId = specialInvoice.LocationId,
                DepartmentId = specialInvoice.DepartmentId,
                TerritoryId = specialInvoice.TerritoryId,
                TopComment = specialInvoice.TopComment,
                BottomComment = specialInvoice.BottomComment,
                Total = specialInvoice.Total,
                Taxable = specialInvoice.Taxable,
                TaxCodeId = specialInvoice.TaxCodeId,
                InternalNotes = specialInvoice.InternalNotes,
                DownpaymentPreviouslyTaxed = specialInvoice.DownpaymentPreviouslyTaxed,

                //SpecialInvoice properties
                SpecialInvoiceProducts =
                    specialInvoice.SpecialInvoiceProducts != null && specialInvoice.SpecialInvoiceProducts.Count > 0
                        ? specialInvoice.SpecialInvoiceProducts.Select(GetLocalSpecialInvoiceProduct).ToList()
                        : null,
                DueDate = specialInvoice.DueDate,

                //Extended Properties
                ExpenseTotal = specialInvoice.ExpenseTotal,
                ProductTotal = specialInvoice.ProductTotal,
                PreviousProgressApplied = specialInvoice.PreviousProgressApplied,
                ServiceAdjustmentAmount = specialInvoice.ServiceAdjustmentAmount,
                AgreementAmount = specialInvoice.AgreementAmount,
                DownpaymentApplied = specialInvoice.DownpaymentApplied,
                InvoiceSubtotal = specialInvoice.InvoiceSubtotal,
                RemainingDownpayment = specialInvoice.RemainingDownpayment,
                SalesTax = specialInvoice.SalesTax,
                InvoiceTotal = specialInvoice.InvoiceTotal,
                AdjustmentReason = specialInvoice.AdjustmentReason,
                By = specialInvoice.By,
                Payments = specialInvoice.Payments,
                Credits = specialInvoice.Credits,
                InvoiceBalance = specialInvoice.InvoiceBalance
            };

            // A fresh local SpecialInvoice is returned. Totals such as InvoiceTotal, SalesTax and
            // InvoiceBalance are the values read from the service object, not values recomputed
            // from the products.
            return newSpecialInvoice;
        }

        /// <summary>
        /// Copies an ApplyTo into the service form. Id is copied directly, but Type belongs to a
        /// different enum on each side, so it is converted by passing its text form to GetEnumValue
        /// with the service ApplyToType as the target. The two enums are therefore linked through
        /// that text, not through their underlying numbers. Renaming a member on only one side
        /// changes the result of this conversion even if the numbers still match.
        /// </summary>
        internal InvoiceApiService.ApplyTo GetApiApplyTo(ApplyTo applyTo, InvoiceApiService.ApplyTo api2ApplyTo)
        {
            // Return null if the applyTo is null
            if (applyTo == null) return null;

            // Create a new applyTo
            InvoiceApiService.ApplyTo newApplyTo = new InvoiceApiService.ApplyTo

            {
                Id = applyTo.Id,
                Type = GetEnumValue<InvoiceApiService.ApplyToType>(applyTo.Type.ToString()) //ApplyToType
            };

            // The new service ApplyTo is returned. The outer null check in GetApiSpecialInvoice
            // already skips null values, and this method's own check covers direct callers.
            return newApplyTo;
        }
        /// <summary>
        /// Builds a local ApplyTo from a service ApplyTo. Type is converted through its text form
        /// into the local ApplyToType with GetEnumValue, mirroring GetApiApplyTo. Both enums must
        /// keep member names that correspond for a round trip to bring back the same Type.
        /// </summary>
        internal ApplyTo GetLocalApplyTo(InvoiceApiService.ApplyTo applyTo)
        {
            // Return null if the applyTo is null
            if (applyTo == null) return null;

            // Create a new applyTo
            ApplyTo newApplyTo = new ApplyTo

            {
                Id = applyTo.Id,
                Type = GetEnumValue<ApplyToType>(applyTo.Type.ToString()) //ApplyToType
            };

            // The new local ApplyTo is returned. GetLocalSpecialInvoice relies on this object for
            // its ApplyTo property.
            return newApplyTo;
        }

        /// <summary>
        /// Copies one local SpecialInvoiceProduct into a service one. Its BundleComponents go
        /// through GetApiComponent one by one in the same order, and a null or empty component list
        /// becomes null. A product with no bundle components therefore reaches the service side
        /// with BundleComponents set to null. Price, Cost and Quantity are assigned as they are,
        /// with no extended price computed here.
        /// </summary>
        internal InvoiceApiService.SpecialInvoiceProduct GetApiSpecialInvoiceProduct(SpecialInvoiceProduct specialInvoiceProduct, InvoiceApiService.SpecialInvoiceProduct api2SpecialInvoiceProduct)
        {
            // Return null if the specialInvoiceProduct is null
            if (specialInvoiceProduct == null) return null;

            // Create a new specialInvoiceProduct
            InvoiceApiService.SpecialInvoiceProduct newSpecialInvoiceProduct = new InvoiceApiService.SpecialInvoiceProduct

            {
                // SpecialInvoiceProduct properties
                Id = specialInvoiceProduct.Id,
                Dropship = specialInvoiceProduct.Dropship,
                SpecialOrder = specialInvoiceProduct.SpecialOrder,
                ForecastDetailId = specialInvoiceProduct.ForecastDetailId,
                TicketId = specialInvoiceProduct.TicketId,
                ProjectId = specialInvoiceProduct.ProjectId,
                InvoiceId = specialInvoiceProduct.InvoiceId,
                SalesOrderId = specialInvoiceProduct.SalesOrderId,
                Invoice = specialInvoiceProduct.Invoice,
                Taxable = specialInvoiceProduct.Taxable,
                Billable = specialInvoiceProduct.Billable,
                Price = specialInvoiceProduct.Price,
                Cost = specialInvoiceProduct.Cost,
                Quantity = specialInvoiceProduct.Quantity,
                QuantityCancelled = specialInvoiceProduct.QuantityCancelled,
                ItemId = specialInvoiceProduct.ItemId,
                Description = specialInvoiceProduct.Description,
                ShortDescription = specialInvoiceProduct.ShortDescription,
                OpportunityId = specialInvoiceProduct.OpportunityId,
                Warehouse = specialInvoiceProduct.Warehouse,
                Bin = specialInvoiceProduct.Bin,
                QuoteNumber = specialInvoiceProduct.QuoteNumber,
                QuoteName = specialInvoiceProduct.QuoteName,
                LocationId = specialInvoiceProduct.LocationId,
                BusinessUnitId = specialInvoiceProduct.BusinessUnitId,
                IsPhaseProduct = specialInvoiceProduct.IsPhaseProduct,
                SequenceNumber = specialInvoiceProduct.SequenceNumber,
                BundleComponents =
                    specialInvoiceProduct.BundleComponents != null && specialInvoiceProduct.BundleComponents.Count > 0
                        ? specialInvoiceProduct.BundleComponents.Select(
                            ((Component c) => GetApiComponent(c, new InvoiceApiService.Component()))).ToList()
                        : null
            };

            // The new service product is returned. GetApiSpecialInvoice collects these returns
            // into its product list.
            return newSpecialInvoiceProduct;
        }
        /// <summary>
        /// Builds a local SpecialInvoiceProduct from a service one. Bundle components are converted
        /// with GetLocalComponent passed as a method group. A product whose service
        /// BundleComponents list has zero items gets null locally, so code that iterates components
        /// must check for null first.
        /// </summary>
        internal SpecialInvoiceProduct GetLocalSpecialInvoiceProduct(InvoiceApiService.SpecialInvoiceProduct specialInvoiceProduct)
        {
            // Return null if the specialInvoiceProduct is null
            if (specialInvoiceProduct == null) return null;

            // Create a new specialInvoiceProduct
            SpecialInvoiceProduct newSpecialInvoiceProduct = new SpecialInvoiceProduct

            {
                Id = specialInvoiceProduct.Id,
                Dropship = specialInvoiceProduct.Dropship,
                SpecialOrder = specialInvoiceProduct.SpecialOrder,
                ForecastDetailId = specialInvoiceProduct.ForecastDetailId,
                TicketId = specialInvoiceProduct.TicketId,
                ProjectId = specialInvoiceProduct.ProjectId,
                InvoiceId = specialInvoiceProduct.InvoiceId,
                SalesOrderId = specialInvoiceProduct.SalesOrderId,
                Invoice = specialInvoiceProduct.Invoice,
                Taxable = specialInvoiceProduct.Taxable,
                Billable = specialInvoiceProduct.Billable,
                Price = specialInvoiceProduct.Price,
                Cost = specialInvoiceProduct.Cost,
                Quantity = specialInvoiceProduct.Quantity,
                QuantityCancelled = specialInvoiceProduct.QuantityCancelled,
                ItemId = specialInvoiceProduct.ItemId,
                Description = specialInvoiceProduct.Description,
                ShortDescription = specialInvoiceProduct.ShortDescription,
                OpportunityId = specialInvoiceProduct.OpportunityId,
                Warehouse = specialInvoiceProduct.Warehouse,
                Bin = specialInvoiceProduct.Bin,
                QuoteNumber = specialInvoiceProduct.QuoteNumber,
                QuoteName = specialInvoiceProduct.QuoteName,
                LocationId = specialInvoiceProduct.LocationId,
                BusinessUnitId = specialInvoiceProduct.BusinessUnitId,
                IsPhaseProduct = specialInvoiceProduct.IsPhaseProduct,
                SequenceNumber = specialInvoiceProduct.SequenceNumber,
                BundleComponents =
                    specialInvoiceProduct.BundleComponents != null && specialInvoiceProduct.BundleComponents.Count > 0
                        ? specialInvoiceProduct.BundleComponents.Select(GetLocalComponent).ToList()
                        : null
            };

            // The new local product is returned. GetLocalSpecialInvoice calls this method once for
            // each product in the same order, so SequenceNumber values are carried over untouched.
            return newSpecialInvoiceProduct;
        }

        /// <summary>
        /// Copies a local ProductItem into a service ProductItem. Its property list is the same as
        /// the one in GetApiSpecialInvoiceProduct, including the same null-or-empty-to-null
        /// handling of BundleComponents through GetApiComponent. A change to the product fields
        /// usually has to be made in all four product mappers to keep them consistent.
        /// </summary>
        internal InvoiceApiService.ProductItem GetApiProductItem(ProductItem productItem, InvoiceApiService.ProductItem api2ProductItem)
        {
            // Return null if the productItem is null
            if (productItem == null) return null;

            // Create a new productItem
            InvoiceApiService.ProductItem newProductItem = new InvoiceApiService.ProductItem

            {
                // ProductItem properties
                Id = productItem.Id,
                Dropship = productItem.Dropship,
                SpecialOrder = productItem.SpecialOrder,
                ForecastDetailId = productItem.ForecastDetailId,
                TicketId = productItem.TicketId,
                ProjectId = productItem.ProjectId,
                InvoiceId = productItem.InvoiceId,
                SalesOrderId = productItem.SalesOrderId,
                Invoice = productItem.Invoice,
                Taxable = productItem.Taxable,
                Billable = productItem.Billable,
                Price = productItem.Price,
                Cost = productItem.Cost,
                Quantity = productItem.Quantity,
                QuantityCancelled = productItem.QuantityCancelled,
                ItemId = productItem.ItemId,
                Description = productItem.Description,
                ShortDescription = productItem.ShortDescription,
                OpportunityId = productItem.OpportunityId,
                Warehouse = productItem.Warehouse,
                Bin = productItem.Bin,
                QuoteNumber = productItem.QuoteNumber,
                QuoteName = productItem.QuoteName,
                LocationId = productItem.LocationId,
                BusinessUnitId = productItem.BusinessUnitId,
                IsPhaseProduct = productItem.IsPhaseProduct,
                SequenceNumber = productItem.SequenceNumber,
                BundleComponents =
                    productItem.BundleComponents != null && productItem.BundleComponents.Count > 0
                        ? productItem.BundleComponents.Select(
                            ((Component c) => GetApiComponent(c, new InvoiceApiService.Component()))).ToList()
                        : null
            };

            // The new service ProductItem is returned. Nothing in this file calls it; it is
            // reached directly by its callers.
            return newProductItem;
        }
        /// <summary>
        /// Builds a local ProductItem from a service ProductItem using the same assignments as
        /// GetLocalSpecialInvoiceProduct. Bundle components go through GetLocalComponent, and an
        /// empty component list becomes null.
        /// </summary>
        internal ProductItem GetLocalProductItem(InvoiceApiService.ProductItem productItem)
        {
            // Return null if the productItem is null
            if (productItem == null) return null;

            // Create a new productItem
            ProductItem newProductItem = new ProductItem

            {
                Id = productItem.Id,
                Dropship = productItem.Dropship,
                SpecialOrder = productItem.SpecialOrder,
                ForecastDetailId = productItem.ForecastDetailId,
                TicketId = productItem.TicketId,
                ProjectId = productItem.ProjectId,
                InvoiceId = productItem.InvoiceId,
                SalesOrderId = productItem.SalesOrderId,
                Invoice = productItem.Invoice,
                Taxable = productItem.Taxable,
                Billable = productItem.Billable,
                Price = productItem.Price,
                Cost = productItem.Cost,
                Quantity = productItem.Quantity,
                QuantityCancelled = productItem.QuantityCancelled,
                ItemId = productItem.ItemId,
                Description = productItem.Description,
                ShortDescription = productItem.ShortDescription,
                OpportunityId = productItem.OpportunityId,
                Warehouse = productItem.Warehouse,
                Bin = productItem.Bin,
                QuoteNumber = productItem.QuoteNumber,
                QuoteName = productItem.QuoteName,
                LocationId = productItem.LocationId,
                BusinessUnitId = productItem.BusinessUnitId,
                IsPhaseProduct = productItem.IsPhaseProduct,
                SequenceNumber = productItem.SequenceNumber,
                BundleComponents =
                    productItem.BundleComponents != null && productItem.BundleComponents.Count > 0
                        ? productItem.BundleComponents.Select(GetLocalComponent).ToList()
                        : null
            };

            // The new local ProductItem is returned. Its BundleComponents list, when present,
            // holds new Component objects and not the service ones.
            return newProductItem;
        }

        /// <summary>
        /// Copies a bundle Component into the service form, property for property. The Hide flags,
        /// Price, Cost and Quantity are copied without being applied to each other, so a hidden
        /// price still carries its value. Called once per component by the product mappers, with a
        /// new service Component as the second argument.
        /// </summary>
        internal InvoiceApiService.Component GetApiComponent(Component component, InvoiceApiService.Component api2Component)
        {
            // Return null if the component is null
            if (component == null) return null;

            // Return the new component
            return new InvoiceApiService.Component
            {
                // Component properties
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
        }
        /// <summary>
        /// Builds a local Component from a service Component with the same nineteen assignments as
        /// GetApiComponent. This is the method passed to Select in GetLocalSpecialInvoiceProduct
        /// and GetLocalProductItem. A null component inside a list therefore maps to a null entry
        /// instead of being dropped.
        /// </summary>
        internal Component GetLocalComponent(InvoiceApiService.Component component)
        {
            // Return null if the component is null
            if (component == null) return null;

            // Return the new component
            return new Component
            {
                // Component properties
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
        }

        /// <summary>
        /// Copies a local SpecialInvoiceFindResult into the service form; there is no
        /// local-direction counterpart here. Unlike SpecialInvoice, the apply-to target is held as
        /// two flat values, ApplyToType and ApplyToId. Both are assigned directly, with no call to
        /// GetApiApplyTo or GetEnumValue. Totals and RemainingDownpayment are copied as they are,
        /// without any calculation.
        /// </summary>
        internal InvoiceApiService.SpecialInvoiceFindResult GetApiSpecialInvoiceFindResult(SpecialInvoiceFindResult specialInvoiceFindResult, InvoiceApiService.SpecialInvoiceFindResult api2SpecialInvoiceFindResult)
        {
            // Return null if the specialInvoiceFindResult is null
            if (specialInvoiceFindResult == null) return null;

            // Return the new specialInvoiceFindResult
            return new InvoiceApiService.SpecialInvoiceFindResult
            {
                // SpecialInvoiceFindResult properties
                Id = specialInvoiceFindResult.Id,
                InvoiceNumber = specialInvoiceFindResult.InvoiceNumber,
                InvoiceDate = specialInvoiceFindResult.InvoiceDate,
                CompanyId = specialInvoiceFindResult.CompanyId,
                BillToCompanyId = specialInvoiceFindResult.BillToCompanyId,
                AddressId = specialInvoiceFindResult.AddressId,
                ApplyToType = specialInvoiceFindResult.ApplyToType,
                ApplyToId = specialInvoiceFindResult.ApplyToId,
                Total = specialInvoiceFindResult.Total,
                InvoiceTotal = specialInvoiceFindResult.InvoiceTotal,
                RemainingDownpayment = specialInvoiceFindResult.RemainingDownpayment,
                DueDate = specialInvoiceFindResult.DueDate,
                CustomerPO = specialInvoiceFindResult.CustomerPO,
                InvoiceTypeIdentifier = specialInvoiceFindResult.InvoiceTypeIdentifier,
                InvoiceType = specialInvoiceFindResult.InvoiceType,
                BillingStatusId = specialInvoiceFindResult.BillingStatusId,
                BillingStatus = specialInvoiceFindResult.BillingStatus,
                Closed = specialInvoiceFindResult.Closed,
                BillingTermsId = specialInvoiceFindResult.BillingTermsId,
                BillingTerms = specialInvoiceFindResult.BillingTerms,
                Taxable = specialInvoiceFindResult.Taxable,
                Attention = specialInvoiceFindResult.Attention
            };
        }

        #endregion Invoice
    }
}
