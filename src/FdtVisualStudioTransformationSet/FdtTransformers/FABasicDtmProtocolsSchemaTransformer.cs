/*
 * Converts a list of bus categories to an FDT XML string and back. On the write side,
 * BuildBusCategoriesXmlFromDataType builds a BusCategories element, and CreateBasicDtmProtocolsXml
 * wraps it in an FDT root element. On the read side, GetRootFromXml parses the XML and checks its
 * namespace. CreateBusCategoriesFromXml then takes the first BusCategories element it finds and
 * hands it to CreateBusCategoriesFromBusCategoriesXml. That method scans the BusCategory entries
 * twice: the first pass collects required protocols, the second collects supported ones, so every
 * required entry comes before every supported entry in the result.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Fdt.Transformers;
using Fdt;

namespace Welbetor.Transformer
{
    #region FABasicDtmProtocolsSchemaTransformer

    /// <summary>
    /// Transformer class that can convert Protocol objects to XML and back.
    /// </summary>
    public class FABasicDtmProtocolsSchemaTransformer : FdtSchemaTransformer<DtmTypeTransformer>
    {
        #region private

        /// <summary>
        /// Returns null for a null or empty list, so the caller can tell when there was nothing to
        /// write. Each category becomes one BusCategory element with a single
        /// CommunicationTypeEntry child.
        /// </summary>
        private XElement BuildBusCategoriesXmlFromDataType(FdtList<BusCategory> busCategories)
        {
            XElement busCategoriesXml = null;

            if (busCategories != null && busCategories.Count > 0)
            {
                busCategoriesXml = new XElement(Fdt121Schema.NsFdt + "BusCategories");
                foreach (BusCategory busCategory in busCategories)
                {
                    XElement result = new XElement(Fdt121Schema.NsFdt + "BusCategory",
            new XAttribute("busCategory", busCategory.ProtocolId),
            new XElement(Fdt121Schema.NsFdt + "CommunicationTypeEntry",
             new XAttribute("communicationType", busCategory.CommunicationType.ToString().ToLower())));
                    // The name attribute is written only when a name exists; on read, a missing
                    // name becomes "Unknown".
                    if (busCategory.ProtocolName != null)
                    {
                        result.Add(new XAttribute("busCategoryName", busCategory.ProtocolName));
                    }
                    busCategoriesXml.Add(result);
                }
            }

            return busCategoriesXml;
        }

        #endregion

        #region public

        #region write

        /// <summary>
        /// Creates a xml document for DTM protocols.
        /// </summary>
        /// <param name="busCategories">The input bus categories.</param>
        /// <returns>Xml document as a string.</returns>
        public string CreateBasicDtmProtocolsXml(FdtList<BusCategory> busCategories)
        {
            XElement busCategoriesXml = BuildBusCategoriesXmlFromDataType(busCategories);
            // A null or empty input list makes the builder return null, which is reported here as
            // an exception.
            if (busCategoriesXml == null || !busCategoriesXml.HasElements)
            {
                throw new FdtXmlTransformationException("Bus categories cannot be empty.");
            }

            XElement rootElement;

            // Doc. Start.
            rootElement = new XElement(Fdt121Schema.NsPrt + "FDT",
                // Add name space declarations
                new XAttribute(XNamespace.Xmlns + "fdt", Fdt121Schema.NsFdt.ToString()),
                busCategoriesXml
            );

            // Doc. End. Implicitly performed.
            return rootElement.ToString();
        }

        #endregion

        #region read

        /// <summary>
        /// Create bus categories from a bus categories xml document.
        /// </summary>
        /// <param name="xmlDocument">The bus categories.</param>
        public FdtList<BusCategory> CreateBusCategoriesFromXml(string xmlDocument)
        {
            XElement root = GetRootFromXml(xmlDocument);
            // Descendants searches the whole tree, so BusCategories may sit at any depth. If it is
            // absent, FirstOrDefault yields null and the called method throws.
            return CreateBusCategoriesFromBusCategoriesXml(root.Descendants(Fdt121Schema.NsFdt + "BusCategories").FirstOrDefault());
        }

        /// <summary>
        /// Get the supported protocol ID.
        /// </summary>
        public override Guid[] ProtocolId
        {
            // A new single-element array is created on each access.
            get { return new Guid[] { Guid.Empty }; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Get the root from an xml document.
        /// </summary>
        /// <param name="xml">The xml document.</param>
        /// <returns>Xml element.</returns>
        internal static XElement GetRootFromXml(string xml)
        {
            // Null or empty input, a parse failure and a missing root all raise the same
            // exception; the parse error is kept as the inner exception.
            if (string.IsNullOrEmpty(xml))
            {
                throw new FdtXmlTransformationException("XML does not comply with DTMProtocolsSchema definition.");
            }
            XElement root = null;

            try
            {
                root = XDocument.Parse(xml).Root;
            }
            catch (Exception e)
            {
                throw new FdtXmlTransformationException("XML does not comply with DTMProtocolsSchema definition.", e);
            }

            if (root == null)
            {
                throw new FdtXmlTransformationException("XML does not comply with DTMProtocolsSchema definition.");
            }

            // The root may use either of the two schema namespaces; any other namespace is
            // rejected.
            if (root.Name.Namespace != Fdt121Schema.NsPrt && root.Name.Namespace != Fdt121Schema.NsFdt)
            {
                throw new FdtXmlTransformationException(string.Format("Invalid document name space '{0}'.", root.Name.NamespaceName));
            }

            return root;
        }

        /// <summary>
        /// Creates the Bus Categories from xml.
        /// </summary>
        /// <param name="busCategories">The xml element.</param>
        /// <returns>Bus Categories.</returns>
        internal static FdtList<BusCategory> CreateBusCategoriesFromBusCategoriesXml(XElement busCategories)
        {
            FdtList<BusCategory> busCategoryList = new FdtList<BusCategory>();

            if (busCategories == null)
            {
                throw new FdtXmlTransformationException(
                        "The expected element 'BusCategories' could not be found in the provided xml document.");
            }

            //First pass process required protocols
            foreach (XElement c in busCategories.Elements())
            {
                if (c.Name.LocalName == "BusCategory")
                {
                    // The id is read before classification, so each BusCategory's id goes through
                    // the checked helpers in both passes, whatever its communication type.
                    Guid id = CreateGuidWithCheck(GetAttributeWithCheck(c, "busCategory").Value);
                    // An entry with no CommunicationTypeEntry children counts as required. For
                    // example, a BusCategory with only a busCategory attribute is added as
                    // Required under the name "Unknown".
                    if (isRequiredProtocol(c) || c.Elements(Fdt121Schema.NsFdt + "CommunicationTypeEntry").Count() == 0)
                    {
                        string busCategoryName = "Unknown";
                        if (c.Attribute("busCategoryName") != null)
                        {
                            busCategoryName = c.Attribute("busCategoryName").Value;
                        }

                        busCategoryList.Add(new BusCategory(id, busCategoryName, BusCategory.CategoryType.Required));
                    }
                }
            }

            //Second pass process supported protocols
            foreach (XElement c in busCategories.Elements())
            {
                if (c.Name.LocalName == "BusCategory")
                {
                    Guid id = CreateGuidWithCheck(GetAttributeWithCheck(c, "busCategory").Value);
                    // An entry whose CommunicationTypeEntry elements include both "required" and
                    // "supported" passes both checks and is added twice, once under each type.
                    if (isSupportedProtocol(c))
                    {
                        string busCategoryName = "Unknown";
                        if (c.Attribute("busCategoryName") != null)
                        {
                            busCategoryName = c.Attribute("busCategoryName").Value;
                        }

                        busCategoryList.Add(new BusCategory(id, busCategoryName, BusCategory.CategoryType.Supported));
                    }
                }
            }

            // This is also reached when BusCategories exists but none of its entries qualify, for
            // example when every entry holds an unrecognised communicationType value.
            if (busCategoryList.Count == 0)
            {
                throw new FdtXmlTransformationException(
                        "The expected element 'BusCategories' could not be found in the provided xml document.");
            }

            return busCategoryList;
        }

        /// <summary>
        /// Entries are checked in document order, and the first one with value "required" returns
        /// true. An entry that lacks the attribute ends the scan with false, so entries after it
        /// are ignored. For example, [supported, required] gives true, while [no attribute,
        /// required] gives false.
        /// </summary>
        private static bool isRequiredProtocol(XElement busCat)
        {
            foreach (XElement ct in busCat.Elements(Fdt121Schema.NsFdt + "CommunicationTypeEntry"))
            {
                if (ct.Attribute("communicationType") != null)
                {
                    if (ct.Attribute("communicationType").Value == "required") return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Follows the same scan rules as isRequiredProtocol, but matches the value "supported".
        /// </summary>
        private static bool isSupportedProtocol(XElement busCat)
        {
            foreach (XElement ct in busCat.Elements(Fdt121Schema.NsFdt + "CommunicationTypeEntry"))
            {
                if (ct.Attribute("communicationType") != null)
                {
                    if (ct.Attribute("communicationType").Value == "supported") return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
    }

    #endregion
}
