// Stand-in for the Tekla Structures host's internal filter file generator: writes a filter
// expression to a filter file, the path given without its extension (".VObjGrp" for a view
// filter). The file holds the expression as plain text, one item a line (see
// BinaryFilterExpressionCollection.ToString); the folder must exist, as in the host.
using System.IO;
using Tekla.Structures.Filtering;

namespace Tekla.Structures.TeklaStructuresInternal.Filtering
{
    public static class FilterExpressionGeneratorFactory
    {
        public static FilterExpressionGenerator CreateGenerator()
        {
            return new FilterExpressionGenerator();
        }
    }

    public class FilterExpressionGenerator
    {
        public void Generate(FilterExpression expression, FilterExpressionFileType type, string path)
        {
            File.WriteAllText(path + ".VObjGrp", expression.ToString());
        }
    }
}
