/*
 * Declares a callback that takes an IEditImage and its edit name.
 */
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects {
	public interface IRecordEdit {
		void			RecordEdit( IEditImage editObj, string editName );
	}
}
