/*
 * Converts contact-portal objects (portal configuration, portal images, country captions, hover
 * data, security, login customization and contact presence) and invoices between this library's
 * own model types and the types in the ContactApiService and InvoiceApiService namespaces. Each
 * GetApi method builds a new service-side object from a local one. For the contact-portal types,
 * each also has a GetLocal mirror that builds a new local object from the service-side one, so
 * both directions must list the same properties for values to round-trip. Conversion descends
 * through nested objects: GetApiPortalConfigSettings calls GetApiPortalImage, which calls
 * GetApiPortalImageBase once per image slot, and it also calls GetApiCountryCaption and
 * GetApiMouseOverData, which in turn calls GetApiLongDescription. Every method here returns null
 * for a null input, and none of them reads or writes fields of MappingHelper, so call order does
 * not matter.
 */
using System.Collections.Generic;
namespace DorteRen
{
    internal partial class MappingHelper
    {

        /// <summary>
        /// Builds a ContactApiService.PortalConfigSettings by copying each scalar property of the
        /// local settings one for one. It then converts the three nested objects (PortalImage,
        /// CountryCaption and MouseOverData) through their own GetApi helpers. A non-null input
        /// always yields a newly created object.
        /// </summary>
        internal DorteRen.ContactApiService.PortalConfigSettings GetApiPortalConfigSettings(PortalConfigSettings portalConfigSettings, DorteRen.ContactApiService.PortalConfigSettings api2PortalConfigSettings)
        {
            // A null source yields null rather than an empty settings object, so callers have to
            // null-check the result before reading any flag from it.
            if(portalConfigSettings == null)
            {
                return null;
            }
            // New target object; every assignment below writes into it, and nothing is written
            // back to the local settings.
            DorteRen.ContactApiService.PortalConfigSettings apiPortalConfigSettings = new DorteRen.ContactApiService.PortalConfigSettings();
            // Branding values come first: the name, four colours, welcome text, image URL and
            // language are taken over unchanged, with no validation or conversion of their format.
            apiPortalConfigSettings.PortalName = portalConfigSettings.PortalName;
            apiPortalConfigSettings.BackgroundColor = portalConfigSettings.BackgroundColor;
            apiPortalConfigSettings.MenuColor = portalConfigSettings.MenuColor;
            apiPortalConfigSettings.ButtonColor = portalConfigSettings.ButtonColor;
            apiPortalConfigSettings.HeaderColor = portalConfigSettings.HeaderColor;
            apiPortalConfigSettings.WelcomeText = portalConfigSettings.WelcomeText;
            apiPortalConfigSettings.ImageUrl = portalConfigSettings.ImageUrl;
            apiPortalConfigSettings.PortalLanguage = portalConfigSettings.PortalLanguage;
            // The display flags follow in groups by prefix: Sr, then Pm, then the invoice payment
            // pair, then Tm, Ff and Pi. A flag added to the model has to be added here and at the
            // matching place in GetLocalPortalConfigSettings, or it is silently lost in that
            // direction.
            apiPortalConfigSettings.SrTypeFlag = portalConfigSettings.SrTypeFlag;
            apiPortalConfigSettings.SrSubTypeFlag = portalConfigSettings.SrSubTypeFlag;
            apiPortalConfigSettings.SrSubTypeItemFlag = portalConfigSettings.SrSubTypeItemFlag;
            apiPortalConfigSettings.SrContactFlag = portalConfigSettings.SrContactFlag;
            apiPortalConfigSettings.SrEnteredFlag = portalConfigSettings.SrEnteredFlag;
            apiPortalConfigSettings.SrStatusFlag = portalConfigSettings.SrStatusFlag;
            apiPortalConfigSettings.SrSiteFlag = portalConfigSettings.SrSiteFlag;
            apiPortalConfigSettings.SrUpdateFlag = portalConfigSettings.SrUpdateFlag;
            apiPortalConfigSettings.SrResourcesFlag = portalConfigSettings.SrResourcesFlag;
            apiPortalConfigSettings.SrRequiredFlag = portalConfigSettings.SrRequiredFlag;
            apiPortalConfigSettings.ShowSlaInfoFlag = portalConfigSettings.ShowSlaInfoFlag;
            apiPortalConfigSettings.SrBoardFlag = portalConfigSettings.SrBoardFlag;
            apiPortalConfigSettings.SrBudgetFlag = portalConfigSettings.SrBudgetFlag;
            apiPortalConfigSettings.SrActualFlag = portalConfigSettings.SrActualFlag;
            apiPortalConfigSettings.SrApprovedFlag = portalConfigSettings.SrApprovedFlag;
            apiPortalConfigSettings.SrOpenTasksFlag = portalConfigSettings.SrOpenTasksFlag;
            apiPortalConfigSettings.SrClosedTasksFlag = portalConfigSettings.SrClosedTasksFlag;
            apiPortalConfigSettings.PmNameFlag = portalConfigSettings.PmNameFlag;
            apiPortalConfigSettings.PmTypeFlag = portalConfigSettings.PmTypeFlag;
            apiPortalConfigSettings.PmStatusFlag = portalConfigSettings.PmStatusFlag;
            apiPortalConfigSettings.PmManagerFlag = portalConfigSettings.PmManagerFlag;
            apiPortalConfigSettings.PmBillingMethodFlag = portalConfigSettings.PmBillingMethodFlag;
            apiPortalConfigSettings.PmContactFlag = portalConfigSettings.PmContactFlag;
            apiPortalConfigSettings.PmEstimatedStartFlag = portalConfigSettings.PmEstimatedStartFlag;
            apiPortalConfigSettings.PmEstimatedEndFlag = portalConfigSettings.PmEstimatedEndFlag;
            apiPortalConfigSettings.PmDescriptionFlag = portalConfigSettings.PmDescriptionFlag;
            apiPortalConfigSettings.PmLastUpdatedFlag = portalConfigSettings.PmLastUpdatedFlag;
            // ShowInvPmtFlag and AllowInvPmtFlag are copied independently; this method does not
            // make either depend on the other.
            apiPortalConfigSettings.ShowInvPmtFlag = portalConfigSettings.ShowInvPmtFlag;
            apiPortalConfigSettings.AllowInvPmtFlag = portalConfigSettings.AllowInvPmtFlag;
            // The statement report location and its SetByUser companion are copied side by side;
            // neither value is derived from the other here.
            apiPortalConfigSettings.StatementReportLocationId = portalConfigSettings.StatementReportLocationId;
            apiPortalConfigSettings.StatementReportLocationIdSetByUser = portalConfigSettings.StatementReportLocationIdSetByUser;
            // The Tm, Ff and Pi groups share the same ten suffixes: BudgetHrs, ScheduledStart,
            // ScheduledFinish, ScheduledHrs, ActualStart, ActualFinish, ActualHrs, Bill, Status
            // and Assigned. Comparing the three ten-line blocks side by side is a quick way to
            // confirm that none was skipped.
            apiPortalConfigSettings.TmBudgetHrsFlag = portalConfigSettings.TmBudgetHrsFlag;
            apiPortalConfigSettings.TmScheduledStartFlag = portalConfigSettings.TmScheduledStartFlag;
            apiPortalConfigSettings.TmScheduledFinishFlag = portalConfigSettings.TmScheduledFinishFlag;
            apiPortalConfigSettings.TmScheduledHrsFlag = portalConfigSettings.TmScheduledHrsFlag;
            apiPortalConfigSettings.TmActualStartFlag = portalConfigSettings.TmActualStartFlag;
            apiPortalConfigSettings.TmActualFinishFlag = portalConfigSettings.TmActualFinishFlag;
            apiPortalConfigSettings.TmActualHrsFlag = portalConfigSettings.TmActualHrsFlag;
            apiPortalConfigSettings.TmBillFlag = portalConfigSettings.TmBillFlag;
            apiPortalConfigSettings.TmStatusFlag = portalConfigSettings.TmStatusFlag;
            apiPortalConfigSettings.TmAssignedFlag = portalConfigSettings.TmAssignedFlag;
            apiPortalConfigSettings.FfBudgetHrsFlag = portalConfigSettings.FfBudgetHrsFlag;
            apiPortalConfigSettings.FfScheduledStartFlag = portalConfigSettings.FfScheduledStartFlag;
            apiPortalConfigSettings.FfScheduledFinishFlag = portalConfigSettings.FfScheduledFinishFlag;
            apiPortalConfigSettings.FfScheduledHrsFlag = portalConfigSettings.FfScheduledHrsFlag;
            apiPortalConfigSettings.FfActualStartFlag = portalConfigSettings.FfActualStartFlag;
            apiPortalConfigSettings.FfActualFinishFlag = portalConfigSettings.FfActualFinishFlag;
            apiPortalConfigSettings.FfActualHrsFlag = portalConfigSettings.FfActualHrsFlag;
            apiPortalConfigSettings.FfBillFlag = portalConfigSettings.FfBillFlag;
            apiPortalConfigSettings.FfStatusFlag = portalConfigSettings.FfStatusFlag;
            apiPortalConfigSettings.FfAssignedFlag = portalConfigSettings.FfAssignedFlag;
            apiPortalConfigSettings.PiBudgetHrsFlag = portalConfigSettings.PiBudgetHrsFlag;
            apiPortalConfigSettings.PiScheduledStartFlag = portalConfigSettings.PiScheduledStartFlag;
            apiPortalConfigSettings.PiScheduledFinishFlag = portalConfigSettings.PiScheduledFinishFlag;
            apiPortalConfigSettings.PiScheduledHrsFlag = portalConfigSettings.PiScheduledHrsFlag;
            apiPortalConfigSettings.PiActualStartFlag = portalConfigSettings.PiActualStartFlag;
            apiPortalConfigSettings.PiActualFinishFlag = portalConfigSettings.PiActualFinishFlag;
            apiPortalConfigSettings.PiActualHrsFlag = portalConfigSettings.PiActualHrsFlag;
            apiPortalConfigSettings.PiBillFlag = portalConfigSettings.PiBillFlag;
            apiPortalConfigSettings.PiStatusFlag = portalConfigSettings.PiStatusFlag;
            apiPortalConfigSettings.PiAssignedFlag = portalConfigSettings.PiAssignedFlag;
            // Nested objects are converted only when present. When a source property is null, the
            // target property is never assigned and keeps whatever the freshly constructed service
            // object holds.
            if(portalConfigSettings.PortalImage != null)
            {
                apiPortalConfigSettings.PortalImage = GetApiPortalImage(portalConfigSettings.PortalImage, new DorteRen.ContactApiService.PortalImage());
            }
            if(portalConfigSettings.CountryCaption != null)
            {
                apiPortalConfigSettings.CountryCaption = GetApiCountryCaption(portalConfigSettings.CountryCaption, new DorteRen.ContactApiService.CountryCaption());
            }
            if(portalConfigSettings.MouseOverData != null)
            {
                apiPortalConfigSettings.MouseOverData = GetApiMouseOverData(portalConfigSettings.MouseOverData, new DorteRen.ContactApiService.MouseOverData());
            }
            // Id and DefaultFlag are copied after the nested objects, but none of the nested
            // conversions reads this object, so their position in the sequence does not affect the
            // result.
            apiPortalConfigSettings.Id = portalConfigSettings.Id;
            apiPortalConfigSettings.DefaultFlag = portalConfigSettings.DefaultFlag;
            return apiPortalConfigSettings;
        }

        /// <summary>
        /// Reverse of GetApiPortalConfigSettings: builds a new local PortalConfigSettings from the
        /// service object, using the same property list in the same order. A
        /// local-to-service-to-local round trip therefore carries over every property that both
        /// methods copy, provided the nested helpers on both sides also match.
        /// </summary>
        internal PortalConfigSettings GetLocalPortalConfigSettings(DorteRen.ContactApiService.PortalConfigSettings portalConfigSettings)
        {
            // Null in, null out, mirroring the service-bound direction.
            if(portalConfigSettings == null)
            {
                return null;
            }
            PortalConfigSettings localPortalConfigSettings = new PortalConfigSettings();
            // Scalar properties are read from the service object and assigned unchanged; keep this
            // list in step with the one in GetApiPortalConfigSettings.
            localPortalConfigSettings.PortalName = portalConfigSettings.PortalName;
            localPortalConfigSettings.BackgroundColor = portalConfigSettings.BackgroundColor;
            localPortalConfigSettings.MenuColor = portalConfigSettings.MenuColor;
            localPortalConfigSettings.ButtonColor = portalConfigSettings.ButtonColor;
            localPortalConfigSettings.HeaderColor = portalConfigSettings.HeaderColor;
            localPortalConfigSettings.WelcomeText = portalConfigSettings.WelcomeText;
            localPortalConfigSettings.ImageUrl = portalConfigSettings.ImageUrl;
            localPortalConfigSettings.PortalLanguage = portalConfigSettings.PortalLanguage;
            localPortalConfigSettings.SrTypeFlag = portalConfigSettings.SrTypeFlag;
            localPortalConfigSettings.SrSubTypeFlag = portalConfigSettings.SrSubTypeFlag;
            localPortalConfigSettings.SrSubTypeItemFlag = portalConfigSettings.SrSubTypeItemFlag;
            localPortalConfigSettings.SrContactFlag = portalConfigSettings.SrContactFlag;
            localPortalConfigSettings.SrEnteredFlag = portalConfigSettings.SrEnteredFlag;
            localPortalConfigSettings.SrStatusFlag = portalConfigSettings.SrStatusFlag;
            localPortalConfigSettings.SrSiteFlag = portalConfigSettings.SrSiteFlag;
            localPortalConfigSettings.SrUpdateFlag = portalConfigSettings.SrUpdateFlag;
            localPortalConfigSettings.SrResourcesFlag = portalConfigSettings.SrResourcesFlag;
            localPortalConfigSettings.SrRequiredFlag = portalConfigSettings.SrRequiredFlag;
            localPortalConfigSettings.ShowSlaInfoFlag = portalConfigSettings.ShowSlaInfoFlag;
            localPortalConfigSettings.SrBoardFlag = portalConfigSettings.SrBoardFlag;
            localPortalConfigSettings.SrBudgetFlag = portalConfigSettings.SrBudgetFlag;
            localPortalConfigSettings.SrActualFlag = portalConfigSettings.SrActualFlag;
            localPortalConfigSettings.SrApprovedFlag = portalConfigSettings.SrApprovedFlag;
            localPortalConfigSettings.SrOpenTasksFlag = portalConfigSettings.SrOpenTasksFlag;
            localPortalConfigSettings.SrClosedTasksFlag = portalConfigSettings.SrClosedTasksFlag;
            localPortalConfigSettings.PmNameFlag = portalConfigSettings.PmNameFlag;
            localPortalConfigSettings.PmTypeFlag = portalConfigSettings.PmTypeFlag;
            localPortalConfigSettings.PmStatusFlag = portalConfigSettings.PmStatusFlag;
            localPortalConfigSettings.PmManagerFlag = portalConfigSettings.PmManagerFlag;
            localPortalConfigSettings.PmBillingMethodFlag = portalConfigSettings.PmBillingMethodFlag;
            localPortalConfigSettings.PmContactFlag = portalConfigSettings.PmContactFlag;
            localPortalConfigSettings.PmEstimatedStartFlag = portalConfigSettings.PmEstimatedStartFlag;
            localPortalConfigSettings.PmEstimatedEndFlag = portalConfigSettings.PmEstimatedEndFlag;
            localPortalConfigSettings.PmDescriptionFlag = portalConfigSettings.PmDescriptionFlag;
            localPortalConfigSettings.PmLastUpdatedFlag = portalConfigSettings.PmLastUpdatedFlag;
            localPortalConfigSettings.ShowInvPmtFlag = portalConfigSettings.ShowInvPmtFlag;
            localPortalConfigSettings.AllowInvPmtFlag = portalConfigSettings.AllowInvPmtFlag;
            localPortalConfigSettings.StatementReportLocationId = portalConfigSettings.StatementReportLocationId;
            localPortalConfigSettings.StatementReportLocationIdSetByUser = portalConfigSettings.StatementReportLocationIdSetByUser;
            localPortalConfigSettings.TmBudgetHrsFlag = portalConfigSettings.TmBudgetHrsFlag;
            localPortalConfigSettings.TmScheduledStartFlag = portalConfigSettings.TmScheduledStartFlag;
            localPortalConfigSettings.TmScheduledFinishFlag = portalConfigSettings.TmScheduledFinishFlag;
            localPortalConfigSettings.TmScheduledHrsFlag = portalConfigSettings.TmScheduledHrsFlag;
            localPortalConfigSettings.TmActualStartFlag = portalConfigSettings.TmActualStartFlag;
            localPortalConfigSettings.TmActualFinishFlag = portalConfigSettings.TmActualFinishFlag;
            localPortalConfigSettings.TmActualHrsFlag = portalConfigSettings.TmActualHrsFlag;
            localPortalConfigSettings.TmBillFlag = portalConfigSettings.TmBillFlag;
            localPortalConfigSettings.TmStatusFlag = portalConfigSettings.TmStatusFlag;
            localPortalConfigSettings.TmAssignedFlag = portalConfigSettings.TmAssignedFlag;
            localPortalConfigSettings.FfBudgetHrsFlag = portalConfigSettings.FfBudgetHrsFlag;
            localPortalConfigSettings.FfScheduledStartFlag = portalConfigSettings.FfScheduledStartFlag;
            localPortalConfigSettings.FfScheduledFinishFlag = portalConfigSettings.FfScheduledFinishFlag;
            localPortalConfigSettings.FfScheduledHrsFlag = portalConfigSettings.FfScheduledHrsFlag;
            localPortalConfigSettings.FfActualStartFlag = portalConfigSettings.FfActualStartFlag;
            localPortalConfigSettings.FfActualFinishFlag = portalConfigSettings.FfActualFinishFlag;
            localPortalConfigSettings.FfActualHrsFlag = portalConfigSettings.FfActualHrsFlag;
            localPortalConfigSettings.FfBillFlag = portalConfigSettings.FfBillFlag;
            localPortalConfigSettings.FfStatusFlag = portalConfigSettings.FfStatusFlag;
            localPortalConfigSettings.FfAssignedFlag = portalConfigSettings.FfAssignedFlag;
            localPortalConfigSettings.PiBudgetHrsFlag = portalConfigSettings.PiBudgetHrsFlag;
            localPortalConfigSettings.PiScheduledStartFlag = portalConfigSettings.PiScheduledStartFlag;
            localPortalConfigSettings.PiScheduledFinishFlag = portalConfigSettings.PiScheduledFinishFlag;
            localPortalConfigSettings.PiScheduledHrsFlag = portalConfigSettings.PiScheduledHrsFlag;
            localPortalConfigSettings.PiActualStartFlag = portalConfigSettings.PiActualStartFlag;
            localPortalConfigSettings.PiActualFinishFlag = portalConfigSettings.PiActualFinishFlag;
            localPortalConfigSettings.PiActualHrsFlag = portalConfigSettings.PiActualHrsFlag;
            localPortalConfigSettings.PiBillFlag = portalConfigSettings.PiBillFlag;
            localPortalConfigSettings.PiStatusFlag = portalConfigSettings.PiStatusFlag;
            localPortalConfigSettings.PiAssignedFlag = portalConfigSettings.PiAssignedFlag;
            // These are the same presence checks as in the service-bound direction. A null nested
            // object on the service side leaves the local property unassigned, and each present
            // one becomes a new local object through its GetLocal helper.
            if(portalConfigSettings.PortalImage != null)
            {
                localPortalConfigSettings.PortalImage = GetLocalPortalImage(portalConfigSettings.PortalImage);
            }
            if(portalConfigSettings.CountryCaption != null)
            {
                localPortalConfigSettings.CountryCaption = GetLocalCountryCaption(portalConfigSettings.CountryCaption);
            }
            if(portalConfigSettings.MouseOverData != null)
            {
                localPortalConfigSettings.MouseOverData = GetLocalMouseOverData(portalConfigSettings.MouseOverData);
            }
            localPortalConfigSettings.Id = portalConfigSettings.Id;
            localPortalConfigSettings.DefaultFlag = portalConfigSettings.DefaultFlag;
            return localPortalConfigSettings;
        }

        /// <summary>
        /// Converts the eleven portal image slots, each a PortalImageBase, into a service-side
        /// PortalImage by running every non-null slot through GetApiPortalImageBase. Slots that are
        /// null in the source are skipped. For example, a local PortalImage holding only PortalLogo
        /// and ReportLogo yields a service object in which only those two slots are assigned.
        /// </summary>
        internal DorteRen.ContactApiService.PortalImage GetApiPortalImage(PortalImage portalImage, DorteRen.ContactApiService.PortalImage api2PortalImage)
        {
            if(portalImage == null)
            {
                return null;
            }
            // New target object; slots left null in the source are never assigned on it.
            DorteRen.ContactApiService.PortalImage apiPortalImage = new DorteRen.ContactApiService.PortalImage();
            // Every slot follows the same pattern. A new slot on PortalImage needs its own block
            // here and in GetLocalPortalImage, since nothing enumerates the slots automatically.
            if(portalImage.IconServiceEntry != null)
            {
                apiPortalImage.IconServiceEntry = GetApiPortalImageBase(portalImage.IconServiceEntry, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.IconCompanyEntries != null)
            {
                apiPortalImage.IconCompanyEntries = GetApiPortalImageBase(portalImage.IconCompanyEntries, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.IconSelfHelp != null)
            {
                apiPortalImage.IconSelfHelp = GetApiPortalImageBase(portalImage.IconSelfHelp, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.IconKnowledgebase != null)
            {
                apiPortalImage.IconKnowledgebase = GetApiPortalImageBase(portalImage.IconKnowledgebase, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.IconMembers != null)
            {
                apiPortalImage.IconMembers = GetApiPortalImageBase(portalImage.IconMembers, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.IconInvoiceSearch != null)
            {
                apiPortalImage.IconInvoiceSearch = GetApiPortalImageBase(portalImage.IconInvoiceSearch, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.IconReports != null)
            {
                apiPortalImage.IconReports = GetApiPortalImageBase(portalImage.IconReports, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.LoginLogo != null)
            {
                apiPortalImage.LoginLogo = GetApiPortalImageBase(portalImage.LoginLogo, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.PortalLogo != null)
            {
                apiPortalImage.PortalLogo = GetApiPortalImageBase(portalImage.PortalLogo, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.LoginMasthead != null)
            {
                apiPortalImage.LoginMasthead = GetApiPortalImageBase(portalImage.LoginMasthead, new DorteRen.ContactApiService.PortalImageBase());
            }
            if(portalImage.ReportLogo != null)
            {
                apiPortalImage.ReportLogo = GetApiPortalImageBase(portalImage.ReportLogo, new DorteRen.ContactApiService.PortalImageBase());
            }
            // Returned even when every slot was null, so a non-null input always produces a
            // non-null PortalImage.
            return apiPortalImage;
        }

        /// <summary>
        /// Service-to-local mirror of GetApiPortalImage over the same eleven slots in the same
        /// order, each converted with GetLocalPortalImageBase.
        /// </summary>
        internal PortalImage GetLocalPortalImage(DorteRen.ContactApiService.PortalImage portalImage)
        {
            if(portalImage == null)
            {
                return null;
            }
            // New local object; slots that are null on the service side stay unassigned here.
            PortalImage localPortalImage = new PortalImage();
            if(portalImage.IconServiceEntry != null)
            {
                localPortalImage.IconServiceEntry = GetLocalPortalImageBase(portalImage.IconServiceEntry);
            }
            if(portalImage.IconCompanyEntries != null)
            {
                localPortalImage.IconCompanyEntries = GetLocalPortalImageBase(portalImage.IconCompanyEntries);
            }
            if(portalImage.IconSelfHelp != null)
            {
                localPortalImage.IconSelfHelp = GetLocalPortalImageBase(portalImage.IconSelfHelp);
            }
            if(portalImage.IconKnowledgebase != null)
            {
                localPortalImage.IconKnowledgebase = GetLocalPortalImageBase(portalImage.IconKnowledgebase);
            }
            if(portalImage.IconMembers != null)
            {
                localPortalImage.IconMembers = GetLocalPortalImageBase(portalImage.IconMembers);
            }
            if(portalImage.IconInvoiceSearch != null)
            {
                localPortalImage.IconInvoiceSearch = GetLocalPortalImageBase(portalImage.IconInvoiceSearch);
            }
            if(portalImage.IconReports != null)
            {
                localPortalImage.IconReports = GetLocalPortalImageBase(portalImage.IconReports);
            }
            if(portalImage.LoginLogo != null)
            {
                localPortalImage.LoginLogo = GetLocalPortalImageBase(portalImage.LoginLogo);
            }
            if(portalImage.PortalLogo != null)
            {
                localPortalImage.PortalLogo = GetLocalPortalImageBase(portalImage.PortalLogo);
            }
            if(portalImage.LoginMasthead != null)
            {
                localPortalImage.LoginMasthead = GetLocalPortalImageBase(portalImage.LoginMasthead);
            }
            if(portalImage.ReportLogo != null)
            {
                localPortalImage.ReportLogo = GetLocalPortalImageBase(portalImage.ReportLogo);
            }
            return localPortalImage;
        }

        /// <summary>
        /// Leaf conversion for one image slot: copies the four properties Id, Url, UrlFlag and
        /// PortalImageId into a new service object. Its own null check repeats the one its callers
        /// make, so the method also works when called directly with a value that may be null.
        /// </summary>
        internal DorteRen.ContactApiService.PortalImageBase GetApiPortalImageBase(PortalImageBase portalImageBase, DorteRen.ContactApiService.PortalImageBase api2PortalImageBase)
        {
            if(portalImageBase == null)
            {
                return null;
            }
            // An object initializer is enough here because there are no nested objects to convert.
            // PortalImageId is passed on as is, without comparison to the Id of the PortalImage
            // that contains this slot.
            return new DorteRen.ContactApiService.PortalImageBase()
            {
                Id = portalImageBase.Id,
                Url = portalImageBase.Url,
                UrlFlag = portalImageBase.UrlFlag,
                PortalImageId = portalImageBase.PortalImageId
            };
        }

        /// <summary>
        /// Reverse of GetApiPortalImageBase, copying the same four properties into a new local
        /// PortalImageBase; null yields null.
        /// </summary>
        internal PortalImageBase GetLocalPortalImageBase(DorteRen.ContactApiService.PortalImageBase portalImageBase)
        {
            if(portalImageBase == null)
            {
                return null;
            }
            return new PortalImageBase()
            {
                Id = portalImageBase.Id,
                Url = portalImageBase.Url,
                UrlFlag = portalImageBase.UrlFlag,
                PortalImageId = portalImageBase.PortalImageId
            };
        }

        /// <summary>
        /// Copies City, State and Zip into a new service-side CountryCaption. All three are
        /// assigned unchanged, so a caption with only City set keeps only City set on the other
        /// side.
        /// </summary>
        internal DorteRen.ContactApiService.CountryCaption GetApiCountryCaption(CountryCaption countryCaption, DorteRen.ContactApiService.CountryCaption api2CountryCaption)
        {
            if(countryCaption == null)
            {
                return null;
            }
            return new DorteRen.ContactApiService.CountryCaption()
            {
                City = countryCaption.City,
                State = countryCaption.State,
                Zip = countryCaption.Zip
            };
        }

        /// <summary>
        /// Mirror of GetApiCountryCaption for the service-to-local direction, with the same three
        /// properties.
        /// </summary>
        internal CountryCaption GetLocalCountryCaption(DorteRen.ContactApiService.CountryCaption countryCaption)
        {
            if(countryCaption == null)
            {
                return null;
            }
            return new CountryCaption()
            {
                City = countryCaption.City,
                State = countryCaption.State,
                Zip = countryCaption.Zip
            };
        }

        /// <summary>
        /// Converts hover data. Its only nested object is TicketStatus, a LongDescription that is
        /// handled by GetApiLongDescription.
        /// </summary>
        internal DorteRen.ContactApiService.MouseOverData GetApiMouseOverData(MouseOverData mouseOverData, DorteRen.ContactApiService.MouseOverData api2MouseOverData)
        {
            if(mouseOverData == null)
            {
                return null;
            }
            DorteRen.ContactApiService.MouseOverData apiMouseOverData = new DorteRen.ContactApiService.MouseOverData();
            // TicketStatus is converted only when present; if it is null, the target's
            // TicketStatus is not assigned.
            if(mouseOverData.TicketStatus != null)
            {
                apiMouseOverData.TicketStatus = GetApiLongDescription(mouseOverData.TicketStatus, new DorteRen.ContactApiService.LongDescription());
            }
            // IsTicketStatusLoaded is copied whatever TicketStatus held, and the two are not
            // checked against each other. A true flag with a null TicketStatus passes through as
            // is.
            apiMouseOverData.IsTicketStatusLoaded = mouseOverData.IsTicketStatusLoaded;
            return apiMouseOverData;
        }

        /// <summary>
        /// Service-to-local mirror of GetApiMouseOverData, converting TicketStatus through
        /// GetLocalLongDescription.
        /// </summary>
        internal MouseOverData GetLocalMouseOverData(DorteRen.ContactApiService.MouseOverData mouseOverData)
        {
            if(mouseOverData == null)
            {
                return null;
            }
            MouseOverData localMouseOverData = new MouseOverData();
            if(mouseOverData.TicketStatus != null)
            {
                localMouseOverData.TicketStatus = GetLocalLongDescription(mouseOverData.TicketStatus);
            }
            // As in the other direction, the flag is copied regardless of whether TicketStatus was
            // converted.
            localMouseOverData.IsTicketStatusLoaded = mouseOverData.IsTicketStatusLoaded;
            return localMouseOverData;
        }

        /// <summary>
        /// Copies the LongDesc strings into a service-side ArrayOfString, element by element.
        /// </summary>
        internal DorteRen.ContactApiService.LongDescription GetApiLongDescription(LongDescription longDescription, DorteRen.ContactApiService.LongDescription api2LongDescription)
        {
            if(longDescription == null)
            {
                return null;
            }
            DorteRen.ContactApiService.LongDescription apiLongDescription = new DorteRen.ContactApiService.LongDescription();
            // Null and empty source lists both leave the target's LongDesc unassigned, so an empty
            // local list is not turned into an empty ArrayOfString. With three entries, say "a",
            // "b" and "c", a new ArrayOfString is built and receives the three strings in that
            // order.
            if(longDescription.LongDesc != null)
            {
                if(longDescription.LongDesc.Count > 0)
                {
                    // A new collection is created on each call, so later adding to or removing
                    // from either list does not affect the other.
                    apiLongDescription.LongDesc = new DorteRen.ContactApiService.ArrayOfString();
                    // Entries are added one by one without filtering, so null and duplicate
                    // strings are kept and their order is preserved.
                    foreach(string s in longDescription.LongDesc)
                    {
                        apiLongDescription.LongDesc.Add(s);
                    }
                }
            }
            // Returned even when LongDesc was skipped, so a non-null input never yields null.
            return apiLongDescription;
        }

        /// <summary>
        /// Service-to-local mirror of GetApiLongDescription, producing a List&lt;string&gt; from
        /// the service collection.
        /// </summary>
        internal LongDescription GetLocalLongDescription(DorteRen.ContactApiService.LongDescription longDescription)
        {
            if(longDescription == null)
            {
                return null;
            }
            LongDescription localLongDescription = new LongDescription();
            // Same rule as the other direction: a null or zero-count input leaves LongDesc
            // unassigned. An empty list therefore comes back holding whatever a freshly
            // constructed LongDescription has for LongDesc.
            if(longDescription.LongDesc != null)
            {
                if(longDescription.LongDesc.Count > 0)
                {
                    // A separate List<string> is built, so the local result owns its list
                    // independently of the service object.
                    localLongDescription.LongDesc = new List<string>();
                    foreach(string s in longDescription.LongDesc)
                    {
                        localLongDescription.LongDesc.Add(s);
                    }
                }
            }
            return localLongDescription;
        }

        /// <summary>
        /// Flat copy of SecurityIdentifier and SecurityEnabled into a new service object; the
        /// enabled value is passed through and not interpreted here.
        /// </summary>
        internal DorteRen.ContactApiService.PortalSecurity GetApiPortalSecurity(PortalSecurity portalSecurity, DorteRen.ContactApiService.PortalSecurity api2PortalSecurity)
        {
            if(portalSecurity == null)
            {
                return null;
            }
            return new DorteRen.ContactApiService.PortalSecurity()
            {
                SecurityIdentifier = portalSecurity.SecurityIdentifier,
                SecurityEnabled = portalSecurity.SecurityEnabled
            };
        }

        /// <summary>
        /// Service-to-local mirror of GetApiPortalSecurity, copying the same two properties.
        /// </summary>
        internal PortalSecurity GetLocalPortalSecurity(DorteRen.ContactApiService.PortalSecurity portalSecurity)
        {
            if(portalSecurity == null)
            {
                return null;
            }
            return new PortalSecurity()
            {
                SecurityIdentifier = portalSecurity.SecurityIdentifier,
                SecurityEnabled = portalSecurity.SecurityEnabled
            };
        }

        /// <summary>
        /// Flat copy of LoginColor and Locale into a new service object, with no check of either
        /// value's format.
        /// </summary>
        internal DorteRen.ContactApiService.PortalLoginCustomization GetApiPortalLoginCustomization(PortalLoginCustomization portalLoginCustomization, DorteRen.ContactApiService.PortalLoginCustomization api2PortalLoginCustomization)
        {
            if(portalLoginCustomization == null)
            {
                return null;
            }
            return new DorteRen.ContactApiService.PortalLoginCustomization()
            {
                LoginColor = portalLoginCustomization.LoginColor,
                Locale = portalLoginCustomization.Locale
            };
        }

        /// <summary>
        /// Reverse of GetApiPortalLoginCustomization; a null input yields null.
        /// </summary>
        internal PortalLoginCustomization GetLocalPortalLoginCustomization(DorteRen.ContactApiService.PortalLoginCustomization portalLoginCustomization)
        {
            if(portalLoginCustomization == null)
            {
                return null;
            }
            return new PortalLoginCustomization()
            {
                LoginColor = portalLoginCustomization.LoginColor,
                Locale = portalLoginCustomization.Locale
            };
        }

        /// <summary>
        /// Copies Id, ContactId and PresenceDescription into a new service-side ContactPresence;
        /// ContactId is not checked against any contact.
        /// </summary>
        internal DorteRen.ContactApiService.ContactPresence GetApiContactPresence(ContactPresence contactPresence, DorteRen.ContactApiService.ContactPresence api2ContactPresence)
        {
            if(contactPresence == null)
            {
                return null;
            }
            return new DorteRen.ContactApiService.ContactPresence()
            {
                Id = contactPresence.Id,
                ContactId = contactPresence.ContactId,
                PresenceDescription = contactPresence.PresenceDescription
            };
        }

        /// <summary>
        /// Service-to-local mirror of GetApiContactPresence, copying the same three properties.
        /// </summary>
        internal ContactPresence GetLocalContactPresence(DorteRen.ContactApiService.ContactPresence contactPresence)
        {
            if(contactPresence == null)
            {
                return null;
            }
            return new ContactPresence()
            {
                Id = contactPresence.Id,
                ContactId = contactPresence.ContactId,
                PresenceDescription = contactPresence.PresenceDescription
            };
        }

        /// <summary>
        /// Builds a service-side invoice from a local one, working in the InvoiceApiService
        /// namespace rather than ContactApiService. Scalars are copied first, then Company,
        /// BillToCompany, Contact and the two addresses, then five detail lists, then payment and
        /// audit fields. Nested conversions are delegated to GetApiCompany, GetApiContact,
        /// GetApiAddress and the per-detail GetApi methods of this class.
        /// </summary>
        internal DorteRen.InvoiceApiService.Invoice GetApiInvoice(Invoice invoice, DorteRen.InvoiceApiService.Invoice api2Invoice)
        {
            if(invoice == null)
            {
                return null;
            }
            // New invoice that receives every assignment below.
            DorteRen.InvoiceApiService.Invoice apiInvoice = new DorteRen.InvoiceApiService.Invoice();
            // Header, amount, date and descriptive fields are assigned unchanged, and no totals
            // are recomputed. InvoiceAmount, SalesTaxAmount and TaxableAmount reach the service
            // exactly as the local invoice holds them, whether or not they agree with TaxRate or
            // the detail lines.
            apiInvoice.Id = invoice.Id;
            apiInvoice.IsClientLocation = invoice.IsClientLocation;
            apiInvoice.Taxable = invoice.Taxable;
            apiInvoice.Email = invoice.Email;
            apiInvoice.Closed = invoice.Closed;
            apiInvoice.Sent = invoice.Sent;
            apiInvoice.GlPosted = invoice.GlPosted;
            apiInvoice.DueDate = invoice.DueDate;
            apiInvoice.InvoiceDate = invoice.InvoiceDate;
            apiInvoice.InvoiceType = invoice.InvoiceType;
            apiInvoice.DownpaymentAmount = invoice.DownpaymentAmount;
            apiInvoice.InvoiceAmount = invoice.InvoiceAmount;
            apiInvoice.ProjectBillingAmount = invoice.ProjectBillingAmount;
            apiInvoice.ProjectBillingRate = invoice.ProjectBillingRate;
            apiInvoice.SalesTaxAmount = invoice.SalesTaxAmount;
            apiInvoice.TaxableAmount = invoice.TaxableAmount;
            apiInvoice.TaxRate = invoice.TaxRate;
            apiInvoice.TicketBillingAmount = invoice.TicketBillingAmount;
            apiInvoice.DueDays = invoice.DueDays;
            apiInvoice.AgreementName = invoice.AgreementName;
            apiInvoice.AgreementType = invoice.AgreementType;
            apiInvoice.BillingDelivery = invoice.BillingDelivery;
            apiInvoice.BillingMethod = invoice.BillingMethod;
            apiInvoice.BillingTerms = invoice.BillingTerms;
            apiInvoice.BillingTermsXref = invoice.BillingTermsXref;
            apiInvoice.BusinessUnit = invoice.BusinessUnit;
            apiInvoice.CurrencyName = invoice.CurrencyName;
            apiInvoice.CurrencySymbol = invoice.CurrencySymbol;
            apiInvoice.GlBatchId = invoice.GlBatchId;
            apiInvoice.TopComment = invoice.TopComment;
            apiInvoice.BottomComment = invoice.BottomComment;
            apiInvoice.InvoiceNumber = invoice.InvoiceNumber;
            apiInvoice.Location = invoice.Location;
            apiInvoice.PoNumber = invoice.PoNumber;
            apiInvoice.ProjectName = invoice.ProjectName;
            apiInvoice.ProjectNumber = invoice.ProjectNumber;
            apiInvoice.PhaseName = invoice.PhaseName;
            apiInvoice.RoutedMemberIdentifier = invoice.RoutedMemberIdentifier;
            apiInvoice.RoutedMemberName = invoice.RoutedMemberName;
            apiInvoice.RemitName = invoice.RemitName;
            apiInvoice.RemitPhone = invoice.RemitPhone;
            apiInvoice.SalesRepIdentifier = invoice.SalesRepIdentifier;
            apiInvoice.Status = invoice.Status;
            apiInvoice.TaxCodeDescription = invoice.TaxCodeDescription;
            apiInvoice.TaxCode = invoice.TaxCode;
            apiInvoice.Territory = invoice.Territory;
            apiInvoice.TicketNumber = invoice.TicketNumber;
            apiInvoice.TicketResolution = invoice.TicketResolution;
            apiInvoice.TicketSummary = invoice.TicketSummary;
            // Company and BillToCompany are checked and converted separately through
            // GetApiCompany, each with its own new target instance; when one is null, only that
            // one is left unassigned.
            if(invoice.Company != null)
            {
                apiInvoice.Company = GetApiCompany(invoice.Company, new DorteRen.InvoiceApiService.Company());
            }
            if(invoice.BillToCompany != null)
            {
                apiInvoice.BillToCompany = GetApiCompany(invoice.BillToCompany, new DorteRen.InvoiceApiService.Company());
            }
            // Contact is converted only when present, through GetApiContact.
            if(invoice.Contact != null)
            {
                apiInvoice.Contact = GetApiContact(invoice.Contact, new DorteRen.InvoiceApiService.Contact());
            }
            // The billing and remit addresses use the same GetApiAddress helper and are handled
            // independently of each other.
            if(invoice.BillingAddress != null)
            {
                apiInvoice.BillingAddress = GetApiAddress(invoice.BillingAddress, new DorteRen.InvoiceApiService.Address());
            }
            if(invoice.RemitAddress != null)
            {
                apiInvoice.RemitAddress = GetApiAddress(invoice.RemitAddress, new DorteRen.InvoiceApiService.Address());
            }
            // Each detail list is converted only when it is non-null and has at least one entry;
            // otherwise the service list is not assigned. For example, two expense details produce
            // a new list of two converted entries in their original order, while zero expense
            // details produce no assignment at all.
            if(invoice.ExpenseDetails != null)
            {
                if(invoice.ExpenseDetails.Count > 0)
                {
                    apiInvoice.ExpenseDetails = new List<DorteRen.InvoiceApiService.ExpenseDetail>();
                    // Every element is handed to GetApiExpenseDetail as it stands, with a new
                    // target instance per element; the loop itself does not skip null entries.
                    foreach(ExpenseDetail expenseDetail in invoice.ExpenseDetails)
                    {
                        apiInvoice.ExpenseDetails.Add(GetApiExpenseDetail(expenseDetail, new DorteRen.InvoiceApiService.ExpenseDetail()));
                    }
                }
            }
            // Product details follow the same non-null, non-empty rule as expenses, each element
            // going through GetApiProductDetail.
            if(invoice.ProductDetails != null)
            {
                if(invoice.ProductDetails.Count > 0)
                {
                    apiInvoice.ProductDetails = new List<DorteRen.InvoiceApiService.ProductDetail>();
                    foreach(ProductDetail productDetail in invoice.ProductDetails)
                    {
                        apiInvoice.ProductDetails.Add(GetApiProductDetail(productDetail, new DorteRen.InvoiceApiService.ProductDetail()));
                    }
                }
            }
            // Time details use the same rule, converted one by one through GetApiTimeDetail.
            if(invoice.TimeDetails != null)
            {
                if(invoice.TimeDetails.Count > 0)
                {
                    apiInvoice.TimeDetails = new List<DorteRen.InvoiceApiService.TimeDetail>();
                    foreach(TimeDetail timeDetail in invoice.TimeDetails)
                    {
                        apiInvoice.TimeDetails.Add(GetApiTimeDetail(timeDetail, new DorteRen.InvoiceApiService.TimeDetail()));
                    }
                }
            }
            // Sales tax details use the same rule; the lines are converted individually and are
            // not summed or compared with SalesTaxAmount.
            if(invoice.SalesTaxDetails != null)
            {
                if(invoice.SalesTaxDetails.Count > 0)
                {
                    apiInvoice.SalesTaxDetails = new List<DorteRen.InvoiceApiService.SalesTaxDetail>();
                    foreach(SalesTaxDetail salesTaxDetail in invoice.SalesTaxDetails)
                    {
                        apiInvoice.SalesTaxDetails.Add(GetApiSalesTaxDetail(salesTaxDetail, new DorteRen.InvoiceApiService.SalesTaxDetail()));
                    }
                }
            }
            // Agreement details are the last list and follow the same rule, through
            // GetApiAgreementDetail.
            if(invoice.AgreementDetails != null)
            {
                if(invoice.AgreementDetails.Count > 0)
                {
                    apiInvoice.AgreementDetails = new List<DorteRen.InvoiceApiService.AgreementDetail>();
                    foreach(AgreementDetail agreementDetail in invoice.AgreementDetails)
                    {
                        apiInvoice.AgreementDetails.Add(GetApiAgreementDetail(agreementDetail, new DorteRen.InvoiceApiService.AgreementDetail()));
                    }
                }
            }
            // Payment and audit fields are copied last. Nothing above reads them, so this
            // placement does not affect the result.
            apiInvoice.PaidDate = invoice.PaidDate;
            apiInvoice.PaidAmount = invoice.PaidAmount;
            apiInvoice.LastUpdated = invoice.LastUpdated;
            apiInvoice.UpdatedBy = invoice.UpdatedBy;
            apiInvoice.ProcessingFlag = invoice.ProcessingFlag;
            apiInvoice.ProcessingDate = invoice.ProcessingDate;
            apiInvoice.SalesRepFullName = invoice.SalesRepFullName;
            // A non-null input always produces a new invoice, even when every nested part and list
            // was skipped.
            return apiInvoice;
        }
    }
}
