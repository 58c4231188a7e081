using System;
using System.Xml.Linq;

namespace Fdt.Transformers
{
    /// <summary>
    /// Base class of the transformers between FDT data types and FDT XML documents.
    /// </summary>
    /// <typeparam name="T">The transformer type.</typeparam>
    public abstract class FdtSchemaTransformer<T>
    {
        /// <summary>
        /// Get the supported protocol IDs.
        /// </summary>
        public abstract Guid[] ProtocolId { get; }

        /// <summary>
        /// Creates a Guid from a string.
        /// </summary>
        /// <param name="value">The Guid as a string.</param>
        /// <returns>The Guid.</returns>
        protected static Guid CreateGuidWithCheck(string value)
        {
            Guid result;
            // TryParse returns false for null as well as for malformed text, so both end in the
            // exception with the value quoted.
            if (!Guid.TryParse(value, out result))
            {
                throw new FdtXmlTransformationException(string.Format("Invalid Guid '{0}'.", value));
            }

            return result;
        }

        /// <summary>
        /// Get an attribute of an element.
        /// </summary>
        /// <param name="element">The xml element.</param>
        /// <param name="name">The attribute name.</param>
        /// <returns>The attribute.</returns>
        protected static XAttribute GetAttributeWithCheck(XElement element, string name)
        {
            // The string name converts to an XName with no namespace, so only unprefixed
            // attributes match; a missing one throws instead of returning null.
            XAttribute attribute = element.Attribute(name);
            if (attribute == null)
            {
                throw new FdtXmlTransformationException(string.Format("The expected attribute '{0}' could not be found.", name));
            }

            return attribute;
        }
    }
}
