// Stands in for the engine, work space and field classes of the Sage 50 (UK) Data Objects COM library
// (SageDataObject120). A work space connects to a company's data folder; CreateObject finds the data
// object class of the name asked for (in any case, as the COM library's names are), bound to that company.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SageDataObject120
{
    public enum VarType
    {
        vtypeVarChar = 1,
        vtypeDouble = 2,
        vtypeLong = 3,
        vtypeDate = 4,
        vtypeDateBCD = 5
    }

    public interface ISDOError
    {
        string Text { get; }
    }

    public class SDOError : ISDOError
    {
        public string Text { get; internal set; } = string.Empty;
    }

    public class SDOEngine
    {
        public SDOEngine()
        {
            LastError = new SDOError();
            Workspaces = new WorkSpaces(this);
        }

        public WorkSpaces Workspaces { get; private set; }

        public SDOError LastError { get; private set; }
    }

    public class WorkSpaces
    {
        private readonly SDOEngine _engine;
        private readonly Dictionary<string, WorkSpace> _items = new Dictionary<string, WorkSpace>();

        internal WorkSpaces(SDOEngine engine)
        {
            _engine = engine;
        }

        public object Add(object name)
        {
            var workspace = new WorkSpace(_engine);
            _items[name.ToString()] = workspace;
            return workspace;
        }
    }

    public interface IWorkSpace
    {
        object CreateObject(string name);
    }

    public class WorkSpace : IWorkSpace
    {
        internal SDOEngine Engine { get; private set; }
        internal Store Store { get; private set; }

        internal WorkSpace(SDOEngine engine)
        {
            Engine = engine;
        }

        /// <summary>Opens the company in the data folder; fails when the folder does not exist.</summary>
        public bool Connect(object dataPath, object userName, object password, object name)
        {
            string path = dataPath as string;
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                Engine.LastError.Text = string.Format("The data path '{0}' does not exist.", path);
                return false;
            }
            Store = new Store(path);
            return true;
        }

        public void Disconnect()
        {
            Store?.Dispose();
            Store = null;
        }

        /// <summary>The version of the data objects, major.minor.</summary>
        public string Version
        {
            get { return "29.0"; }
        }

        public object CreateDisputedReason() { return CreateObject("DisputedReason"); }
        public object CreateProject() { return CreateObject("Project"); }
        public object CreateProjectStatus() { return CreateObject("ProjectStatus"); }
        public object CreateProjectStatuses() { return CreateObject("ProjectStatuses"); }
        public object CreateProjectCostCode() { return CreateObject("ProjectCostCode"); }
        public object CreateCustomer() { return CreateObject("Customer"); }
        public object CreateCountry() { return CreateObject("Country"); }

        /// <summary>A new data object of the class named (ignoring case), on this company.</summary>
        public object CreateObject(string name)
        {
            Type type = typeof(WorkSpace).Assembly.GetTypes().FirstOrDefault(t => typeof(SDOObject).IsAssignableFrom(t) && !t.IsAbstract && string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            if (type == null)
            {
                throw new ArgumentException(string.Format("Unknown data object '{0}'.", name));
            }
            var value = (SDOObject)Activator.CreateInstance(type);
            value.Bind(this);
            return value;
        }
    }

    public interface IField
    {
        object Value { get; set; }
    }

    /// <summary>A field of the current record of a data object.</summary>
    public class Field : IField
    {
        private readonly SDOObject _owner;

        internal Field(SDOObject owner, string name)
        {
            _owner = owner;
            Name = name;
        }

        public string Name { get; private set; }

        public object Value
        {
            get { return _owner.Get(Name); }
            set { _owner.Set(Name, value); }
        }

        /// <summary>Dates by their name (..._DATE, DATE...), text otherwise; numbers are stored as given.</summary>
        public VarType Type
        {
            get { return Name.EndsWith("DATE") || Name.StartsWith("DATE") ? VarType.vtypeDate : Value is double ? VarType.vtypeDouble : Value is int ? VarType.vtypeLong : VarType.vtypeVarChar; }
        }

        public int Length
        {
            get { return SDOObject.FieldLength(Name); }
        }
    }

    public interface IFields
    {
        object Item(ref object index);
    }

    /// <summary>The fields of a data object. Any name the company's records can hold is a field.</summary>
    public class Fields : IFields, IEnumerable
    {
        private readonly SDOObject _owner;

        internal Fields(SDOObject owner)
        {
            _owner = owner;
        }

        public Field Item(ref object index)
        {
            return Item(index);
        }

        object IFields.Item(ref object index)
        {
            return Item(index);
        }

        public Field Item(object index)
        {
            string name = index as string;
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Invalid field name.");
            }
            return new Field(_owner, name.ToUpperInvariant());
        }

        public int Count
        {
            get { return _owner.FieldNames().Count(); }
        }

        public IEnumerator GetEnumerator()
        {
            return _owner.FieldNames().Select(n => new Field(_owner, n)).ToList().GetEnumerator();
        }
    }
}
