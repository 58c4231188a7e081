namespace Fdt.Transformers
{
    /// <summary>
    /// Transformer type for DTM types, used as the type argument of FdtSchemaTransformer.
    /// </summary>
    public class DtmTypeTransformer
    {
    }
}
