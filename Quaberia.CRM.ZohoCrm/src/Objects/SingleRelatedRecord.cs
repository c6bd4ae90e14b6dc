using System;
using System.ComponentModel;
using Quaberia.CRM.ZohoCrm;

namespace Quaberia.CRM.ZohoCRM.Objects
{
    /// <summary>
    /// A module to export one related record from, and the XPath that finds its ID in each exported
    /// record.
    /// </summary>
    [Serializable]
    public class SingleRelatedRecord
    {
        [DisplayName(Consts.Setting.SingleRelatedRecordModuleName)]
        [Description(Consts.Setting.SingleRelatedRecordModuleNameDescription)]
        public RecordType ModuleName { get; set; }

        [DisplayName(Consts.Setting.SingleRelatedRecordXPath)]
        [Description(Consts.Setting.SingleRelatedRecordXPathDescription)]
        public String XPath { get; set; }

        public override String ToString()
        {
            return $"{this.ModuleName}: {this.XPath}";
        }
    }
}
