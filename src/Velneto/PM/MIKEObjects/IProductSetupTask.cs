namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductSetupTask.
	/// </summary>
	public interface IProductSetupTask {
		bool	InitForProductSetupTask();
		void	DoProductSetupTask();
		void	ProductSetupTaskComplete();
	}
}
