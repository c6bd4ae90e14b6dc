/*
 * Fails a property whose QuaberiaObject is null or empty, reporting the message given to the
 * constructor or a default one.
 */
namespace Quaberia.Core.PropertyValidators
{
    using System;
    using System.Collections.Generic;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Objects;

    public class RequiredFieldValidatorAttribute : PropertyValidationAttribute
    {
        private string errorMessage;

        public RequiredFieldValidatorAttribute() : this("A value must be provided for this property.")
        {
        }

        public RequiredFieldValidatorAttribute(string errorMessage)
        {
            this.errorMessage = errorMessage;
        }

        protected override bool PreValidate(QuaberiaObject input, out string errorMessage)
        {
            bool flag = false;
            errorMessage = string.Empty;
            if (input != null)
            {
                // A PreviousValue object passes without its contents being looked at.
                if (input.Type == QuaberiaObjectType.PreviousValue)
                {
                    flag = true;
                }
                else if (input.Type == QuaberiaObjectType.ListValue)
                {
                    // A list passes only with at least one entry. Other kinds pass when HasValue
                    // is true.
                    flag = ((List<string>) input).Count > 0;
                }
                else
                {
                    flag = input.HasValue;
                }
            }
            // Every failure, including a null input, reports the configured message.
            if (!flag)
            {
                errorMessage = this.errorMessage;
            }
            return flag;
        }
    }
}
