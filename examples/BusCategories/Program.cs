using System;
using System.IO;
using Fdt;
using Fdt.Transformers;
using Welbetor.Transformer;

namespace BusCategories
{
    /// <summary>
    /// Reads a DTMProtocols XML file, prints its bus categories, then the document written back from them.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Entry point: the one argument is the path of a DTMProtocols XML file.
        /// </summary>
        public static int Main(string[] args)
        {
            // Only FdtXmlTransformationException is caught below, so a missing argument or an
            // unreadable file still ends the program with an unhandled exception.
            FABasicDtmProtocolsSchemaTransformer transformer = new FABasicDtmProtocolsSchemaTransformer();
            try
            {
                FdtList<BusCategory> busCategories = transformer.CreateBusCategoriesFromXml(File.ReadAllText(args[0]));
                foreach (BusCategory busCategory in busCategories)
                {
                    Console.WriteLine("{0} {1} {2}", busCategory.CommunicationType, busCategory.ProtocolId, busCategory.ProtocolName);
                }

                // The categories just read are written back, so the output shows what survives one
                // read and write.
                Console.WriteLine(transformer.CreateBasicDtmProtocolsXml(busCategories));
                return 0;
            }
            catch (FdtXmlTransformationException e)
            {
                Console.Error.WriteLine(e.Message);
                // Exit code 1 means the document could not be transformed; the message goes to
                // standard error, not standard output.
                return 1;
            }
        }
    }
}
