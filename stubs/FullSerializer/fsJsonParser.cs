// Stand-in for FullSerializer's FullSerializer.fsJsonParser (not rebuilt): parses JSON text with Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
    /// <summary>
    /// Turns JSON text into fsData; bad JSON throws.
    /// </summary>
    public static class fsJsonParser
    {
        public static fsData Parse(string input)
        {
            return new fsData(JToken.Parse(input));
        }
    }
}
