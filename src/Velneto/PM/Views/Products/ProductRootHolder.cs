/*
 * Defines two mutable data holders whose public get/set properties only read and write a backing
 * field, with no validation. CBData carries an ID, content type, index, filter string, display
 * name, item count and sort value. Tabs carries a name, a nested list of filter conditions, a
 * search-values string and a sort value.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Velneto.RetailPlatform.ContentAccessor;

namespace Velneto.PM.Views.Products
{
    class CBData
    {
        string _ID;
        int _index;
        string _contentType;
        string _filter;
        /// <summary>
        /// UIName starts as an empty string and NumItems and SortValue as zero, while ID,
        /// ContentType and Filter stay null until assigned.
        /// </summary>
        string _UIName = "";
        int _numItems = 0;
        int _sortValue = 0;

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }
        public string UIName
        {
            get { return _UIName; }
            set { _UIName = value; }
        }
        public int NumItems
        {
            get { return _numItems; }
            set { _numItems = value; }
        }
        public int SortValue
        {
            get { return _sortValue; }
            set { _sortValue = value; }
        }
    }

    class Tabs
    {
        string _Name;
        /// <summary>
        /// Starts null and no list is allocated here, so a caller must assign it before reading or
        /// adding entries.
        /// </summary>
        List<List<IFilterCondition>> _tabFilterData;
        string _SearchValues;
        int _SortValue;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public List<List<IFilterCondition>> TabFilterData
        {
            get { return _tabFilterData; }
            set { _tabFilterData = value; }
        }
        public string SearchValues
        {
            get { return _SearchValues; }
            set { _SearchValues = value; }
        }
        public int SortValue
        {
            get { return _SortValue; }
            set { _SortValue = value; }
        }
    }
}
