using FullSerializer;
using UnityEngine;

namespace solrezo
{
    /// <summary>
    /// Reads a JSON text asset into a data model with FullSerializer.
    /// </summary>
    public static class FileUtils
    {
        public static T LoadJsonFileWithtextAsset<T>(fsSerializer serializer, TextAsset textAsset)
        {
            fsData data = fsJsonParser.Parse(textAsset.text);
            object deserialized = null;
            serializer.TryDeserialize(data, typeof(T), ref deserialized).AssertSuccessWithoutWarnings();
            return (T)deserialized;
        }

        /// <summary>
        /// For example "BlackMarket" reads Resources/BlackMarket.json.
        /// </summary>
        public static T LoadJsonFile<T>(fsSerializer serializer, string path)
        {
            return LoadJsonFileWithtextAsset<T>(serializer, Resources.Load<TextAsset>(path));
        }
    }
}
