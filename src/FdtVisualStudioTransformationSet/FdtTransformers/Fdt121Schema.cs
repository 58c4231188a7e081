using System.Xml.Linq;

namespace Fdt.Transformers
{
    /// <summary>
    /// The XML namespaces of the FDT 1.2.1 schemas.
    /// </summary>
    public static class Fdt121Schema
    {
        /// <summary>
        /// The FDT data types namespace.
        /// </summary>
        public static readonly XNamespace NsFdt = "x-schema:FDTDataTypesSchema.xml";

        /// <summary>
        /// The DTM protocols namespace.
        /// </summary>
        public static readonly XNamespace NsPrt = "x-schema:DTMProtocolsSchema.xml";
    }
}
