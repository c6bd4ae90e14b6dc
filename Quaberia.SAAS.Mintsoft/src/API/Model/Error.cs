/*
 * Message holder, built empty or from a given message string.
 */
namespace Quaberia.SAAS.Mintsoft.API.Model;

public class Error
{
    public Error()
    {
    }

    public Error(string message)
    {
        Message = message;
    }

    public string Message { get; set; }
}
