/*
 * Declares a pair of methods that turn an object into a JSON string and back.
 */
namespace BestHTTP
{
    public interface IJSONSerializable
    {
        string SerializeToJSON();
        void DeserializeFromJSON(string JSON);
    }
}
