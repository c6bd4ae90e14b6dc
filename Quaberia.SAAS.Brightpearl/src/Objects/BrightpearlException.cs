/*
 * Exception carrying the Errors returned by the API. Its message is their text, one line per
 * error.
 */
using System;

namespace Quaberia.SAAS.Brightpearl.Objects;

public class BrightpearlException : Exception
{
    public Errors Errors { get; private set; }

    public BrightpearlException(Errors errors)
        : base(errors.ToString())
    {
        this.Errors = errors;
    }

    public BrightpearlException(Errors errors, Exception innerException)
        : base(errors.ToString(), innerException)
    {
        this.Errors = errors;
    }
}
