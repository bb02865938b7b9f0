/*
 * Declares queuing and bool-returning removal of IProductSetupTask requests, plus a settable
 * processing flag.
 */
namespace Velneto.PM.MIKEObjects {
	public interface IProductSetupMgmt {
		void	QueueProductSetupRequest( IProductSetupTask productSetupTask );
		bool	RemoveProductSetupRequest( IProductSetupTask productSetupTask );
		bool	ProductSetupProcessingActive { get; set; }
	}

}
