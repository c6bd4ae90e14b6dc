/*
 * Holds the fixed text and numbers that the Amazon Vendor Central EDI connector shares: the SFTP
 * endpoint, XML names, default folder and file names, and the labels, descriptions, categories,
 * help paths and task names for its settings. Every member is a const, so its value is copied into
 * each calling assembly at compile time, and changing one means rebuilding those callers. The
 * nested classes only group the names. Nothing here holds state or needs calls in any order.
 */
using System.Linq;
using System.Threading.Tasks;

namespace Quaberia.Ecommerce.AmazonVendorCentral {
  public static class Consts {
    public const string ConnectorName = "Amazon Vendor Central (EDI)";

    /// <summary>
    /// Host name only, with no scheme or port; the port is kept separately below.
    /// </summary>
    public const string SftpServer = "eu-sftp.amazonsedi.com";

    /// <summary>
    /// Port 22 is the standard SSH port, which SFTP runs over.
    /// </summary>
    public const int SftpPort = 22;

    /// <summary>
    /// XML namespaces are compared as exact strings, so this must match the namespace in the EDI
    /// XML character for character, with no scheme prefix added.
    /// </summary>
    public const string EdifabricNamespace = "www.edifabric.com/edifact";

    /// <summary>
    /// Matches the root name that XmlSerializer gives a serialized array or list of a type named
    /// Interchange.
    /// </summary>
    public const string XmlRootNode = "ArrayOfInterchange";

    public const string DefaultExportDirectory = "/download";

    public const string DefaultImportDirectory = "/upload";

    /// <summary>
    /// Includes the leading dot, so it can be appended straight to a base file name.
    /// </summary>
    public const string XmlFileExtension = ".xml";

    /// <summary>
    /// A plain relative folder name with no slashes.
    /// </summary>
    public const string RawEdiFileDirectory = "RawEdiFiles";

    public class Defaults {
      /// <summary>
      /// Composite format string: the {0} placeholder is filled by string.Format.
      /// </summary>
      public const string OutputDirectoryFormat = "Amazon Vendor Central Downloaded {0}";

      /// <summary>
      /// Formatted with "invoices", this gives "amazon_vendor_central_import_invoices_success.xml".
      /// The fail pattern below differs only in its suffix, so both files for one run stay side by
      /// side.
      /// </summary>
      public const string ImportSuccessFormat = "amazon_vendor_central_import_{0}_success.xml";

      public const string ImportFailFormat = "amazon_vendor_central_import_{0}_fail.xml";

      public const string ExportPurchaseOrdersFolder = "Purchase Orders";

      public const string ImportDespatchAdviceFile = "despatch_advice";

      public const string ImportInvoicesFile = "invoices";

      public const string ImportPurchaseOrderResponsesFile = "Purchase Orders";
    }

    public static class Category {
      public const string ConnectionSettings = "Connection Settings";

      public const string ExportSettings = "Export Settings";

      public const string ImportSettings = "Import Settings";
    }

    public static class HelpLink {
      /// <summary>
      /// Relative paths with no leading slash, meant to be joined onto a base location rather than
      /// used alone.
      /// </summary>
      public const string Connection = "amazon-vendor-central/connection.html";
      
      public const string ExportPurchaseOrders = "amazon-vendor-central/export-purchase-orders.html";
      
      public const string NotifyPurchaseOrder = "amazon-vendor-central/notify-purchase-orders.html";
      
      public const string ImportDespatchAdvice = "amazon-vendor-central/import-despatch-advice.html";
      
      public const string ImportInvoices = "amazon-vendor-central/import-invoices.html";
      
      public const string ImportPurchaseOrderResponses = "amazon-vendor-central/import-purchase-order-responses.html";
    }

    /// <summary>
    /// Names come in pairs: a label constant and a matching constant with the same name plus
    /// Description, which holds its help text.
    /// </summary>
    public static class Setting {
      public const string ExportBaseConnection = "Connection";

      public const string ExportBaseConnectionDescription = "The Amazon Vendor Central export SFTP details.";

      public const string ExportBaseOutputDirectory = "Output Directory";

      public const string ExportBaseOutputDirectoryDescription = "The directory to save the exported files to.";

      public const string ExportBaseAutoMapping = "XML Mapping";

      public const string ExportBaseAutoMappingDescription = "The mapping to use when converting the Edifact D96A XML to Quaberia XML.";

      public const string ExportBaseUseAutoMapping = "Use XML Mapping";

      public const string ExportBaseUseAutoMappingDescription = "Set to true to enable the mapping of the Edifact D96A XML to Quaberia XML, or set to false if mapping the data yourself.";

      public const string NotifyPurchaseOrderFilename = "Filename";

      public const string NotifyPurchaseOrderFilenameDescription = "The file to remove from the SFTP server.";

      public const string SftpSettingsUsername = "Username";

      public const string SftpSettingsUsernameDescription = "The username to log in with.";

      public const string SftpSettingsPrivateKeyFile = "Private Key File";

      public const string SftpSettingsPrivateKeyFileDescription = "The file containing the private key to log in with.";

      public const string SftpSettingsPassphrase = "Passphrase";

      public const string SftpSettingsPassphraseDescription = "The passphrase to use to read the private key file (optional).";

      public const string SftpSettingsDirectory = "Directory";

      public const string SftpSettingsDirectoryDescription = "The directory to export/import files to/from.";

      public const string ImportBaseConnection = "Connection";

      public const string ImportBaseConnectionDescription = "The Amazon Vendor Central import SFTP details.";

      public const string ImportBaseInputFile = "Input File";

      public const string ImportBaseInputFileDescription = "The file containing the data to import to Amazon Vendor Central.";

      public const string ImportBaseSuccessFile = "Success File";

      public const string ImportBaseSuccessFileDescription = "The file to output successfully imported data to.";
      
      public const string ImportBaseFailFile = "Fail File";

      public const string ImportBaseFailFileDescription = "The file to output data which failed to import.";

      public const string ImportBaseTestMode = "Test Mode";

      /// <summary>
      /// Test Mode redirects the EDI output to local storage instead of the SFTP upload.
      /// </summary>
      public const string ImportBaseTestModeDescription = "Set to true to save the EDI files to the workflow's data directory rather than uploading to the SFTP server.";
    }

    /// <summary>
    /// Inside Consts, the simple name Task resolves to this nested class. Code within Consts that
    /// needs System.Threading.Tasks.Task must therefore use its full name.
    /// </summary>
    public static class Task {
      public const string ExportPurchaseOrders = "Export Purchase Orders";
      
      public const string NotifyPurchaseOrder = "Notify Purchase Order";
      
      public const string ImportDespatchAdvice = "Import Despatch Advice";
      
      public const string ImportInvoices = "Import Invoices";
      
      public const string ImportPurchaseOrderResponses = "Import Purchase Order Responses";
    }
  }
}
