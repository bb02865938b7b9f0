namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// Summary description for ICancelProgressController.
	/// </summary>
	/// 
	public interface ICancelProgressController : IProgressController
	{
		void DoCancel();
	}
}
