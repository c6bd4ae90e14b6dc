using System.IO;

namespace Quaberia.Core.Objects
{
	/// <summary>
	/// A damaged workflow file and the backup it can be restored from. The workflow file's text is
	/// read when the file is set, so it can be written back if the restore fails after the delete.
	/// </summary>
	public class RestoreWorkflow
	{
		private string _workflowFile;

		public string WorkflowFile
		{
			get { return _workflowFile; }
			set
			{
				_workflowFile = value;
				WorkflowFileContents = File.Exists(value) ? File.ReadAllText(value) : null;
			}
		}

		public string WorkflowFileNameWithoutExtension => Path.GetFileNameWithoutExtension(WorkflowFile);

		public string WorkflowFileContents { get; private set; }

		public string BackupFile { get; set; }

		public string Error { get; set; }

		public bool IsRestoring { get; set; }

		public bool IsSuccessful { get; set; }
	}
}
