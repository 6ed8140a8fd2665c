using System;
using System.Xml;

namespace Belrelio.Serialization
{
    /// <summary>
    /// Базовый класс для сериализации типов данных (классов и структур)
    /// </summary>
    public abstract class TypeSerializer
    {
        //имя атрибута описания типа
        internal const string typeAttributeName = "type";
        //имя атрибута идентификатора объекта, для сшивки
        internal const string idAttributeName = "id";
        //имя атрибута ссылки на объект
        internal const string refAttributeName = "ref";

        public virtual void Serialize(object target, XmlWriter writer, string tag, ISerializationContext context)
        {
            throw new NotImplementedException();
        }

        public virtual void Deserialize(ref object target, XmlReader reader, Type type, ISerializationContext context)
        {
            throw new NotImplementedException();
        }

        public virtual string ToAttribute(object value, ISerializationContext context)
        {
            throw new NotImplementedException();
        }

        public virtual object FromAttribute(string value, ISerializationContext context)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// True means the value is written as a single attribute string, not a child element.
        /// </summary>
        public virtual bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            throw new NotImplementedException();
        }
    }
}
