// Stand-in for FullSerializer's FullSerializer.fsSerializer (not rebuilt): hands on to Newtonsoft.Json 13 (public fields and properties; enums by name or number).
using System;
using Newtonsoft.Json;

namespace FullSerializer
{
    /// <summary>
    /// Converts fsData to objects.
    /// </summary>
    public class fsSerializer
    {
        private readonly JsonSerializer json = JsonSerializer.Create(new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace
        });

        public fsResult TryDeserialize(fsData data, Type storageType, ref object result)
        {
            try
            {
                result = data.Token.ToObject(storageType, json);
                return fsResult.Success;
            }
            catch (JsonException e)
            {
                return fsResult.Fail(e.Message);
            }
        }
    }
}
