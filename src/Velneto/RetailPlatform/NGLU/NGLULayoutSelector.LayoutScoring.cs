using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// Graphic design layout selection algorithm, based on NGLUPlus. 
    /// 
    /// This algorithm will select, size, crop, and measure NGLU layouts inside of an input layout template.
    /// The sizing, and cropping is one based on NGLUPlus code(NGLUPageLayout).   The selection, and 
    /// measuring modules are written by us.   They are mainly one-for-one rewrites of their original NGLUPlus
    /// component, but simplified and optimized for our use case, instead of using the implementation of 
    /// NGLUPlus.
    /// </summary>
    public partial class NGLULayoutSelector : NGLUAlgorithm, INGLULayoutSelector, IPersistentObject
    {
        static Dictionary<string, int> _MaxNumImagesPerPageDictionary = new Dictionary<string, int>();

        #region IPersistentObject

        public bool Dirty
        {
            get { return mDirty; }
            set { }
        }

        public string StorageName
        {
            get { return "NGLULayoutSelector"; }
        }

        public void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            //because we cannot keep the track of the layout used if we restore a NGLUAlgorithmClass, so just reload the file
            double nPageWidth = _PageWidth;
            double nPageHeight = _PageHeight;
            double nMargin = _Margin;
            bool bMargin = _bHasMargin;
            string tempProductfolder = _ProductFolder;

            InitMembers(_bRemoveDuplicateLayouts);

            Init();

            _bHasMargin = bMargin;
            SetPageSize(nPageWidth, nPageHeight, nMargin, tempProductfolder);
        }

        public void OnSaved(IObjectStore store, IObjectRecord record)
        {
            if (_PagesList == null && _NonSerializedPagesList != null)
            {
                // Have to set PagesList back to what it was if you're serializing.
                _PagesList = _NonSerializedPagesList;
                _NonSerializedPagesList = null;
            }

            if (_PageLayoutIndex == null && _NonSerializedPageLayoutIndex != null)
            {
                // Have to set _PageLayoutIndex back to what it was if you're serializing.
                _PageLayoutIndex = _NonSerializedPageLayoutIndex;
                _NonSerializedPageLayoutIndex = null;
            }

            if (_ImagesList == null && _NonSerializedImagesList != null)
            {
                // Have to set _ImagesList back to what it was if you're serializing.
                _ImagesList = _NonSerializedImagesList;
                _NonSerializedImagesList = null;
            }
            if (_TextBoxList == null && _NonSerializedTextBoxList != null)
            {
                // Have to set _TextBoxList back to what it was if you're serializing.
                _TextBoxList = _NonSerializedTextBoxList;
                _NonSerializedTextBoxList = null;
            }

            if (_pageFilePath == null && _NonSerializedPageFilePath != null)
            {
                _pageFilePath = _NonSerializedPageFilePath;
                _NonSerializedPageFilePath = null;
            }

            if (_LayoutsDictionary == null && _NonSerializedLayoutsDictionary != null)
            {
                _LayoutsDictionary = _NonSerializedLayoutsDictionary;
                _NonSerializedLayoutsDictionary = null;
            }

            if (!_imageLimit.HasValue && _NonSerializedImageLimit.HasValue)
            {
                _imageLimit = _NonSerializedImageLimit;
                _NonSerializedImageLimit = null;
            }

            Dirty = false;
        }

        public void OnSaving(IObjectStore store, IObjectRecord record)
        {
            if (_PagesList != null)
            {
                // Can't serialize interface pointers, need to do this...
                _NonSerializedPagesList = _PagesList;
                _PagesList = null;
            }

            if (_PageLayoutIndex != null)
            {
                // Can't serialize interface pointers, need to do this...
                _NonSerializedPageLayoutIndex = _PageLayoutIndex;
                _PageLayoutIndex = null;
            }

            if (_ImagesList != null)
            {
                // Can't serialize interface pointers, need to do this...
                _NonSerializedImagesList = _ImagesList;
                _ImagesList = null;
            }
            if (_TextBoxList != null)
            {
                // Can't serialize interface pointers, need to do this...
                _NonSerializedTextBoxList = _TextBoxList;
                _TextBoxList = null;
            }
            if (_pageFilePath != null)
            {
                _NonSerializedPageFilePath = _pageFilePath;
                _pageFilePath = null;
            }

            if (_LayoutsDictionary != null)
            {
                _NonSerializedLayoutsDictionary = _LayoutsDictionary;
                _LayoutsDictionary = null;
            }

            if (_imageLimit != null)
            {
                _NonSerializedImageLimit = _imageLimit;
                _imageLimit = null;
            }
        }

        public long DBRecordId { get; set; }

        public DateTime LastModified { get; set; }

        #endregion

        #region public functions required by GUI for content change

        /// <summary>
        /// Make the specified image size smaller so to fit it into a predefined cell of layout for image preview
        /// When this function is called, pageIndex equals 0.  We need to alway find the LayoutIndex(specified position LayoutIndex) 
        /// using the slot.  Hard to get it otherwise without more significant change 
        /// </summary>
        /// <param name="productItemIds">the product itemids that occupy the command region</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <param name="layoutIndex">start index of the text box layout inside the template</param>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>

        public INGLUPageLayout MakeImageSmaller(string[] productItemIds, int pageIndex, bool IsLeftMargin, int layoutIndex)
        {
            return InternalCanMakeCellContentBigger(null, null, productItemIds, pageIndex, IsLeftMargin, null, null, false, true);
        }

        /// <summary>
        /// Make the specified image size smaller so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="productInputImage">the individual image to make larger</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <param name="layoutIndex">start index of the text box layout inside the template</param>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>
        public INGLUPageLayout MakeImageSmaller(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin, int layoutIndex)
        {
            if (productInputImage == null)
            {
                return null;
            }

            return InternalCanMakeCellContentBigger(null, null, new string[] { productInputImage.UniqueID }, pageIndex, IsLeftMargin, null, null, false, true);
        }

        /// <summary>
        /// Make the specified image size smaller so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="productInput">the compound layout with the individual image to make larger</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <param name="layoutIndex">start index of the text box layout inside the template</param>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>

        public INGLUPageLayout MakeImageSmaller(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin, int layoutIndex)
        {
            if (productInput == null)
            {
                return null;
            }

            return InternalCanMakeCellContentBigger(productInput, null, null, pageIndex, IsLeftMargin, null, null, false, true);
        }

        /// <summary>
        /// Make the specified image size larger so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="sources">the sources that occupy the command region</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <remarks>This function is called when Create Preview and pageIndex always points to 0.</remarks>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>
        public INGLUPageLayout MakeImageBigger(ISource[] sources, int pageIndex, bool IsLeftMargin)
        {
            //1/24/2012 NGL++ only uses productitemid
            return InternalCanMakeCellContentBigger(null, sources, null, pageIndex, IsLeftMargin, null, null, true, true);
        }

        /// <summary>
        /// Make the specified image size larger so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="productItemIds">the product itemids that occupy the command region</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <remarks>This function is called when Create Preview and pageIndex always points to 0.</remarks>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>
        public INGLUPageLayout MakeImageBigger(string[] productItemIds, int pageIndex, bool IsLeftMargin)
        {
            //1/24/2012 NGL++ only uses productitemid
            return InternalCanMakeCellContentBigger(null, null, productItemIds, pageIndex, IsLeftMargin, null, null, true, true);
        }

        /// <summary>
        /// Make the specified image size larger so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="productInputImage">the individual image to make larger</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <remarks>This function is called when Create Preview and pageIndex always points to 0.</remarks>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>
        public INGLUPageLayout MakeImageBigger(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin)
        { 
            if (productInputImage == null)
            {
                return null;
            }

            return InternalCanMakeCellContentBigger(null, null, new string[] { productInputImage.UniqueID }, pageIndex, IsLeftMargin, null, null, true, true);
        }

        /// <summary>
        /// Make the specified image size larger so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="productInput">the compound layout with the individual image to make larger</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <remarks>This function is called when Create Preview and pageIndex always points to 0.</remarks>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>

        public INGLUPageLayout MakeImageBigger(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin)
        {
            if(productInput == null)
            {
                return null;
            }

            return InternalCanMakeCellContentBigger(productInput, null, null, pageIndex, IsLeftMargin, null, null, true, true);
        }

        /// <summary>
        /// Make the specified image size larger so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="sources">the sources that occupy the command region</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <param name="LayoutTitleID">the layout id of current cell</param>
        /// <param name="RegionID">the region name of current cell</param>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>
        public INGLUPageLayout MakeImageBigger(ISource[] sources, int pageIndex, bool IsLeftMargin, string LayoutTitleID, string RegionID)
        {
            //1/24/2012 NGL++ only uses productitemid
            return InternalCanMakeCellContentBigger(null, sources, null, pageIndex, IsLeftMargin, LayoutTitleID, RegionID, true, true);
        }

        /// <summary>
        /// Make the specified image size larger so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="productItemIds">the product itemids that occupy the command region</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <param name="LayoutTitleID">the layout id of current cell</param>
        /// <param name="RegionID">the region name of current cell</param>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>

        public INGLUPageLayout MakeImageBigger(string[] productItemIds, int pageIndex, bool IsLeftMargin, string LayoutTitleID, string RegionID)
        {
            //1/24/2012 NGL++ only uses productitemid
            return InternalCanMakeCellContentBigger(null, null, productItemIds, pageIndex, IsLeftMargin, LayoutTitleID, RegionID, true, true);
        }

        /// <summary>
        /// Make the specified image size larger so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="productInputImage">the individual image to make larger</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <param name="LayoutTitleID">the layout id of current cell</param>
        /// <param name="RegionID">the region name of current cell</param>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>

        public INGLUPageLayout MakeImageBigger(IProductInputImage productInputImage, int pageIndex, bool IsLeftMargin, string LayoutTitleID, string RegionID)
        {
            if (productInputImage == null)
            {
                return null;
            }

            return InternalCanMakeCellContentBigger(null, null, new string[] { productInputImage.UniqueID }, pageIndex, IsLeftMargin, LayoutTitleID, RegionID, true, true);
        }

        /// <summary>
        /// Make the specified image size larger so to fit it into a predefined cell of layout for image preview
        /// </summary>
        /// <param name="productInput">the compound layout with the individual image to make larger</param>
        /// <param name="pageIndex"></param>
        /// <param name="IsLeftMargin">start index of the text box layout inside the template</param>
        /// <param name="LayoutTitleID">the layout id of current cell</param>
        /// <param name="RegionID">the region name of current cell</param>
        /// <returns>if successful returns the new layout and score otherwise, it will return null</returns>
        public INGLUPageLayout MakeImageBigger(IProductCompoundInputLayoutInfo productInput, int pageIndex, bool IsLeftMargin, string LayoutTitleID, string RegionID)
        {
            if (productInput == null)
            {
                return null;
            }

            return InternalCanMakeCellContentBigger(productInput, null, null, pageIndex, IsLeftMargin, LayoutTitleID, RegionID, true, true);
        }

        #endregion

        #region  really private functions

        /// <summary>
        /// Performs measurement and computes the storage of the page layout
        /// </summary>
        /// <param name="tempNGLUPageLayout">page layout to be measured</param>
        /// <returns>returns the sum total fitness score of the page layout</returns>
        private double PerformPageFitnessScoring(NGLUPageLayout tempNGLUPageLayout)
        {
            double NGLUPageFitnessScore = 0;

            //Perform measurement
            for (int pageRegions = 0; pageRegions < tempNGLUPageLayout.GetNumberOfRegions(); pageRegions++)
            {
                NGLURegion ngluPageRegion = tempNGLUPageLayout.GetRegion(pageRegions);
                List<NGLUTextBox> ngluRegionMyTextBoxes = ngluPageRegion.GetMyTextBoxes();
                INGLUImage ngluRegionToImage = ngluPageRegion.GetMyObject() as INGLUImage;
                ngluRegionToImage.FitnessScore = tempNGLUPageLayout.PerformMeasurement(ngluRegionToImage, ngluRegionMyTextBoxes, ngluPageRegion, Plugins, true);

                NGLUPageFitnessScore += ngluRegionToImage.FitnessScore;
            }
            return NGLUPageFitnessScore;
        }

        /// <summary>
        /// Perform fitness scoring on the page layout
        /// </summary>
        /// <param name="pageList">the list to score</param>
        /// <returns></returns>
        private bool ScoreLayouts(ref List<INGLUPageLayout> pageList, bool bNoSort = false)
        {
            bool scored = false;

            if (pageList != null && pageList.Count > 0)
            {
                List<INGLUPageLayout> layoutsToRemove = new List<INGLUPageLayout>();

                for (int index = 0; index < pageList.Count; index++)
                {
                    INGLUPageLayout particularPage = pageList[index];

                    if (particularPage != null && particularPage.FitnessScore == 0)
                    {
                        if (!particularPage.ScoreLayout(Plugins))
                        {
                            layoutsToRemove.Add(particularPage);
                        }
                    }
                    else
                    {
                        scored = true;
                    }
                }

                //Sort the layouts by descending score if there is more than one element in the list to sort
                if (pageList.Count > 1 && !bNoSort)
                {
                    pageList.Sort(0, pageList.Count, new NGLUPageLayoutComparer());
                }

                outputPages(pageList);

                scored = true;
            }

            return scored;
        }
        #endregion

        #region some debugging purpose functions
        //store all pages into a file for later validation
        private void outputPages(List<INGLUPageLayout> pageList)
        {
        }

        #endregion

        #region helper functions
        /// <summary>
        /// To reduce the variation, remove the less fit layouts that have the same regions
        /// </summary> 
        private int RemoveDuplicateLayout(ref List<INGLUPageLayout> layoutsList)
        {
            int nRemoved = 0;

            if (!_bRemoveDuplicateLayouts)
            {
                return nRemoved;
            }

            // Read the duplicate layout tolerance from config file , default -1 is used if it's not defined in configuration file          
            double duplicateLayoutTolerance = Cfg.GetDouble("NGLUAlgorithm", "DuplicateLayoutTolerance", -1);

            //if it's negative, then no work for removing
            if (duplicateLayoutTolerance < 0)
                return 0;

            if (layoutsList == null || layoutsList.Count <= 0)
            {
                return 0;
            }

            List<INGLUPageLayout> layoutsLeft = layoutsList;
            List<INGLUPageLayout> uniqueLayoutList = new List<INGLUPageLayout>();

            //1. Do precalcluate so to improve the efficency a little
            List<List<Rect>> allNormalizedLayouts = new List<List<Rect>>();

            layoutsLeft.ForEach(layout =>
            {
                var uiLayout = layout as NGLUPageLayout;
                allNormalizedLayouts.Add(GetNormalizedBoundingRegions(uiLayout));
            });

            //A. Search the upper and left bound of the layout
            //B. Normalize all others

            //2. Iterate all lefted layouts and remove the duplicate ones
            //a)If find two variation with same regions, remove the one with lower score
            List<int> usedIndexes = new List<int>();

            for (int index = 0; index < layoutsLeft.Count; index++)
            {
                NGLUPageLayout curLayoutA = layoutsLeft[index] as NGLUPageLayout;

                if (curLayoutA == null)
                {
                    continue;
                }

                List<Rect> regionsA = allNormalizedLayouts[index];

                bool found = false;
                for (int nextIndex = 0; nextIndex < usedIndexes.Count; nextIndex++)
                {
                    List<Rect> regionsB = allNormalizedLayouts[usedIndexes[nextIndex]];
                    //b) Compare the region, if nearly same, just remove one
                    if (HasTheSameRegions(regionsA, regionsB, duplicateLayoutTolerance))
                    {
                        Log.LogInfo("RemoveDuplicateLayout - Same regions found between layout index of: {0} and {1}",
                            index, usedIndexes[nextIndex]);
                        found = true;
                        break;
                    }
                }

                //aggregrate layout if not found
                if (!found)
                {
                    usedIndexes.Add(index);
                    SafeAdd(uniqueLayoutList, curLayoutA);
                }
                else
                {
                    Log.LogInfo("RemoveDuplicateLayout - Remove duplicate layout: {0}", curLayoutA.Title);
                    nRemoved++;
                }
            }

            //dump the unique list into LayoutsList again
            if (nRemoved > 0)
            {
                layoutsLeft.Clear();
                foreach (INGLUPageLayout layout in uniqueLayoutList)
                {
                    layoutsLeft.Add(layout);
                }
            }

            return nRemoved;
        }

        /// <summary>
        /// A bug: Print log will throw an exception because of duplicated key - need to make sure there is no duplicated keys
        /// </summary>
        /// <param name="uniqueLayoutList"></param>
        /// <param name="layout"></param>
        private void SafeAdd(List<INGLUPageLayout> uniqueLayoutList, INGLUPageLayout layout)
        {
            bool found = false;
            foreach (INGLUPageLayout uniqLayout in uniqueLayoutList)
            {
                if (uniqLayout != null && layout != null && layout.Title.CompareTo(uniqLayout.Title) == 0)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                uniqueLayoutList.Add(layout);
            }
        }

        /// <summary>
        /// Get the bounding region of all the images and normalize them to [0, 1] bound
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        private List<Rect> GetNormalizedBoundingRegions(NGLUPageLayout page)
        {
            //return value
            List<Rect> allImageRegions = new List<Rect>();

            if (page != null)
            {
                List<Rect> regions = new List<Rect>();
                Rect boundingRect = new Rect();
                int nRegions = page.GetNumberOfRegions();
                for (int index = 0; index < nRegions; index++)
                {
                    NGLURegion region = page.GetRegion(index);
                    if (region != null)
                    {
                        Rect curRegion = new Rect((double)region.GetAttribute("ImageLayoutXloc"), (double)region.GetAttribute("ImageLayoutYloc"),
                            (double)region.GetAttribute("ImageLayoutWidth"), (double)region.GetAttribute("ImageLayoutHeight"));

                        regions.Add(curRegion);

                        if (boundingRect.Width > 0 || boundingRect.Height > 0 || boundingRect.X > 0 || boundingRect.Y > 0)
                        {
                            boundingRect = Rect.Union(boundingRect, curRegion);
                        }
                        else
                        {
                            boundingRect = curRegion;
                        }
                    }
                }

                if (boundingRect.Width == 0 || boundingRect.Height == 0)
                {
                    return allImageRegions;
                }

                for (int index = 0; index < regions.Count; index++)
                {
                    allImageRegions.Add(new Rect((regions[index].X - boundingRect.X) / boundingRect.Width, (regions[index].Y - boundingRect.Y) / boundingRect.Height,
                        regions[index].Width / boundingRect.Width, regions[index].Height / boundingRect.Height));
                }
            }

            return allImageRegions;
        }

        /// <summary>
        /// Check if two layouts are using the same regions
        /// </summary>
        /// <param name="listA"></param>
        /// <param name="listB"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        private bool HasTheSameRegions(List<Rect> listA, List<Rect> listB, double tolerance)
        {
            //return value
            bool ret = false;

            if (listA == null && listB == null)
            {
                return true;
            }

            if (listA == null || listB == null)
            {
                return false;
            }

            int nCount = listB.Count;

            if (nCount != listA.Count)
            {
                return false;
            }

            //the count of regions is same and all regions are same(within tolerance)
            List<int> usedIndexes = new List<int>();
            bool found = true;

            //compare each region one by one
            for (int indexA = 0; indexA < nCount; indexA++)
            {
                Rect regionA = listA[indexA];

                bool foundA = false;
                for (int indexB = 0; indexB < nCount; indexB++)
                {
                    Rect regionB = listB[indexB];

                    if (Math.Abs(regionA.X - regionB.X) < tolerance && Math.Abs(regionA.Y - regionB.Y) < tolerance &&
                        Math.Abs(regionA.X + regionA.Width - regionB.X - regionB.Width) < tolerance && Math.Abs(regionA.Y + regionA.Height - regionB.Y - regionB.Height) < tolerance)
                    {
                        foundA = true;
                        if (usedIndexes.Contains(indexB))
                        {
                            break;
                        }
                        else
                        {
                            usedIndexes.Add(indexB);
                            break;
                        }
                    }
                }

                if (!foundA)
                {
                    found = false;
                    break;
                }
            }

            //found in 1st pass, search regionB not used as well
            if (found)
            {
                for (int indexB = 0; indexB < nCount; indexB++)
                {
                    if (!usedIndexes.Contains(indexB))
                    {
                        Rect regionB = listB[indexB];
                        bool foundB = false;

                        for (int indexA = 0; indexA < nCount; indexA++)
                        {
                            Rect regionA = listA[indexA];

                            if (Math.Abs(regionA.X - regionB.X) < tolerance && Math.Abs(regionA.Y - regionB.Y) < tolerance &&
                                Math.Abs(regionA.X + regionA.Width - regionB.X - regionB.Width) < tolerance && Math.Abs(regionA.Y + regionA.Height - regionB.Y - regionB.Height) < tolerance)
                            {
                                foundB = true;
                                break;
                            }
                        }

                        if (!foundB)
                        {
                            found = false;
                            break;
                        }
                    }
                }

                //found again in 2nd pass
                if (found)
                {
                    ret = true;
                }
            }
            return ret;
        }
        #endregion
    }

    #region algorithm with plugins to handle business rules
    public class NGLUMeasureFitPlugin : NGLUPlugin, INGLUMeasureFitPlugin
    {
        #region INGLUMeasureFitPlugin Members

        public virtual double PerformMeasurement(INGLUImage ngluImage, List<NGLUTextBox> ngluTextBox, INGLURegion ngluRegion, bool bKeepScore)
        {
            return 0;
        }

        #endregion
    }

    #endregion
}
