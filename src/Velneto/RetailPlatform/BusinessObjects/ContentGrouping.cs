/*
 * Defines an Entity Framework entity, `ContentGrouping`, keyed by an integer `Id`, that links one
 * `ContentInfo` to up to ten `Group` entities through the slots `Group0` to `Group9`. The `Id`
 * setter reports changes to the change tracker, but only when the value actually differs. Each
 * navigation property holds no field of its own; it reads and writes through the entity's
 * `RelationshipManager`, looked up by association name and target role. Each `…Reference` property
 * exposes that same underlying `EntityReference`, so callers can load or inspect the link. A copy
 * constructor builds a new entity that points at the original's related entities but leaves `Id`
 * unset.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="DLXModel", Name="ContentGrouping")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ContentGrouping : EntityObject
    {
        /// <summary>
        /// An explicit parameterless constructor is required here because declaring the copy
        /// constructor removes the implicit one. The factory method below and Entity Framework
        /// materialization both call `new ContentGrouping()`.
        /// </summary>
        public ContentGrouping()
        {
        }

        #region Factory Method
        /// <summary>
        /// Create a new ContentGrouping object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static ContentGrouping CreateContentGrouping(global::System.Int32 id)
        {
            // The factory only establishes the key. Every navigation slot starts empty, so
            // `Group0` to `Group9` and `ContentInfo` read as null until they are assigned.
            ContentGrouping contentGrouping = new ContentGrouping();
            // Assigning through the property rather than the field means change reporting applies.
            // For example, `CreateContentGrouping(0)` matches the field's default of 0, so no
            // change events fire, while `CreateContentGrouping(7)` raises `Changing` and `Changed`
            // for `Id`.
            contentGrouping.Id = id;
            return contentGrouping;
        }
        #endregion

        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Id
        {
            get
            {
                // Returns the backing field directly; nothing is fetched from the store.
                return _Id;
            }
            set
            {
                // The equality check makes repeated assignments no-ops. Setting `Id` to 5 when it
                // is already 5 raises no notifications, so the tracker does not record a
                // modification.
                if (_Id != value)
                {
                    // `Changing` must be reported before the field is overwritten so the tracker
                    // can capture the old value. `Changed` follows once the new value is in place.
                    ReportPropertyChanging("Id");
                    // The value passes through the framework's scalar validation helper before it
                    // is stored in the backing field.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Backing storage for the key. It is 0 until it is set by the factory, the setter, or
        /// materialization.
        /// </summary>
        private global::System.Int32 _Id;
        /// <summary>
        /// The copy constructor copies relationships only, not scalars, so the new object's `Id`
        /// stays 0. Each assignment goes through this object's navigation setters, so the copy
        /// shares the same `Group` and `ContentInfo` instances as `original` rather than
        /// duplicates. A null `original` throws `NullReferenceException` on the first read.
        /// </summary>
        public ContentGrouping(ContentGrouping original)
        {
            // `ContentInfo` is copied first, then the ten group slots in index order. Empty slots
            // on the original copy across as null assignments.
            this.ContentInfo = original.ContentInfo;
            Group0 = original.Group0;
            Group1 = original.Group1;
            Group2 = original.Group2;
            Group3 = original.Group3;
            Group4 = original.Group4;
            Group5 = original.Group5;
            Group6 = original.Group6;
            Group7 = original.Group7;
            Group8 = original.Group8;
            Group9 = original.Group9;
        }
        #endregion
        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup0", "Group")]
        public Group Group0
        {
            get
            {
                // Looks up the reference for association `DLXModel.ContentGroupingGroup0`, role
                // `Group`, and returns its `Value`. The result is null when no `Group` is
                // currently related in this slot.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup0", "Group").Value;
            }
            // Writing `Value` relates the given `Group` in slot 0. Assigning null removes the
            // existing relationship instead.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup0", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group0Reference
        {
            get
            {
                // Returns the same `EntityReference` object that `Group0` reads through. Callers
                // can use it for work the plain property can't do, such as explicit loading or
                // reading the related key.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup0", "Group");
            }
            set
            {
                // A null assignment is ignored, leaving the current reference in place. A non-null
                // reference is handed to `InitializeRelatedReference` so that a reference rebuilt
                // during data-contract deserialization becomes this entity's link for the
                // association.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup0", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup1", "Group")]
        public Group Group1
        {
            get
            {
                // This is the same pattern as slot 0, bound to association
                // `DLXModel.ContentGroupingGroup1`. The lookup is by string at runtime, so a name
                // that does not match the model fails only when accessed, not at compile time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup1", "Group").Value;
            }
            // Assigning null clears slot 1 without affecting the other nine slots, since each slot
            // is its own association.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup1", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group1Reference
        {
            get
            {
                // Exposes the underlying reference for slot 1, shared with the `Group1` property.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup1", "Group");
            }
            set
            {
                // Null is skipped; a non-null reference is initialized as this entity's link for
                // `ContentGroupingGroup1`.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup1", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup2", "Group")]
        public Group Group2
        {
            get
            {
                // Slot 2 reads through `DLXModel.ContentGroupingGroup2` and yields null when
                // nothing is related.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup2", "Group").Value;
            }
            // Writing replaces or clears only the slot 2 relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup2", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group2Reference
        {
            get
            {
                // Returns the slot 2 reference object, the same one `Group2` uses.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup2", "Group");
            }
            set
            {
                // Null is ignored, so the existing link for slot 2 survives a null assignment
                // during deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup2", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup3", "Group")]
        public Group Group3
        {
            get
            {
                // Slot 3 reads through `DLXModel.ContentGroupingGroup3`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup3", "Group").Value;
            }
            // Setting null removes the slot 3 relationship; a `Group` instance relates it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup3", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group3Reference
        {
            get
            {
                // Returns the slot 3 reference object for explicit loading or key access.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup3", "Group");
            }
            set
            {
                // Only non-null references are initialized for `ContentGroupingGroup3`.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup3", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup4", "Group")]
        public Group Group4
        {
            get
            {
                // Slot 4 reads through `DLXModel.ContentGroupingGroup4`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup4", "Group").Value;
            }
            // Writes go to the slot 4 reference's `Value`, with null clearing the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup4", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group4Reference
        {
            get
            {
                // Returns the slot 4 reference shared with `Group4`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup4", "Group");
            }
            set
            {
                // Null is skipped; a non-null reference is initialized for
                // `ContentGroupingGroup4`.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup4", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup5", "Group")]
        public Group Group5
        {
            get
            {
                // Slot 5 reads through `DLXModel.ContentGroupingGroup5`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup5", "Group").Value;
            }
            // Assigning changes only the slot 5 relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup5", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group5Reference
        {
            get
            {
                // Returns the slot 5 reference object.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup5", "Group");
            }
            set
            {
                // Null is ignored here; other references are initialized for
                // `ContentGroupingGroup5`.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup5", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup6", "Group")]
        public Group Group6
        {
            get
            {
                // Slot 6 reads through `DLXModel.ContentGroupingGroup6`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup6", "Group").Value;
            }
            // Null clears slot 6; a `Group` relates it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup6", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group6Reference
        {
            get
            {
                // Returns the slot 6 reference shared with `Group6`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup6", "Group");
            }
            set
            {
                // Only a non-null reference is initialized for `ContentGroupingGroup6`.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup6", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup7", "Group")]
        public Group Group7
        {
            get
            {
                // Slot 7 reads through `DLXModel.ContentGroupingGroup7`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup7", "Group").Value;
            }
            // Writes replace or clear the slot 7 relationship only.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup7", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group7Reference
        {
            get
            {
                // Returns the slot 7 reference object.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup7", "Group");
            }
            set
            {
                // Null is ignored; other references are initialized for `ContentGroupingGroup7`.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup7", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup8", "Group")]
        public Group Group8
        {
            get
            {
                // Slot 8 reads through `DLXModel.ContentGroupingGroup8`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup8", "Group").Value;
            }
            // Assigning null removes the slot 8 link; a `Group` sets it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup8", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group8Reference
        {
            get
            {
                // Returns the slot 8 reference shared with `Group8`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup8", "Group");
            }
            set
            {
                // Only non-null references are initialized for `ContentGroupingGroup8`.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup8", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingGroup9", "Group")]
        public Group Group9
        {
            get
            {
                // Slot 9 is the last of the ten group slots and reads through
                // `DLXModel.ContentGroupingGroup9`.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup9", "Group").Value;
            }
            // Writes affect only the slot 9 relationship; null clears it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup9", "Group").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Group> Group9Reference
        {
            get
            {
                // Returns the slot 9 reference object.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Group>("DLXModel.ContentGroupingGroup9", "Group");
            }
            set
            {
                // Null is skipped; other references are initialized for `ContentGroupingGroup9`.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Group>("DLXModel.ContentGroupingGroup9", "Group", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("DLXModel", "ContentGroupingContentInfo", "ContentInfo")]
        public ContentInfo ContentInfo
        {
            get
            {
                // Reads the related `ContentInfo` through association
                // `DLXModel.ContentGroupingContentInfo`, role `ContentInfo`. It returns null when
                // none is related.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentGroupingContentInfo", "ContentInfo").Value;
            }
            // Assigning relates the given `ContentInfo`, and null removes the link. The copy
            // constructor relies on this setter to point the copy at the original's `ContentInfo`.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentGroupingContentInfo", "ContentInfo").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ContentInfo> ContentInfoReference
        {
            get
            {
                // Returns the `ContentInfo` reference object, the same one the `ContentInfo`
                // property reads through.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentGroupingContentInfo", "ContentInfo");
            }
            set
            {
                // As with the group slots, a null assignment leaves the current reference
                // untouched. A non-null reference is initialized as this entity's `ContentInfo`
                // link.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentInfo>("DLXModel.ContentGroupingContentInfo", "ContentInfo", value);
                }
            }
        }
        #endregion
    }
}
