/*
 * Answers questions about Salesforce object metadata for one connection. GetObjectDescription
 * fetches an object's describe result through SalesforceHelper.DescribeObject and keeps it in a
 * per-instance cache. The field lookups and required-field checks build on that result. Callers
 * pass either a type name, which goes through the cache, or a description they already hold. A
 * field that can't be found makes the required checks throw instead of returning false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.SAAS.SalesForce.Objects;

namespace Quaberia.SAAS.SalesForce.Helpers
{
    internal class ObjectDescriptionHelper
    {
        #region Fields (2) 

        /// <summary>
        /// Keyed by object type name with the default case-sensitive comparer, so 'Account' and
        /// 'account' are fetched and stored separately.
        /// </summary>
        private Dictionary<string, DescribeObjectResponse> _objectDescriptionCache;
        private readonly SalesforceOAuthConnection _connection;


        #endregion Fields 

        #region Constructors (1) 
        public ObjectDescriptionHelper(SalesforceOAuthConnection connection)
        {
            _objectDescriptionCache = new Dictionary<string, DescribeObjectResponse>();
            _connection = connection;
        }
        #endregion Constructors 

        #region Methods (6) 

        internal DescribeObjectResponse GetObjectDescription(string type)
        {
            // A cached null counts as a hit, so a type whose describe failed once is not requested
            // again.
            if (_objectDescriptionCache.ContainsKey(type))
            {
                return _objectDescriptionCache[type];
            }

            // Any exception from the describe call is caught here, not only web errors.
            try
            {
                var result = SalesforceHelper.DescribeObject(_connection, type);
                _objectDescriptionCache.Add(type, result);
                return result;
            }
            catch (Exception)
            {
                // Storing null makes every later call for this type return null straight from the
                // cache.
                _objectDescriptionCache.Add(type, null);
                return null;
            }
        }

        internal FieldDefinition GetFieldDefinition(string type, string fieldName)
        {
            return GetFieldDefinition(GetObjectDescription(type), fieldName);
        }

        internal FieldDefinition GetFieldDefinition(DescribeObjectResponse objectDescription, string fieldName)
        {
            if (objectDescription == null) return null;
            // Matching is exact on the field's API name; the first match wins, and null is
            // returned when none matches.
            return objectDescription.fields.FirstOrDefault(f => f.name == fieldName);
        }

        internal bool IsRequiredField(string type, string fieldName)
        {
            // A type whose describe failed also yields a null definition here, so it is reported
            // as a missing field on that object.
            var fieldDefinition = GetFieldDefinition(type, fieldName);
            if (fieldDefinition != null)
            {
                return IsRequiredField(fieldDefinition);
            }
            else
            {
                throw new Exception("The field '" + fieldName + "' does not exist on the '" + type + "' object");
            }
        }

        /// <summary>
        /// Unlike the type-name overload, a null description is rejected with ArgumentException
        /// before any field lookup.
        /// </summary>
        internal bool IsRequiredField(DescribeObjectResponse objectDescription, string fieldName)
        {
            if (objectDescription != null)
            {
                var fieldDefinition = GetFieldDefinition(objectDescription, fieldName);
                if (fieldDefinition != null)
                {
                    return IsRequiredField(fieldDefinition);
                }
                else
                {
                    throw new Exception("The field '" + fieldName + "' does not exist on the '" + objectDescription.name + "' object");
                }
            }
            else
            {
                throw new ArgumentException("objectDescription can't be null");
            }
        }

        internal bool IsRequiredField(FieldDefinition field)
        {
            // Example: nillable=false, defaultedOnCreate=false, autoNumber=false,
            // deprecatedAndHidden=false and createable=true gives true; setting defaultedOnCreate
            // to true gives false. A field that is neither createable nor updateable is never
            // required.
            return !field.nillable && !field.defaultedOnCreate && !field.autoNumber && !field.deprecatedAndHidden && (field.createable || field.updateable);
        }

        #endregion Methods 
    }
}
