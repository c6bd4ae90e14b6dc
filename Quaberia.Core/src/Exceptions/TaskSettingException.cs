namespace Quaberia.Core.Exceptions
{
	/// <summary>
	/// Thrown for problems with a task setting. Its stack trace is hidden by QuaberiaException.
	/// </summary>
	public class TaskSettingException : QuaberiaException
	{
		public TaskSettingException() : base()
		{
		}

		public TaskSettingException(string message) : base(message)
		{
		}
	}
}
