using System;
using System.Web.Script.Serialization;



namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Used to help serialization of some types into JSON.
    /// </summary>
    public class JsTypeResolver : JavaScriptTypeResolver
    {
        /// <summary>
        /// Resolves a type id to a full type name and assembly.
        /// </summary>
        /// <param name="id">A type name to resolve to a type.</param>
        /// <returns>Returns the type resolved See <see cref="T:System.Type"></see>.</returns>
        public override Type ResolveType(string id)
        {
            // Type ids are never turned back into types here; deserialization through this
            // resolver always yields null.
            return null;
        }

        /// <summary>
        /// Resolves a type to a type id string for serialization into JSON.
        /// </summary>
        /// <param name="type">A type to resolve.</param>
        /// <returns>Returns a serializable string based on the type.</returns>
        public override string ResolveTypeId(Type type)
        {
            // Nullable numeric, date and boolean types are checked by Type identity first, because
            // their FullName is the generic Nullable name and would not match any case in the
            // switch below.
            if (type == typeof(Nullable<sbyte>) || type == typeof(Nullable<short>) ||
                type == typeof(Nullable<int>) || type == typeof(Nullable<long>) ||
                type == typeof(Nullable<byte>) || type == typeof(Nullable<ushort>) ||
                type == typeof(Nullable<uint>) || type == typeof(Nullable<ulong>) ||
                type == typeof(Nullable<float>) || type == typeof(Nullable<double>) ||
                type == typeof(Nullable<decimal>))
            {
                return "number";
            }
            else if (type == typeof(Nullable<DateTime>))
            {
                return "date";
            }
            else if (type == typeof(Nullable<bool>))
            {
                return "boolean";
            }

            // Matching is by FullName, so only these exact framework types map to number, boolean
            // or date; enums, Char, Guid and every other type fall through to "string".
            switch (type.FullName)
            {
                case "System.SByte":
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                case "System.Byte":
                case "System.UInt16":
                case "System.UInt32":
                case "System.UInt64":
                case "System.Single":
                case "System.Double":
                case "System.Decimal":
                    return "number";

                case "System.Boolean":
                    return "boolean";

                case "System.DateTime":
                    return "date";
            }

            // Anything not matched above, including reference types, is reported to the script as
            // a string column.
            return "string";
        }
    }
}
