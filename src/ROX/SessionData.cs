using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ROX
{
    /// <summary>
    /// The session part of a ROX (retail order XML) order, shared by the objects of one conversion: the session
    /// itself and, for each kind of labeled object, the objects written (or loaded) so far, by label.
    /// </summary>
    [Serializable]
    public partial class SessionData
    {
        private readonly Dictionary<Type, ILabeledObjectList> mLists = new Dictionary<Type, ILabeledObjectList>();

        /// <summary>A new session with nothing in it.</summary>
        public static SessionData Empty
        {
            get { return new SessionData(); }
        }

        /// <summary>The session the converted objects are written into.</summary>
        public Session Session { get; set; } = new Session();

        /// <summary>What the program is asked to do with the objects it loads or converts.</summary>
        public List<Instruction> Instructions { get; set; } = new List<Instruction>();

        /// <summary>The labeled objects of kind <typeparamref name="T"/> written or loaded so far.</summary>
        public LabeledObjectList<T> ListOf<T>() where T : LabeledObject
        {
            return (LabeledObjectList<T>)ListOf(typeof(T));
        }

        private ILabeledObjectList ListOf(Type kind)
        {
            ILabeledObjectList list;
            if (!mLists.TryGetValue(kind, out list))
            {
                list = (ILabeledObjectList)Activator.CreateInstance(typeof(LabeledObjectList<>).MakeGenericType(kind));
                mLists.Add(kind, list);
            }
            return list;
        }

        /// <summary>
        /// Files every labeled object (not a reference) of the ROX object graph of <paramref name="root"/> under its kind,
        /// once, so that references to it resolve: a loaded session writes each object in full where it first appears.
        /// </summary>
        internal void AddLoaded(object root)
        {
            AddLoaded(root, new HashSet<object>(ReferenceEqualityComparer.Instance));
        }

        private void AddLoaded(object item, HashSet<object> seen)
        {
            if (item == null || !seen.Add(item))
            {
                return;
            }
            Array array = item as Array;
            if (array != null)
            {
                foreach (object element in array)
                {
                    AddLoaded(element, seen);
                }
                return;
            }
            LabeledObject labeled = item as LabeledObject;
            if (labeled != null && labeled.Label != null && labeled.Reference == null)
            {
                ILabeledObjectList list = ListOf(item.GetType());
                if (!list.Contains(item))
                {
                    list.AddObject(item);
                }
            }
            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = property.PropertyType.IsArray ? property.PropertyType.GetElementType() : property.PropertyType;
                if (type.Namespace == "ROX" && type.IsClass && property.GetIndexParameters().Length == 0)
                {
                    AddLoaded(property.GetValue(item, null), seen);
                }
            }
        }

        private sealed class ReferenceEqualityComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        /// <summary>The text box margins written so far.</summary>
        public LabeledObjectList<TextBoxMargin> TextBoxMargins
        {
            get { return ListOf<TextBoxMargin>(); }
        }

        /// <summary>The text box backgrounds written so far.</summary>
        public LabeledObjectList<TextBoxBackground> TextBoxBackgrounds
        {
            get { return ListOf<TextBoxBackground>(); }
        }

        /// <summary>The text box perimeters written so far.</summary>
        public LabeledObjectList<TextBoxPerimeter> TextBoxPerimeters
        {
            get { return ListOf<TextBoxPerimeter>(); }
        }

        /// <summary>The artifacts written so far.</summary>
        public LabeledObjectList<Artifact> Artifacts
        {
            get { return ListOf<Artifact>(); }
        }

        /// <summary>The attribute lists written so far.</summary>
        public LabeledObjectList<AttributeList> AttributeLists
        {
            get { return ListOf<AttributeList>(); }
        }

        /// <summary>The content backgrounds written so far.</summary>
        public LabeledObjectList<ContentBackground> ContentBackgrounds
        {
            get { return ListOf<ContentBackground>(); }
        }

        /// <summary>The calendars written so far.</summary>
        public LabeledObjectList<Calendar> Calendars
        {
            get { return ListOf<Calendar>(); }
        }

        /// <summary>The charges written so far.</summary>
        public LabeledObjectList<Charge> Charges
        {
            get { return ListOf<Charge>(); }
        }

        /// <summary>The image edits written so far.</summary>
        public LabeledObjectList<ImageEdits> ImageEdits
        {
            get { return ListOf<ImageEdits>(); }
        }

        /// <summary>The input media written so far.</summary>
        public LabeledObjectList<InputMedia> InputMedia
        {
            get { return ListOf<InputMedia>(); }
        }

        /// <summary>The licensed contents written so far.</summary>
        public LabeledObjectList<LicensedContent> LicensedContents
        {
            get { return ListOf<LicensedContent>(); }
        }

        /// <summary>The modifier sets written so far.</summary>
        public LabeledObjectList<ModifierSet> ModifierSets
        {
            get { return ListOf<ModifierSet>(); }
        }

        /// <summary>The photo books written so far.</summary>
        public LabeledObjectList<PhotoBook> PhotoBooks
        {
            get { return ListOf<PhotoBook>(); }
        }

        /// <summary>The product edits written so far.</summary>
        public LabeledObjectList<ProductEdits> ProductEdits
        {
            get { return ListOf<ProductEdits>(); }
        }

        /// <summary>The products written so far.</summary>
        public LabeledObjectList<Product> Products
        {
            get { return ListOf<Product>(); }
        }

        /// <summary>The sources written so far.</summary>
        public LabeledObjectList<Source> Sources
        {
            get { return ListOf<Source>(); }
        }

        /// <summary>The subsampled images written so far.</summary>
        public LabeledObjectList<SubsampledImage> SubsampledImages
        {
            get { return ListOf<SubsampledImage>(); }
        }

        /// <summary>The traits written so far.</summary>
        public LabeledObjectList<Trait> Traits
        {
            get { return ListOf<Trait>(); }
        }

        /// <summary>The user supplied texts written so far.</summary>
        public LabeledObjectList<UserSuppliedText> UserSuppliedTexts
        {
            get { return ListOf<UserSuppliedText>(); }
        }
    }
}
