using System.Collections.Generic;
using Act.Framework;
using Act.Framework.ComponentModel;

namespace WeltaFen.Act2016.Singletons
{
    /// <summary>
    /// Caches the field descriptors of each ACT! record type, read once from the open framework;
    /// the connection clears it (Cleanup) when it logs off.
    /// </summary>
    public class FieldSingleton
    {
        private static FieldSingleton _instance;

        public static FieldSingleton Instance
        {
            get { return _instance ?? (_instance = new FieldSingleton()); }
        }

        public Dictionary<RecordType, List<DBFieldDescriptor>> FieldDescriptors { get; } = new Dictionary<RecordType, List<DBFieldDescriptor>>();

        /// <summary>
        /// Reads the descriptors of the record type from the framework, unless they are cached.
        /// </summary>
        public void RegisterType(RecordType recordType, ActFramework framework)
        {
            if (!FieldDescriptors.ContainsKey(recordType))
            {
                DBFieldDescriptor[] descriptors;
                switch (recordType)
                {
                    case RecordType.Company: descriptors = framework.Companies.GetFieldDescriptors(); break;
                    case RecordType.Group: descriptors = framework.Groups.GetFieldDescriptors(); break;
                    case RecordType.Opportunity: descriptors = framework.Opportunities.GetFieldDescriptors(); break;
                    default: descriptors = framework.Contacts.GetFieldDescriptors(); break;
                }
                FieldDescriptors[recordType] = new List<DBFieldDescriptor>(descriptors);
            }
        }

        public static void Cleanup()
        {
            _instance = null;
        }
    }
}
