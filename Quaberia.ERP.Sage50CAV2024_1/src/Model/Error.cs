namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    /// <summary>
    /// A reason a record failed, written with the record to the fail file.
    /// </summary>
    public class Error
    {
        public string Name { get; set; }
        public string Message { get; set; }

        public Error()
        {
        }

        public Error(string name, string message)
        {
            Name = name;
            Message = message;
        }
    }
}
