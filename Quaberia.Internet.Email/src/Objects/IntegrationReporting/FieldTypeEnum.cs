/*
 * Names four value types for integration report fields.
 */
using System;

namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
    public enum FieldTypeEnum
    {
        String,
        Number,
        Boolean,
        DateTime,
    }
}
