// Stands in for the Sage 50 US COM type library (Interop.PeachwServer), which no registry serves: the login
// selector, the application object that opens a company, and its importers and exporters, which read and
// write the accounts program's PAW XML files. Items are imported into, and exported from, the same company
// store that the SDK stand-in (stubs/Sage.Peachtree.API) keeps in the company's folder.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Sage.Peachtree.API;

namespace Interop.PeachwServer
{
    public enum PeachwIEObj
    {
        peIEObjItems = 17,
        peiObjInventItem = peIEObjItems,
        peIOItem = peIEObjItems,
        peIEObjReceipts = 2
    }

    /// <summary>The import/export object groups by name.</summary>
    public static class Peachtree_IE_ObjectGroup
    {
        public const PeachwIEObj Item = PeachwIEObj.peIEObjItems;
        public const PeachwIEObj Receipt = PeachwIEObj.peIEObjReceipts;
    }

    public enum PeachwIEFileType
    {
        PeachwIE_TextFile = 0,
        peIEFileDelimited = PeachwIE_TextFile
    }

    public enum peachwExpFileExistsOpt
    {
        PeachwExp_OverwriteExisting = 0,
        PeachwExp_AppendExisting = 1
    }

    public enum PeachwIEFilterOperation
    {
        PeachwIE_Equal,
        PeachwIE_NotEqualTo,
        PeachwIE_Range,
        PeachwIE_Mask,
        PeachwIE_All,
        PeachwIE_LastOperationType
    }

    /// <summary>Chooses the login object of the running accounts program.</summary>
    public class LoginSelectorClass
    {
        public object GetCurrentLoginObject()
        {
            return new Login();
        }
    }

    public class Login
    {
        /// <summary>The application object for a registered application (its name and the key Sage gave it).</summary>
        public IApplication GetApplication(string applicationName, string applicationKey)
        {
            if (string.IsNullOrEmpty(applicationName) || string.IsNullOrEmpty(applicationKey))
            {
                throw new COMException("Unable to log in: the application is not registered.");
            }
            return new Application();
        }
    }

    public interface IApplication
    {
        bool CompanyIsOpen { get; }
        void OpenCompany(string path);
        void OpenCompanySecure(string path, string user, string password);
        void CloseCompany();
        object CreateImporter(PeachwIEObj type);
        object CreateExporter(PeachwIEObj type);
    }

    public class Application : IApplication
    {
        internal string CompanyPath { get; private set; }

        public bool CompanyIsOpen { get { return CompanyPath != null; } }

        public void OpenCompany(string path)
        {
            if (!System.IO.File.Exists(System.IO.Path.Combine(path ?? string.Empty, CompanyStore.FileName)))
            {
                throw new COMException("Unable to open the company at '" + path + "'.");
            }
            CompanyPath = path;
        }

        public void OpenCompanySecure(string path, string user, string password)
        {
            OpenCompany(path);
        }

        public void CloseCompany()
        {
            CompanyPath = null;
        }

        private void CheckOpen()
        {
            if (!CompanyIsOpen)
            {
                throw new COMException("No company is open.");
            }
        }

        public object CreateImporter(PeachwIEObj type)
        {
            CheckOpen();
            return new Import(this, type);
        }

        public object CreateExporter(PeachwIEObj type)
        {
            CheckOpen();
            return new ExporterClass(this, type);
        }
    }

    /// <summary>What an importer and an exporter share: the object group, the file and the field list.</summary>
    public abstract class ImportExport
    {
        internal readonly Application Application;
        internal readonly PeachwIEObj Type;
        internal readonly List<short> Fields = new List<short>();
        internal string FileName;

        internal ImportExport(Application application, PeachwIEObj type)
        {
            Application = application;
            Type = type;
        }

        public void SetFilename(string fileName) { FileName = fileName; }
        public void SetFileType(PeachwIEFileType type) { }
    }
}
