/*
 * Restores a workflow file from its .bak copy and records the outcome on the RestoreWorkflow
 * object it is given.
 */
using System;
using System.IO;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Helpers
{
	public static class RestoreWorkflowHelper
	{
		/// <summary>
		/// Same folder and name with a .bak extension, e.g. C:\W\a.xml gives C:\W\a.bak.
		/// </summary>
		public static string GetBackupFileFromWorkflowFile(string workflowFile)
		{
			return Path.Combine(Path.GetDirectoryName(workflowFile), Path.GetFileNameWithoutExtension(workflowFile) + ".bak");
		}

		#region Restore Workflow

		public static void RestoreWorkflow(RestoreWorkflow workflowToRestore)
		{
			try
			{
				workflowToRestore.IsRestoring = true;
				File.Delete(workflowToRestore.WorkflowFile);
				File.Copy(workflowToRestore.BackupFile, workflowToRestore.WorkflowFile);
				workflowToRestore.IsSuccessful = true;
			}
			catch (Exception ex)
			{
				// If the delete succeeded but the copy failed, the file is rebuilt from
				// WorkflowFileContents so it is not left missing.
				if (!File.Exists(workflowToRestore.WorkflowFile))
				{
					File.WriteAllText(workflowToRestore.WorkflowFile, workflowToRestore.WorkflowFileContents);
				}

				workflowToRestore.IsSuccessful = false;
				workflowToRestore.Error = ex.Message;
			}
			finally
			{
				workflowToRestore.IsRestoring = false;
			}
		}

		#endregion
	}
}
