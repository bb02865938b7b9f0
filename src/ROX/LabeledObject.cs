using System;
using System.Xml.Serialization;

namespace ROX
{
    /// <summary>
    /// A ROX object that is written once per session under a label; every other use of it in the order is a
    /// reference to that label.
    /// </summary>
    [Serializable]
    public abstract class LabeledObject
    {
        /// <summary>The label under which the object is written in the session.</summary>
        [XmlAttribute]
        public string Label { get; set; }

        /// <summary>The label of the object this one stands for; set on a reference, null on the object itself.</summary>
        [XmlAttribute]
        public string Reference { get; set; }

        /// <summary>The shopping cart object made from (or loaded into) this ROX object; not written.</summary>
        [XmlIgnore]
        public object RetailObject { get; set; }
    }

    /// <summary>
    /// A labeled ROX object of kind <typeparamref name="T"/>: a reference resolves to the object written under its label.
    /// </summary>
    [Serializable]
    public abstract class LabeledObject<T> : LabeledObject where T : LabeledObject<T>
    {
        /// <summary>
        /// The object this one stands for: itself when it is no reference, else the object of the session written
        /// under its <see cref="LabeledObject.Reference"/>.
        /// </summary>
        public T Resolve(SessionData sessionData)
        {
            if (Reference == null)
            {
                return (T)this;
            }
            T found = sessionData.ListOf<T>()[Reference];
            if (found == null)
            {
                throw new Velneto.RetailPlatform.ShoppingCart.Conversion.ROXFormatException("ROX." + typeof(T).Name, "the object labeled \"" + Reference + "\"");
            }
            return found;
        }
    }
}
