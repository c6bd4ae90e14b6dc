// Stands in for the Connection class of the Sage 50 Payroll Data Objects COM library (PAYSDOLib): it opens
// a company's store, checking the user against those the company file lists, and hands out the employee
// and company record objects over that store.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace PAYSDOLib
{
    [Guid("653BE2FF-98AA-48EA-8800-085C896E9946")]
    public class Connection
    {
        private Store _store;

        /// <summary>
        /// The data path names the company file, which lists the users as &lt;User Name="" Password=""/&gt;;
        /// the records are kept beside it.
        /// </summary>
        public void ConnectToDatabase(ref string dataPath, ref string username, ref string password)
        {
            string name = username, secret = password ?? string.Empty;
            if (!File.Exists(dataPath) || !XDocument.Load(dataPath).Root.Elements("User").Any(u =>
                string.Equals((string)u.Attribute("Name"), name, StringComparison.OrdinalIgnoreCase) && ((string)u.Attribute("Password") ?? string.Empty) == secret))
            {
                throw new COMException("Unable to log on to the payroll company: the data path, username or password is not valid.");
            }
            _store = new Store(Path.GetDirectoryName(Path.GetFullPath(dataPath)));
        }

        public void Disconnect()
        {
            _store = null;
        }

        public void GetEmployee(ref Employee employee)
        {
            employee = new Employee(_store);
        }

        public void GetCompany(ref Company company)
        {
            company = new Company(_store);
        }
    }

    /// <summary>The company's record files: Employees.xml, Payments.xml, Deductions.xml, each a root element of rows.</summary>
    internal class Store
    {
        private readonly string _folder;

        public Store(string folder)
        {
            _folder = folder;
        }

        public XDocument Load(string name)
        {
            string path = Path.Combine(_folder, name + ".xml");
            return File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement(name));
        }

        public void Save(XDocument document)
        {
            document.Save(Path.Combine(_folder, document.Root.Name.LocalName + ".xml"));
        }
    }
}
