/*
 * Chooses and applies per-layout full-bleed handling for images. Five tables map an orientation
 * key such as "2L,1P" to a strategy that names a layout algorithm, an optional region resize with
 * a count, and an optional image order. MapOutputSizeToAspect returns an index that follows the
 * order in which the constructor adds the tables to FullBleedStrategyContainer, and
 * GetFillBleedStrategyKey builds keys in the same "nL,mP" form the tables use.
 * SetFullBleedStrategy must store a strategy first, because ReSequenceImageList and ResizeRegions
 * both read it and do nothing while it is null. ReSequenceImageList reorders the caller's list in
 * place, and ResizeRegions writes only "ImageWidthMod" and "ImageHeightMod" attributes onto
 * images.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Styles;

namespace Velneto.RetailPlatform.NGLU
{
    public class FullBleedProcessing
    { //format fullbleed to layoutstyle

         /// <summary>
         /// Strategy that ReSequenceImageList and ResizeRegions act on. It stays null until
         /// SetFullBleedStrategy is called.
         /// </summary>
         private FullBleedStrategy _fullBleedStrategy;

        /// <summary>
        /// Holds the five tables in aspect order. Each instance builds its own dictionaries through
        /// the field initializers below, which run before the constructor body adds them here.
        /// </summary>
        [NonSerialized]
        List<Dictionary<string, FullBleedStrategy>> _FullBleedStrategy = new List<Dictionary<string, FullBleedStrategy>>();             



        /// <summary>
        /// Adds the tables in the order 16:9, 4:3, 1:1, 3:4, 9:16, the same order as the ratio list
        /// in MapOutputSizeToAspect, so position n here matches the aspect found at position n
        /// there. Reordering these adds or that list without the other breaks the match.
        /// </summary>
        public FullBleedProcessing()
        {                      
            _FullBleedStrategy.Add(sixteenbynine_dic);           
            _FullBleedStrategy.Add(fourbythree_dic);
            _FullBleedStrategy.Add(onebyone_dic);
            _FullBleedStrategy.Add(threebyfour_dic);
            _FullBleedStrategy.Add(ninebysixteen_dic);            
        }

        /// <summary>
        /// Returns the instance's own list, not a copy, so a caller who edits it or its
        /// dictionaries changes the tables this object holds.
        /// </summary>
        public List<Dictionary<string, FullBleedStrategy>> FullBleedStrategyContainer
        {
            get
            {
                return _FullBleedStrategy;
            }
        }
        /// <summary>
        /// Table for the tallest output, index 4 (height/width near 1.777). Most entries scale
        /// without a resize. "1L,1P" fits one portrait image to half the canvas, and "3P" and
        /// "1L,2P" cut the height of the first three or two images by a quarter. No entry here sets
        /// Sequence, so ReSequenceImageList leaves the image order alone for this table.
        /// </summary>
        [NonSerialized]
        Dictionary<string, FullBleedStrategy> ninebysixteen_dic = new Dictionary<string, FullBleedStrategy>
        {
           {"1L", new FullBleedStrategy{
                RegionsCombination = "1L",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
               }},
                {"1P", new FullBleedStrategy{
                RegionsCombination = "1P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.None,
                  ResizeNum = 0       
               }},
                 {"2L", new FullBleedStrategy{
                RegionsCombination = "2L", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"2P", new FullBleedStrategy{
                RegionsCombination = "2P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
         }},
                 {"1L,1P", new FullBleedStrategy{
                RegionsCombination = "1L,1P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.ReSizePortRegionsToHalfCanvas,
                 ResizeNum = 1
        }}, 
                {"3L", new FullBleedStrategy{
                RegionsCombination = "3L", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                  Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
         }},
                {"3P", new FullBleedStrategy{
                RegionsCombination = "3P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.ReSizePortTo25percentLessPortRegion,
                 ResizeNum = 3
         }},
                {"1L,2P", new FullBleedStrategy{
                RegionsCombination = "1L,2P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.ReSizePortTo25percentLessPortRegion,
                 ResizeNum = 2
        }}, 
                {"2L,1P", new FullBleedStrategy{
                RegionsCombination = "2L,1P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                 {"4L", new FullBleedStrategy{
                RegionsCombination = "4L",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                {"4P", new FullBleedStrategy{
                RegionsCombination = "4P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                {"1L,3P", new FullBleedStrategy{
                RegionsCombination = "1L,3P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                {"2L,2P", new FullBleedStrategy{
                RegionsCombination = "2L,2P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                {"3L,1P", new FullBleedStrategy{
                RegionsCombination = "3L,1P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }} 
        }; 


        
        
        /// <summary>
        /// Table for index 3 (height/width near 1.333). "3L" trims the width of the landscape
        /// images among the first three counted. "1L,1P" fits one portrait image to half the
        /// canvas, and "2L,1P" puts both landscape images ahead of the portrait one. The other
        /// entries differ only in algorithm.
        /// </summary>
        [NonSerialized]
        Dictionary<string, FullBleedStrategy> threebyfour_dic = new Dictionary<string, FullBleedStrategy>
        {
           {"1L", new FullBleedStrategy{
                RegionsCombination = "1L",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                  Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"1P", new FullBleedStrategy{
                RegionsCombination = "1P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                              Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                 {"2L", new FullBleedStrategy{
                RegionsCombination = "2L",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                    Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"2P", new FullBleedStrategy{
                RegionsCombination = "2P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                 {"1L,1P", new FullBleedStrategy{
                RegionsCombination = "1L;1P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.ReSizePortRegionsToHalfCanvas,
                 ResizeNum = 1
        }},
                {"3L", new FullBleedStrategy{
                RegionsCombination = "3L",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                Resize = ReSizeRegionEnum.ReSizeLandTo25percentLessLandRegion,
                ResizeNum = 3
        }},
                {"3P", new FullBleedStrategy{
                RegionsCombination = "3P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                  Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"1L,2P", new FullBleedStrategy{
                RegionsCombination = "1L,2P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                {"2L,1P", new FullBleedStrategy{
                RegionsCombination = "2L,1P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                Resize = ReSizeRegionEnum.None,
                ResizeNum = 0,
                Sequence= "2L,1P"
        }}, 
                 {"4L", new FullBleedStrategy{
                RegionsCombination = "4L", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }}, 
                {"4P", new FullBleedStrategy{
                RegionsCombination = "4P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }}, 
                {"1L,3P", new FullBleedStrategy{
                RegionsCombination = "1L,3P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }}, 
                {"2L,2P", new FullBleedStrategy{
                RegionsCombination = "2L,2P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                {"3L,1P", new FullBleedStrategy{
                RegionsCombination = "3L,1P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }} 
        }; 

        /// <summary>
        /// Table for square output, index 2. "4L" and "2L,2P" apply ReSize25percentLessRegion to up
        /// to four images, "4P" cuts the height of up to four, and "1L,1P" gives the first
        /// landscape image swapped, portrait proportions. Sequence "1L,2P,1L" lays out "2L,2P" as
        /// landscape, two portraits, landscape, and "2L,1P" puts both landscape images first.
        /// </summary>
        [NonSerialized]
        Dictionary<string, FullBleedStrategy> onebyone_dic = new Dictionary<string, FullBleedStrategy>
        {
           {"1L", new FullBleedStrategy{
                RegionsCombination = "1L",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"1P", new FullBleedStrategy{
                RegionsCombination = "1P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                    Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                 {"2L", new FullBleedStrategy{
                RegionsCombination = "2L",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"2P", new FullBleedStrategy{
                RegionsCombination = "2P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                            Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }},
                 {"1L,1P", new FullBleedStrategy{
                RegionsCombination = "1L,P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                Resize = ReSizeRegionEnum.ReSizeLandToPortRegion,
                ResizeNum = 1
        }},
                {"3L", new FullBleedStrategy{
                RegionsCombination = "3L",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"3P", new FullBleedStrategy{
                RegionsCombination = "3P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"1L,2P", new FullBleedStrategy{
                RegionsCombination = "1L,2P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                {"2L,1P", new FullBleedStrategy{
                RegionsCombination = "2L,1P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                Resize = ReSizeRegionEnum.None,
                ResizeNum = 0,
                Sequence= "2L,1P"
        }}, 
                 {"4L", new FullBleedStrategy{
                RegionsCombination = "4L", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.ReSize25percentLessRegion,
                           ResizeNum=4
        }}, 
                {"4P", new FullBleedStrategy{
                RegionsCombination = "4P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                           Resize = ReSizeRegionEnum.ReSizePortTo25percentLessPortRegion,
                ResizeNum=4
        }}, 
                {"1L,3P", new FullBleedStrategy{
                RegionsCombination = "1L,3P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }}, 
                {"2L,2P", new FullBleedStrategy{
                RegionsCombination = "2L,2P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                Resize = ReSizeRegionEnum.ReSize25percentLessRegion,
                ResizeNum=4,
                Sequence = "1L,2P,1L"
        }}, 
                {"3L,1P", new FullBleedStrategy{
                RegionsCombination = "3L,1P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }} 
        }; 

        /// <summary>
        /// Table for index 1 (height/width near 0.75). "3P" fits up to three portrait images to a
        /// third of the canvas width, and "1L,1P" fits portrait images to half the canvas. That
        /// case counts only portrait images, so a ResizeNum of 2 with one portrait image resizes
        /// just that one. "1L,2P" has ResizeNum 4, so all three of its images are trimmed. "2L"
        /// cuts the height of the first two images, and "2L,1P" cuts the first one and also sets an
        /// order.
        /// </summary>
        [NonSerialized]
        Dictionary<string, FullBleedStrategy> fourbythree_dic = new Dictionary<string, FullBleedStrategy>
        {
           {"1L", new FullBleedStrategy{
                RegionsCombination = "1L", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                  Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"1P", new FullBleedStrategy{
                RegionsCombination = "1P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                 {"2L", new FullBleedStrategy{
                RegionsCombination = "2L",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.ReSizePortTo25percentLessPortRegion,
                 ResizeNum = 2
        }},
                {"2P", new FullBleedStrategy{
                RegionsCombination = "2P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                            Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                 {"1L,1P", new FullBleedStrategy{
                RegionsCombination = "1L;1P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.ReSizePortRegionsToHalfCanvas,
                 ResizeNum = 2
        }},
                {"3L", new FullBleedStrategy{
                RegionsCombination = "3L",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"3P", new FullBleedStrategy{
                RegionsCombination = "3P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
         Resize = ReSizeRegionEnum.ReSizePortRegionsToThirdCanvas,
                ResizeNum=3
        }},
                {"1L,2P", new FullBleedStrategy{
                RegionsCombination = "1L,2P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
          Resize = ReSizeRegionEnum.ReSize25percentLessRegion,
                ResizeNum=4
        }}, 
                {"2L,1P", new FullBleedStrategy{
                RegionsCombination = "2L,1P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                Resize = ReSizeRegionEnum.ReSizePortTo25percentLessPortRegion,
                ResizeNum = 1,
                Sequence= "2L,1P"
        }}, 
                 {"4L", new FullBleedStrategy{
                RegionsCombination = "4L",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }}, 
                {"4P", new FullBleedStrategy{
                RegionsCombination = "4P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }}, 
                {"1L,3P", new FullBleedStrategy{
                RegionsCombination = "1L,3P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }}, 
                {"2L,2P", new FullBleedStrategy{
                RegionsCombination = "2L,2P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0,
                Sequence = "1L,2P,1L"
        }}, 
                {"3L,1P", new FullBleedStrategy{
                RegionsCombination = "3L,1P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }} 
        }; 

        /// <summary>
        /// Table for the widest output, index 0 (height/width near 0.5625). "3L,1P" gives its one
        /// portrait image landscape proportions and orders it after the three landscape images.
        /// "2L", "1L,1P" and "1L,2P" cut the height of the first two, one or two images by a
        /// quarter, and "3P" uses ReSize25percentLessRegion on three. "1L,2P", "2L,1P" and "2L,2P"
        /// also set an order.
        /// </summary>
        [NonSerialized]
        Dictionary<string, FullBleedStrategy> sixteenbynine_dic = new Dictionary<string, FullBleedStrategy>
        {
           {"1L", new FullBleedStrategy{
                RegionsCombination = "1L", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }},
                {"1P", new FullBleedStrategy{
                RegionsCombination = "1P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }},
                 {"2L", new FullBleedStrategy{
                RegionsCombination = "2L",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                 Resize = ReSizeRegionEnum.ReSizePortTo25percentLessPortRegion,
                 ResizeNum = 2
        }},
                {"2P", new FullBleedStrategy{
                RegionsCombination = "2P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                              Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }},
                 {"1L,1P", new FullBleedStrategy{
                RegionsCombination = "1L,1P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.ReSizePortTo25percentLessPortRegion,
                 ResizeNum = 1
        }},
                {"3L", new FullBleedStrategy{
                RegionsCombination = "3L", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                                                Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }},
                {"3P", new FullBleedStrategy{
                RegionsCombination = "3P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
         Resize = ReSizeRegionEnum.ReSize25percentLessRegion,
                ResizeNum=3
        }},
                {"1L,2P", new FullBleedStrategy{
                RegionsCombination = "1L,2P", 
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
          Resize = ReSizeRegionEnum.ReSizePortTo25percentLessPortRegion,
                ResizeNum=2,
                Sequence= "1L,2P"
        }}, 
                {"2L,1P", new FullBleedStrategy{
                RegionsCombination = "2L,1P",
                 Algorithmn = LayoutAlgorithm.AspectRatioMatch,
                Resize = ReSizeRegionEnum.None,
                ResizeNum=0,
                Sequence= "2L,1P"
        }}, 
                 {"4L", new FullBleedStrategy{
                RegionsCombination = "4L",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                {"4P", new FullBleedStrategy{
                RegionsCombination = "4P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum = 0
        }}, 
                {"1L,3P", new FullBleedStrategy{
                RegionsCombination = "1L,3P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.None,
                ResizeNum=0
        }}, 
                {"2L,2P", new FullBleedStrategy{
                RegionsCombination = "2L,2P", 
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                               Resize = ReSizeRegionEnum.None,
                ResizeNum = 0,
                Sequence= "1L,2P,1L"
        }}, 
                {"3L,1P", new FullBleedStrategy{
                RegionsCombination = "3L,1P",
                 Algorithmn = LayoutAlgorithm.SimpleScale,
                 Resize = ReSizeRegionEnum.ReSizePortToLandRegion,
                ResizeNum = 1,
                Sequence= "3L,1P"
        }} 
        }; 




        /// <summary>
        /// Call this before ReSequenceImageList and ResizeRegions. Passing null makes both do
        /// nothing until another strategy is set.
        /// </summary>
        public void SetFullBleedStrategy(FullBleedStrategy fullBleedStrategy)
        {
            _fullBleedStrategy = fullBleedStrategy;
        }

        /// <summary>
        /// Classifies an output size by height over usable width and returns the position of the
        /// nearest of five ratios as an enum value. Example: width 1000, height 600 and no margin
        /// give 0.6, which is 0.0375 from 0.5625 and 0.15 from 0.75, so index 0 wins. Width 1200
        /// with margin 200 gives 600/1000 and the same result.
        /// </summary>
        public OuputAspectEnum MapOutputSizeToAspect(double layoutWidth, double layoutHeight, double bindingMargin)
        {
            OuputAspectEnum outputSizeToOuputAspect = OuputAspectEnum.Undefined;
            // Ratios are height over width, so 0.5625 (9/16) is the 16:9 output that is wider than
            // tall. Their order must match the table order set in the constructor.
            List<double> outputSizeAspect = new List<double>() { 0.5625, 0.75, 1, 1.333, 1.777 }; //16:9, 4:3, 1:1, 3:4, 9:16
            
            // The binding margin comes off the width only. If width equals the margin, the
            // division gives infinity (NaN when height is also 0), no distance beats the start
            // value, and the result stays Undefined.
            double aspectRatio = layoutHeight / (layoutWidth - bindingMargin);

            // The start value means nothing has matched yet. A ratio more than 10 from every
            // entry, such as one from a negative usable width, leaves the result Undefined.
            double aspectDistance = 10.0;

            for (int index = 0; index < outputSizeAspect.Count; index++)
            {
                double aspectMatcher = outputSizeAspect[index];

                // With a strict comparison, a ratio exactly halfway between two entries goes to
                // the earlier one.
                if (aspectDistance > Math.Abs(aspectRatio - aspectMatcher))
                {
                    aspectDistance = Math.Abs(aspectRatio - aspectMatcher);

                    // The list position becomes the enum value, so this relies on the enum's
                    // members 0 to 4 running in the same order as the list.
                    outputSizeToOuputAspect = (OuputAspectEnum)index;

                }

            }

            return outputSizeToOuputAspect;
        }

        /// <summary>
        /// Builds the lookup key by counting image orientations, landscape count first. Two 800x600
        /// images and one 600x900 image give "2L,1P", three portrait images give "3P", and an empty
        /// list gives "". Images missing either size attribute are not counted, so the key can
        /// cover fewer images than the list holds. The tables hold keys for at most four images.
        /// </summary>
        public string GetFillBleedStrategyKey(List<NGLUImage> imageList, List<List<NGLUTextBox>> TextBoxList)
        {
            string fillBleedKey = "";
            
            if (0 < imageList.Count)
            {
                int numPortraitImages = 0;
                int numLandscapeImages = 0;

                for (int i = 0; i < imageList.Count; i++)
                {                    
                    if (imageList[i].HasAttribute("ImageWidth") && imageList[i].HasAttribute("ImageHeight"))
                    {
                        double imageWidth = (double)imageList[i].GetAttribute("ImageWidth");
                        double imageHeight = (double)imageList[i].GetAttribute("ImageHeight");

                        // A ratio of exactly 1 is not above 1, so square images count as
                        // landscape.
                        if (imageHeight / imageWidth > 1.0)
                            numPortraitImages++;
                        else
                            numLandscapeImages++;
                    }
                }
                if (0 < numLandscapeImages)
                {
                    fillBleedKey = fillBleedKey + numLandscapeImages.ToString() + "L";
                }
                if (0 < numPortraitImages)
                {

                    // The comma goes in only after a landscape part, so a portrait-only key has no
                    // leading comma.
                    if (!string.IsNullOrEmpty(fillBleedKey))
                    {
                        fillBleedKey += ",";
                    }
                    fillBleedKey = fillBleedKey + numPortraitImages.ToString() + "P";
                }
            }
            return fillBleedKey;

        }

        /// <summary>
        /// Reorders imageList in place to follow the stored strategy's Sequence, a comma list of
        /// counted parts such as "1L,2P,1L". Each part takes that many images of its orientation,
        /// scanning from the front of what remains. Example: "1L,2P,1L" with [P1, L1, P2, L2, P3]
        /// takes L1, then P1 and P2, then L2, and appends P3 as leftover, giving [L1, P1, P2, L2,
        /// P3]. Nothing changes when no strategy is set or it has no Sequence.
        /// </summary>
        public void ReSequenceImageList(int imageCount, ref List<NGLUImage> imageList, List<List<NGLUTextBox>> TextBoxList, ILayoutStyle style)
        {
            if (null != _fullBleedStrategy && null != _fullBleedStrategy.Sequence)
            {
                List<NGLUImage> tempimageList = new List<NGLUImage>();

               

                // Splitting on commas yields parts such as "2L" or "1P". Empty parts from doubled
                // commas are skipped below.
                string[] seqStr = _fullBleedStrategy.Sequence.Split(',');

                Console.WriteLine("Sequence = " + _fullBleedStrategy.Sequence);

                for (int i = 0; i < seqStr.Length; i++)
                {
                    string part = seqStr[i];

                    if (!string.IsNullOrEmpty(part))
                    {
                        if (part.Contains("L"))
                        {
                            if (part.Contains(",") && part.Substring(part.Length - 1).CompareTo(",") == 0)
                            {
                                part= part.Remove(part.Length - 1);
                            }

                            // Drops the trailing letter so only the count remains, so "2L" becomes
                            // "2". The part then holds neither "L" nor "P", so the portrait branch
                            // below does not also run on it.
                            if (part.Contains("L") && part.Substring(part.Length - 1).CompareTo("L") == 0)
                            {
                                part = part.Remove(part.Length - 1);
                            }

                            // A part with no digits before its letter, such as "L", leaves an
                            // empty string here, which Convert.ToInt32 rejects with a
                            // FormatException.
                            int numberOfIteration = Convert.ToInt32(part);

                            // Stops when the count is met or the list runs out, so asking for more
                            // landscape images than exist moves only those present.
                            for (int j = 0; (j < imageList.Count) && (0 < numberOfIteration); j++)
                            {
                                // Landscape here means width strictly greater than height, and the
                                // portrait test below needs width strictly less. Square images are
                                // therefore moved by neither and end up with the leftovers,
                                // although GetFillBleedStrategyKey counts them as landscape.
                                if (imageList[j].HasAttribute("ImageWidth") && imageList[j].HasAttribute("ImageHeight") && (double)(imageList[j].GetAttribute("ImageWidth")) > (double)(imageList[j].GetAttribute("ImageHeight")))
                                {
                                    NGLUImage temp=imageList[j];
                                    tempimageList.Add(temp);

                                    imageList.Remove(temp);

                                    numberOfIteration--;
                                    // Removing shifts later items down by one, so stepping back
                                    // makes the next pass check the item that moved into slot j
                                    // instead of skipping it.
                                    j--;
                                }
                            }
                        }
                        // Same count extraction as the landscape branch, for parts ending in "P".
                        if (part.Contains("P"))
                        {
                            if (part.Contains(",") && part.Substring(part.Length - 1).CompareTo(",") == 0)
                            {
                                part = part.Remove(part.Length - 1);
                            }
                            if (part.Contains("P") && part.Substring(part.Length - 1).CompareTo("P") == 0)
                            {
                                part = part.Remove(part.Length - 1);
                            }

                            int numberOfIteration = Convert.ToInt32(part);
                            for (int j = 0; (j < imageList.Count) && (0 < numberOfIteration); j++)
                            {
                                if (imageList[j].HasAttribute("ImageWidth") && imageList[j].HasAttribute("ImageHeight") && (double)(imageList[j].GetAttribute("ImageWidth")) < (double)(imageList[j].GetAttribute("ImageHeight")))
                                {
                                    NGLUImage temp = imageList[j];
                                    tempimageList.Add(temp);

                                    imageList.Remove(temp);

                                    numberOfIteration--;
                                    j--;
                                }
                            }
                        
                        }
                    }
                }
                // Images no part claimed keep their relative order and follow the sequenced ones.
                tempimageList.AddRange(imageList);
                // The list object passed in is emptied and refilled rather than replaced, so every
                // holder of that same list sees the new order.
                imageList.Clear();
                if (imageList.Count == 0)
                {
                    foreach (NGLUImage ngluImage in tempimageList)
                    {
                        imageList.Add(ngluImage); 
                    } 
                }
            }
        }

        /// <summary>
        /// Applies the stored strategy's Resize mode by writing "ImageWidthMod" and/or
        /// "ImageHeightMod" onto up to ResizeNum images, walking from the front of the list. Null
        /// entries and images missing a size attribute are passed over and never counted. Which
        /// images count toward ResizeNum differs by case, as noted on each. Every loop also stops
        /// at the end of the list, so a ResizeNum larger than the list writes only what the list
        /// holds. Only ReSizeRegionToCanvas reads imageCount.
        /// </summary>
        public void ResizeRegions(int imageCount, List<NGLUImage> imageList, List<List<NGLUTextBox>> TextBoxList, ILayoutStyle style, double canvasWidth, double canvasHeight)
        {
            int resizedImageCount = 0;
            int i = 0;
            double imageWidth = 0;
            double imageHeight = 0;
            
            // With no strategy set, the method writes nothing.
            if (_fullBleedStrategy != null)
            {
                Console.WriteLine("Resize = " + _fullBleedStrategy.Resize);


                switch (_fullBleedStrategy.Resize)
                {
                    case ReSizeRegionEnum.None:
                        break;
                    // Shrinks the longer side to three quarters, so 600x1000 gets ImageHeightMod
                    // 750 and 1000x600 gets ImageWidthMod 750. The write is skipped when the
                    // shorter side already equals three quarters of the longer, as with 600x800,
                    // but that image still counts toward ResizeNum.
                    case ReSizeRegionEnum.ReSize25percentLessRegion:
                        for (i = 0; (i < imageList.Count) && (resizedImageCount < _fullBleedStrategy.ResizeNum); i++)
                        {
                            if (null != imageList[i] && imageList[i].HasAttribute("ImageWidth") && imageList[i].HasAttribute("ImageHeight"))
                            {
                                imageWidth = (double)imageList[i].GetAttribute("ImageWidth");
                                imageHeight = (double)imageList[i].GetAttribute("ImageHeight");
                                if (imageWidth < imageHeight)
                                {
                                    if (0 < Math.Abs(imageWidth - (imageHeight * 0.75)))
                                    {
                                        imageList[i].SetAttribute("ImageHeightMod", imageHeight * 0.75);
                                    }
                                }
                                else
                                {
                                    if (0 < Math.Abs(imageHeight - (imageWidth * 0.75)))
                                    {
                                        imageList[i].SetAttribute("ImageWidthMod", imageWidth * 0.75);
                                    }
                                }
                                resizedImageCount++;
                            }
                        }
                        break;
                    // Only images at least as wide as tall get ImageWidthMod = 0.75 x width.
                    // Portrait images are left alone but still use up the count, so with ResizeNum
                    // 3 and [P, L, L, L] the last landscape image is not touched.
                    case ReSizeRegionEnum.ReSizeLandTo25percentLessLandRegion:
                        for (i = 0; (i < imageList.Count) && (resizedImageCount < _fullBleedStrategy.ResizeNum); i++)
                        {
                            if (null != imageList[i] && imageList[i].HasAttribute("ImageWidth") && imageList[i].HasAttribute("ImageHeight"))
                            {
                                imageWidth = (double)imageList[i].GetAttribute("ImageWidth");
                                imageHeight = (double)imageList[i].GetAttribute("ImageHeight");
                                if (imageWidth >= imageHeight)
                                {
                                    if (0 < Math.Abs(imageHeight - (imageWidth * 0.75)))
                                    {
                                        imageList[i].SetAttribute("ImageWidthMod", imageWidth * 0.75);
                                    }
                                }
                                resizedImageCount++;
                            }
                        }
                        break;
                    // Applies to each counted image whatever its orientation: ImageHeightMod =
                    // 0.75 x height, so 1000x600 gets 450. The write is skipped when width already
                    // equals that value.
                    case ReSizeRegionEnum.ReSizePortTo25percentLessPortRegion:
                        for (i = 0; (i < imageList.Count) && (resizedImageCount < _fullBleedStrategy.ResizeNum); i++)
                        {
                            if (null != imageList[i] && imageList[i].HasAttribute("ImageWidth") && imageList[i].HasAttribute("ImageHeight"))
                            {
                                imageWidth = (double)imageList[i].GetAttribute("ImageWidth");
                                imageHeight = (double)imageList[i].GetAttribute("ImageHeight");
                                if (0 < Math.Abs(imageWidth - (imageHeight * 0.75)))
                                {
                                    imageList[i].SetAttribute("ImageHeightMod", imageHeight * 0.75);
                                }

                                resizedImageCount++;
                            }
                        }
                        break;
                    // Gives a landscape image portrait proportions by swapping its sides, so
                    // 1200x800 gets ImageHeightMod 1200 and ImageWidthMod 800. Only images with
                    // width strictly greater count toward ResizeNum, so portrait and square images
                    // are skipped without using it up.
                    case ReSizeRegionEnum.ReSizeLandToPortRegion:
                        {
                            for (i = 0; (i < imageList.Count) && (resizedImageCount < _fullBleedStrategy.ResizeNum); i++)
                            {
                                if (null != imageList[i] && imageList[i].HasAttribute("ImageWidth") && imageList[i].HasAttribute("ImageHeight"))
                                {
                                   imageWidth = (double)imageList[i].GetAttribute("ImageWidth");
                                   imageHeight = (double)imageList[i].GetAttribute("ImageHeight");
                                   if (imageWidth > imageHeight)
                                   {
                                       imageList[i].SetAttribute("ImageHeightMod", imageWidth);
                                       imageList[i].SetAttribute("ImageWidthMod", imageHeight);

                                       resizedImageCount++;
                                   }
                                }
                            }
                            break;    
                        }
                    // Mirror of the case above. Portrait images (width strictly less) get their
                    // sides swapped, so 800x1200 gets ImageWidthMod 1200 and ImageHeightMod 800,
                    // and only they count.
                    case ReSizeRegionEnum.ReSizePortToLandRegion:
                        {
                            for (i = 0; (i < imageList.Count) && (resizedImageCount < _fullBleedStrategy.ResizeNum); i++)
                            {
                                if (null != imageList[i] && imageList[i].HasAttribute("ImageWidth") && imageList[i].HasAttribute("ImageHeight"))
                                {
                                   imageWidth = (double)imageList[i].GetAttribute("ImageWidth");
                                   imageHeight = (double)imageList[i].GetAttribute("ImageHeight");
                                   if (imageWidth < imageHeight)
                                   {
                                       imageList[i].SetAttribute("ImageHeightMod", imageWidth);
                                       imageList[i].SetAttribute("ImageWidthMod", imageHeight);

                                       resizedImageCount++;
                                   }
                                }
                            }
                            break;    
                        }
                    // Fits each portrait image to a slot half the canvas wide and the full canvas
                    // high. It keeps one side and cuts the other so the region has the slot's
                    // height/width and lies within the image. Landscape and square images are
                    // skipped by continue and do not count toward ResizeNum.
                    case ReSizeRegionEnum.ReSizePortRegionsToHalfCanvas:
                        {
                            //Find aspect for half canvas:
                            double halfCanvasWidth = canvasWidth / 2;
                            // A 1000x1000 canvas gives a slot 500 wide with height/width 2, and a
                            // 1600x900 canvas gives 800 wide and 1.125.
                            double halfCanvasAspect = canvasHeight / halfCanvasWidth;
                            for (i = 0; (i < imageList.Count) && (resizedImageCount < _fullBleedStrategy.ResizeNum); i++)
                            {

                                if (null != imageList[i] && imageList[i].HasAttribute("ImageWidth") && imageList[i].HasAttribute("ImageHeight"))
                                {
                                    imageWidth = (double)imageList[i].GetAttribute("ImageWidth");
                                    imageHeight = (double)imageList[i].GetAttribute("ImageHeight");
                                    double imageAspect = imageHeight / imageWidth;

                                    if (imageWidth >= imageHeight)
                                    {
                                        continue;
                                    }
                                    // When the slot is taller than the image, the height is kept
                                    // and the width narrowed. On the 1000x1000 canvas, a 600x900
                                    // image (1.5) gets height 900 and width 900 x 500 / 1000 =
                                    // 450.
                                    if (halfCanvasAspect > imageAspect)
                                    {   //Height needs to be sized
                                        imageList[i].SetAttribute("ImageHeightMod", imageHeight);
                                        imageList[i].SetAttribute("ImageWidthMod", (imageHeight * halfCanvasWidth) / canvasHeight);
                                    }
                                    else
                                    {   //Width needs to be sized
                                        // When the image is taller than the slot, the width is
                                        // kept and the height shortened. On the 1600x900 canvas, a
                                        // 600x900 image (1.5 > 1.125) gets width 600 and height
                                        // 600 x 900 / 800 = 675.
                                        imageList[i].SetAttribute("ImageWidthMod", imageWidth);
                                        imageList[i].SetAttribute("ImageHeightMod", imageWidth * canvasHeight / halfCanvasWidth);

                                    }
                                    resizedImageCount++;
                                }
                            }
                            break;
                        }
                    // Same fitting as the half-canvas case with a slot one third of the canvas
                    // wide. A 1200x800 canvas gives a 400-wide slot with height/width 2, so a
                    // 600x900 image becomes 450x900.
                    case ReSizeRegionEnum.ReSizePortRegionsToThirdCanvas:
                        {
                            double thirdCanvasWidth = canvasWidth / 3;
                            double thirdCanvasAspect = canvasHeight / thirdCanvasWidth;
                            for (i = 0; (i < imageList.Count) && (resizedImageCount < _fullBleedStrategy.ResizeNum); i++)
                            {

                                if (null != imageList[i] && imageList[i].HasAttribute("ImageWidth") && imageList[i].HasAttribute("ImageHeight"))
                                {
                                    imageWidth = (double)imageList[i].GetAttribute("ImageWidth");
                                    imageHeight = (double)imageList[i].GetAttribute("ImageHeight");
                                    double imageAspect = imageHeight / imageWidth;

                                    if (imageWidth >= imageHeight)
                                    {
                                        continue;
                                    }
                                    if (thirdCanvasAspect > imageAspect)
                                    {   //Height needs to be sized
                                        imageList[i].SetAttribute("ImageHeightMod", imageHeight);
                                        imageList[i].SetAttribute("ImageWidthMod", (imageHeight * thirdCanvasWidth) / canvasHeight);
                                    }
                                    else
                                    {   //Width needs to be sized
                                        imageList[i].SetAttribute("ImageWidthMod", imageWidth);
                                        imageList[i].SetAttribute("ImageHeightMod", imageWidth * canvasHeight / thirdCanvasWidth);

                                    }
                                    resizedImageCount++;
                                }
                            }
                            break;
                        }
                    // Fits a single image to the whole canvas, and only when imageCount and the
                    // list both hold exactly one image with both size attributes. ResizeNum is not
                    // read. With a 1600x900 canvas (0.5625) and a 1000x1000 image (1.0), the else
                    // branch gives width 1000 and height 1000 x 900 / 1600 = 562.5.
                    case ReSizeRegionEnum.ReSizeRegionToCanvas:
                        {
                            if ((1 == imageCount) &&
                                (1 == imageList.Count) &&

                                 null != imageList[0] &&
                                imageList[0].HasAttribute("ImageWidth") && imageList[0].HasAttribute("ImageHeight")
                            )
                            {
                                imageWidth = (double)imageList[0].GetAttribute("ImageWidth");
                                imageHeight = (double)imageList[0].GetAttribute("ImageHeight");
                                double imageAspect = imageHeight / imageWidth;
                                if ((canvasHeight / canvasWidth) > imageAspect)
                                {
                                    imageList[0].SetAttribute("ImageHeightMod", imageHeight);
                                    imageList[0].SetAttribute("ImageWidthMod", (imageHeight * canvasWidth) / canvasHeight);
                                }
                                else
                                {
                                    imageList[0].SetAttribute("ImageWidthMod", imageWidth);
                                    imageList[0].SetAttribute("ImageHeightMod", imageWidth * canvasHeight / canvasWidth);
                                }
                            }
                            break;
                        }
                    // Any other Resize value writes nothing.
                    default:
                        break;

                }
            }
        } 
    }
}
