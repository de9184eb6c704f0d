// Stand-in for the NBear library's EntitySerializer, which no package registry serves:
// only the members this project calls, handing the JSON work to the framework's JavaScriptSerializer.
using System.Web.Script.Serialization;

namespace NBear.Common
{
    public enum EntitySerializeType
    {
        Json
    }

    public class EntitySerializer
    {
        public EntitySerializer(EntitySerializeType type)
        {
        }

        public string SerializeArray<T>(T[] array)
        {
            return new JavaScriptSerializer().Serialize(array);
        }
    }
}
