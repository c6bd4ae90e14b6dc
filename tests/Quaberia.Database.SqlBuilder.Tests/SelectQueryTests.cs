using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Quaberia.Core.Extensions;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Xunit;

namespace Quaberia.Database.SqlBuilder.Tests
{
    /// <summary>
    /// Builds queries the way the export tasks do and runs the generated SQL on SQLite.
    /// </summary>
    public class SelectQueryTests
    {
        private const string Schema = @"
CREATE TABLE [Customer] ([Id] INTEGER, [Name] TEXT, [CurrencyId] INTEGER, [ModDate] TEXT, [ModTime] TEXT, [Balance] REAL, [Created] TEXT);
INSERT INTO [Customer] VALUES (1, 'Ann',    1, '2024-05-01', '13:00:00',  5, '2024-05-01T13:00:00');
INSERT INTO [Customer] VALUES (2, 'Bob',    2, '2024-05-01', '11:00:00',  5, '2024-05-01T11:00:00');
INSERT INTO [Customer] VALUES (3, 'Cid',    9, '2024-05-02', '09:00:00',  5, '2024-05-02T09:00:00');
INSERT INTO [Customer] VALUES (4, 'O''Neil',1, '2024-05-02', '09:00:00', -1, '2024-04-30T09:00:00');
INSERT INTO [Customer] VALUES (5, 'Eve',    2, '2024-05-01', '14:00:00', -1, '2024-04-30T10:00:00');
CREATE TABLE [Currency] ([Id] INTEGER, [Code] TEXT);
INSERT INTO [Currency] VALUES (1, 'GBP'), (2, 'EUR');
CREATE TABLE [Payment] ([CustomerId] INTEGER, [Kind] INTEGER, [Amount] REAL);
INSERT INTO [Payment] VALUES (1, 1, 10), (1, 2, 99), (2, 1, 20), (2, 1, 30), (4, 1, 7);";

        private static List<string> Run(SelectQuery query)
        {
            var rows = new List<string>();
            using (var connection = new SQLiteConnection("Data Source=:memory:"))
            {
                connection.Open();
                using (var create = new SQLiteCommand(Schema, connection))
                {
                    create.ExecuteNonQuery();
                }
                using (var command = new SQLiteCommand(query.GenerateQuery(), connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
                    }
                }
            }
            return rows;
        }

        private static Where Cond(string field, ComparisonEnum comparison, string value, bool literal = true, LogicOperatorEnum next = LogicOperatorEnum.And)
        {
            return new Where { FieldName = field, Comparison = comparison, Value = value, LiteralValue = literal, LogicOperator = next };
        }

        /// <summary>
        /// An inner join drops the customer without a currency; a left join to an alias keeps
        /// customers without payments, and conditions carried in ToColumn limit the joined rows.
        /// </summary>
        [Fact]
        public void JoinsWithAliasesAndExtraConditionsSelectTheJoinedRows()
        {
            var query = new SelectQuery
            {
                Columns = { "[Customer].[Name]", "cur.[Code]", "paid.[Amount]" },
                Tables = { "[Customer]" },
                Joins =
                {
                    new Join { JoinType = JoinTypeEnum.InnerJoin, FromTable = "[Customer]", FromColumn = "[CurrencyId]", ToTable = "[Currency]", ToTableAlias = "cur", ToColumn = "[Id]" },
                    new Join { JoinType = JoinTypeEnum.LeftJoin, FromTable = "[Customer]", FromColumn = "[Id]", ToTable = "[Payment]", ToTableAlias = "paid", ToColumn = "[CustomerId] AND paid.[Kind] = 2" }
                },
                OrderBy = { new OrderBy { FieldName = "[Customer].[Id]" } }
            };

            Assert.Equal("SELECT [Customer].[Name], cur.[Code], paid.[Amount] FROM [Customer] INNER JOIN [Currency] cur ON [Customer].[CurrencyId] = cur.[Id] "
                + "LEFT JOIN [Payment] paid ON [Customer].[Id] = paid.[CustomerId] AND paid.[Kind] = 2 ORDER BY [Customer].[Id] ASC", query.GenerateQuery());
            Assert.Equal(new[] { "Ann|GBP|99", "Bob|EUR|", "O'Neil|GBP|", "Eve|EUR|" }, Run(query));

            // The export tasks clone a query (Core's Clone) and change the copy only; GROUP BY comes before ORDER BY.
            SelectQuery copy = query.Clone();
            copy.Joins.RemoveAt(1);
            copy.Columns = new List<string> { "cur.[Code]", "COUNT(*)" };
            copy.GroupBy.Add("cur.[Code]");
            copy.OrderBy[0] = new OrderBy { FieldName = "cur.[Code]", SortOrder = SortingEnum.Descending };
            Assert.EndsWith("GROUP BY cur.[Code] ORDER BY cur.[Code] DESC", copy.GenerateQuery());
            Assert.Equal(new[] { "GBP|2", "EUR|2" }, Run(copy));
            Assert.Equal(2, query.Joins.Count);
            Assert.Empty(query.GroupBy);
        }

        /// <summary>
        /// Where operators join a condition to the next one, applied left to right, so the date
        /// filter "same day and later time, or a later day" keeps its meaning when filters are
        /// appended. Clauses are alternatives unless a clause is set to And.
        /// </summary>
        [Fact]
        public void WhereGroupsCombineLeftToRightAndClausesAreAlternatives()
        {
            WhereClause DateFilter() => new WhereClause
            {
                Where =
                {
                    Cond("[Customer].[ModDate]", ComparisonEnum.Equals, "'2024-05-01'"),
                    Cond("[Customer].[ModTime]", ComparisonEnum.GreaterThan, "'12:00:00'", next: LogicOperatorEnum.Or),
                    Cond("[Customer].[ModDate]", ComparisonEnum.GreaterThan, "'2024-05-01'"),
                    Cond("[Customer].[Balance]", ComparisonEnum.GreaterOrEquals, "0")
                }
            };
            var query = new SelectQuery { Columns = { "[Id]" }, Tables = { "[Customer]" }, WhereClause = { DateFilter() }, OrderBy = { new OrderBy { FieldName = "[Id]" } } };

            Assert.Contains(" WHERE ((([Customer].[ModDate] = '2024-05-01' AND [Customer].[ModTime] > '12:00:00') OR [Customer].[ModDate] > '2024-05-01') AND [Customer].[Balance] >= 0) ORDER", query.GenerateQuery());
            Assert.Equal(new[] { "1", "3" }, Run(query));

            // A second clause widens the result: the clauses are joined with OR by default.
            query.WhereClause.Add(new WhereClause { Where = { Cond("[Name]", ComparisonEnum.Equals, "Bob", literal: false) } });
            Assert.Equal(new[] { "1", "2", "3" }, Run(query));

            // A clause set to And narrows the next one instead; an empty clause adds nothing.
            query.WhereClause.Insert(0, new WhereClause { LogicOperator = LogicOperatorEnum.And, Where = { Cond("[Name]", ComparisonEnum.NotEquals, "Cid", literal: false) } });
            query.WhereClause.Insert(0, new WhereClause());
            query.WhereClause.RemoveAt(3);
            Assert.Equal(new[] { "1" }, Run(query));
        }

        /// <summary>
        /// The id filter of the export tasks: a value list (quoted item by item) with ranges ORed
        /// in as Between sub clauses; values are quoted with their quotes doubled and dates written
        /// in ISO form, while literal values go in as written.
        /// </summary>
        [Fact]
        public void ValueListsRangesQuotedValuesAndDates()
        {
            var ids = new Where { FieldName = "[Id]", Comparison = ComparisonEnum.In, Value = "1, 5" };
            ids.SubClauses.Add(new SubWhere { LogicOperator = LogicOperatorEnum.Or, FieldName = "[Id]", Comparison = ComparisonEnum.Between, Value = "2", ValueTo = 3.ToString() });
            var query = new SelectQuery { Columns = { "[Id]" }, Tables = { "[Customer]" }, WhereClause = { new WhereClause { Where = { ids } } }, OrderBy = { new OrderBy { FieldName = "[Id]" } } };
            Assert.EndsWith("WHERE ([Id] IN ('1','5') OR [Id] BETWEEN '2' AND '3') ORDER BY [Id] ASC", query.GenerateQuery());
            Assert.Equal(new[] { "1", "2", "3", "5" }, Run(query));

            query.WhereClause[0].Where = new List<Where>
            {
                Cond("[Name]", ComparisonEnum.Equals, "O'Neil", literal: false, next: LogicOperatorEnum.Or),
                new Where { FieldName = "[Created]", Comparison = ComparisonEnum.GreaterThan, Value = new DateTime(2024, 5, 1, 12, 0, 0) },
                Cond("[Name]", ComparisonEnum.NotLike, "A%", literal: false),
                Cond("[Id]", ComparisonEnum.NotIn, "2, 9")
            };
            Assert.Contains("[Name] = 'O''Neil' OR [Created] > '2024-05-01T12:00:00'", query.GenerateQuery());
            Assert.Equal(new[] { "3", "4" }, Run(query));
        }

        private class FilterText : BaseQuery
        {
            public List<WhereClause> Conditions { get; } = new List<WhereClause>();
            public override string GenerateQuery() => BuildWhereStatement(Conditions);
            protected override string FormatValue(object value, bool literal) => value is DateTime date ? $"[{date:yyyy/MM/dd}]" : base.FormatValue(value, literal);
        }

        /// <summary>
        /// A query that only filters (as the Sage 200 and VelriRen settings do) gives the condition
        /// text without WHERE, through its own value formatting.
        /// </summary>
        [Fact]
        public void FilterOnlyQueriesGiveConditionTextThroughTheirOwnFormatting()
        {
            var filter = new FilterText();
            Assert.Equal(string.Empty, filter.GenerateQuery());
            filter.Conditions.Add(new WhereClause { Where = { new Where { FieldName = "lastUpdated", Comparison = ComparisonEnum.GreaterThan, Value = new DateTime(2024, 1, 31) }, Cond("name", ComparisonEnum.Like, "A%", literal: false) } });
            Assert.Equal("(lastUpdated > [2024/01/31] AND name LIKE 'A%')", filter.GenerateQuery());
        }
    }
}
