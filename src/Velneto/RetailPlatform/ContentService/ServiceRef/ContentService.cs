namespace Velneto.RetailPlatform.ContentService.ServiceRef
{
    /// <summary>
    ///  GroupingType
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="GroupingType", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum GroupingType
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP0 = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP1 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP2 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP3 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP4 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP5 = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP6 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP7 = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP8 = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP9 = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USAGE = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CLASS = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VENDOR = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DESIGNER = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IMAGE_HOLES = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ASPECT_RATIO = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LANGUAGE = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTENT_DESIGN = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PRODUCT = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WIDTH = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HEIGHT = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CREATIVE_DESIGN = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LAYOUT_DESIGN = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REMOVED_AT = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEYWORD = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UPDATEDBEFORE = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UPDATEDAFTER = 26,
        
        // the groupings of the design backgrounds and themes (224 DesignBackgroundCategoryHelper: categories named by these)
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BACKGROUND = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        THEME = 28,
        
        // the later content service's groupings: the product device a design is for (Mug, Coaster...: 012 Video/*AppController)
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Device = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Theme = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Product = 31,
        
        // the later content service's groupings: the content category (Banner, Ornament: 012 CreativeContentApplicationController)
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CategoryId = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MediaTypeId = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProductId = 34,
        
        // the later content service's groupings: 012 WrappingPaperAppController
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PersonalizationType = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OerIndex = 36,
        
        // the later content service's groupings: 051 FormSelectCollageBannerController (Banner "Banner", Card "FlatCard", GiftingAll a product id)
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Banner = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Card = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GiftingAll = 39,
        
        // the later content service's spellings of the groupings above (222 photo book/calendar background helpers, theme screen;
        // a design's category is its GROUP1 grouping, its theme GROUP2)
        Class = CLASS,
        ContentClass = CLASS,
        AgeGenderMarketSegmentCategoryType = CLASS,
        Usage = USAGE,
        ContentUsage = USAGE,
        ClassificationBundleType = USAGE,
        ProductID = PRODUCT,
        ContainedEntityReference = PRODUCT,
        ProductCodeType = PRODUCT,
        Category = GROUP1,
        ProductTypeType = GROUP1,
        ThemedSubject = GROUP2,
        AgeGenderType = GROUP2,
        // 224 FormMiniPrintsDesignSelectionXLController's spellings: the card format (FlatCard...) is the FORMAT group (GROUP4),
        // the designs of a product its PRODUCT filter, the design's effect type its DETAIL group (GROUP3)
        CardFormat = GROUP4,
        DesignGroup = PRODUCT,
        EffectType = GROUP3,
    }
}
