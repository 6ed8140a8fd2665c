/*
 * Stores an enum value as its name in an attribute.
 */
using System;

namespace Belrelio.Serialization
{
    public class EnumSerializer : TypeSerializer
    {
        public EnumSerializer(Type enumType)
        {
            this.enumType = enumType;
        }


        private Type enumType;
        /// <summary>
        /// Тип перечисления
        /// </summary>
        public Type EnumType
        {
            get
            {
                return this.enumType;
            }
        }

        public override object FromAttribute(string value, ISerializationContext context)
        {
            // Parsing ignores case, so left and Left give the same member; numeric strings are
            // accepted too.
            return Enum.Parse(this.EnumType, value, true);
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            // Gives the member name, comma-separated names for combined flags, or the number when
            // no name matches.
            return value.ToString();
        }

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return true;
        }
    }
}
