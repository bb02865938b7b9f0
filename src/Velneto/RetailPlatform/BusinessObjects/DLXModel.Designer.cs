// The generated half of the DLX model (DLXModel.edmx, Entity Framework 4, namespace DLXModel): the object context
// DLXEntities over the DLX database and the entity classes that DLXModel.tt.cs (ContentInfo), Group.cs and
// ContentGrouping.cs do not hold, in the style of the EF4 code generator. The context's own helpers are in DLXEntities.cs.
using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

// The model's metadata (DLXModel.csdl/.ssdl/.msl, embedded) and its relationships: the one-to-many associations of the
// navigation properties (the end with the single navigation holds the other's key), ContentInfoContentInfo by its foreign key.
[assembly: EdmSchema()]
[assembly: EdmRelationship("DLXModel", "ContentInfoVendor", "Vendor", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Vendor), "ContentInfo", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo))]
[assembly: EdmRelationship("DLXModel", "ContentInfoDesigner", "Designer", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Designer), "ContentInfo", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo))]
[assembly: EdmRelationship("DLXModel", "ContentInfoLanguageContentInfo", "ContentInfo", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo), "ContentInfoLanguage", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfoLanguage))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingContentInfo", "ContentInfo", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentSetItemContentInfo", "ContentInfo", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo), "ContentSetItem", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentSetItem))]
[assembly: EdmRelationship("DLXModel", "ContentInfoContentInfo", "ContentInfo", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo), "ContentInfoDesign", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo), true)]
[assembly: EdmRelationship("DLXModel", "ContentInfoRetailSiteXRefContentInfo", "ContentInfo", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo), "ContentInfoRetailSiteXRef", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfoRetailSiteXRef))]
[assembly: EdmRelationship("DLXModel", "DesignToContentXRefContentInfo", "ContentInfo", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo), "DesignToContentXRef", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.DesignToContentXRef))]
[assembly: EdmRelationship("DLXModel", "ContentInfoContentToProductXRef", "ContentInfo", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfo), "ContentToProductXRef", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentToProductXRef))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup0", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup1", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup2", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup3", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup4", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup5", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup6", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup7", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup8", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentGroupingGroup9", "Group", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.Group), "ContentGrouping", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentGrouping))]
[assembly: EdmRelationship("DLXModel", "ContentInfoRetailSiteXRefRetailSite", "RetailSite", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.RetailSite), "ContentInfoRetailSiteXRef", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentInfoRetailSiteXRef))]
[assembly: EdmRelationship("DLXModel", "RetailSiteSubmitterIdXRefRetailSite", "RetailSite", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.RetailSite), "RetailSiteSubmitterIdXRef", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.RetailSiteSubmitterIdXRef))]
[assembly: EdmRelationship("DLXModel", "ContentCategorySearchStarterXRefContentCategory", "ContentCategory", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentCategory), "ContentCategorySearchStarterXRef", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentCategorySearchStarterXRef))]
[assembly: EdmRelationship("DLXModel", "ContentCategorySubmitterIdXRefContentCategory", "ContentCategory", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentCategory), "ContentCategorySubmitterIdXRef", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentCategorySubmitterIdXRef))]
[assembly: EdmRelationship("DLXModel", "ContentSearchStarterCountryContentSearchStarter", "ContentSearchStarter", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentSearchStarter), "ContentSearchStarterCountry", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentSearchStarterCountry))]
[assembly: EdmRelationship("DLXModel", "ContentCategorySearchStarterXRefContentSearchStarter", "ContentSearchStarter", RelationshipMultiplicity.ZeroOrOne, typeof(Velneto.RetailPlatform.BusinessObjects.ContentSearchStarter), "ContentCategorySearchStarterXRef", RelationshipMultiplicity.Many, typeof(Velneto.RetailPlatform.BusinessObjects.ContentCategorySearchStarterXRef))]

namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// The object context of the DLX model: one object set for each entity set of the DLX database.
    /// </summary>
    public partial class DLXEntities : ObjectContext
    {
        /// <summary>
        /// Initializes a new DLXEntities object using the connection string found in the 'DLXEntities' section of the application configuration file.
        /// </summary>
        public DLXEntities() : base("name=DLXEntities", "DLXEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = false;
        }

        public DLXEntities(string connectionString) : base(connectionString, "DLXEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = false;
        }

        public DLXEntities(EntityConnection connection) : base(connection, "DLXEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = false;
        }

        public ObjectSet<ContentInfo> ContentInfos
        {
            get
            {
                if ((_ContentInfos == null))
                {
                    _ContentInfos = base.CreateObjectSet<ContentInfo>("ContentInfos");
                }
                return _ContentInfos;
            }
        }
        private ObjectSet<ContentInfo> _ContentInfos;

        public ObjectSet<ContentGrouping> ContentGroupings
        {
            get
            {
                if ((_ContentGroupings == null))
                {
                    _ContentGroupings = base.CreateObjectSet<ContentGrouping>("ContentGroupings");
                }
                return _ContentGroupings;
            }
        }
        private ObjectSet<ContentGrouping> _ContentGroupings;

        public ObjectSet<Group> Groups
        {
            get
            {
                if ((_Groups == null))
                {
                    _Groups = base.CreateObjectSet<Group>("Groups");
                }
                return _Groups;
            }
        }
        private ObjectSet<Group> _Groups;

        public ObjectSet<Vendor> Vendors
        {
            get
            {
                if ((_Vendors == null))
                {
                    _Vendors = base.CreateObjectSet<Vendor>("Vendors");
                }
                return _Vendors;
            }
        }
        private ObjectSet<Vendor> _Vendors;

        public ObjectSet<Designer> Designers
        {
            get
            {
                if ((_Designers == null))
                {
                    _Designers = base.CreateObjectSet<Designer>("Designers");
                }
                return _Designers;
            }
        }
        private ObjectSet<Designer> _Designers;

        public ObjectSet<ContentInfoLanguage> ContentInfoLanguages
        {
            get
            {
                if ((_ContentInfoLanguages == null))
                {
                    _ContentInfoLanguages = base.CreateObjectSet<ContentInfoLanguage>("ContentInfoLanguages");
                }
                return _ContentInfoLanguages;
            }
        }
        private ObjectSet<ContentInfoLanguage> _ContentInfoLanguages;

        public ObjectSet<ContentSetItem> ContentSetItems
        {
            get
            {
                if ((_ContentSetItems == null))
                {
                    _ContentSetItems = base.CreateObjectSet<ContentSetItem>("ContentSetItems");
                }
                return _ContentSetItems;
            }
        }
        private ObjectSet<ContentSetItem> _ContentSetItems;

        public ObjectSet<RetailSite> RetailSites
        {
            get
            {
                if ((_RetailSites == null))
                {
                    _RetailSites = base.CreateObjectSet<RetailSite>("RetailSites");
                }
                return _RetailSites;
            }
        }
        private ObjectSet<RetailSite> _RetailSites;

        public ObjectSet<ContentInfoRetailSiteXRef> ContentInfoRetailSiteXRefs
        {
            get
            {
                if ((_ContentInfoRetailSiteXRefs == null))
                {
                    _ContentInfoRetailSiteXRefs = base.CreateObjectSet<ContentInfoRetailSiteXRef>("ContentInfoRetailSiteXRefs");
                }
                return _ContentInfoRetailSiteXRefs;
            }
        }
        private ObjectSet<ContentInfoRetailSiteXRef> _ContentInfoRetailSiteXRefs;

        public ObjectSet<RetailSiteSubmitterIdXRef> RetailSiteSubmitterIdXRefs
        {
            get
            {
                if ((_RetailSiteSubmitterIdXRefs == null))
                {
                    _RetailSiteSubmitterIdXRefs = base.CreateObjectSet<RetailSiteSubmitterIdXRef>("RetailSiteSubmitterIdXRefs");
                }
                return _RetailSiteSubmitterIdXRefs;
            }
        }
        private ObjectSet<RetailSiteSubmitterIdXRef> _RetailSiteSubmitterIdXRefs;

        public ObjectSet<DesignToContentXRef> DesignToContentXRefs
        {
            get
            {
                if ((_DesignToContentXRefs == null))
                {
                    _DesignToContentXRefs = base.CreateObjectSet<DesignToContentXRef>("DesignToContentXRefs");
                }
                return _DesignToContentXRefs;
            }
        }
        private ObjectSet<DesignToContentXRef> _DesignToContentXRefs;

        public ObjectSet<ContentToProductXRef> ContentToProductXRefs
        {
            get
            {
                if ((_ContentToProductXRefs == null))
                {
                    _ContentToProductXRefs = base.CreateObjectSet<ContentToProductXRef>("ContentToProductXRefs");
                }
                return _ContentToProductXRefs;
            }
        }
        private ObjectSet<ContentToProductXRef> _ContentToProductXRefs;

        public ObjectSet<Translation> Translations
        {
            get
            {
                if ((_Translations == null))
                {
                    _Translations = base.CreateObjectSet<Translation>("Translations");
                }
                return _Translations;
            }
        }
        private ObjectSet<Translation> _Translations;

        public ObjectSet<ContentCategory> ContentCategories
        {
            get
            {
                if ((_ContentCategories == null))
                {
                    _ContentCategories = base.CreateObjectSet<ContentCategory>("ContentCategories");
                }
                return _ContentCategories;
            }
        }
        private ObjectSet<ContentCategory> _ContentCategories;

        public ObjectSet<ContentCategorySubmitterIdXRef> ContentCategorySubmitterIdXRefs
        {
            get
            {
                if ((_ContentCategorySubmitterIdXRefs == null))
                {
                    _ContentCategorySubmitterIdXRefs = base.CreateObjectSet<ContentCategorySubmitterIdXRef>("ContentCategorySubmitterIdXRefs");
                }
                return _ContentCategorySubmitterIdXRefs;
            }
        }
        private ObjectSet<ContentCategorySubmitterIdXRef> _ContentCategorySubmitterIdXRefs;

        public ObjectSet<ContentSearchStarter> ContentSearchStarters
        {
            get
            {
                if ((_ContentSearchStarters == null))
                {
                    _ContentSearchStarters = base.CreateObjectSet<ContentSearchStarter>("ContentSearchStarters");
                }
                return _ContentSearchStarters;
            }
        }
        private ObjectSet<ContentSearchStarter> _ContentSearchStarters;

        public ObjectSet<ContentSearchStarterCountry> ContentSearchStarterCountries
        {
            get
            {
                if ((_ContentSearchStarterCountries == null))
                {
                    _ContentSearchStarterCountries = base.CreateObjectSet<ContentSearchStarterCountry>("ContentSearchStarterCountries");
                }
                return _ContentSearchStarterCountries;
            }
        }
        private ObjectSet<ContentSearchStarterCountry> _ContentSearchStarterCountries;

        public ObjectSet<ContentCategorySearchStarterXRef> ContentCategorySearchStarterXRefs
        {
            get
            {
                if ((_ContentCategorySearchStarterXRefs == null))
                {
                    _ContentCategorySearchStarterXRefs = base.CreateObjectSet<ContentCategorySearchStarterXRef>("ContentCategorySearchStarterXRefs");
                }
                return _ContentCategorySearchStarterXRefs;
            }
        }
        private ObjectSet<ContentCategorySearchStarterXRef> _ContentCategorySearchStarterXRefs;

        public ObjectSet<ContentCategorySearchStarterSchedule> ContentCategorySearchStarterSchedules
        {
            get
            {
                if ((_ContentCategorySearchStarterSchedules == null))
                {
                    _ContentCategorySearchStarterSchedules = base.CreateObjectSet<ContentCategorySearchStarterSchedule>("ContentCategorySearchStarterSchedules");
                }
                return _ContentCategorySearchStarterSchedules;
            }
        }
        private ObjectSet<ContentCategorySearchStarterSchedule> _ContentCategorySearchStarterSchedules;

        public ObjectSet<Version> Versions
        {
            get
            {
                if ((_Versions == null))
                {
                    _Versions = base.CreateObjectSet<Version>("Versions");
                }
                return _Versions;
            }
        }
        private ObjectSet<Version> _Versions;

        public ObjectSet<MultiPanelLayout> MultiPanelLayouts
        {
            get
            {
                if ((_MultiPanelLayouts == null))
                {
                    _MultiPanelLayouts = base.CreateObjectSet<MultiPanelLayout>("MultiPanelLayouts");
                }
                return _MultiPanelLayouts;
            }
        }
        private ObjectSet<MultiPanelLayout> _MultiPanelLayouts;

        public void AddToContentInfos(ContentInfo contentInfo)
        {
            base.AddObject("ContentInfos", contentInfo);
        }

        public void AddToContentGroupings(ContentGrouping contentGrouping)
        {
            base.AddObject("ContentGroupings", contentGrouping);
        }

        public void AddToGroups(Group group)
        {
            base.AddObject("Groups", group);
        }

        public void AddToVendors(Vendor vendor)
        {
            base.AddObject("Vendors", vendor);
        }

        public void AddToDesigners(Designer designer)
        {
            base.AddObject("Designers", designer);
        }

        public void AddToContentInfoLanguages(ContentInfoLanguage contentInfoLanguage)
        {
            base.AddObject("ContentInfoLanguages", contentInfoLanguage);
        }

        public void AddToContentSetItems(ContentSetItem contentSetItem)
        {
            base.AddObject("ContentSetItems", contentSetItem);
        }

        public void AddToRetailSites(RetailSite retailSite)
        {
            base.AddObject("RetailSites", retailSite);
        }

        public void AddToContentInfoRetailSiteXRefs(ContentInfoRetailSiteXRef contentInfoRetailSiteXRef)
        {
            base.AddObject("ContentInfoRetailSiteXRefs", contentInfoRetailSiteXRef);
        }

        public void AddToRetailSiteSubmitterIdXRefs(RetailSiteSubmitterIdXRef retailSiteSubmitterIdXRef)
        {
            base.AddObject("RetailSiteSubmitterIdXRefs", retailSiteSubmitterIdXRef);
        }

        public void AddToDesignToContentXRefs(DesignToContentXRef designToContentXRef)
        {
            base.AddObject("DesignToContentXRefs", designToContentXRef);
        }

        public void AddToContentToProductXRefs(ContentToProductXRef contentToProductXRef)
        {
            base.AddObject("ContentToProductXRefs", contentToProductXRef);
        }

        public void AddToTranslations(Translation translation)
        {
            base.AddObject("Translations", translation);
        }

        public void AddToContentCategories(ContentCategory contentCategory)
        {
            base.AddObject("ContentCategories", contentCategory);
        }

        public void AddToContentCategorySubmitterIdXRefs(ContentCategorySubmitterIdXRef contentCategorySubmitterIdXRef)
        {
            base.AddObject("ContentCategorySubmitterIdXRefs", contentCategorySubmitterIdXRef);
        }

        public void AddToContentSearchStarters(ContentSearchStarter contentSearchStarter)
        {
            base.AddObject("ContentSearchStarters", contentSearchStarter);
        }

        public void AddToContentSearchStarterCountries(ContentSearchStarterCountry contentSearchStarterCountry)
        {
            base.AddObject("ContentSearchStarterCountries", contentSearchStarterCountry);
        }

        public void AddToContentCategorySearchStarterXRefs(ContentCategorySearchStarterXRef contentCategorySearchStarterXRef)
        {
            base.AddObject("ContentCategorySearchStarterXRefs", contentCategorySearchStarterXRef);
        }

        public void AddToContentCategorySearchStarterSchedules(ContentCategorySearchStarterSchedule contentCategorySearchStarterSchedule)
        {
            base.AddObject("ContentCategorySearchStarterSchedules", contentCategorySearchStarterSchedule);
        }

        public void AddToVersions(Version version)
        {
            base.AddObject("Versions", version);
        }

        public void AddToMultiPanelLayouts(MultiPanelLayout multiPanelLayout)
        {
            base.AddObject("MultiPanelLayouts", multiPanelLayout);
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="Vendor")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class Vendor : EntityObject
    {
        /// <summary>
        /// Create a new Vendor object.
        /// </summary>
        public static Vendor CreateVendor(Int32 id)
        {
            Vendor vendorEntity = new Vendor();
            vendorEntity.Id = id;
            return vendorEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private String _Name;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoVendor", "ContentInfo")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public EntityCollection<ContentInfo> ContentInfos
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentInfo>("DLXModel.ContentInfoVendor", "ContentInfo");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentInfo>("DLXModel.ContentInfoVendor", "ContentInfo", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="Designer")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class Designer : EntityObject
    {
        /// <summary>
        /// Create a new Designer object.
        /// </summary>
        public static Designer CreateDesigner(Int32 id)
        {
            Designer designerEntity = new Designer();
            designerEntity.Id = id;
            return designerEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private String _Name;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoDesigner", "ContentInfo")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public EntityCollection<ContentInfo> ContentInfos
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentInfo>("DLXModel.ContentInfoDesigner", "ContentInfo");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentInfo>("DLXModel.ContentInfoDesigner", "ContentInfo", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentInfoLanguage")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentInfoLanguage : EntityObject
    {
        /// <summary>
        /// Create a new ContentInfoLanguage object.
        /// </summary>
        public static ContentInfoLanguage CreateContentInfoLanguage(Int32 id, Int32 languageCode)
        {
            ContentInfoLanguage contentInfoLanguageEntity = new ContentInfoLanguage();
            contentInfoLanguageEntity.Id = id;
            contentInfoLanguageEntity.LanguageCode = languageCode;
            return contentInfoLanguageEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 LanguageCode
        {
            get
            {
                return _LanguageCode;
            }
            set
            {
                ReportPropertyChanging("LanguageCode");
                _LanguageCode = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LanguageCode");
            }
        }
        private Int32 _LanguageCode;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoLanguageContentInfo", "ContentInfo")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public ContentInfo ContentInfo
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoLanguageContentInfo", "ContentInfo").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoLanguageContentInfo", "ContentInfo").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<ContentInfo> ContentInfoReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoLanguageContentInfo", "ContentInfo");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentInfo>("DLXModel.ContentInfoLanguageContentInfo", "ContentInfo", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentSetItem")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentSetItem : EntityObject
    {
        /// <summary>
        /// Create a new ContentSetItem object.
        /// </summary>
        public static ContentSetItem CreateContentSetItem(Int32 id)
        {
            ContentSetItem contentSetItemEntity = new ContentSetItem();
            contentSetItemEntity.Id = id;
            return contentSetItemEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String ItemIdentifier
        {
            get
            {
                return _ItemIdentifier;
            }
            set
            {
                ReportPropertyChanging("ItemIdentifier");
                _ItemIdentifier = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ItemIdentifier");
            }
        }
        private String _ItemIdentifier;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Int32> SortOrder
        {
            get
            {
                return _SortOrder;
            }
            set
            {
                ReportPropertyChanging("SortOrder");
                _SortOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SortOrder");
            }
        }
        private Nullable<Int32> _SortOrder;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentSetItemContentInfo", "ContentInfo")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public ContentInfo ContentInfo
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentSetItemContentInfo", "ContentInfo").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentSetItemContentInfo", "ContentInfo").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<ContentInfo> ContentInfoReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentSetItemContentInfo", "ContentInfo");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentInfo>("DLXModel.ContentSetItemContentInfo", "ContentInfo", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="RetailSite")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class RetailSite : EntityObject
    {
        /// <summary>
        /// Create a new RetailSite object.
        /// </summary>
        public static RetailSite CreateRetailSite(Int32 id, String identifier)
        {
            RetailSite retailSiteEntity = new RetailSite();
            retailSiteEntity.Id = id;
            retailSiteEntity.Identifier = identifier;
            return retailSiteEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Identifier
        {
            get
            {
                return _Identifier;
            }
            set
            {
                ReportPropertyChanging("Identifier");
                _Identifier = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Identifier");
            }
        }
        private String _Identifier;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private String _Name;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoRetailSiteXRefRetailSite", "ContentInfoRetailSiteXRef")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public EntityCollection<ContentInfoRetailSiteXRef> ContentInfoRetailSiteXRefs
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentInfoRetailSiteXRef>("DLXModel.ContentInfoRetailSiteXRefRetailSite", "ContentInfoRetailSiteXRef");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentInfoRetailSiteXRef>("DLXModel.ContentInfoRetailSiteXRefRetailSite", "ContentInfoRetailSiteXRef", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("DLXModel", "RetailSiteSubmitterIdXRefRetailSite", "RetailSiteSubmitterIdXRef")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public EntityCollection<RetailSiteSubmitterIdXRef> RetailSiteSubmitterIdXRefs
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<RetailSiteSubmitterIdXRef>("DLXModel.RetailSiteSubmitterIdXRefRetailSite", "RetailSiteSubmitterIdXRef");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<RetailSiteSubmitterIdXRef>("DLXModel.RetailSiteSubmitterIdXRefRetailSite", "RetailSiteSubmitterIdXRef", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentInfoRetailSiteXRef")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentInfoRetailSiteXRef : EntityObject
    {
        /// <summary>
        /// Create a new ContentInfoRetailSiteXRef object.
        /// </summary>
        public static ContentInfoRetailSiteXRef CreateContentInfoRetailSiteXRef(Int32 id)
        {
            ContentInfoRetailSiteXRef contentInfoRetailSiteXRefEntity = new ContentInfoRetailSiteXRef();
            contentInfoRetailSiteXRefEntity.Id = id;
            return contentInfoRetailSiteXRefEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoRetailSiteXRefContentInfo", "ContentInfo")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public ContentInfo ContentInfo
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoRetailSiteXRefContentInfo", "ContentInfo").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoRetailSiteXRefContentInfo", "ContentInfo").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<ContentInfo> ContentInfoReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoRetailSiteXRefContentInfo", "ContentInfo");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentInfo>("DLXModel.ContentInfoRetailSiteXRefContentInfo", "ContentInfo", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoRetailSiteXRefRetailSite", "RetailSite")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public RetailSite RetailSite
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RetailSite>("DLXModel.ContentInfoRetailSiteXRefRetailSite", "RetailSite").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RetailSite>("DLXModel.ContentInfoRetailSiteXRefRetailSite", "RetailSite").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<RetailSite> RetailSiteReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RetailSite>("DLXModel.ContentInfoRetailSiteXRefRetailSite", "RetailSite");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<RetailSite>("DLXModel.ContentInfoRetailSiteXRefRetailSite", "RetailSite", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="RetailSiteSubmitterIdXRef")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class RetailSiteSubmitterIdXRef : EntityObject
    {
        /// <summary>
        /// Create a new RetailSiteSubmitterIdXRef object.
        /// </summary>
        public static RetailSiteSubmitterIdXRef CreateRetailSiteSubmitterIdXRef(Int32 id, String submitterId)
        {
            RetailSiteSubmitterIdXRef retailSiteSubmitterIdXRefEntity = new RetailSiteSubmitterIdXRef();
            retailSiteSubmitterIdXRefEntity.Id = id;
            retailSiteSubmitterIdXRefEntity.SubmitterId = submitterId;
            return retailSiteSubmitterIdXRefEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String SubmitterId
        {
            get
            {
                return _SubmitterId;
            }
            set
            {
                ReportPropertyChanging("SubmitterId");
                _SubmitterId = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SubmitterId");
            }
        }
        private String _SubmitterId;

        [EdmRelationshipNavigationProperty("DLXModel", "RetailSiteSubmitterIdXRefRetailSite", "RetailSite")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public RetailSite RetailSite
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RetailSite>("DLXModel.RetailSiteSubmitterIdXRefRetailSite", "RetailSite").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RetailSite>("DLXModel.RetailSiteSubmitterIdXRefRetailSite", "RetailSite").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<RetailSite> RetailSiteReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RetailSite>("DLXModel.RetailSiteSubmitterIdXRefRetailSite", "RetailSite");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<RetailSite>("DLXModel.RetailSiteSubmitterIdXRefRetailSite", "RetailSite", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="DesignToContentXRef")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class DesignToContentXRef : EntityObject
    {
        /// <summary>
        /// Create a new DesignToContentXRef object.
        /// </summary>
        public static DesignToContentXRef CreateDesignToContentXRef(Int32 id, String designIdentifier, Int32 designType)
        {
            DesignToContentXRef designToContentXRefEntity = new DesignToContentXRef();
            designToContentXRefEntity.Id = id;
            designToContentXRefEntity.DesignIdentifier = designIdentifier;
            designToContentXRefEntity.DesignType = designType;
            return designToContentXRefEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String DesignIdentifier
        {
            get
            {
                return _DesignIdentifier;
            }
            set
            {
                ReportPropertyChanging("DesignIdentifier");
                _DesignIdentifier = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DesignIdentifier");
            }
        }
        private String _DesignIdentifier;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 DesignType
        {
            get
            {
                return _DesignType;
            }
            set
            {
                ReportPropertyChanging("DesignType");
                _DesignType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DesignType");
            }
        }
        private Int32 _DesignType;

        [EdmRelationshipNavigationProperty("DLXModel", "DesignToContentXRefContentInfo", "ContentInfo")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public ContentInfo ContentInfo
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.DesignToContentXRefContentInfo", "ContentInfo").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.DesignToContentXRefContentInfo", "ContentInfo").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<ContentInfo> ContentInfoReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.DesignToContentXRefContentInfo", "ContentInfo");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentInfo>("DLXModel.DesignToContentXRefContentInfo", "ContentInfo", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentToProductXRef")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentToProductXRef : EntityObject
    {
        /// <summary>
        /// Create a new ContentToProductXRef object.
        /// </summary>
        public static ContentToProductXRef CreateContentToProductXRef(Int32 id, String productIdentifier)
        {
            ContentToProductXRef contentToProductXRefEntity = new ContentToProductXRef();
            contentToProductXRefEntity.Id = id;
            contentToProductXRefEntity.ProductIdentifier = productIdentifier;
            return contentToProductXRefEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String ProductIdentifier
        {
            get
            {
                return _ProductIdentifier;
            }
            set
            {
                ReportPropertyChanging("ProductIdentifier");
                _ProductIdentifier = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ProductIdentifier");
            }
        }
        private String _ProductIdentifier;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentInfoContentToProductXRef", "ContentInfo")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public ContentInfo ContentInfo
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoContentToProductXRef", "ContentInfo").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoContentToProductXRef", "ContentInfo").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<ContentInfo> ContentInfoReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentInfo>("DLXModel.ContentInfoContentToProductXRef", "ContentInfo");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentInfo>("DLXModel.ContentInfoContentToProductXRef", "ContentInfo", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="Translation")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class Translation : EntityObject
    {
        /// <summary>
        /// Create a new Translation object.
        /// </summary>
        public static Translation CreateTranslation(Int32 id, String lookupKey, Int32 languageCode, Boolean isVelnetoInstalled)
        {
            Translation translationEntity = new Translation();
            translationEntity.Id = id;
            translationEntity.LookupKey = lookupKey;
            translationEntity.LanguageCode = languageCode;
            translationEntity.IsVelnetoInstalled = isVelnetoInstalled;
            return translationEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String LookupKey
        {
            get
            {
                return _LookupKey;
            }
            set
            {
                ReportPropertyChanging("LookupKey");
                _LookupKey = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LookupKey");
            }
        }
        private String _LookupKey;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 LanguageCode
        {
            get
            {
                return _LanguageCode;
            }
            set
            {
                ReportPropertyChanging("LanguageCode");
                _LanguageCode = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LanguageCode");
            }
        }
        private Int32 _LanguageCode;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Text
        {
            get
            {
                return _Text;
            }
            set
            {
                ReportPropertyChanging("Text");
                _Text = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Text");
            }
        }
        private String _Text;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsVelnetoInstalled
        {
            get
            {
                return _IsVelnetoInstalled;
            }
            set
            {
                ReportPropertyChanging("IsVelnetoInstalled");
                _IsVelnetoInstalled = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsVelnetoInstalled");
            }
        }
        private Boolean _IsVelnetoInstalled;
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentCategory")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentCategory : EntityObject
    {
        /// <summary>
        /// Create a new ContentCategory object.
        /// </summary>
        public static ContentCategory CreateContentCategory(Int32 id, String categoryName)
        {
            ContentCategory contentCategoryEntity = new ContentCategory();
            contentCategoryEntity.Id = id;
            contentCategoryEntity.CategoryName = categoryName;
            return contentCategoryEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String CategoryName
        {
            get
            {
                return _CategoryName;
            }
            set
            {
                ReportPropertyChanging("CategoryName");
                _CategoryName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CategoryName");
            }
        }
        private String _CategoryName;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentCategorySearchStarterXRefContentCategory", "ContentCategorySearchStarterXRef")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public EntityCollection<ContentCategorySearchStarterXRef> ContentCategorySearchStarterXRefs
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentCategorySearchStarterXRef>("DLXModel.ContentCategorySearchStarterXRefContentCategory", "ContentCategorySearchStarterXRef");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentCategorySearchStarterXRef>("DLXModel.ContentCategorySearchStarterXRefContentCategory", "ContentCategorySearchStarterXRef", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("DLXModel", "ContentCategorySubmitterIdXRefContentCategory", "ContentCategorySubmitterIdXRef")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public EntityCollection<ContentCategorySubmitterIdXRef> ContentCategorySubmitterIdXRefs
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentCategorySubmitterIdXRef>("DLXModel.ContentCategorySubmitterIdXRefContentCategory", "ContentCategorySubmitterIdXRef");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentCategorySubmitterIdXRef>("DLXModel.ContentCategorySubmitterIdXRefContentCategory", "ContentCategorySubmitterIdXRef", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentCategorySubmitterIdXRef")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentCategorySubmitterIdXRef : EntityObject
    {
        /// <summary>
        /// Create a new ContentCategorySubmitterIdXRef object.
        /// </summary>
        public static ContentCategorySubmitterIdXRef CreateContentCategorySubmitterIdXRef(Int32 id, String submitterId)
        {
            ContentCategorySubmitterIdXRef contentCategorySubmitterIdXRefEntity = new ContentCategorySubmitterIdXRef();
            contentCategorySubmitterIdXRefEntity.Id = id;
            contentCategorySubmitterIdXRefEntity.SubmitterId = submitterId;
            return contentCategorySubmitterIdXRefEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String SubmitterId
        {
            get
            {
                return _SubmitterId;
            }
            set
            {
                ReportPropertyChanging("SubmitterId");
                _SubmitterId = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SubmitterId");
            }
        }
        private String _SubmitterId;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Boolean> IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                ReportPropertyChanging("IsEnabled");
                _IsEnabled = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsEnabled");
            }
        }
        private Nullable<Boolean> _IsEnabled;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Int32> SortOrder
        {
            get
            {
                return _SortOrder;
            }
            set
            {
                ReportPropertyChanging("SortOrder");
                _SortOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SortOrder");
            }
        }
        private Nullable<Int32> _SortOrder;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentCategorySubmitterIdXRefContentCategory", "ContentCategory")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public ContentCategory ContentCategory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentCategory>("DLXModel.ContentCategorySubmitterIdXRefContentCategory", "ContentCategory").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentCategory>("DLXModel.ContentCategorySubmitterIdXRefContentCategory", "ContentCategory").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<ContentCategory> ContentCategoryReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentCategory>("DLXModel.ContentCategorySubmitterIdXRefContentCategory", "ContentCategory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentCategory>("DLXModel.ContentCategorySubmitterIdXRefContentCategory", "ContentCategory", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentSearchStarter")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentSearchStarter : EntityObject
    {
        /// <summary>
        /// Create a new ContentSearchStarter object.
        /// </summary>
        public static ContentSearchStarter CreateContentSearchStarter(Int32 id, String name, Boolean isEnabled)
        {
            ContentSearchStarter contentSearchStarterEntity = new ContentSearchStarter();
            contentSearchStarterEntity.Id = id;
            contentSearchStarterEntity.Name = name;
            contentSearchStarterEntity.IsEnabled = isEnabled;
            return contentSearchStarterEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private String _Name;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String Filters
        {
            get
            {
                return _Filters;
            }
            set
            {
                ReportPropertyChanging("Filters");
                _Filters = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Filters");
            }
        }
        private String _Filters;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String GlyphURL
        {
            get
            {
                return _GlyphURL;
            }
            set
            {
                ReportPropertyChanging("GlyphURL");
                _GlyphURL = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("GlyphURL");
            }
        }
        private String _GlyphURL;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                ReportPropertyChanging("IsEnabled");
                _IsEnabled = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsEnabled");
            }
        }
        private Boolean _IsEnabled;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String ShortDescTextFile
        {
            get
            {
                return _ShortDescTextFile;
            }
            set
            {
                ReportPropertyChanging("ShortDescTextFile");
                _ShortDescTextFile = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ShortDescTextFile");
            }
        }
        private String _ShortDescTextFile;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public String LongDescTextFile
        {
            get
            {
                return _LongDescTextFile;
            }
            set
            {
                ReportPropertyChanging("LongDescTextFile");
                _LongDescTextFile = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LongDescTextFile");
            }
        }
        private String _LongDescTextFile;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Int32> RollOnDayOfYear
        {
            get
            {
                return _RollOnDayOfYear;
            }
            set
            {
                ReportPropertyChanging("RollOnDayOfYear");
                _RollOnDayOfYear = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RollOnDayOfYear");
            }
        }
        private Nullable<Int32> _RollOnDayOfYear;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Int32> RollOffDayOfYear
        {
            get
            {
                return _RollOffDayOfYear;
            }
            set
            {
                ReportPropertyChanging("RollOffDayOfYear");
                _RollOffDayOfYear = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RollOffDayOfYear");
            }
        }
        private Nullable<Int32> _RollOffDayOfYear;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentSearchStarterCountryContentSearchStarter", "ContentSearchStarterCountry")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public EntityCollection<ContentSearchStarterCountry> ContentSearchStarterCountries
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentSearchStarterCountry>("DLXModel.ContentSearchStarterCountryContentSearchStarter", "ContentSearchStarterCountry");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentSearchStarterCountry>("DLXModel.ContentSearchStarterCountryContentSearchStarter", "ContentSearchStarterCountry", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("DLXModel", "ContentCategorySearchStarterXRefContentSearchStarter", "ContentCategorySearchStarterXRef")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public EntityCollection<ContentCategorySearchStarterXRef> ContentCategorySearchStarterXRefs
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContentCategorySearchStarterXRef>("DLXModel.ContentCategorySearchStarterXRefContentSearchStarter", "ContentCategorySearchStarterXRef");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContentCategorySearchStarterXRef>("DLXModel.ContentCategorySearchStarterXRefContentSearchStarter", "ContentCategorySearchStarterXRef", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentSearchStarterCountry")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentSearchStarterCountry : EntityObject
    {
        /// <summary>
        /// Create a new ContentSearchStarterCountry object.
        /// </summary>
        public static ContentSearchStarterCountry CreateContentSearchStarterCountry(Int32 id, String countryCode)
        {
            ContentSearchStarterCountry contentSearchStarterCountryEntity = new ContentSearchStarterCountry();
            contentSearchStarterCountryEntity.Id = id;
            contentSearchStarterCountryEntity.CountryCode = countryCode;
            return contentSearchStarterCountryEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String CountryCode
        {
            get
            {
                return _CountryCode;
            }
            set
            {
                ReportPropertyChanging("CountryCode");
                _CountryCode = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CountryCode");
            }
        }
        private String _CountryCode;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentSearchStarterCountryContentSearchStarter", "ContentSearchStarter")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public ContentSearchStarter ContentSearchStarter
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentSearchStarter>("DLXModel.ContentSearchStarterCountryContentSearchStarter", "ContentSearchStarter").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentSearchStarter>("DLXModel.ContentSearchStarterCountryContentSearchStarter", "ContentSearchStarter").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<ContentSearchStarter> ContentSearchStarterReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentSearchStarter>("DLXModel.ContentSearchStarterCountryContentSearchStarter", "ContentSearchStarter");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentSearchStarter>("DLXModel.ContentSearchStarterCountryContentSearchStarter", "ContentSearchStarter", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentCategorySearchStarterXRef")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentCategorySearchStarterXRef : EntityObject
    {
        /// <summary>
        /// Create a new ContentCategorySearchStarterXRef object.
        /// </summary>
        public static ContentCategorySearchStarterXRef CreateContentCategorySearchStarterXRef(Int32 id, Boolean isEnabled, Int32 sortOrder)
        {
            ContentCategorySearchStarterXRef contentCategorySearchStarterXRefEntity = new ContentCategorySearchStarterXRef();
            contentCategorySearchStarterXRefEntity.Id = id;
            contentCategorySearchStarterXRefEntity.IsEnabled = isEnabled;
            contentCategorySearchStarterXRefEntity.SortOrder = sortOrder;
            return contentCategorySearchStarterXRefEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Boolean IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                ReportPropertyChanging("IsEnabled");
                _IsEnabled = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsEnabled");
            }
        }
        private Boolean _IsEnabled;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<Boolean> IsEnabledAfterRollOff
        {
            get
            {
                return _IsEnabledAfterRollOff;
            }
            set
            {
                ReportPropertyChanging("IsEnabledAfterRollOff");
                _IsEnabledAfterRollOff = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsEnabledAfterRollOff");
            }
        }
        private Nullable<Boolean> _IsEnabledAfterRollOff;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 SortOrder
        {
            get
            {
                return _SortOrder;
            }
            set
            {
                ReportPropertyChanging("SortOrder");
                _SortOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SortOrder");
            }
        }
        private Int32 _SortOrder;

        [EdmRelationshipNavigationProperty("DLXModel", "ContentCategorySearchStarterXRefContentCategory", "ContentCategory")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public ContentCategory ContentCategory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentCategory>("DLXModel.ContentCategorySearchStarterXRefContentCategory", "ContentCategory").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentCategory>("DLXModel.ContentCategorySearchStarterXRefContentCategory", "ContentCategory").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<ContentCategory> ContentCategoryReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentCategory>("DLXModel.ContentCategorySearchStarterXRefContentCategory", "ContentCategory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentCategory>("DLXModel.ContentCategorySearchStarterXRefContentCategory", "ContentCategory", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("DLXModel", "ContentCategorySearchStarterXRefContentSearchStarter", "ContentSearchStarter")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public ContentSearchStarter ContentSearchStarter
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentSearchStarter>("DLXModel.ContentCategorySearchStarterXRefContentSearchStarter", "ContentSearchStarter").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentSearchStarter>("DLXModel.ContentCategorySearchStarterXRefContentSearchStarter", "ContentSearchStarter").Value = value;
            }
        }
        [Browsable(false)]
        [DataMember()]
        public EntityReference<ContentSearchStarter> ContentSearchStarterReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContentSearchStarter>("DLXModel.ContentCategorySearchStarterXRefContentSearchStarter", "ContentSearchStarter");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContentSearchStarter>("DLXModel.ContentCategorySearchStarterXRefContentSearchStarter", "ContentSearchStarter", value);
                }
            }
        }
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="ContentCategorySearchStarterSchedule")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContentCategorySearchStarterSchedule : EntityObject
    {
        /// <summary>
        /// Create a new ContentCategorySearchStarterSchedule object.
        /// </summary>
        public static ContentCategorySearchStarterSchedule CreateContentCategorySearchStarterSchedule(Int32 id, Int32 contentCategoryId, Int32 contentSearchStarterId, Int32 activationDayOfYear, Int32 deactivationDayOfYear, Int32 slotNumber)
        {
            ContentCategorySearchStarterSchedule contentCategorySearchStarterScheduleEntity = new ContentCategorySearchStarterSchedule();
            contentCategorySearchStarterScheduleEntity.Id = id;
            contentCategorySearchStarterScheduleEntity.ContentCategoryId = contentCategoryId;
            contentCategorySearchStarterScheduleEntity.ContentSearchStarterId = contentSearchStarterId;
            contentCategorySearchStarterScheduleEntity.ActivationDayOfYear = activationDayOfYear;
            contentCategorySearchStarterScheduleEntity.DeactivationDayOfYear = deactivationDayOfYear;
            contentCategorySearchStarterScheduleEntity.SlotNumber = slotNumber;
            return contentCategorySearchStarterScheduleEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 ContentCategoryId
        {
            get
            {
                return _ContentCategoryId;
            }
            set
            {
                ReportPropertyChanging("ContentCategoryId");
                _ContentCategoryId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ContentCategoryId");
            }
        }
        private Int32 _ContentCategoryId;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 ContentSearchStarterId
        {
            get
            {
                return _ContentSearchStarterId;
            }
            set
            {
                ReportPropertyChanging("ContentSearchStarterId");
                _ContentSearchStarterId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ContentSearchStarterId");
            }
        }
        private Int32 _ContentSearchStarterId;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 ActivationDayOfYear
        {
            get
            {
                return _ActivationDayOfYear;
            }
            set
            {
                ReportPropertyChanging("ActivationDayOfYear");
                _ActivationDayOfYear = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ActivationDayOfYear");
            }
        }
        private Int32 _ActivationDayOfYear;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 DeactivationDayOfYear
        {
            get
            {
                return _DeactivationDayOfYear;
            }
            set
            {
                ReportPropertyChanging("DeactivationDayOfYear");
                _DeactivationDayOfYear = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DeactivationDayOfYear");
            }
        }
        private Int32 _DeactivationDayOfYear;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Int32 SlotNumber
        {
            get
            {
                return _SlotNumber;
            }
            set
            {
                ReportPropertyChanging("SlotNumber");
                _SlotNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SlotNumber");
            }
        }
        private Int32 _SlotNumber;
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="Version")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class Version : EntityObject
    {
        /// <summary>
        /// Create a new Version object.
        /// </summary>
        public static Version CreateVersion(String name, String version1)
        {
            Version versionEntity = new Version();
            versionEntity.Name = name;
            versionEntity.version1 = version1;
            return versionEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private String _Name;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String version1
        {
            get
            {
                return _version1;
            }
            set
            {
                ReportPropertyChanging("version1");
                _version1 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("version1");
            }
        }
        private String _version1;
    }

    [EdmEntityType(NamespaceName="DLXModel", Name="MultiPanelLayout")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class MultiPanelLayout : EntityObject
    {
        /// <summary>
        /// Create a new MultiPanelLayout object.
        /// </summary>
        public static MultiPanelLayout CreateMultiPanelLayout(Int32 id, String multiPanelProductIdentifier, Double panelPrintWidth, Double panelPrintHeight, Double panelXOffset, Double panelYOffset, Double trimAmount)
        {
            MultiPanelLayout multiPanelLayoutEntity = new MultiPanelLayout();
            multiPanelLayoutEntity.Id = id;
            multiPanelLayoutEntity.MultiPanelProductIdentifier = multiPanelProductIdentifier;
            multiPanelLayoutEntity.PanelPrintWidth = panelPrintWidth;
            multiPanelLayoutEntity.PanelPrintHeight = panelPrintHeight;
            multiPanelLayoutEntity.PanelXOffset = panelXOffset;
            multiPanelLayoutEntity.PanelYOffset = panelYOffset;
            multiPanelLayoutEntity.TrimAmount = trimAmount;
            return multiPanelLayoutEntity;
        }

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public String MultiPanelProductIdentifier
        {
            get
            {
                return _MultiPanelProductIdentifier;
            }
            set
            {
                ReportPropertyChanging("MultiPanelProductIdentifier");
                _MultiPanelProductIdentifier = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MultiPanelProductIdentifier");
            }
        }
        private String _MultiPanelProductIdentifier;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double PanelPrintWidth
        {
            get
            {
                return _PanelPrintWidth;
            }
            set
            {
                ReportPropertyChanging("PanelPrintWidth");
                _PanelPrintWidth = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PanelPrintWidth");
            }
        }
        private Double _PanelPrintWidth;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double PanelPrintHeight
        {
            get
            {
                return _PanelPrintHeight;
            }
            set
            {
                ReportPropertyChanging("PanelPrintHeight");
                _PanelPrintHeight = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PanelPrintHeight");
            }
        }
        private Double _PanelPrintHeight;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double PanelXOffset
        {
            get
            {
                return _PanelXOffset;
            }
            set
            {
                ReportPropertyChanging("PanelXOffset");
                _PanelXOffset = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PanelXOffset");
            }
        }
        private Double _PanelXOffset;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double PanelYOffset
        {
            get
            {
                return _PanelYOffset;
            }
            set
            {
                ReportPropertyChanging("PanelYOffset");
                _PanelYOffset = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PanelYOffset");
            }
        }
        private Double _PanelYOffset;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public Double TrimAmount
        {
            get
            {
                return _TrimAmount;
            }
            set
            {
                ReportPropertyChanging("TrimAmount");
                _TrimAmount = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TrimAmount");
            }
        }
        private Double _TrimAmount;
    }
}
