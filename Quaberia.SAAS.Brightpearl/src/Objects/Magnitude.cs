/*
 * Wraps a single numeric magnitude value.
 */
namespace Quaberia.SAAS.Brightpearl.Objects;

public class Magnitude
{
    public double magnitude { get; set; }
}
