using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.PhotoGiftingSupport;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Products
{
    class FormSelectPhotoGiftGroupController
        : KioskFormController, FormSelectPhotoGiftGroup.IController
    {

        private LoggingHelper _logger;
        private PhotoGiftingSupport.PhotoGiftingSupport _photoGiftInstance;

        // keys and types are given. don't need as state variable
        // we need a Category List for mapping of indices only
        List<string> _categoryList;


        public FormSelectPhotoGiftGroupController(Navigator navigator) : base(navigator)
        {
            this._logger = new LoggingHelper("FormSelectPhotoGiftGroupController");
            this._photoGiftInstance = PhotoGiftingSupport.PhotoGiftingSupport.Instance;
        }

        public void EnteringForm()
        {
            _categoryList = new List<string>(
                _photoGiftInstance.GetSortedCategoryList().Values);
        }

        // view should not dictate how many lines per category UI lists should be

        #region IController Members


        public int NumberOfCategories
        {
            get { return _photoGiftInstance.GetSortedCategoryList().Count; }
        }

        public string GetCategoryDatabaseKey(int index)
        {
            // cart model makes a distinction between databasekey and Description Key.
            // just return the db key assoc with the index.
            return _categoryList[index];
        }

        public List<string> GetProductGroups(int categoryIndex, int pageIndex, int pageCount)
        {
            SortedList<int, string> list = _photoGiftInstance.GetSortedMembersInCatagory(_categoryList[categoryIndex]);

            int startIndex = pageIndex * pageCount;

            int endIndex = startIndex + pageCount;     // non-inclusive index
            if (endIndex > list.Count)
                endIndex = list.Count;

            List<string> l = new List<string>();
            for (int i = startIndex; i < endIndex; i++)
            {
                l.Add(list.Values[i]);
            }

            return l;
        }

        public string GetProductGroupNameKey(string productGroupName)
        {
            // for now, just return the productgroup name. Accessing the Db may add more delay in the Nav process
            return productGroupName;
        }

        public string GetProductGroupShortDescriptionKey(string productGroupName)
        {
            ProductGroupType ProductGroup = _photoGiftInstance.FindProductGroup(productGroupName);
            return ProductGroup.ShortDescriptionKey;
        }

        public string GetProductGroupImageKey(string productGroupName)
        {
            ProductGroupType ProductGroup = _photoGiftInstance.FindProductGroup(productGroupName);
            return ProductGroup.IconKey;
        }

        public void SetSelectMember(int categoryIndex, string productGroupName)
        {
            // save this into a state variable
            string catKey = _categoryList[categoryIndex];

            MemberType member = _photoGiftInstance.GetMemberInCategory(catKey, productGroupName);
            
            if ( member == null )
            {
                _logger.LogErr("No ProductGroup with Name: " + productGroupName + " in " + catKey);
                throw new Exception("No ProductGroup with Name: " + productGroupName + " in " + catKey);
            }
            
            if (member.Type == MemberTypeType.PRODUCTGROUP)
            {
                State["PhotoGiftingProductGroup"] = productGroupName;
            }
            else if (member.Type == MemberTypeType.PRODUCT)
            {
                State["PhotoGiftingProduct"] = productGroupName;
            }

            Navigate("continue");
        }

        public int GetNumberOfPagesInCategory(int index, int productGroupsPerPage)
        {
            // UI should not specify how many rows per category.
            int count = _photoGiftInstance.GetSortedMembersInCatagory(_categoryList[index]).Count;

            int size = count / productGroupsPerPage;
            if (count % productGroupsPerPage > 0)
                size++;
            return size;
        }

        #endregion

        public string GetCategoryDescriptionKey(int index)
        {
            string categorydbkey = _photoGiftInstance.FindCategoryFilter(_categoryList[index]).DescriptionKey;
            if (categorydbkey != null )
                return categorydbkey;
            return _photoGiftInstance.Catalog.Catalog.DescriptionKey;
        }
    }
}
