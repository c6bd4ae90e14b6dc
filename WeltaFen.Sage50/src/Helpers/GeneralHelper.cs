/*
 * Shared helpers for the Sage 50 integration. They fall into three groups. The first runs lookups
 * against a workspace: countries, departments, nominal codes, tax rates, currencies, charity funds
 * and setup values. The second is pure pricing arithmetic: line totals, discounts and VAT, with
 * rounding away from zero at fixed decimal places. The third validates OSS/IOSS tax code settings.
 * Field values are read and written through FieldHelper, so missing fields usually surface as
 * empty or zero values. GetLedgers and GetOssIossTaxCodes read Sage data through an export query
 * or a database connection rather than workspace objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web.Hosting;
using System.Xml;
using Quaberia.Core.Helpers;
using Quaberia.Sage.Sage50.Objects;
using SageDataObject120;
using Country = SageDataObject120.Country;
using WeltaFen.Objects;
using Microsoft.VisualBasic;
using static Quaberia.Sage.Sage50.Objects.Sage50Company;
using System.Data.SqlClient;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Core.Progress;
using Quaberia.Database.SqlBuilder;

namespace WeltaFen.Sage50.Helpers
{
    public static class GeneralHelper
    {
        /// <summary>
        /// Runs the query through ExportQuery into a temporary XML file. It then reads the select
        /// column as an attribute of each /Rows/Row element and deletes the file. The select
        /// argument must therefore be a single column whose name matches the attribute. Apostrophes
        /// in id are doubled so the value stays inside the quoted literal, e.g. A'B becomes A''B.
        /// </summary>
        public static List<string> GetLedgers(string select, string from, string where, string id, Sage50Company connection)
        {
            var list = new List<string>();
            ExportQuery export = new ExportQuery();
            export.ConnectionPointer = new ConnectionPointer<Sage50Company>(connection);
            export.Parent = ActiveWorkflow;
            export.ExportType = ExportTypeEnum.All;

            export.Query = string.Format("SELECT {0} FROM {1} WHERE {2} = '{3}'",
                select,
                from,
                where,
                id?.Replace("'", "''"));

            export.OutputFile = Path.GetTempFileName();
            export.Run(new NullProgress(), ActiveWorkflow.Log, new QuaberiaObject(), null);

            // Load the doc and do your thing
            var doc = new XmlDocument();
            doc.Load(export.OutputFile);
            var nodes = doc.SelectNodes("/Rows/Row");
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    list.Add(node.Attributes[select].Value);
                }
            }

            File.Delete(export.OutputFile);

            return list;
        }

        #region Countries
        // Find country by name -- useful if the country code is not provided, and we're only supplied with the country name
        public static Boolean FindCountryByName(WorkSpace ws, String countryName, out Country sageCountry)
        {
            sageCountry = null;

            CountryCodeData sageCountryCodeData = (CountryCodeData)ws.CreateObject("CountryCodeData");

            object objField = "COUNTRY_NAME";
            Field field = sageCountryCodeData.Fields.Item(ref objField);

            // Ensure country name is not more than the length of the sage field
            if ((countryName.Length <= field.Length) && sageCountryCodeData.FindFirst(objField, countryName.PadRight((int)field.Length)))
            {
                sageCountry = (Country)ws.CreateCountry();
                object code = FieldHelper.GetString(sageCountryCodeData.Fields, "COUNTRY_CODE");

                sageCountryCodeData = null;

                return sageCountry.Load(ref code);
            }

            sageCountryCodeData = null;
            return false;
        }

        public static Boolean FindCountry(WorkSpace ws, String countryCode, out Country sageCountry)
        {
            // The Country object is created before the load, so sageCountry is non-null even when
            // Load fails and false is returned.
            sageCountry = (Country)ws.CreateCountry();

            // Ensure the country code is uppercase as it is in Sage
            countryCode = countryCode.Trim().ToUpper();

            object code = countryCode;

            return sageCountry.Load(ref code);
        }
        #endregion

        public static string ReadFileContents(string path)
        {
            string fileContents = string.Empty;

            // A missing file returns an empty string rather than throwing.
            if (File.Exists(path))
            {
                fileContents = File.ReadAllText(path);
                // remove rubbish characters that appear randomly in file reads
                fileContents = fileContents.Replace("\0", string.Empty);
            }


            return fileContents;
        }

        public static AttachmentCollection GetAttachments(string path, string searchPattern)
        {
            AttachmentCollection attachmentCollection = new AttachmentCollection();

            if (Directory.Exists(path))
            {
                // Get list of files in attachment folder
                var info = new DirectoryInfo(path);
                var attachments = info.GetFiles();

                foreach (FileInfo file in attachments)
                {
                    // if not an attachment file - skip
                    if (!searchPattern.Contains(file.Extension.Replace(".", "")))
                    {
                        continue;
                    }

                    Attachment attachment = new Attachment();
                    attachment.Name = file.Name;
                    using (var fileStream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
                    {
                        attachment.File = new byte[fileStream.Length];
                        fileStream.Read(attachment.File, 0, Convert.ToInt32(fileStream.Length));
                    }

                    // Add to attachments collection
                    attachmentCollection.Add(attachment);
                }
            }

            return attachmentCollection;
        }

        /// <summary>
        /// Quantity is rounded and written back through ref. The base total uses the unrounded
        /// price, and discount and net are kept to 2 dp. Exclusive example: price 10, qty 3,
        /// discount 10%, rate 20 gives base 30, discount 3, net 27 and tax 5.40. Inclusive example:
        /// price 12, qty 2, rate 20, no discount gives unit 12/1.2 = 10 and net 20. Tax is then the
        /// inclusive total 24 minus the net, so 4.
        /// </summary>
        public static void CalculateValues(double taxRate, ref double quantity, double price, double discountRate, bool vatInclusive, int pricePrecision, int qtyPrecision, bool priceReadFromSage, out double unitPrice, out double totalNet, out double totalTax)
        {
            unitPrice = Math.Round(price, pricePrecision, MidpointRounding.AwayFromZero);
            quantity = Math.Round(quantity, qtyPrecision, MidpointRounding.AwayFromZero);
            var baseTotalNet = Math.Round(price * quantity, 2, MidpointRounding.AwayFromZero);
            var discount = Math.Round(baseTotalNet * discountRate / 100, 2, MidpointRounding.AwayFromZero);
            var preTaxTotal = baseTotalNet - discount;

            if (vatInclusive)
            {
                if (!priceReadFromSage)
                {
                    // Only perform this tax calculation when pricing is not being read from the Sage NLA
                    // The price may be 12 dp whereas Sage sends through 10dp of the actual price when reading through the SDO so we must not perform this calculation
                    // as Sage does when inputting values through the UI or export from NLA as this will result in incorrect values as we need to be consistent with the SDO here
                    double taxMultiplier = (taxRate + 100) / 100;
                    unitPrice = Math.Round(unitPrice / taxMultiplier, pricePrecision, MidpointRounding.AwayFromZero);
                }

                // recalculate values
                discount = Math.Round(Math.Round(unitPrice * discountRate / 100, 2, MidpointRounding.AwayFromZero) * quantity, 2, MidpointRounding.AwayFromZero);
                var total = Math.Round(Math.Round(unitPrice * quantity, 2, MidpointRounding.AwayFromZero) - Convert.ToDouble(discount), 2, MidpointRounding.AwayFromZero);
                totalNet = Math.Round(total, 2, MidpointRounding.AwayFromZero);

                // With a zero or negative rate the inclusive branch reports no tax, even though
                // the gross and recalculated net may differ.
                if (taxRate > 0)
                {
                    double calculatedGross = preTaxTotal;
                    totalTax = Math.Round(calculatedGross - totalNet, 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    totalTax = 0;
                }
            }
            else
            {
                totalNet = Convert.ToDouble(preTaxTotal);
                // calculate tax
                totalTax = Math.Round(totalNet * (taxRate / 100), 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Example: "The Acme &amp; Co." becomes "THE ACME &amp; CO.", then "ACME &amp; CO.", then
        /// "ACMECO". "THE " is only removed before trimming, so leading spaces stop it from being
        /// stripped.
        /// </summary>
        public static String CleanCompanyName(String companyName)
        {
            companyName = companyName.ToUpper();

            if (companyName.StartsWith("THE "))
            {
                companyName = companyName.Substring(4);
            }
            companyName = companyName.Trim();

            // clean string to alpha numeric
            companyName = Regex.Replace(companyName, "[^A-Za-z0-9]", "");

            return companyName;
        }

        /// <summary>
        /// Setup values live in record 1. When that record cannot be read, an empty string is
        /// returned rather than an error.
        /// </summary>
        public static string GetSetupValue(WorkSpace ws, string fieldName)
        {
            var SetupData = (SetupData)ws.CreateObject("SetupData");
            if (SetupData.Read(1))
            {
                return FieldHelper.GetString(SetupData.Fields, fieldName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks run in order: the code must exist, must not have ACCOUNT_TYPE 2, and, unless
        /// control accounts are allowed, must not be one of the four control accounts held in
        /// record 1 of ControlData. The first failure returns false with its message.
        /// </summary>
        public static bool IsValidNominal(WorkSpace oWS, string nominalCode, out string message, bool allowControlAccounts = false)
        {
            NominalRecord sageNominalRecord = (NominalRecord)oWS.CreateObject("NominalRecord");
            FieldHelper.SetField(sageNominalRecord.Fields, "ACCOUNT_REF", nominalCode);

            if (!sageNominalRecord.Find(false))
            {
                message = String.Format("Sage nominal code {0} not found.", nominalCode);
                return false;
            }
            if (sageNominalRecord.Fields.GetInt("ACCOUNT_TYPE") == 2)
            {
                message = String.Format("Sage nominal code {0} is a bank account.", nominalCode);
                return false;
            }

            if (!allowControlAccounts)
            {
                var sageControlData = oWS.CreateObject("ControlData") as ControlData;
                sageControlData.Read(1);

                if (!CheckControlAccount(sageControlData, sageNominalRecord, nominalCode, "CREDITORS_NO", out message))
                {
                    return false;
                }

                if (!CheckControlAccount(sageControlData, sageNominalRecord, nominalCode, "DEBTORS_NO", out message))
                {
                    return false;
                }

                if (!CheckControlAccount(sageControlData, sageNominalRecord, nominalCode, "PTAX_NO", out message))
                {
                    return false;
                }

                if (!CheckControlAccount(sageControlData, sageNominalRecord, nominalCode, "STAX_NO", out message))
                {
                    return false;
                }
            }

            message = string.Empty;
            return true;
        }

        /// <summary>
        /// The control field holds a nominal record number, compared against the found nominal's
        /// RecordNumber. A value that does not parse becomes 0.
        /// </summary>
        private static bool CheckControlAccount(ControlData controlData, NominalRecord nominalRecord, string nominalCode, string controlAccount, out string message)
        {
            message = string.Empty;
            int record = nominalRecord.RecordNumber();

            string creditorsNo = controlData.Fields.GetString(controlAccount);
            int creditorsRecord;
            Int32.TryParse(creditorsNo, out creditorsRecord);

            if (record == creditorsRecord)
            {
                message = String.Format("Sage nominal code {0} is a restricted control account.", nominalCode);
                return false;
            }

            return true;
        }

        /// <summary>
        /// An empty department gives "0". A numeric one is padded and parsed back to the same
        /// number, so "5" searches NUMBER for 5. A non-numeric or unmatched value falls back to a
        /// name search, which throws when nothing matches.
        /// </summary>
        public static String GetDepartment(WorkSpace ws, string department)
        {
            if (string.IsNullOrEmpty(department))
            {
                return "0";
            }

            DepartmentData departmentData = (DepartmentData)ws.CreateObject("DepartmentData");
            departmentData.Count();
            int departmentNumber;
            if (Int32.TryParse(department, out departmentNumber))
            {
                if (departmentData.FindFirst("NUMBER", Int32.Parse(department.PadLeft(8, '0'))))
                {
                    return FieldHelper.GetString(departmentData.Fields, "NUMBER");
                }
            }

            return FindDepartment(ws, department);
        }

        public static String FindDepartment(WorkSpace ws, string department)
        {
            DepartmentData departmentData = (DepartmentData)ws.CreateObject("DepartmentData");
            bool blnFound = false;

            int count = departmentData.Count();
            // Records are read from 1 up to and including count. Setting i to count ends the loop
            // on the first name match, ignoring case.
            for (int i = 1; i <= count; i++)
            {
                departmentData.Read(i);
                if (string.Compare(department, FieldHelper.GetString(departmentData.Fields, "NAME"), true) == 0)
                {
                    blnFound = true;
                    i = count;
                }
            }

            // The loop stops without a further Read after a match, so the current record is still
            // the matched department and its NUMBER is returned.
            if (blnFound)
            {
                return FieldHelper.GetString(departmentData.Fields, "NUMBER");
            }
            else
            {
                throw new Exception(string.Format("The department '{0}' was not found", department));
            }
        }

        /// <summary>
        /// Codes 0 to 99 inclusive are accepted.
        /// </summary>
        public static Boolean IsValidTaxCode(Int32 taxCode)
        {
            return (taxCode >= 0 && taxCode <= 99);
        }

        /// <summary>
        /// Empty input and "-1" both give 1. A leading "T" is dropped, so "T5" and "5" both give 5.
        /// Any other non-numeric text, including a bare "T", throws from Int32.Parse.
        /// </summary>
        public static Int32 GetTaxCode(String taxCode)
        {
            Int32 tax = 1;

            // -1 usually refers to exempt / outside the scope of VAT - which is 1 in sage
            if (string.IsNullOrEmpty(taxCode) || taxCode == "-1")
            {
                return tax;
            }

            if (taxCode.StartsWith("T"))
            {
                tax = Int32.Parse(taxCode.Remove(0, 1));
            }
            else
            {
                tax = Int32.Parse(taxCode);
            }

            return tax;
        }

        /// <summary>
        /// The rate comes from the control record's field named after the code, e.g. code 1 reads
        /// T1_RATE. A missing field yields 0 through GetDouble. The fallback of 20 applies only
        /// when creating or reading the control record throws.
        /// </summary>
        public static double GetTaxRate(WorkSpace ws, Int32 taxCode)
        {
            try
            {
                ControlData control = (ControlData)ws.CreateObject("ControlData");
                control.Read(1);

                string taxRate = string.Format("T{0}_RATE", taxCode);
                return control.Fields.GetDouble(taxRate);
            }
            catch (System.Exception)
            {
                return 20;
            }
        }

        /// <summary>
        /// For major versions above 27 the OSS/IOSS codes are always queried. For version 27 they
        /// are queried only when the supplied fields contain OSS_REPORTING_TYPE. In every other
        /// case the list is empty.
        /// </summary>
        public static List<Int32> GetOssIossTaxCodes(Sage50Company company, Fields fields = null)
        {
            List<Int32> taxCodes = new List<Int32>();

            if (company.MajorVersion > 27 || (company.MajorVersion == 27 && fields != null && fields.LookupField("OSS_REPORTING_TYPE") != null))
            {
                string query = "SELECT TAX_CODE_ID FROM TAX_CODE WHERE OSSIOSS_CODE = 1";
                foreach (DataRow dataRow in DatabaseHelper.GetDataTable(company.DbConnection, query).Rows)
                {
                    taxCodes.Add(Int32.Parse(dataRow["TAX_CODE_ID"].ToString()));
                }
            }

            return taxCodes;
        }

        public static bool ValidateTaxCodeForOssIoss(OssReportTypeEnum? ossReportType, string ossCountryOfVat, Int32? taxCode, IEnumerable<Int32> ossIossTaxCodes, bool isSales, out string country, out string error)
        {

            // Reading of the condition: with no tax code, the call fails when a report type other
            // than NONE or a country of VAT is supplied. Otherwise the single code, or an empty
            // list, is passed to the list version.
            if (!taxCode.HasValue && (ossReportType.HasValue && ossReportType != OssReportTypeEnum.NONE || !String.IsNullOrEmpty(ossCountryOfVat)))
            {
                error = "OssCountryOfVat and OssReportType can only be specified when the TaxCode is provided, or can be determined by the default tax code settings within Sage.";
                country = null;
                return false;
            }

            List<int> taxCodes = taxCode.HasValue ? new List<int>() { taxCode.Value } : new List<int>();
            return ValidateTaxCodesForOssIoss(ossReportType, ossCountryOfVat, taxCodes, ossIossTaxCodes, isSales, out country, out error);
        }

        /// <summary>
        /// Codes are split by membership in the OSS/IOSS list. On sales with a report type set,
        /// every code must be an OSS/IOSS code and the country must map to a non-empty code through
        /// CountryHelper.NameToCode. On sales without one, any OSS/IOSS code fails. On purchases,
        /// OSS/IOSS codes and any OSS settings both fail. Example: a sale with codes {1, 20}, OSS
        /// list {20} and a report type set fails, naming 1.
        /// </summary>
        public static bool ValidateTaxCodesForOssIoss(OssReportTypeEnum? ossReportType, string ossCountryOfVat, IEnumerable<Int32> taxCodes, IEnumerable<Int32> ossIossTaxCodes, bool isSales, out string country, out string error)
        {
            country = null;

            IEnumerable<Int32> marketPlaceTaxCodes = taxCodes.Where(t => ossIossTaxCodes.Contains(t));
            IEnumerable<Int32> nonMarketPlaceTaxCodes = taxCodes.Where(t => !ossIossTaxCodes.Contains(t));

            if (isSales)
            {
                if (ossReportType.HasValue && ossReportType != OssReportTypeEnum.NONE)
                {
                    if (nonMarketPlaceTaxCodes.Count() > 0)
                    {
                        error = String.Format("OssReportType is set to '{0}', but the following tax codes are not marked as using OSS/IOSS reporting: {1}", ossReportType, string.Join(", ", nonMarketPlaceTaxCodes));
                        return false;
                    }
                    else if (string.IsNullOrEmpty(ossCountryOfVat))
                    {
                        error = String.Format("An OssCountryOfVat value must be provided when OssReportType is set to '{0}'.", ossReportType);
                        return false;
                    }

                    // Country is only set on this path; every other path, including success
                    // without a report type, leaves it null.
                    country = CountryHelper.NameToCode(ossCountryOfVat);
                    if (string.IsNullOrEmpty(country))
                    {
                        error = "The OssCountryOfVat value '" + ossCountryOfVat + "' is invalid. We recommend providing the 2 letter ISO country code.";
                        return false;
                    }
                }
                else if (marketPlaceTaxCodes.Count() > 0)
                {
                    error = "You must specify the appropriate OssReportType and OssCountryOfVat values, as the following tax codes are marked as using OSS/IOSS reporting: " + string.Join(", ", marketPlaceTaxCodes);
                    return false;
                }
            }
            else
            {
                if (marketPlaceTaxCodes.Count() > 0)
                {
                    error = "The following tax codes are marked as using OSS/IOSS reporting, so they can only be used on sales: " + string.Join(", ", marketPlaceTaxCodes);
                    return false;
                }
                else if ((ossReportType.HasValue && ossReportType != OssReportTypeEnum.NONE) || !String.IsNullOrEmpty(ossCountryOfVat))
                {
                    error = "OssCountryOfVat and OssReportType can only be used on sales";
                    return false;
                }
            }

            error = null;
            return true;
        }

        /// <summary>
        /// An amount takes precedence over a percentage because it is assigned second. Example:
        /// unit price 8 with amount 2 gives 25%, whatever percentage was passed.
        /// </summary>
        public static double GetDiscountRate(double unitPrice, double unitDiscountAmount, double unitDiscountPercentage)
        {
            double retVal = 0.0d;

            if (unitDiscountPercentage > 0)
            {
                retVal = unitDiscountPercentage;
            }

            if (unitDiscountAmount > 0)
            {
                retVal = Math.Round(((unitDiscountAmount / unitPrice) * 100), 4, MidpointRounding.AwayFromZero);
            }

            return Math.Round(retVal, 4, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// The per-unit discount is rounded to 2 dp or 4 dp before subtracting. Example: price
        /// 10.02, rate 15, qty 3. The discount is 1.503, so 2 dp gives 8.52 × 3 = 25.56, while 4 dp
        /// gives 8.517 × 3 = 25.551, rounded to 25.55.
        /// </summary>
        public static double GetTotalNet(double qtyOrdered, double unitPrice, double unitDiscountRate, bool discountByUnitPrice)
        {
            if (unitDiscountRate > 0)
            {
                double discountValue = Math.Round((unitPrice / 100) * (unitDiscountRate), discountByUnitPrice ? 2 : 4, MidpointRounding.AwayFromZero);
                unitPrice -= discountValue;
            }

            return Math.Round((unitPrice) * (qtyOrdered), 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// A supplied tax is kept, rounded to 2 dp. Tax is only computed when it is zero and the
        /// net is positive, e.g. net 50 at rate 20 gives 10.
        /// </summary>
        public static double GetTotalTax(double TotalTax, double TotalNet, double TaxRate)
        {
            if (TotalTax == 0 && TotalNet > 0)
            {
                return Math.Round(TotalNet * TaxRate / 100, 2, MidpointRounding.AwayFromZero);
            }

            return Math.Round(TotalTax, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Example: total 300 with discount 25 gives 8.3333, reported as 8.33.
        /// </summary>
        public static double GetNetValueDiscountPercentage(double total, double discountAmount)
        {
            double retVal = 0.0d;

            if (discountAmount > 0)
            {
                retVal = Math.Round(((discountAmount / total) * 100), 4, MidpointRounding.AwayFromZero);
            }

            return Math.Round(retVal, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Example: total 250 at 12.5% gives 31.25.
        /// </summary>
        public static double GetNetValueDiscount(double total, double discountPercentage)
        {
            double retVal = 0.0d;

            if (discountPercentage > 0)
            {
                retVal = Math.Round((total / 100) * (discountPercentage), 4, MidpointRounding.AwayFromZero);
            }

            return Math.Round(retVal, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// For VAT-inclusive amounts the discount is divided by the gross-to-net ratio. Example:
        /// discount 12, net 100, tax 20 gives a ratio of 1.2 and a net discount of 10.
        /// </summary>
        public static double GetNetValueDiscount(double discountAmount, double totalNet, double totalTax, bool vatInclusive)
        {
            double netDiscount = discountAmount;

            if (vatInclusive)
            {
                double multiplier = (totalNet + totalTax) / totalNet;
                netDiscount = discountAmount / multiplier;
            }

            return Math.Round(netDiscount, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// A positive supplied rate is returned unchanged. Otherwise the rate is read from currency
        /// record currencyCode + 1, so code 0 reads record 1.
        /// </summary>
        public static double? GetForeignRate(WorkSpace ws, int currencyCode, double? foreignRate)
        {
            if (foreignRate != null && foreignRate > 0)
            {
                return foreignRate.Value;
            }

            CurrencyData sageCurrencyData = (CurrencyData)ws.CreateObject("CurrencyData");
            sageCurrencyData.Read(currencyCode + 1);
            return sageCurrencyData.Fields.GetDouble("EXCHANGE_RATE");
        }

        /// <summary>
        /// The path is lower-cased and "accdata" is replaced with "memo" before the record and
        /// extension are appended. For example, C:\Data\ACCDATA becomes
        /// c:\data\memo\&lt;record&gt;&lt;extension&gt;. A missing memo file gives an empty string.
        /// </summary>
        public static string GetMemo(string dataPath, string record, string extension)
        {
            dataPath = dataPath.ToLower().Replace("accdata", "memo");
            dataPath = Path.Combine(dataPath, string.Format("{0}{1}", record, extension));

            return ReadFileContents(dataPath);
        }

        /// <summary>
        /// Checks run in order: Sage major version 14 or later, the charity option enabled, a
        /// numeric fund, and a fund that loads in Sage. The first failure sets the message.
        /// </summary>
        public static bool IsValidFund(WorkSpace oWS, int majorVersion, string fund, bool charityEnabled, out string message)
        {
            if (majorVersion < 14)
            {
                message = "Charitable funds are not supported in this version of Sage.";
                return false;
            }

            if (!charityEnabled)
            {
                message = string.Format("Cannot set the fund to '{0}'. The Charity/Non Profit option is not enabled in Company Preferences.", fund);
                return false;
            }

            if (!Int32.TryParse(fund, out Int32 fundInt))
            {
                message = string.Format("A numeric value is expected for the fund, '{0}' was provided.", fund);
                return false;
            }

            dynamic sageCharityFund = oWS.CreateObject("CharityFund");
            if (!sageCharityFund.Load(fundInt))
            {
                message = string.Format("Charitable fund '{0}' does not exist in Sage.", fund);
                return false;
            }

            message = string.Empty;
            return true;
        }

        /// <summary>
        /// An empty fund returns an empty string with no default applied. A supplied fund is
        /// returned only if IsValidFund accepts it; otherwise its message is thrown as an
        /// exception.
        /// </summary>
        public static string GetDefaultFund(WorkSpace ws, int majorVersion, string accountReference, string fund, bool charityEnabled)
        {
            if (!string.IsNullOrEmpty(fund))
            {
                // Ensure fund is valid.
                string message;
                if (IsValidFund(ws, majorVersion, fund, charityEnabled, out message))
                {
                    return fund;
                }
                else
                {
                    throw new Exception(message);
                }
            }

            return string.Empty; // Do not default the fund
        }
    }
}
