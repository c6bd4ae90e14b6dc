/*
 * Task library contract: a list of TaskInfo entries, a log, search that can be enabled, disabled,
 * cleared or focused, and events for item selection and refresh requests.
 */
namespace Quaberia.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Quaberia.Core.Objects;

    public interface ITaskLibrary
    {
        string DisplayName { get; }
        List<TaskInfo> TaskList { get; set; }
        ILog Log { get; set; }
        bool IsSearchingEnabled { get; }

        void DisableSearch();
        void EnableSearch();
        void ClearSearch();
        void FocusSearch();

        event EventHandler<TaskLibraryItemSelectedEventArgs> ItemSelected;
        event EventHandler RefreshTasksClicked;
    }
}
