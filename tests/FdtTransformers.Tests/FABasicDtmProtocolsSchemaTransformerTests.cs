/*
 * Tests a transformer that converts an FdtList<BusCategory> to DTMProtocols XML and back. Small
 * helpers build input documents from fragments and flatten lists into strings, so a whole sequence
 * can be checked with one Assert.Equal. The write tests check element names and attributes. The
 * read tests check order, default values and a round trip. The theory expects bad input to throw
 * FdtXmlTransformationException with a message containing a given fragment.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Fdt;
using Fdt.Transformers;
using Xunit;

namespace Welbetor.Transformer.Tests
{
    public class FABasicDtmProtocolsSchemaTransformerTests
    {
        private const string Profibus = "036d1498-387b-11d4-86e1-00e0987270b9";
        private const string Hart = "036d1499-387b-11d4-86e1-00e0987270b9";

        private readonly FABasicDtmProtocolsSchemaTransformer transformer = new FABasicDtmProtocolsSchemaTransformer();

        private static string Document(string busCategories)
        {
            // The root's default namespace is Fdt121Schema.NsPrt and the fdt prefix maps to NsFdt,
            // so BusCategories and everything inside it use the data types namespace.
            return "<FDT xmlns=\"x-schema:DTMProtocolsSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">"
                + "<fdt:BusCategories>" + busCategories + "</fdt:BusCategories></FDT>";
        }

        private static string Category(string attributes, params string[] communicationTypes)
        {
            // Writes one CommunicationTypeEntry per given type. With no types the category has no
            // entries.
            return "<fdt:BusCategory " + attributes + ">"
                + string.Concat(communicationTypes.Select(t => "<fdt:CommunicationTypeEntry communicationType=\"" + t + "\"/>"))
                + "</fdt:BusCategory>";
        }

        private static string[] Describe(FdtList<BusCategory> list)
        {
            // A null ProtocolName adds nothing to the string, so the line ends in a space, for
            // example "Supported " + id + " ".
            return list.Select(c => c.CommunicationType + " " + c.ProtocolId + " " + c.ProtocolName).ToArray();
        }

        private static FdtList<BusCategory> TwoCategories(string name)
        {
            return new FdtList<BusCategory>
            {
                new BusCategory(new Guid(Hart), "HART", BusCategory.CategoryType.Required),
                new BusCategory(new Guid(Profibus), name, BusCategory.CategoryType.Supported)
            };
        }

        [Fact]
        public void WriteCreatesDtmProtocolsDocument()
        {
            XElement root = XElement.Parse(transformer.CreateBasicDtmProtocolsXml(TwoCategories(null)));

            Assert.Equal(Fdt121Schema.NsPrt + "FDT", root.Name);
            // The (string) cast turns a missing busCategoryName attribute into null. The two
            // spaces after Profibus therefore expect that a null name writes no attribute. The
            // communication type is expected in lower case.
            Assert.Equal(
                new[] { Hart + " HART required", Profibus + "  supported" },
                root.Elements(Fdt121Schema.NsFdt + "BusCategories").Single().Elements(Fdt121Schema.NsFdt + "BusCategory").Select(c =>
                    c.Attribute("busCategory").Value + " " + (string)c.Attribute("busCategoryName") + " "
                    + c.Elements(Fdt121Schema.NsFdt + "CommunicationTypeEntry").Single().Attribute("communicationType").Value));
        }

        [Fact]
        public void ReadListsRequiredBeforeSupported()
        {
            string xml = Document(Category("busCategory=\"" + Profibus + "\" busCategoryName=\"Profibus\"", "supported")
                + Category("busCategory=\"" + Hart + "\"", "required")
                + Category("busCategory=\"" + Guid.Empty + "\" busCategoryName=\"Any\"")
                + Category("busCategory=\"" + Profibus + "\" busCategoryName=\"PA\"", "supported", "required"));

            // All Required entries are expected first, then all Supported, each group in document
            // order. The PA category has two entries and appears once in each group. A category
            // with no name is expected to read as "Unknown", and one with no entries as Required.
            Assert.Equal(
                new[] { "Required " + Hart + " Unknown", "Required " + Guid.Empty + " Any", "Required " + Profibus + " PA",
                    "Supported " + Profibus + " Profibus", "Supported " + Profibus + " PA" },
                Describe(transformer.CreateBusCategoriesFromXml(xml)));
        }

        [Fact]
        public void ReadTakesBackWhatWriteCreates()
        {
            FdtList<BusCategory> list = TwoCategories("Profibus");

            // Both names are non-null and Required comes before Supported, so the list read back
            // should describe exactly the same.
            Assert.Equal(Describe(list), Describe(transformer.CreateBusCategoriesFromXml(transformer.CreateBasicDtmProtocolsXml(list))));
        }

        [Theory]
        [InlineData("", "DTMProtocolsSchema")]
        [InlineData("<FDT><fdt:BusCategories></FDT>", "DTMProtocolsSchema")]
        [InlineData("<FDT xmlns=\"x-schema:Other.xml\"/>", "Invalid document name space 'x-schema:Other.xml'")]
        [InlineData("<FDT xmlns=\"x-schema:DTMProtocolsSchema.xml\"/>", "'BusCategories' could not be found")]
        [InlineData("<fdt:BusCategory busCategory=\"" + Hart + "\"><fdt:CommunicationTypeEntry communicationType=\"other\"/></fdt:BusCategory>",
            "'BusCategories' could not be found")]
        [InlineData("<fdt:BusCategory busCategoryName=\"HART\"/>", "'busCategory'")]
        [InlineData("<fdt:BusCategory busCategory=\"HART\"/>", "'HART'")]
        public void ReadRejectsBadDocuments(string xml, string message)
        {
            // Fragments that start with "<fdt:" are wrapped by Document, so only the bus category
            // content is bad. Other inputs are parsed as they stand.
            xml = xml.StartsWith("<fdt:") ? Document(xml) : xml;

            Assert.Contains(message, Assert.Throws<FdtXmlTransformationException>(() => transformer.CreateBusCategoriesFromXml(xml)).Message);
        }

        [Fact]
        public void WriteRejectsEmptyList()
        {
            // An empty list is expected to throw instead of giving a document with no categories.
            Assert.Throws<FdtXmlTransformationException>(() => transformer.CreateBasicDtmProtocolsXml(new FdtList<BusCategory>()));
        }
    }
}
