using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;

namespace Quaberia.Microsoft.Nav
{
    /// <summary>
    /// Base of the NAV tasks: reads the connection settings from the workflow's variables (see
    /// Consts) and sets up the page web-service clients with them.
    /// </summary>
    [Serializable]
    [SystemAttribute("ERP", "Microsoft Dynamics NAV")]
    public abstract class NavBase : Task, ILicense
    {
        /// <summary>
        /// The name of the page web service the task calls, e.g. "Customers".
        /// </summary>
        protected string Resource { get; set; }

        protected NavCompany Company { get; set; }

        /// <summary>
        /// Reads the settings from the workflow's variables; false when one of them is missing.
        /// </summary>
        public bool Connect()
        {
            Company = new NavCompany
            {
                BaseUrl = Parent.Variables.Search(Consts.BASE_URL),
                Name = Parent.Variables.Search(Consts.NAME),
                Username = Parent.Variables.Search(Consts.USERNAME),
                Password = Parent.Variables.Search(Consts.PASSWORD)
            };
            return Company.IsValid();
        }

        /// <summary>
        /// SOAP 1.1 over http, or https when the base URL is https, signing in with the user name
        /// and password.
        /// </summary>
        protected BasicHttpBinding GetBinding()
        {
            var binding = new BasicHttpBinding(Company.BaseUrl.StartsWith("https", StringComparison.OrdinalIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly)
            {
                MaxReceivedMessageSize = int.MaxValue
            };
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            return binding;
        }

        protected void SetCredentials(ClientCredentials credentials)
        {
            credentials.UserName.UserName = Company.Username;
            credentials.UserName.Password = Company.Password;
        }

        /// <summary>
        /// A deep copy of a page record, made by writing it as XML and reading it back.
        /// </summary>
        protected object GetCopy(object record)
        {
            var serializer = new XmlSerializer(record.GetType());
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, record);
                stream.Position = 0;
                return serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Leaves out of the update every field that still holds the value of the copy: strings are
        /// cleared and the Specified flag of other values is unset, so the service changes only the
        /// fields that were set. The key is kept; lines are compared with the copy's line at the same
        /// position, and a line the copy does not have is sent as it is.
        /// </summary>
        protected void PrepareForUpdate(object record, object copy)
        {
            if (record == null || copy == null)
            {
                return;
            }

            var type = record.GetType();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.Name == "Key" || !property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                var value = property.GetValue(record);
                var original = property.GetValue(copy);

                if (property.PropertyType.IsArray)
                {
                    var lines = value as IList;
                    var originalLines = original as IList;
                    for (int i = 0; lines != null && originalLines != null && i < lines.Count && i < originalLines.Count; i++)
                    {
                        PrepareForUpdate(lines[i], originalLines[i]);
                    }
                }
                else if (property.PropertyType == typeof(string))
                {
                    if (Equals(value, original))
                    {
                        property.SetValue(record, null);
                    }
                }
                else if (!property.Name.EndsWith("Specified"))
                {
                    var specified = type.GetProperty(property.Name + "Specified");
                    if (specified != null && Equals(value, original) && (bool)specified.GetValue(copy))
                    {
                        specified.SetValue(record, false);
                    }
                }
            }
        }
    }
}
