// Stands in for the Sage 50 US SDK's exceptions (Sage.Peachtree.API.Exceptions): what the SDK throws
// when a session, an authorisation, a load or a save fails.
using System;
using System.Collections.Generic;

namespace Sage.Peachtree.API.Exceptions
{
    public enum ValidationProblemSeverity
    {
        Warning,
        Error
    }

    /// <summary>One reason a record cannot be saved.</summary>
    public class ValidationProblem
    {
        internal ValidationProblem(string propertyName, string message, ValidationProblemSeverity severity = ValidationProblemSeverity.Error)
        {
            PropertyName = propertyName;
            Message = message;
            Severity = severity;
        }

        public string PropertyName { get; private set; }
        public string Message { get; private set; }
        public ValidationProblemSeverity Severity { get; private set; }

        public override string ToString()
        {
            return PropertyName + ": " + Message;
        }
    }

    public class PeachtreeException : Exception
    {
        public PeachtreeException(string message) : base(message) { }
        public PeachtreeException(string message, Exception inner) : base(message, inner) { }
    }

    public class ApplicationIdentifierExpiredException : PeachtreeException
    {
        public ApplicationIdentifierExpiredException(string message) : base(message) { }
    }

    public class ApplicationIdentifierRejectedException : PeachtreeException
    {
        public ApplicationIdentifierRejectedException(string message) : base(message) { }
    }

    public class AuthorizationException : PeachtreeException
    {
        public AuthorizationException(string message) : base(message) { }
    }

    public class RecordNotFoundException : PeachtreeException
    {
        public RecordNotFoundException(string message) : base(message) { }
    }

    public class ValidationException : PeachtreeException
    {
        public ValidationException(List<ValidationProblem> problems)
            : base("The record is not valid: " + string.Join("; ", problems.ConvertAll(p => p.ToString())))
        {
            ProblemList = problems;
        }

        public List<ValidationProblem> ProblemList { get; private set; }
    }
}
