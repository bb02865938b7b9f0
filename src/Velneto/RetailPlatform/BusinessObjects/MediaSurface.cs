namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("F410E657-A298-4b6e-8991-CD013BAF053D")]
    public enum MediaSurface
    {
        GLOSSY,
        LUSTRE,
        SEMIMATTE,
        SURFACE4,
        DONT_CARE,
        UNDEFINED,
        DEEP_MATTE,
        HIGH_GLOSS,
        SMOOTH_LUSTRE,
        ULTRA_SMOOTH_LUSTRE,
        FINE_GRAINED_LUSTRE,
        SILK,
        FAUX_CANVAS,
        EXTREME_MATTE,
        MUTED_MATTE,
        PEBBLED_MATTE,
        MATTE,
        LAB_DEFAULT,
        SEMI_GLOSS,
        // the surfaces that later versions of the business objects name, as the misc setup worker (300) sets them
        MatteFauxCanvasPoster,
        MetallicPoster,
        AdhesivePaper,
        CanvasPoster,
        Autodetect,
        // the surfaces the ISI order converter (049) maps CD/DVD and photo products onto
        Photo,
        MS_PHOTO = Photo,   // the imported order review's (011) spelling
        NONE,
        Other,
        PERSONAL,
        // the surfaces as the later screens and the hub catalog name them (068, 119, 158, 162)
        Glossy,
        Matte,
        Satin,
        Any,
        NotSpecified,       // no surface asked for: any destination will do (112 ProductSupportMgr)
        Unknown,            // no surface seen yet (259 ProductCatalogBuilder)
        Duplex,             // the duplex test-print products' surface (183 SimplePrintObject)
        // the finishes the DPS order details name (166 FormOrderDetailsController2)
        Repositionable,
        Lustre,
        Metallic,
        CanvasGlossy,
        CanvasRoyal,
        CanvasBattleShip,
        Duratrans,
        // the DPS order entry's surfaces (161 FormEnterOrderController) and its "no surface asked" (158 ProductInfoHelper)
        ProfessionalCanvas,
        LaserPressGloss,
        LaserPressGlossMatte,
        LaserPressMatteNoPotting,
        Luster,
        DEFAULT,            // no surface asked: the product's destinations of any surface
        None = DEFAULT,
        // the products' 'mediasurface' attribute as 107 MediaSurfaceHelper parses it (distinct values: looked up by name)
        noSurface,
        glossy,
        matte,
        lustre,
        smoothLustre,
        fauxCanvas,
        mutedMatte,
        canvas,
        CustomVelneto2,     // the desk cube's and ornament cube's surface (068 FormGreetingCardCompositionController2)
        // the film drop editing tool's paper (161 FormEditFilmDropOrderController): semi gloss, high gloss
        Paper_Semi_Gls = SEMI_GLOSS, Paper_Hi_Gls = HIGH_GLOSS
    }
}
