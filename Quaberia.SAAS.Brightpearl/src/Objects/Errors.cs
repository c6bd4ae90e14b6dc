/*
 * Collects the errors returned by the API and formats them as readable text, one line per error.
 */
using System.Collections.Generic;
using System.Text;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class Errors
{
    public Errors()
    {
        errors = new List<error>();
    }

    public List<error> errors { get; set; }

    /// <summary>
    /// Example: message Bad value with code X1 gives "Bad value (Error Code: X1)" and a newline. An
    /// empty list yields an empty string.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        if (errors.Count > 0)
        {
            foreach (error err in errors)
            {
                sb.AppendFormat("{0} (Error Code: {1})", err.message, err.code);
                sb.AppendLine();
            }
        }

        return sb.ToString();
    }
}

public class error
{
    public string code { get; set; }
    public string message { get; set; }
}
