using System;

using Quaberia.Core.Objects;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// Defines a property validation to be performed on a <see cref="QuaberiaObject"/> in the Workflow.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class PropertyValidationAttribute : Attribute
    {
        /// <summary>
        /// The preview validation. Called prior to displaying a component's property setting form.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns></returns>
        protected abstract bool PreValidate(QuaberiaObject input, out string errorMessage);

        /// <summary>
        /// The aspect of existing connection validation. Called during the execution of a Workflow.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns></returns>
        protected virtual bool RuntimeValidate(QuaberiaObject input, out string errorMessage)
        {
            // Runtime validation reuses the pre-validation rules unless a subclass overrides it
            // with separate execution-time checks.
            return PreValidate(input, out errorMessage);
        }

        /// <summary>
        /// Validates the connection's property.
        /// </summary>
        /// <param name="runtime">if set to <c>true</c> [runtime].</param>
        /// <param name="input">The input.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns></returns>
        public bool Validate(bool runtime, QuaberiaObject input, out string errorMessage)
        {
            // The runtime flag picks the validation stage: true runs the execution-time check,
            // false the check made before the settings form is shown.
            if (runtime)
                return RuntimeValidate(input, out errorMessage);
            else
                return PreValidate(input, out errorMessage);
        }
    }
}
