/*
 * An album record that can only be read: the constructor sets the id, title and index once, and
 * the virtual getters return them unchanged.
 */
using System;

namespace Velneto.RetailPlatform.Device.IPR
{
    public class AlbumInfo : IIPRAlbumInfo
    {
        private String _IPRid;
        private String _title;
        private int _index;

        /// <summary>
        /// Leaves the id and title null and the index zero, and nothing can change them later.
        /// </summary>
        public AlbumInfo()
        {}
        public AlbumInfo(String IPRid, String title, int index)
        {
            _IPRid = IPRid;
            _title = title;
            _index = index;
        }

        public virtual String IRPid
        {
            get{return(_IPRid);}
        }

        public virtual String Title
        {
            get{return(_title);}
        }

        public virtual int Index
        {
            get { return (_index); }
        }
    }
}
