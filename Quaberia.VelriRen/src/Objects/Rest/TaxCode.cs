namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Quaberia.VelriRen.Objects.Rest.References;

    #region TaxCode

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.TaxCode.
    /// Object which represents VelriRen REST /finance/taxCodes/ API endpoint.
    /// </summary>
    [RestApiResource("/finance/taxCodes")]
    public class TaxCode : BaseVelriRenRestObject
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string identifier { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string description { get; set; }

        /// <summary>
        /// Gets or sets the invoiceCaption.
        /// </summary>
        /// <value>The invoiceCaption.</value>
        public string invoiceCaption { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public CountryReference country { get; set; }

        /// <summary>
        /// Gets or sets the effectiveDate.
        /// </summary>
        /// <value>The effectiveDate.</value>
        public string effectiveDate { get; set; }

        /// <summary>
        /// Gets or sets the defaultFlag.
        /// </summary>
        /// <value>The defaultFlag.</value>
        public bool? defaultFlag { get; set; }

        /// <summary>
        /// Gets or sets the displayOnInvoiceFlag.
        /// </summary>
        /// <value>The displayOnInvoiceFlag.</value>
        public bool? displayOnInvoiceFlag { get; set; }

        /// <summary>
        /// Gets or sets the canadaCalculateGSTFlag.
        /// </summary>
        /// <value>The canadaCalculateGSTFlag.</value>
        public bool? canadaCalculateGSTFlag { get; set; }

        /// <summary>
        /// Gets or sets the cancelDate.
        /// </summary>
        /// <value>The cancelDate.</value>
        public string cancelDate { get; set; }

        /// <summary>
        /// Gets or sets the levelOneRate.
        /// </summary>
        /// <value>The levelOneRate.</value>
        public decimal? levelOneRate { get; set; }

        /// <summary>
        /// Gets or sets the levelOneRateType.
        /// </summary>
        /// <value>The levelOneRateType.</value>
        public string levelOneRateType { get; set; }

        /// <summary>
        /// Gets or sets the levelOneTaxableMax.
        /// </summary>
        /// <value>The levelOneTaxableMax.</value>
        public decimal? levelOneTaxableMax { get; set; }

        /// <summary>
        /// Gets or sets the levelOneCaption.
        /// </summary>
        /// <value>The levelOneCaption.</value>
        public string levelOneCaption { get; set; }

        /// <summary>
        /// Gets or sets the levelOneTaxCodeXref.
        /// </summary>
        /// <value>The levelOneTaxCodeXref.</value>
        public string levelOneTaxCodeXref { get; set; }

        /// <summary>
        /// Gets or sets the levelOneAgencyXref.
        /// </summary>
        /// <value>The levelOneAgencyXref.</value>
        public string levelOneAgencyXref { get; set; }

        /// <summary>
        /// Gets or sets the levelOneServicesFlag.
        /// </summary>
        /// <value>The levelOneServicesFlag.</value>
        public bool? levelOneServicesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelOneExpensesFlag.
        /// </summary>
        /// <value>The levelOneExpensesFlag.</value>
        public bool? levelOneExpensesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelOneProductsFlag.
        /// </summary>
        /// <value>The levelOneProductsFlag.</value>
        public bool? levelOneProductsFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelOneApplySingleUnitFlag.
        /// </summary>
        /// <value>The levelOneApplySingleUnitFlag.</value>
        public bool? levelOneApplySingleUnitFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelOneApplySingleUnitMin.
        /// </summary>
        /// <value>The levelOneApplySingleUnitMin.</value>
        public decimal? levelOneApplySingleUnitMin { get; set; }

        /// <summary>
        /// Gets or sets the levelOneApplySingleUnitMax.
        /// </summary>
        /// <value>The levelOneApplySingleUnitMax.</value>
        public decimal? levelOneApplySingleUnitMax { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoRate.
        /// </summary>
        /// <value>The levelTwoRate.</value>
        public decimal? levelTwoRate { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoRateType.
        /// </summary>
        /// <value>The levelTwoRateType.</value>
        public string levelTwoRateType { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoTaxableMax.
        /// </summary>
        /// <value>The levelTwoTaxableMax.</value>
        public decimal? levelTwoTaxableMax { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoCaption.
        /// </summary>
        /// <value>The levelTwoCaption.</value>
        public string levelTwoCaption { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoTaxCodeXref.
        /// </summary>
        /// <value>The levelTwoTaxCodeXref.</value>
        public string levelTwoTaxCodeXref { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoAgencyXref.
        /// </summary>
        /// <value>The levelTwoAgencyXref.</value>
        public string levelTwoAgencyXref { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoServicesFlag.
        /// </summary>
        /// <value>The levelTwoServicesFlag.</value>
        public bool? levelTwoServicesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoExpensesFlag.
        /// </summary>
        /// <value>The levelTwoExpensesFlag.</value>
        public bool? levelTwoExpensesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoProductsFlag.
        /// </summary>
        /// <value>The levelTwoProductsFlag.</value>
        public bool? levelTwoProductsFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoApplySingleUnitFlag.
        /// </summary>
        /// <value>The levelTwoApplySingleUnitFlag.</value>
        public bool? levelTwoApplySingleUnitFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoApplySingleUnitMin.
        /// </summary>
        /// <value>The levelTwoApplySingleUnitMin.</value>
        public decimal? levelTwoApplySingleUnitMin { get; set; }

        /// <summary>
        /// Gets or sets the levelTwoApplySingleUnitMax.
        /// </summary>
        /// <value>The levelTwoApplySingleUnitMax.</value>
        public decimal? levelTwoApplySingleUnitMax { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeRate.
        /// </summary>
        /// <value>The levelThreeRate.</value>
        public decimal? levelThreeRate { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeRateType.
        /// </summary>
        /// <value>The levelThreeRateType.</value>
        public string levelThreeRateType { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeTaxableMax.
        /// </summary>
        /// <value>The levelThreeTaxableMax.</value>
        public decimal? levelThreeTaxableMax { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeCaption.
        /// </summary>
        /// <value>The levelThreeCaption.</value>
        public string levelThreeCaption { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeTaxCodeXref.
        /// </summary>
        /// <value>The levelThreeTaxCodeXref.</value>
        public string levelThreeTaxCodeXref { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeAgencyXref.
        /// </summary>
        /// <value>The levelThreeAgencyXref.</value>
        public string levelThreeAgencyXref { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeServicesFlag.
        /// </summary>
        /// <value>The levelThreeServicesFlag.</value>
        public bool? levelThreeServicesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeExpensesFlag.
        /// </summary>
        /// <value>The levelThreeExpensesFlag.</value>
        public bool? levelThreeExpensesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeProductsFlag.
        /// </summary>
        /// <value>The levelThreeProductsFlag.</value>
        public bool? levelThreeProductsFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeApplySingleUnitFlag.
        /// </summary>
        /// <value>The levelThreeApplySingleUnitFlag.</value>
        public bool? levelThreeApplySingleUnitFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeApplySingleUnitMin.
        /// </summary>
        /// <value>The levelThreeApplySingleUnitMin.</value>
        public decimal? levelThreeApplySingleUnitMin { get; set; }

        /// <summary>
        /// Gets or sets the levelThreeApplySingleUnitMax.
        /// </summary>
        /// <value>The levelThreeApplySingleUnitMax.</value>
        public decimal? levelThreeApplySingleUnitMax { get; set; }

        /// <summary>
        /// Gets or sets the levelFourRate.
        /// </summary>
        /// <value>The levelFourRate.</value>
        public decimal? levelFourRate { get; set; }

        /// <summary>
        /// Gets or sets the levelFourRateType.
        /// </summary>
        /// <value>The levelFourRateType.</value>
        public string levelFourRateType { get; set; }

        /// <summary>
        /// Gets or sets the levelFourTaxableMax.
        /// </summary>
        /// <value>The levelFourTaxableMax.</value>
        public decimal? levelFourTaxableMax { get; set; }

        /// <summary>
        /// Gets or sets the levelFourCaption.
        /// </summary>
        /// <value>The levelFourCaption.</value>
        public string levelFourCaption { get; set; }

        /// <summary>
        /// Gets or sets the levelFourTaxCodeXref.
        /// </summary>
        /// <value>The levelFourTaxCodeXref.</value>
        public string levelFourTaxCodeXref { get; set; }

        /// <summary>
        /// Gets or sets the levelFourAgencyXref.
        /// </summary>
        /// <value>The levelFourAgencyXref.</value>
        public string levelFourAgencyXref { get; set; }

        /// <summary>
        /// Gets or sets the levelFourServicesFlag.
        /// </summary>
        /// <value>The levelFourServicesFlag.</value>
        public bool? levelFourServicesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelFourExpensesFlag.
        /// </summary>
        /// <value>The levelFourExpensesFlag.</value>
        public bool? levelFourExpensesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelFourProductsFlag.
        /// </summary>
        /// <value>The levelFourProductsFlag.</value>
        public bool? levelFourProductsFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelFourApplySingleUnitFlag.
        /// </summary>
        /// <value>The levelFourApplySingleUnitFlag.</value>
        public bool? levelFourApplySingleUnitFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelFourApplySingleUnitMin.
        /// </summary>
        /// <value>The levelFourApplySingleUnitMin.</value>
        public decimal? levelFourApplySingleUnitMin { get; set; }

        /// <summary>
        /// Gets or sets the levelFourApplySingleUnitMax.
        /// </summary>
        /// <value>The levelFourApplySingleUnitMax.</value>
        public decimal? levelFourApplySingleUnitMax { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveRate.
        /// </summary>
        /// <value>The levelFiveRate.</value>
        public decimal? levelFiveRate { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveRateType.
        /// </summary>
        /// <value>The levelFiveRateType.</value>
        public string levelFiveRateType { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveTaxableMax.
        /// </summary>
        /// <value>The levelFiveTaxableMax.</value>
        public decimal? levelFiveTaxableMax { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveCaption.
        /// </summary>
        /// <value>The levelFiveCaption.</value>
        public string levelFiveCaption { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveTaxCodeXref.
        /// </summary>
        /// <value>The levelFiveTaxCodeXref.</value>
        public string levelFiveTaxCodeXref { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveAgencyXref.
        /// </summary>
        /// <value>The levelFiveAgencyXref.</value>
        public string levelFiveAgencyXref { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveServicesFlag.
        /// </summary>
        /// <value>The levelFiveServicesFlag.</value>
        public bool? levelFiveServicesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveExpensesFlag.
        /// </summary>
        /// <value>The levelFiveExpensesFlag.</value>
        public bool? levelFiveExpensesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveProductsFlag.
        /// </summary>
        /// <value>The levelFiveProductsFlag.</value>
        public bool? levelFiveProductsFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveApplySingleUnitFlag.
        /// </summary>
        /// <value>The levelFiveApplySingleUnitFlag.</value>
        public bool? levelFiveApplySingleUnitFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveApplySingleUnitMin.
        /// </summary>
        /// <value>The levelFiveApplySingleUnitMin.</value>
        public decimal? levelFiveApplySingleUnitMin { get; set; }

        /// <summary>
        /// Gets or sets the levelFiveApplySingleUnitMax.
        /// </summary>
        /// <value>The levelFiveApplySingleUnitMax.</value>
        public decimal? levelFiveApplySingleUnitMax { get; set; }

        /// <summary>
        /// Gets or sets the levelSixRate.
        /// </summary>
        /// <value>The levelSixRate.</value>
        public decimal? levelSixRate { get; set; }

        /// <summary>
        /// Gets or sets the levelSixRateType.
        /// </summary>
        /// <value>The levelSixRateType.</value>
        public string levelSixRateType { get; set; }

        /// <summary>
        /// Gets or sets the levelSixTaxableMax.
        /// </summary>
        /// <value>The levelSixTaxableMax.</value>
        public decimal? levelSixTaxableMax { get; set; }

        /// <summary>
        /// Gets or sets the levelSixCaption.
        /// </summary>
        /// <value>The levelSixCaption.</value>
        public string levelSixCaption { get; set; }

        /// <summary>
        /// Gets or sets the levelSixTaxCodeXref.
        /// </summary>
        /// <value>The levelSixTaxCodeXref.</value>
        public string levelSixTaxCodeXref { get; set; }

        /// <summary>
        /// Gets or sets the levelSixAgencyXref.
        /// </summary>
        /// <value>The levelSixAgencyXref.</value>
        public string levelSixAgencyXref { get; set; }

        /// <summary>
        /// Gets or sets the levelSixServicesFlag.
        /// </summary>
        /// <value>The levelSixServicesFlag.</value>
        public bool? levelSixServicesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelSixExpensesFlag.
        /// </summary>
        /// <value>The levelSixExpensesFlag.</value>
        public bool? levelSixExpensesFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelSixProductsFlag.
        /// </summary>
        /// <value>The levelSixProductsFlag.</value>
        public bool? levelSixProductsFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelSixApplySingleUnitFlag.
        /// </summary>
        /// <value>The levelSixApplySingleUnitFlag.</value>
        public bool? levelSixApplySingleUnitFlag { get; set; }

        /// <summary>
        /// Gets or sets the levelSixApplySingleUnitMin.
        /// </summary>
        /// <value>The levelSixApplySingleUnitMin.</value>
        public decimal? levelSixApplySingleUnitMin { get; set; }

        /// <summary>
        /// Gets or sets the levelSixApplySingleUnitMax.
        /// </summary>
        /// <value>The levelSixApplySingleUnitMax.</value>
        public decimal? levelSixApplySingleUnitMax { get; set; }

        /// <summary>
        /// Gets or sets the workRoleIds.
        /// </summary>
        /// <value>The workRoleIds.</value>
        public List<int> workRoleIds { get; set; }

        /// <summary>
        /// Gets or sets the addAllWorkRoles.
        /// </summary>
        /// <value>The addAllWorkRoles.</value>
        public bool? addAllWorkRoles { get; set; }

        /// <summary>
        /// Gets or sets the removeAllWorkRoles.
        /// </summary>
        /// <value>The removeAllWorkRoles.</value>
        public bool? removeAllWorkRoles { get; set; }

        /// <summary>
        /// Gets or sets the expenseTypeIds.
        /// </summary>
        /// <value>The expenseTypeIds.</value>
        public List<int> expenseTypeIds { get; set; }

        /// <summary>
        /// Gets or sets the addAllExpenseTypes.
        /// </summary>
        /// <value>The addAllExpenseTypes.</value>
        public bool? addAllExpenseTypes { get; set; }

        /// <summary>
        /// Gets or sets the removeAllExpenseTypes.
        /// </summary>
        /// <value>The removeAllExpenseTypes.</value>
        public bool? removeAllExpenseTypes { get; set; }

        /// <summary>
        /// Gets or sets the productTypeIds.
        /// </summary>
        /// <value>The productTypeIds.</value>
        public List<int> productTypeIds { get; set; }

        /// <summary>
        /// Gets or sets the addAllProductTypes.
        /// </summary>
        /// <value>The addAllProductTypes.</value>
        public bool? addAllProductTypes { get; set; }

        /// <summary>
        /// Gets or sets the removeAllProductTypes.
        /// </summary>
        /// <value>The removeAllProductTypes.</value>
        public bool? removeAllProductTypes { get; set; }

        #endregion
    }

    #endregion
}
