/*
 * Models a member record at the /system/members resource as a flat set of settable properties
 * whose names are the JSON keys, so Json.NET maps them by name without attributes. Most links to
 * other records are BaseReference objects, while reportsTo and the time and expense approvers use
 * MemberReference. Settings are grouped by area: contact details, security and structure, time and
 * expense rules, and default location, department and board for service, project, schedule, sales
 * and warehouse work, most with a matching restrict flag. Nullable types let an unset value stay
 * null instead of taking a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
    [RestApiResource("/system/members")]
    public class Member : BaseVelriRenRestObject
    {
        /// <summary>
        /// identifier is a string and is separate from the numeric id the record gets from its base
        /// class.
        /// </summary>
        public string identifier { get; set; }
        
        //We can write to this property, but any attempt to read the password from the API will get a 400 - Bad Request
        public string password { get; set; }
        
        public string firstName { get; set; }
        public string middleInitial { get; set; }
        public string lastName { get; set; }
        public string title { get; set; }
        //Appears to have been removed from the API. Still in documentation but not the response object.
        public BaseReference reportCard { get; set; }
        public string licenseClass { get; set; }
        public bool? disableOnlineFlag { get; set; }
        public bool? enableMobileFlag { get; set; }
        public BaseReference type { get; set; }
        /// <summary>
        /// The property name is used as written, because Json.NET reads and writes this exact key.
        /// </summary>
        public string employeeIdentifer { get; set; }
        public string vendorNumber { get; set; }
        public string notes { get; set; }
        public BaseReference timeZone { get; set; }
        public CountryReference country { get; set; }
        /// <summary>
        /// Board team and excluded board links are plain lists of int ids, not reference objects.
        /// </summary>
        public List<int> serviceBoardTeamIds { get; set; }
        public bool? enableMobileGpsFlag { get; set; }
        /// <summary>
        /// inactiveDate and lastLogin are strings, not DateTime, so the class does no date parsing
        /// on them.
        /// </summary>
        public string inactiveDate { get; set; }
        public bool? inactiveFlag { get; set; }
        public string lastLogin { get; set; }
        public BaseReference photo { get; set; }
        /// <summary>
        /// Office, mobile and home each have their own email, phone and extension; defaultEmail and
        /// defaultPhone are kept as separate strings.
        /// </summary>
        public string officeEmail { get; set; }
        public string officePhone { get; set; }
        public string officeExtension { get; set; }
        public string mobileEmail { get; set; }
        public string mobilePhone { get; set; }
        public string mobileExtension { get; set; }
        public string homeEmail { get; set; }
        public string homePhone {get; set; }
        public string homeExtension { get; set; }
        public string defaultEmail { get; set; }
        public string defaultPhone { get; set; }
        /// <summary>
        /// Security role, structure level and security location are BaseReference links, and
        /// adminFlag sits beside them as a nullable bool.
        /// </summary>
        public BaseReference securityRole { get; set; }
        public bool? adminFlag { get; set; }
        public BaseReference structureLevel { get; set; }
        public BaseReference securityLocation { get; set; }
        public BaseReference defaultLocation { get; set; }
        public BaseReference defaultDepartment { get; set; }
        /// <summary>
        /// reportsTo, timeApprover and expenseApprover use MemberReference because each of them
        /// points at another member.
        /// </summary>
        public MemberReference reportsTo { get; set; }
        public bool? restrictLocationFlag { get; set; }
        public bool? restrictDepartmentFlag { get; set; }
        public BaseReference workRole { get; set; }
        public BaseReference workType { get; set; }
        public MemberReference timeApprover { get; set; }
        public MemberReference expenseApprover { get; set; }
        /// <summary>
        /// Forecast, capacity, cost and rate are nullable decimals, so an unset value stays null
        /// rather than zero.
        /// </summary>
        public decimal? billableForecast { get; set; }
        public decimal? dailyCapacity { get; set; }
        public decimal? hourlyCost { get; set; }
        public decimal? hourlyRate { get; set; }
        public bool? includeInUtilizationReportingFlag { get; set; }
        public bool? requireExpenseEntryFlag { get; set; }
        public bool? requireTimeSheetEntryFlag { get; set; }
        public bool? requireStartAndEndTimeOnTimeEntryFlag { get; set; }
        public bool? allowInCellEntryOnTimeSheet { get; set; }
        public bool? enterTimeAgainstCompanyFlag { get; set; }
        public bool? allowExpensesEnteredAgainstCompaniesFlag { get; set; }
        public bool? timeReminderEmailFlag { get; set; }
        /// <summary>
        /// daysTolerance and minimumHours sit among the time sheet settings and, like the flags
        /// around them, are only held here and not checked.
        /// </summary>
        public int? daysTolerance { get; set; }
        public decimal? minimumHours { get; set; }
        public DateTime? timeSheetStartDate { get; set; }
        public DateTime? hireDate { get; set; }
        /// <summary>
        /// Service, project and schedule each carry a default location and department; service and
        /// project also carry a default board, a pair of restrict flags and a list of excluded
        /// board ids.
        /// </summary>
        public BaseReference serviceDefaultLocation { get; set; }
        public BaseReference serviceDefaultDepartment { get; set; }
        public BaseReference serviceDefaultBoard { get; set; }
        public bool? restrictServiceDefaultLocationFlag { get; set; }
        public bool? restrictServiceDefaultDepartmentFlag { get; set; }
        public List<int> excludedServiceBoardIds { get; set; }
        public BaseReference projectDefaultLocation { get; set; }
        public BaseReference projectDefaultDepartment { get; set; }
        public BaseReference projectDefaultBoard { get; set; }
        public bool? restrictProjectDefaultLocationFlag { get; set; }
        public bool? restrictProjectDefaultDepartmentFlag { get; set; }
        public List<int> excludedProjectBoardIds { get; set; }
        public BaseReference scheduleDefaultLocation { get; set; }
        public BaseReference scheduleDefaultDepartment { get; set; }
        public decimal? scheduleCapacity { get; set; }
        public BaseReference serviceLocation { get; set; }
        public bool? restrictScheduleFlag { get; set; }
        public bool? hideMemberInDispatchPortalFlag { get; set; }
        public BaseReference calendar { get; set; }
        /// <summary>
        /// Sales and warehouse defaults follow the same pattern, with a restrict flag next to each
        /// default.
        /// </summary>
        public BaseReference salesDefaultLocation { get; set; }
        public bool? restrictDefaultSalesTerritoryFlag { get; set; }
        public BaseReference warehouse { get; set; }
        public BaseReference warehouseBin { get; set; }
        public bool? restrictDefaultWarehouseFlag { get; set; }
        public bool? restrictDefaultWarehouseBinFlag { get; set; }
        public string mapiName { get; set; }
        public bool? calendarSyncIntegrationFlag { get; set; }
        /// <summary>
        /// LDAP sign-in is set by this flag together with the configuration reference and the user
        /// name below it.
        /// </summary>
        public bool? enableLdapAuthenticationFlag { get; set; }
        public BaseReference ldapConfiguration { get; set; }
        public string ldapUserName { get; set; }
        public string companyActivityTabFormat { get; set; }
        public string invoiceTimeTabFormat { get; set; }
        public string invoiceScreenDefaultTabFormat { get; set; }
        public string invoicingDisplayOptions { get; set; }
        public string agreementInvoicingDisplayOptions { get; set; }
        /// <summary>
        /// These credential and remote package values are plain strings that are sent and received
        /// like any other property.
        /// </summary>
        public string corelyticsUsername { get; set; }
        public string corelyticsPassword { get; set; }
        public string remotePackage { get; set; }
        public string remotePackagePlatform { get; set; }
        public string remotePackageUserName { get; set; }
        public string remotePackagePassword { get; set; }
        public string remotePackageAccount { get; set; }
        public string authenticationServiceType { get; set; }
        public bool? timebasedOneTimePasswordActivated { get; set; }
    }
}
