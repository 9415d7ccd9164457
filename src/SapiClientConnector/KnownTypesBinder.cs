/*
 * Checks each type that Json.NET resolves from a type name. The base binder loads the type, then
 * IsKnown accepts Norvivia types, primitives, enums and a few value types. It also recurses
 * through array elements and generic arguments. A refused type throws JsonSerializationException
 * out of the deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Norvivia.C4.SapiClientConnector
{
    /// <summary>
    /// Binds the type names that TypeNameHandling reads only to this product's own types, plain
    /// values, and arrays, lists or dictionaries of those; any other name is refused.
    /// </summary>
    internal class KnownTypesBinder : DefaultSerializationBinder
    {
        private static readonly HashSet<Type> _genericTypes = new HashSet<Type> { typeof(List<>), typeof(Dictionary<,>), typeof(Nullable<>) };
        private static readonly HashSet<Type> _valueTypes = new HashSet<Type> { typeof(string), typeof(decimal), typeof(Guid), typeof(DateTime), typeof(TimeSpan) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = base.BindToType(assemblyName, typeName);
            if (!IsKnown(type))
                throw new JsonSerializationException($"Type '{typeName}' is not a known type.");
            return type;
        }

        private static bool IsKnown(Type type)
        {
            if (type.IsArray)
                return IsKnown(type.GetElementType());
            // For example, List<Dictionary<string, Guid>> passes: both generic definitions are
            // listed, and string and Guid are known values. List<object> fails on object.
            if (type.IsGenericType)
                return (IsOwn(type) || _genericTypes.Contains(type.GetGenericTypeDefinition())) && type.GetGenericArguments().All(IsKnown);
            return IsOwn(type) || type.IsPrimitive || type.IsEnum || _valueTypes.Contains(type);
        }

        private static bool IsOwn(Type type)
        {
            // Any assembly whose name begins with "Norvivia." counts as the product's own.
            return type.Assembly.GetName().Name.StartsWith("Norvivia.");
        }
    }
}
