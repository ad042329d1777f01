// Stand-in for FullSerializer's FullSerializer.fsData (not rebuilt): wraps a Newtonsoft.Json token.
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
    /// <summary>
    /// A parsed JSON value.
    /// </summary>
    public sealed class fsData
    {
        internal readonly JToken Token;

        internal fsData(JToken token)
        {
            Token = token;
        }
    }
}
