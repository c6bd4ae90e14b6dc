/*
 * Emails customer statements from the Sage 50 sales ledger, either on every run or on a weekly,
 * monthly or quarterly schedule. RunInternal uses ShouldSendStatements to check the schedule, then
 * calls the inherited EmailReports and moves NextSendDate forward with UpdateNextSendDate.
 * GetQuery chooses the customers by balance and by the restrict-mail flag. GetReportCriteria and
 * GetReportFilename read ACCOUNT_REF from a result node so that each statement covers one
 * customer. Upgrade rewrites the date range for older saved tasks.
 */
namespace WeltaFen.Sage50
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;

    using DB = Quaberia.Database.SqlBuilder;

    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Database.SqlBuilder.Enums;
    using Quaberia.Database.SqlBuilder.Objects;

    [Serializable]
    [Task("Email Statements", "Workflow")]
    [HelpLink("sage-50-uk/email-statements.html")]
    public class EmailStatements : EmailReportsBaseTask
    {
        #region Input Parameters
        [Category("Email Settings")]
        [DisplayName("Ignore Restrict Mail Flag")]
        [Description("Set to true to send statements to all customers, ignoring the 'Restrict Mail' flag. Set to false to only send to customers who don't have 'Restrict Mail' enabled.")]
        public bool IncludeRestricted { get; set; }

        /// <summary>
        /// When true, the balance filter in GetQuery changes from greater than zero to not equal to
        /// zero, so customers with a zero balance are left out either way.
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Include Negative Balances")]
        [Description("Set to true to send statements to customers who have a negative balance on there account, or false to only those with positive balances.")]
        public bool IncludeNegativeBalances { get; set; }

        [Category("Frequency Settings")]
        [DisplayName("Frequency")]
        [Description("Select the frequency to send statements. Set to 'Manual' to send statements every time this task runs.")]
        public Frequency SendFrequency { get; set; }

        /// <summary>
        /// Read only when SendFrequency is not Manual, and rewritten by UpdateNextSendDate after
        /// each send that does not throw.
        /// </summary>
        [Category("Frequency Settings")]
        [DisplayName("Next Send Date")]
        [Description("The next date statements will be sent. This will update automatically once statements have been sent.")]
        public DateTime NextSendDate { get; set; }

        /// <summary>
        /// Passed to the report only when it has a value. Upgrade may replace it with a Razor
        /// script that is worked out at run time.
        /// </summary>
        [Category("Report Settings")]
        [DisplayName("Include Transactions From")]
        [Description("Transactions since this date will be shown on the statements. Use the format 'yyyy-MM-dd HH:mm:ss', or leave blank to show all.")]
        public QuaberiaObject DateFrom { get; set; }

        [Category("Report Settings")]
        [DisplayName("Include Transactions To")]
        [Description("Transactions up to this date will be shown on the statements. Use the format 'yyyy-MM-dd HH:mm:ss', or leave blank to show all.")]
        public QuaberiaObject DateTo { get; set; }

        /// <summary>
        /// Hidden from the property grid and read only in Upgrade, where false switches the date
        /// range to one based on when the task last ran.
        /// </summary>
        [Browsable(false)]
        public bool IncludeAllTransactions { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public override string ReportTypeName => "statement";
        #endregion

        #region Constructor
        public EmailStatements()
            : base()
        {
            Name = "Email Statements";
            IncludeRestricted = false;
            IncludeNegativeBalances = false;
            SendFrequency = Frequency.Manual;
            // Set to today's date with no time part, so a new scheduled task sends on its first
            // run.
            NextSendDate = DateTime.Now.Date;

            IncludeAllTransactions = false;
            DateFrom = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
        #endregion

        #region Methods
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            try
            {
                if (ShouldSendStatements())
                {
                    // UpdateNextSendDate runs whatever result code EmailReports returns. If
                    // EmailReports throws, the catch below skips the update, so the next run tries
                    // again.
                    LastResult = EmailReports(progress);
                    UpdateNextSendDate();
                }
                else
                {
                    log.Info($"Statements do not require sending until {NextSendDate.ToShortDateString()}");
                    LastResult = ResultCode.SuccessNoData;
                }
            }
            catch(Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            // The returned object is always empty, and the outcome is carried only by LastResult.
            return new QuaberiaObject();
        }

        protected override DB.SelectQuery GetQuery()
        {
            DB.SelectQuery query = new DB.SelectQuery();
            query.Columns.Add("SALES_LEDGER.ACCOUNT_REF");
            query.Columns.Add("SALES_LEDGER.NAME");
            query.Columns.Add("SALES_LEDGER.E_MAIL");
            query.Tables.Add("SALES_LEDGER");

            // This first WhereClause holds the balance condition. The restrict-mail condition
            // below is appended to its Where list, so both conditions live in the same clause.
            query.WhereClause.Add(new WhereClause
            {
                Where = new List<Where>
                {
                    new Where
                    {
                        // Any balance other than 0 when negatives are included, otherwise only
                        // positive balances.
                        FieldName = "SALES_LEDGER.BALANCE",
                        Comparison = IncludeNegativeBalances ? ComparisonEnum.NotEquals : ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = "0"
                    }
                }
            });

            // When restricted customers are excluded, only rows whose RESTRICT_MAIL equals 0 pass
            // the filter.
            if (IncludeRestricted == false)
            {
                query.WhereClause[0].Where.Add(new Where
                {
                    FieldName = "SALES_LEDGER.RESTRICT_MAIL",
                    Comparison = ComparisonEnum.Equals,
                    LiteralValue = true,
                    Value = "0"
                });
            }

            return query;
        }

        protected override List<Variable> GetReportCriteria(XmlNode node)
        {
            // Setting the from and to references to the same ACCOUNT_REF limits each statement to
            // one customer. If the node has no ACCOUNT_REF attribute, the indexer returns null and
            // reading .Value throws.
            List<Variable> criteria = new List<Variable>
            {
                new Variable("CUSTOMER_REF_FROM", node.Attributes["ACCOUNT_REF"].Value, false),
                new Variable("CUSTOMER_REF_TO", node.Attributes["ACCOUNT_REF"].Value, false)
            };

            // Each date bound is added only when it has a value, so an empty bound leaves that
            // side of the range open.
            if (DateFrom.HasValue)
            {
                criteria.Add(new Variable("TRAN_DATE_BFCF_FROM", DateFrom, false));
            }

            if (DateTo.HasValue)
            {
                criteria.Add(new Variable("TRAN_DATE_BFCF_TO", DateTo, false));
            }

            return criteria;
        }

        protected override string GetReportFilename(XmlNode node)
        {
            string customerRef = node.Attributes["ACCOUNT_REF"].Value;
            // The account reference becomes the file name, so "ABC01" gives "ABC01.pdf".
            return $"{customerRef}.pdf";
        }

        private bool ShouldSendStatements()
        {
            //If 'Manual' is selected, statements should be sent.
            if (SendFrequency == Frequency.Manual)
                return true;

            // Both sides are whole dates. With NextSendDate set to the 10th, runs on the 9th are
            // skipped and any run on or after the 10th sends.
            return DateTime.Now.Date >= NextSendDate;
        }

        private void UpdateNextSendDate()
        {
            // The next date is counted from the day of the run, not from the old NextSendDate, so
            // a late run moves the whole schedule later.
            DateTime now = DateTime.Now.Date;

            switch (SendFrequency)
            {
                case Frequency.Weekly:
                    NextSendDate = now.AddDays(7);
                    break;

                case Frequency.Monthly:
                    // AddMonths caps the day at the target month's length, so a monthly send on
                    // the 31st schedules the next one for the 30th in a 30-day month.
                    NextSendDate = now.AddMonths(1);
                    break;

                case Frequency.Quarterly:
                    NextSendDate = now.AddMonths(3);
                    break;

                // Only Manual reaches this branch, and it just keeps NextSendDate at today.
                default:
                    NextSendDate = DateTime.Now.Date;
                    break;
            }
        }

        public override void Upgrade(Version serializedVersion)
        {
            base.Upgrade(serializedVersion);

            Version UpgradeToVersion = new Version("2.1.4");

            // For a task saved before the named version that was not set to include all
            // transactions, DateFrom becomes a Razor script. The script looks for this task's Id
            // among the active workflow's tasks and takes its LastRan. It falls back to the
            // workflow's LastRan when the task has none, and writes the time in the same format
            // the DateFrom description asks for.
            if (ShouldUpgrade(serializedVersion, UpgradeToVersion)
                && IncludeAllTransactions == false)
            {
                //If we are upgrading and IncludeAllTransactions is false, use date ranges based on when the task last ran.
                DateFrom = new QuaberiaObject(QuaberiaObjectType.StaticValue)
                {
                    Value = @"
                            @{
	                            List<Quaberia.Core.Task> tasks = Quaberia.Core.RunTime.ActiveWorkflow.Tasks;
	                            DateTime lastRan = DateTime.MinValue;
	
	                            foreach(Quaberia.Core.Task task in tasks)
	                            {
		                            if (task.Id == """ + Id + @""")
		                            {
			                            lastRan = task.LastRan;
		                            }
	                            }
	
	                            if (lastRan == DateTime.MinValue)
	                            {
		                            lastRan = Quaberia.Core.RunTime.ActiveWorkflow.LastRan;
	                            }
	
                                Response.Write(lastRan.ToString(""yyyy-MM-dd HH:mm:ss""));
                            }",
                    UseRazorEngine = true
                };

                // The upper bound becomes the moment the script is evaluated, so each run covers
                // the time since the last run up to now.
                DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue)
                {
                    Value = @"@{Response.Write(DateTime.Now.ToString(""yyyy-MM-dd HH:mm:ss""));}",
                    UseRazorEngine = true
                };
            }
        }
        #endregion

        /// <summary>
        /// Manual sends on every run, and the other values set how far UpdateNextSendDate moves
        /// NextSendDate.
        /// </summary>
        public enum Frequency
        {
            Manual,
            Weekly,
            Monthly,
            Quarterly
        }
    }
}
