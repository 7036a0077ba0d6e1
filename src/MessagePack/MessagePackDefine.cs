/*
 * Core contracts: resolvers hand out a formatter per type, and receivers get calls before
 * serializing and after deserializing.
 */
namespace MessagePack
{
    public interface IFormatterResolver
    {
        MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>();
    }

    public interface IMessagePackSerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }

    public static class ReservedMessagePackExtensionTypeCode
    {
        /// <summary>
        /// -1 is the MessagePack timestamp extension type.
        /// </summary>
        public const sbyte DateTime = -1;
    }
}
