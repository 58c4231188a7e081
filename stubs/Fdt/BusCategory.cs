// Stand-in for BusCategory of the FDT Common Components' data types, which no registry serves.
using System;

namespace Fdt
{
    /// <summary>
    /// A bus category (protocol) that a DTM requires or supports.
    /// </summary>
    public class BusCategory
    {
        /// <summary>
        /// How a DTM communicates over the bus category.
        /// </summary>
        public enum CategoryType
        {
            /// <summary>The DTM requires the protocol.</summary>
            Required,

            /// <summary>The DTM supports the protocol.</summary>
            Supported
        }

        /// <summary>
        /// Creates a bus category.
        /// </summary>
        /// <param name="protocolId">The protocol ID.</param>
        /// <param name="protocolName">The protocol name, or null.</param>
        /// <param name="communicationType">The communication type.</param>
        public BusCategory(Guid protocolId, string protocolName, CategoryType communicationType)
        {
            ProtocolId = protocolId;
            ProtocolName = protocolName;
            CommunicationType = communicationType;
        }

        /// <summary>
        /// Get the protocol ID.
        /// </summary>
        public Guid ProtocolId { get; }

        /// <summary>
        /// Get the protocol name, or null.
        /// </summary>
        public string ProtocolName { get; }

        /// <summary>
        /// Get the communication type.
        /// </summary>
        public CategoryType CommunicationType { get; }
    }
}
