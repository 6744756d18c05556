using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PRILEDOR.Utils.Converters
{
    /// <summary>
    /// Lets the binary formatter create only simple values (numbers, text, dates) and arrays and
    /// lists of them: any other type named in the data is refused.
    /// </summary>
    internal class AllowedTypesBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (!IsAllowed(type))
                throw new SerializationException("Tipo no permitido al deserializar: " + typeName);
            return type;
        }

        static bool IsAllowed(Type type)
        {
            if (type == null)
                return false;
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsAllowed(type.GetGenericArguments()[0]);
            return type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }
    }
}
