using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Database.SqlBuilder.Converters;

namespace Quaberia.Database.SqlBuilder.Objects
{
    /// <summary>
    /// Columns, joins and conditions a user adds to a task's own query.
    /// </summary>
    /// <typeparam name="TJoin">The kind of join the task takes.</typeparam>
    [Serializable]
    public class QuerySettings<TJoin> where TJoin : Join
    {
        public QuerySettings()
        {
            Columns = new List<string>();
            Joins = new List<TJoin>();
            Where = new List<Where>();
        }

        [DisplayName("Columns")]
        [Description("Columns to select as well as the task's own.")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [TypeConverter(typeof(ColumnListConverter))]
        public List<string> Columns { get; set; }

        [DisplayName("Joins")]
        [Description("Tables to join to the task's query.")]
        public List<TJoin> Joins { get; set; }

        [DisplayName("Where")]
        [Description("Conditions every exported record must meet.")]
        [TypeConverter(typeof(WhereListConverter))]
        public List<Where> Where { get; set; }
    }

    /// <summary>
    /// Query settings with plain joins.
    /// </summary>
    [Serializable]
    public class QuerySettings : QuerySettings<Join>
    {
    }
}
