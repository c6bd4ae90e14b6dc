/*
 * An abstract task that evaluates the configured dashboard elements into a DashboardPage and,
 * under local rendering, writes that page to HTML through a Razor template. Subclasses can call
 * SetConnections to give a connection to the elements that take one, and then GenerateDashboard.
 * GenerateDashboard runs PopulateDashboardPage first and renders only if that succeeded and the
 * run was not cancelled. PopulateDashboardPage evaluates elements in order and stops at the first
 * failure or cancellation, keeping InCount, OutCount and ErrorCount for progress reporting.
 * NextPage and HtmlRendering are set by DashboardLoopContainerTask before a run; under server
 * rendering the page is only left in DashboardPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Core.Serializers;
using Quaberia.Dashboards.Common.Models;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Tasks;

namespace Quaberia.Dashboards.Core
{
    [Serializable]
    [Task("Generate Dashboard", "Dashboards")]
    public abstract class BaseDashboardTask : Task, ILicense
    {
        /// <summary>
        /// Subclasses supply the storage; the base constructor assigns this through the override's
        /// setter, before the subclass constructor body runs.
        /// </summary>
        public abstract DashboardPageSettings DashboardSettings { get; set; }

        [Category("Dashboard Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the dashboard to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// The file name of the page this one links to, filled in by the loop container under local
        /// rendering; it stays null when the task runs on its own.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        internal string NextPage { get; set; }

        /// <summary>
        /// This property only gets populated when this task is used in a dashboard.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        internal DashboardPage DashboardPage { get; private set; }

        /// <summary>
        /// These settings determine how HTML is rendered. Local rendering generates the HTML file from a template,
        /// while server rendering leaves the dashboard page to be uploaded instead. Server rendering is only
        /// set by the DashboardLoopContainerTask.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        internal HtmlRenderingEnum HtmlRendering { get; set; }


        public BaseDashboardTask()
        {
            Name = "Generate Dashboard";

            DashboardSettings = new DashboardPageSettings();

            // The default output is the relative file name "dashboard.html".
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "dashboard.html");

            // Local rendering is the default; only the loop container switches it before a run.
            this.HtmlRendering = HtmlRenderingEnum.Local;
        }

        /// <summary>
        /// Assigns the connection to each element that implements IConnectionDashboardElement for
        /// this T; elements for other connection types are left unchanged.
        /// </summary>
        protected void SetConnections<T>(T connection) where T : Connection
        {
            foreach (BaseDashboardElement element in this.DashboardSettings.Elements)
            {
                if (element is IConnectionDashboardElement<T>)
                {
                    (element as IConnectionDashboardElement<T>).Connection = connection;
                }
            }
        }

        protected ResultCode GenerateDashboard()
        {
            ResultCode result = this.PopulateDashboardPage();

            // Under server rendering, cancellation or a failed population, nothing is rendered and
            // the population result is returned.
            if (this.HtmlRendering == HtmlRenderingEnum.Local
                && !this.Parent.Progress.Cancelled
                && result.Success())
            {
                // The page is put on the parent's Object, and the template task below is given the
                // same Parent.
                this.Parent.Object = this.DashboardPage;

                // The embedded template resource is passed as a static value rather than a file
                // path, and the output goes to this task's OutputFile.
                RazorTemplateTask task = new RazorTemplateTask()
                {
                    TemplateFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, Properties.Resources.DashboardTemplate),
                    OutputFile = this.OutputFile,

                    Parent = this.Parent,
                    DebugLoggingEnabled = this.DebugLoggingEnabled
                };

                // NullProgress keeps template rendering from moving this task's progress; the
                // parent's log is shared and the input is an empty object.
                task.Run(new NullProgress(), this.Parent.Log, new QuaberiaObject(), null);

                // The template task's result replaces the population result, so a render failure
                // fails the whole task.
                result = task.LastResult;
            }

            return result;
        }

        protected ResultCode PopulateDashboardPage()
        {
            ResultCode result = ResultCode.Success;

            // The element count is the denominator for progress; with zero elements the loop body
            // never runs, so no division happens.
            this.InCount = DashboardSettings.Elements.Count;

            // A new page is built on each call and replaces any earlier one; the rows and columns
            // are both derived from the single Layout setting.
            this.DashboardPage = new DashboardPage()
            {
                Id = this.Id,
                Title = this.DashboardSettings.Title,
                Style = this.DashboardSettings.Style,
                Display = this.DashboardSettings.Display,
                Rows = LayoutEnumExtensions.GetRows(this.DashboardSettings.Layout),
                Columns = LayoutEnumExtensions.GetColumns(this.DashboardSettings.Layout),

                Elements = new List<DashboardPageElement>(),

                NextPage = this.NextPage
            };

            foreach (BaseDashboardElement element in this.DashboardSettings.Elements)
            {
                // Cancellation is checked before each element, and elements already added stay on
                // the page.
                if (this.Parent.Progress.Cancelled)
                {
                    result = ResultCode.Cancelled;
                    break;
                }

                element.Parent = this;

                try
                {
                    result = element.CalculateValue(this, this.Parent.Log, this.DebugLoggingEnabled);

                }
                catch (Exception ex)
                {
                    // An exception from CalculateValue is logged and then follows the same path as
                    // a failing result code.
                    this.Parent.Log.Error(ex);
                    result = ResultCode.Fail;
                }

                if (result.Success())
                {
                    DashboardPageElement pageElement = new DashboardPageElement
                    {
                        Title = element.Title
                    };

                    // Numeric elements keep their raw value, target and target percentage; every
                    // other element contributes only its formatted string.
                    if (element is NumericDashboardElement)
                    {
                        NumericDashboardElement numElement = (NumericDashboardElement)element;
                        pageElement.Data = new NumericElementData
                        {
                            RawValue = numElement.Value,
                            FormattedValue = numElement.FormattedValue,
                            Target = numElement.Target,
                            TargetPercentage = numElement.Percentage
                        };
                    }
                    else
                    {
                        pageElement.Data = new StringElementData { Value = element.FormattedValue };
                    }

                    NumericElementData data = pageElement.Data as NumericElementData;
                    // Math.Abs drops the sign and the word carries the direction, so a
                    // TargetPercentage of -12 logs "12% below target"; 0 reads as "above".
                    if (data != null && data.TargetPercentage.HasValue)
                    {
                        this.Parent.Log.Debug($"Successfully calculated the value for the '{pageElement.Title}' element: {data.FormattedValue} ({Math.Abs(data.TargetPercentage.Value)}% {(data.TargetPercentage >= 0 ? "above" : "below")} target).", LogLevelEnum.Task);
                    }
                    else
                    {
                        this.Parent.Log.Debug($"Successfully calculated the value for the '{pageElement.Title}' element: {element.FormattedValue}.", LogLevelEnum.Task);
                    }
                    this.DashboardPage.Elements.Add(pageElement);

                    this.OutCount++;
                }
                else
                {
                    // The first failing element ends the loop, so later elements are not evaluated
                    // and the page stays partial.
                    this.Parent.Log.Error($"Failed to get the value of the '{element.Title}' element.");
                    this.ErrorCount++;
                    result = ResultCode.Fail;

                    break;
                }

                // Progress is OutCount over InCount, truncated to an int; for example, 2 of 3
                // elements gives 66.
                this.Parent.Progress.Update((int)(((double)this.OutCount / (double)this.InCount) * 100));
            }

            return result;
        }

        /// <summary>
        /// Not all task types support additional parameters.
        /// </summary>
        public virtual object[] GetAdditionalElementEditorParameters()
        {
            // Returns null by default; subclasses override it to supply extra parameters.
            return null;
        }
    }
}
