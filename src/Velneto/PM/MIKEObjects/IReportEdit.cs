/*
 * Declares adding and removing IRecordEdit recorders, the receivers of RecordEdit calls.
 */
namespace Velneto.PM.MIKEObjects {
	public interface IReportEdit {
		void			AddEditRecorder( IRecordEdit editRecorder );
		void			RemoveEditRecorder( IRecordEdit editRecorder);
	}
}
