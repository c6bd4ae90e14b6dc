using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Core.Interfaces {
    /// <summary>
    /// Contract for editors that change one dashboard element in place.
    /// </summary>
    public interface IDashboardElementEditor {

        /// <summary>
        /// The Element which will be edited
        /// </summary>
        BaseDashboardElement Element { get; set; }

        /// <summary>
        /// Any other parameters which may be useful for the editor
        /// </summary>
        object[] AdditionalParameters { get; set; }
    }
}
