// Stand-in for FdtList<T> of the FDT Common Components' data types, which no registry serves.
using System.Collections.Generic;

namespace Fdt
{
    /// <summary>
    /// A list of FDT data type objects.
    /// </summary>
    /// <typeparam name="T">The element type.</typeparam>
    public class FdtList<T> : List<T>
    {
    }
}
