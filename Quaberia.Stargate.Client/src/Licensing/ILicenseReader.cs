/*
 * Declares a contract with one method, GetSerial, that returns a string.
 */
namespace Quaberia.Stargate.Client.Licensing;

public interface ILicenseReader
{
    string GetSerial();
}
