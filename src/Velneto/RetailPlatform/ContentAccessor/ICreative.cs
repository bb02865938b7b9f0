/*
 * Describes a creative: its type, resolution, spec file, external file references, local folder,
 * size and background image. Image holes and text holes are addressed by index, and floating image
 * holes can be added and removed. Text holes carry captions. A print-resolution fetch runs
 * asynchronously and can be cancelled by its cookie. ICreativeFactory builds creatives from an
 * AssetGroup, a resolution, a local folder and a language.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface ICreative
    {
        CreativeType Type { get; }
        CreativeResolution Resolution { get; }
        String SpecFileName { get; }
        List<String> ExternalFileRefs { get; }
        String LocalFolder { get; }
        Double Width { get; }
        Double Height { get; }
        String BackgroundImagePath { get; }
        Int32 NumImageHoles { get; }
        Int32 NumFixedImageHoles { get; }
        Roi ImageHoleRoi (Int32 index);
        IImageHoleAttrs ImageHoleAttrs (Int32 index);
        Roi[] FloatingImageHoleAreas { get; }
        /// <summary>
        /// The returned Int32 is of the same type as the index taken by RemoveFloatingImageHole.
        /// </summary>
        Int32 AddFloatingImageHole (Roi roi, IImageHoleAttrs attrs);
        void RemoveFloatingImageHole (Int32 index);
        Int32 NumTextHoles { get; }
        Roi TextHoleRoi (Int32 index);
        ITextHoleAttrs TextHoleAttrs (Int32 index);
        void SetCaption (Int32 index, String caption);
        String GetCaption (Int32 index);
        void GetPrintRes(String cookie, Object clientData, Action<String, Object, ContentAccessorError> callback);
        void CancelGetPrintRes(String cookie);
    }

    internal interface ICreativeFactory
    {
        ICreative NewCreative(Velneto.RetailPlatform.ContentService.ServiceRef.AssetGroup assetGroup,
                              CreativeResolution resolution, String localFolder, String language);

        /// <summary>
        /// Unlike NewCreative, takes a submitterId and a contentId, the same values that
        /// IWritableDesignsServiceWrapper.RenderWritableDesign requires.
        /// </summary>
        ICreative NewWritableCreative(String submitterId, String contentId,
                                      Velneto.RetailPlatform.ContentService.ServiceRef.AssetGroup assetGroup,
                                      CreativeResolution resolution, String localFolder, String language);
    }
}
