using System;

namespace Quaberia.Core.Attributes
{
    /// <summary>
    /// Defines a help link location for a connection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class HelpLinkAttribute : Attribute
    {
        private string _link;

        /// <summary>
        /// Gets the link.
        /// </summary>
        public string Link 
        {
            get
            {
                // An absolute URI is returned as is; anything else is treated as a relative page
                // under the documentation root.
                if (Uri.IsWellFormedUriString(_link, UriKind.Absolute))
                {
                    return _link;
                }
                else
                {
                    // A null link gives the documentation root itself, since interpolation turns
                    // null into an empty string.
                    return $"https://docs.product.example/workflow/documentation/{_link}";
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpLinkAttribute"/> class.
        /// </summary>
        /// <param name="link">The link.</param>
        public HelpLinkAttribute(string link)
        {
            _link = link;
        }
    }
}
