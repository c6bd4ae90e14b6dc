namespace Quaberia.Internet.Email.Properties
{
    using System.Drawing;

    /// <summary>
    /// The resources of Quaberia.Internet.Email: the built-in integration report file formats and
    /// the connection editor's logo, drawn in code.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The file formats offered by the integration report, as read by XmlSerializer into
        /// FileFormats. Quaberia XML holds a Company whose records carry their errors under
        /// Errors/Error; Custom has no data types of its own, its format is set per file.
        /// </summary>
        internal static string IntegrationReportingFileFormats
        {
            get
            {
                return
@"<?xml version=""1.0"" encoding=""utf-8""?>
<ArrayOfFileFormat>
  <FileFormat>
    <Name>Quaberia XML</Name>
    <DefaultNamespaces />
    <DataTypes>
      <DataType>
        <Name>Customers</Name>
        <RecordXPath>/Company/Customers/Customer</RecordXPath>
        <DefaultFields>
          <Field><Name>Account Reference</Name><XPath>AccountReference</XPath><Type>String</Type></Field>
          <Field><Name>Company Name</Name><XPath>CompanyName</XPath><Type>String</Type></Field>
        </DefaultFields>
        <ErrorXPath>Errors/Error/Description</ErrorXPath>
      </DataType>
      <DataType>
        <Name>Products</Name>
        <RecordXPath>/Company/Products/Product</RecordXPath>
        <DefaultFields>
          <Field><Name>Sku</Name><XPath>Sku</XPath><Type>String</Type></Field>
          <Field><Name>Name</Name><XPath>Name</XPath><Type>String</Type></Field>
        </DefaultFields>
        <ErrorXPath>Errors/Error/Description</ErrorXPath>
      </DataType>
      <DataType>
        <Name>Sales Orders</Name>
        <RecordXPath>/Company/SalesOrders/SalesOrder</RecordXPath>
        <DefaultFields>
          <Field><Name>Order Number</Name><XPath>SalesOrderNumber</XPath><Type>String</Type></Field>
          <Field><Name>Account Reference</Name><XPath>AccountReference</XPath><Type>String</Type></Field>
          <Field><Name>Customer Order Number</Name><XPath>CustomerOrderNumber</XPath><Type>String</Type></Field>
        </DefaultFields>
        <ErrorXPath>Errors/Error/Description</ErrorXPath>
      </DataType>
      <DataType>
        <Name>Invoices</Name>
        <RecordXPath>/Company/Invoices/Invoice</RecordXPath>
        <DefaultFields>
          <Field><Name>Invoice Number</Name><XPath>InvoiceNumber</XPath><Type>String</Type></Field>
          <Field><Name>Account Reference</Name><XPath>AccountReference</XPath><Type>String</Type></Field>
          <Field><Name>Total</Name><XPath>TotalGross</XPath><Type>Number</Type><Format>0.00</Format></Field>
        </DefaultFields>
        <ErrorXPath>Errors/Error/Description</ErrorXPath>
      </DataType>
    </DataTypes>
  </FileFormat>
  <FileFormat>
    <Name>Custom</Name>
    <DefaultNamespaces />
    <DataTypes />
  </FileFormat>
</ArrayOfFileFormat>";
            }
        }

        /// <summary>
        /// A white envelope on a blue square, 48x48.
        /// </summary>
        internal static Bitmap email_logo
        {
            get
            {
                var bitmap = new Bitmap(48, 48);
                using (var g = Graphics.FromImage(bitmap))
                using (var pen = new Pen(Color.SteelBlue, 2))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    g.FillRectangle(Brushes.SteelBlue, 0, 0, 48, 48);
                    g.FillRectangle(Brushes.White, 6, 12, 36, 24);
                    g.DrawLines(pen, new[] { new Point(6, 12), new Point(24, 26), new Point(42, 12) });
                }
                return bitmap;
            }
        }
    }
}
