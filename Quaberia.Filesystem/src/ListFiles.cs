using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.PropertyValidators;
using Quaberia.Filesystem.Helpers;

namespace Quaberia.Filesystem
{
    /// <summary>
    /// Lists the files of a folder that match the search pattern, and outputs their full paths as
    /// a list.
    /// </summary>
    [Serializable, System("Files", Consts.FileLibrary), Task(Consts.Task.ListFiles, "Workflow"), HelpLink(Consts.Help.ListFiles)]
    public class ListFiles : Core.Task
    {
        [DisplayName(Consts.Setting.Folder), Description(Consts.Setting.ListFilesFolderDescription), Category(Consts.Category.ListFilesSettings), RequiredFieldValidator, DirectoryValidator(false)]
        public QuaberiaObject Folder { get; set; }

        [DisplayName(Consts.Setting.Recursive), Description(Consts.Setting.RecursiveDescription), Category(Consts.Category.ListFilesSettings)]
        public bool Recursive { get; set; }

        [DisplayName(Consts.Setting.SearchPattern), Description(Consts.Setting.SearchPatternDescription), Category(Consts.Category.ListFilesSettings)]
        public QuaberiaObject Search { get; set; }

        public ListFiles()
        {
            Name = Consts.Task.ListFiles;
            Folder = new QuaberiaObject(QuaberiaObjectType.UriValue);
            Recursive = false;
            Search = new QuaberiaObject(QuaberiaObjectType.StaticValue, "*.*");
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject(QuaberiaObjectType.ListValue, new System.Collections.Generic.List<string>());
            try
            {
                var files = FileHelper.GetFileList(log, Folder, Search, Recursive);
                InCount = OutCount = files.Count;
                output = files;
                LastResult = files.Count > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            progress.Complete();
            return output;
        }
    }
}
