/*
 * A group node that extends GenericGroup with an optional album info object and an optional
 * capture device reference. The two shorter constructors chain to the full one and pass null for
 * whatever they omit. The album info can be replaced later through its property, while the device
 * reference is set only at construction.
 */
using System.Collections;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device.IPR;

namespace Velneto.RetailPlatform.Input.Grouping
{
	public class AlbumGroup : GenericGroup, IGroupInfo3
	{
		private IIPRAlbumInfo _IIPRAlbumInfo;
		private IIPRCaptureDevice _IIPRCaptureDevice;
		
		public AlbumGroup(string name, IGroupInfo parent, ArrayList sourceCollAsc, ArrayList groupsAsc) : this(name, parent, sourceCollAsc, groupsAsc, null, null)
		{
		}

		public AlbumGroup(string name, IGroupInfo parent, ArrayList sourceCollAsc, ArrayList groupsAsc, IIPRAlbumInfo theIIPRAlbumInfo) : this(name, parent, sourceCollAsc, groupsAsc, theIIPRAlbumInfo, null)
		{
		}

		public AlbumGroup(string name, IGroupInfo parent, ArrayList sourceCollAsc, ArrayList groupsAsc, IIPRAlbumInfo theIIPRAlbumInfo, IIPRCaptureDevice theIIPRCaptureDevice) : base(name, parent, sourceCollAsc, groupsAsc) 
		{
			_IIPRAlbumInfo = theIIPRAlbumInfo;
			_IIPRCaptureDevice = theIIPRCaptureDevice;
		}

		public IIPRAlbumInfo TheIIPRAlbumInfo 
		{
			get
			{
				return _IIPRAlbumInfo;
			}
			set
			{
				_IIPRAlbumInfo = value;
			}
		}
	}
}
