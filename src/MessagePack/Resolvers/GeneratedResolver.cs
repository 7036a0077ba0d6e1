/*
 * Builds once, by reflection over its own assembly, a map from each formatted type to the class
 * implementing IMessagePackFormatter of it, and keeps one formatter instance per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MessagePack.Formatters;

namespace MessagePack.Resolvers
{
    /// <summary>
    /// The generated formatters of this assembly (namespace MessagePack.Formatters), found by the
    /// type they format; a type without one gets null, so the next resolver is asked.
    /// </summary>
    public class GeneratedResolver : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new GeneratedResolver();

        /// <summary>
        /// Counts concrete, non-generic classes in MessagePack.Formatters or any namespace under
        /// it; a class formatting several types gives one entry each, and when two classes format
        /// one type, the first met keeps it.
        /// </summary>
        private static readonly Dictionary<Type, Type> formatters = typeof(GeneratedResolver).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && t.Namespace != null && t.Namespace.StartsWith("MessagePack.Formatters"))
            .SelectMany(t => t.GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMessagePackFormatter<>))
                .Select(i => new KeyValuePair<Type, Type>(i.GetGenericArguments()[0], t)))
            .GroupBy(p => p.Key)
            .ToDictionary(g => g.Key, g => g.First().Value);

        GeneratedResolver()
        {
        }

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.formatter;
        }

        static class FormatterCache<T>
        {
            public static readonly IMessagePackFormatter<T> formatter;

            /// <summary>
            /// Runs once per T on first use, so each type's formatter is created once and then
            /// shared; a type missing from the map leaves formatter null.
            /// </summary>
            static FormatterCache()
            {
                Type formatterType;
                if (formatters.TryGetValue(typeof(T), out formatterType))
                {
                    formatter = (IMessagePackFormatter<T>)Activator.CreateInstance(formatterType);
                }
            }
        }
    }
}
