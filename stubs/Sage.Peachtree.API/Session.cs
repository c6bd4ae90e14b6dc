// Stands in for the Sage 50 US SDK's session and company objects (Sage.Peachtree.API): a session lists
// the companies of a server, checks that the company's administrator let the application in, and opens
// the company, whose records are kept by CompanyStore in the company's folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sage.Peachtree.API.Exceptions;
using Sage.Peachtree.API.Factories;
using Sage.Peachtree.API.CommonServices;

namespace Sage.Peachtree.API
{
    public enum AuthorizationResult
    {
        Undefined,
        Granted,
        Pending,
        Denied,
        Revoked
    }

    /// <summary>A company as the server lists it.</summary>
    public class CompanyIdentifier
    {
        public string Name { get; internal set; }
        public string Path { get; internal set; }
        public string DatabaseName { get; internal set; }
        public string ServerName { get; internal set; }
    }

    public class CompanyIdentifierList : IEnumerable<CompanyIdentifier>
    {
        private readonly List<CompanyIdentifier> _items = new List<CompanyIdentifier>();

        internal void Add(CompanyIdentifier item) { _items.Add(item); }
        public int Count { get { return _items.Count; } }
        public IEnumerator<CompanyIdentifier> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    /// <summary>The companies of this machine's accounts program: the folders CompanyStore.Create registered.</summary>
    public static class CompanyRegistry
    {
        public static string File
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage", "Peachtree", "Company List.txt"); }
        }

        /// <summary>Lists the company; its folder name is its database name, which names one company only.</summary>
        internal static void Register(string folder)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            var name = System.IO.Path.GetFileName(folder);
            var folders = Folders().Where(f => !string.Equals(System.IO.Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase)).ToList();
            folders.Add(folder);
            System.IO.File.WriteAllLines(File, folders);
        }

        internal static IEnumerable<string> Folders()
        {
            return System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Where(l => l.Length > 0 && Directory.Exists(l)) : Enumerable.Empty<string>();
        }

        internal static bool IsThisMachine(string server)
        {
            return string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase) || server == "127.0.0.1" || server == ".";
        }
    }

    public class PeachtreeSession : IDisposable
    {
        private string _application;
        private readonly List<Company> _open = new List<Company>();

        public bool SessionActive { get; private set; }

        public void Begin(string applicationIdentifier)
        {
            if (string.IsNullOrEmpty(applicationIdentifier))
            {
                throw new ApplicationIdentifierRejectedException("No application identifier was given.");
            }
            _application = applicationIdentifier;
            SessionActive = true;
        }

        public void End()
        {
            foreach (var company in _open.ToList())
            {
                Close(company);
            }
            SessionActive = false;
        }

        public void Dispose()
        {
            if (SessionActive) End();
        }

        private void CheckActive()
        {
            if (!SessionActive)
            {
                throw new PeachtreeException("The session has not begun.");
            }
        }

        public CompanyIdentifierList CompanyList(string serverName)
        {
            CheckActive();
            if (!CompanyRegistry.IsThisMachine(serverName))
            {
                throw new PeachtreeException("Unable to connect to the server '" + serverName + "'.");
            }
            var list = new CompanyIdentifierList();
            foreach (var folder in CompanyRegistry.Folders())
            {
                using (var store = new CompanyStore(folder))
                {
                    list.Add(new CompanyIdentifier { Name = store.CompanyName, Path = folder, DatabaseName = store.DatabaseName, ServerName = serverName });
                }
            }
            return list;
        }

        public CompanyIdentifierList CompanyList()
        {
            return CompanyList(Environment.MachineName);
        }

        public AuthorizationResult VerifyAccess(CompanyIdentifier company)
        {
            CheckActive();
            using (var store = new CompanyStore(company.Path))
            {
                return store.Authorization(_application);
            }
        }

        /// <summary>Asks the company's administrator to let the application in: pending until they answer in the accounts program.</summary>
        public AuthorizationResult RequestAccess(CompanyIdentifier company)
        {
            CheckActive();
            var result = VerifyAccess(company);
            if (result == AuthorizationResult.Undefined)
            {
                CompanyStore.Authorize(company.Path, _application, AuthorizationResult.Pending);
                result = AuthorizationResult.Pending;
            }
            return result;
        }

        public Company Open(CompanyIdentifier company)
        {
            CheckActive();
            if (VerifyAccess(company) != AuthorizationResult.Granted)
            {
                throw new AuthorizationException("The application has not been authorized to open the company '" + company.Name + "'.");
            }
            var opened = new Company(company);
            _open.Add(opened);
            return opened;
        }

        /// <summary>Opens the company at that path for the COM interface, whose login already let the application in.</summary>
        internal Company OpenTrusted(string path)
        {
            CheckActive();
            var opened = new Company(new CompanyIdentifier { Path = path, Name = System.IO.Path.GetFileName(path) });
            _open.Add(opened);
            return opened;
        }

        public void Close(Company company)
        {
            _open.Remove(company);
            company.Close();
        }
    }

    /// <summary>An open company.</summary>
    public class Company
    {
        internal CompanyStore Store { get; private set; }

        public CompanyIdentifier CompanyIdentifier { get; private set; }
        public FactoryCollection Factories { get; private set; }
        public CompanyDefaults Defaults { get; private set; }
        public CompanyServices Services { get; private set; }
        public bool IsClosed { get { return Store == null; } }

        internal Company(CompanyIdentifier identifier)
        {
            CompanyIdentifier = identifier;
            Store = new CompanyStore(identifier.Path);
            Factories = new FactoryCollection(this);
            Defaults = CompanyDefaults.Load(this);
            Services = new CompanyServices(this);
        }

        internal CompanyStore OpenStore()
        {
            if (Store == null)
            {
                throw new PeachtreeException("The company is closed.");
            }
            return Store;
        }

        internal void Close()
        {
            if (Store != null)
            {
                Store.Dispose();
                Store = null;
            }
        }
    }
}

namespace Sage.Peachtree.API.CommonServices
{
    public class CompanyServices
    {
        internal CompanyServices(Company company)
        {
            ReferenceNumber = new ReferenceNumberService(company);
        }

        public ReferenceNumberService ReferenceNumber { get; private set; }
    }

    /// <summary>The next reference numbers of the company's documents.</summary>
    public class ReferenceNumberService
    {
        private readonly Company _company;

        internal ReferenceNumberService(Company company)
        {
            _company = company;
        }

        private string Next(string name)
        {
            return _company.OpenStore().Next(name).ToString();
        }

        public string TakeNextSalesInvoiceNumber() { return Next("SalesInvoice"); }
        public string TakeNextSalesOrderNumber() { return Next("SalesOrder"); }
        public string TakeNextQuoteNumber() { return Next("Quote"); }
        public string TakeNextCustomerCreditMemoNumber() { return Next("CustomerCreditMemo"); }
    }
}
