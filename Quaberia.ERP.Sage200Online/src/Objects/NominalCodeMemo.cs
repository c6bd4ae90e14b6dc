/*
 * Holds one note attached to a nominal code through nominal_code_id, with audit timestamps and the
 * creator's name as text. Its two flags, is_active and is_to_delete, are nullable and stay null
 * when the source leaves them out. It is the element type of NominalCode.memos.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class NominalCodeMemo : IHasId, IHasDateTimeUpdated
    {
        public int? id
        {
            get;
            set;
        }

        public DateTime? date_time_created
        {
            get;
            set;
        }

        public DateTime? date_time_updated
        {
            get;
            set;
        }

        public long? nominal_code_id
        {
            get;
            set;
        }

        public string note
        {
            get;
            set;
        }

        public bool? is_active
        {
            get;
            set;
        }

        public bool? is_to_delete
        {
            get;
            set;
        }

        public string created_by
        {
            get;
            set;
        }
    }
}
