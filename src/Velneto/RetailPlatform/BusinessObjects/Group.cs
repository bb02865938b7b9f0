/*
 * Maps one Group row of the Entity Framework DLXModel to an EntityObject, with scalar columns held
 * in private fields and ten relationships to ContentGrouping entities. Every scalar setter wraps
 * its write in ReportPropertyChanging and ReportPropertyChanged so the framework's change tracker
 * sees it. The navigation properties keep no state of their own: they read and attach collections
 * through the RelationshipManager that EntityObject supplies, each keyed by its own relationship
 * name. New instances come from the parameterless constructor or from CreateGroup, which fills all
 * non-nullable scalars in one call.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// IsReference = true makes DataContract serialization write each object once and refer back to
    /// it, so a Group and its ContentGroupings can point at each other without endless nesting.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName="DLXModel", Name="Group")]
    public class Group : EntityObject
    {
        #region Normal Properties
    
        /// <summary>
        /// Backing field for the entity key; only the Id setter writes it, and that setter skips
        /// the write when the value is unchanged.
        /// </summary>
        private Int32 _Id;
        
        /// <summary>
        /// Set to local time by the constructor, so it is never left at DateTime.MinValue unless a
        /// caller assigns that.
        /// </summary>
        private DateTime _CreatedAt;
        
        private Boolean _Active;
        
        /// <summary>
        /// Kept apart from _Active, so a group can be inactive without being removed and the two
        /// flags are never forced to agree.
        /// </summary>
        private Boolean _IsRemoved;
        
        /// <summary>
        /// Required string: the setter passes false for nullability, so a null assignment is
        /// rejected by StructuralObject.SetValidValue and never reaches this field.
        /// </summary>
        private String _Identifier;
        
        /// <summary>
        /// Plain integer with no range check in this class; negative or zero values are stored as
        /// given.
        /// </summary>
        private Int32 _Popularity;

        /// <summary>
        /// Used both by the framework when it materializes rows and by CreateGroup.
        /// </summary>
        public Group()
        {
            // Goes through the CreatedAt setter, so change notification fires while the object is
            // still detached; CreateGroup then overwrites this with its own argument.
            this.CreatedAt = DateTime.Now;
        }
        
        /// <summary>
        /// Create a new Group object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="createdAt">Initial value of the CreatedAt property.</param>
        /// <param name="active">Initial value of the Active property.</param>
        /// <param name="isRemoved">Initial value of the IsRemoved property.</param>
        /// <param name="identifier">Initial value of the Identifier property.</param>
        /// <param name="popularity">Initial value of the Popularity property.</param>
        public static Group CreateGroup(Int32 id, DateTime createdAt, Boolean active, Boolean isRemoved, String identifier, Int32 popularity)
        {
            // The constructor stamps CreatedAt first; the assignment two lines down replaces it,
            // so the result reflects only the caller's values.
            Group group = new Group();
            group.Id = id;
            group.CreatedAt = createdAt;
            group.Active = active;
            group.IsRemoved = isRemoved;
            group.Identifier = identifier;
            // RollOffDayOfYear is not set here and stays null, since it is the one nullable
            // scalar.
            group.Popularity = popularity;
            return group;
        }
        
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The guard matters for the key: assigning the same Id again sends no change
                // notification, whereas a changed key on an attached entity goes through the
                // change tracker. Unlike the other setters, nothing fires when the value is equal.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    // For an Int32, SetValidValue returns the value unchanged; the call keeps the
                    // same pattern as the nullable-checked properties.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
    
        /// <summary>
        /// There are no comments for Property CreatedAt in the schema.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public DateTime CreatedAt
        {
            get
            {
                return _CreatedAt;
            }
            set
            {
                // No equality check, so assigning the current value still raises both
                // notifications.
                ReportPropertyChanging("CreatedAt");
                _CreatedAt = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedAt");
            }
        }
    
        /// <summary>
        /// There are no comments for Property Active in the schema.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public Boolean Active
        {
            get
            {
                return _Active;
            }
            set
            {
                // Changing then changed must bracket the field write in this order; the tracker
                // records the property between the two calls.
                ReportPropertyChanging("Active");
                _Active = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Active");
            }
        }
    
        /// <summary>
        /// There are no comments for Property IsRemoved in the schema.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public Boolean IsRemoved
        {
            get
            {
                return _IsRemoved;
            }
            set
            {
                // The same unconditional notify-write-notify sequence as Active; the class does
                // not check IsRemoved against Active.
                ReportPropertyChanging("IsRemoved");
                _IsRemoved = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsRemoved");
            }
        }
    
        /// <summary>
        /// There are no comments for Property Identifier in the schema.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public String Identifier
        {
            get
            {
                return _Identifier;
            }
            set
            {
                ReportPropertyChanging("Identifier");
                // The false argument means not nullable: SetValidValue throws for null instead of
                // returning it, and the exception occurs after ReportPropertyChanging has already
                // fired. An empty string is accepted.
                _Identifier = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Identifier");
            }
        }
    
        /// <summary>
        /// There are no comments for Property Popularity in the schema.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public Int32 Popularity
        {
            get
            {
                return _Popularity;
            }
            set
            {
                // No bounds are enforced; any Int32 is stored.
                ReportPropertyChanging("Popularity");
                _Popularity = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Popularity");
            }
        }
    
        /// <summary>
        /// Declared apart from the other fields but follows the same backing-field pattern; null
        /// means no value, matching IsNullable=true below.
        /// </summary>
        private Nullable<Int32> _RollOffDayOfYear;

        /// <summary>
        /// There are no comments for Property RollOffDayOfYear in the schema.
        /// </summary>
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<Int32> RollOffDayOfYear
        {
            get
            {
                return _RollOffDayOfYear;
            }
            set
            {
                // The code does not limit the number to a day-of-year range, so values such as 0
                // or 400 are stored as given.
                ReportPropertyChanging("RollOffDayOfYear");
                _RollOffDayOfYear = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RollOffDayOfYear");
            }
        }
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// XmlIgnore and SoapIgnore keep this collection out of XML and SOAP serialization, while
        /// DataMember still includes it in DataContract serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup0", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group0ContentGroupings
        {
            get
            {
                // The RelationshipManager creates the collection on first request and returns the
                // same one later, so callers add and remove ContentGroupings through this object.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup0", "ContentGrouping");
            }
            set
            {
                // A null assignment is ignored and leaves the existing collection in place. A
                // non-null one is attached through InitializeRelatedCollection, which lets a
                // deserializer hand back a collection it built itself.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup0", "ContentGrouping", value);
                }
            }
        }
    
        /// <summary>
        /// Same shape as Group0ContentGroupings, but bound to relationship ContentGroupingGroup1;
        /// each numbered property is its own association, so a ContentGrouping linked here is
        /// separate from the others.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup1", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group1ContentGroupings
        {
            get
            {
                // The relationship name string must match the one in the attribute above and in
                // the setter, or reads and writes would reach different associations.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup1", "ContentGrouping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup1", "ContentGrouping", value);
                }
            }
        }
    
        /// <summary>
        /// Third association of the set, ContentGroupingGroup2; it has the same null-ignoring
        /// setter.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup2", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group2ContentGroupings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup2", "ContentGrouping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup2", "ContentGrouping", value);
                }
            }
        }
    
        /// <summary>
        /// Bound to ContentGroupingGroup3; the role name ContentGrouping is the same in all ten
        /// properties, and only the relationship name differs.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup3", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group3ContentGroupings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup3", "ContentGrouping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup3", "ContentGrouping", value);
                }
            }
        }
    
        /// <summary>
        /// Bound to ContentGroupingGroup4, with the same lazy getter and null-ignoring setter.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup4", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group4ContentGroupings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup4", "ContentGrouping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup4", "ContentGrouping", value);
                }
            }
        }
    
        /// <summary>
        /// Bound to ContentGroupingGroup5; membership here is independent of the other numbered
        /// collections.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup5", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group5ContentGroupings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup5", "ContentGrouping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup5", "ContentGrouping", value);
                }
            }
        }
    
        /// <summary>
        /// Bound to ContentGroupingGroup6; hidden from XML and SOAP like the rest.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup6", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group6ContentGroupings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup6", "ContentGrouping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup6", "ContentGrouping", value);
                }
            }
        }
    
        /// <summary>
        /// Bound to ContentGroupingGroup7.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup7", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group7ContentGroupings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup7", "ContentGrouping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup7", "ContentGrouping", value);
                }
            }
        }
    
        /// <summary>
        /// Bound to ContentGroupingGroup8.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup8", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group8ContentGroupings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup8", "ContentGrouping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup8", "ContentGrouping", value);
                }
            }
        }
    
        /// <summary>
        /// Last of the ten, bound to ContentGroupingGroup9; adding another such association would
        /// repeat this block with a new relationship name in all three places.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("DLXModel", "ContentGroupingGroup9", "ContentGrouping")]
        public EntityCollection<ContentGrouping> Group9ContentGroupings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup9", "ContentGrouping");
            }
            set
            {
                // As in the other setters, null leaves the current collection untouched rather
                // than clearing it.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentGrouping>("DLXModel.ContentGroupingGroup9", "ContentGrouping", value);
                }
            }
        }
    
        #endregion
    }
}
