namespace Velneto.RetailPlatform.BusinessObjects
{
	public interface ISupportImageChainFields
	{
		// I made these two methods public so that the swap tool could call these methods
		// directly, since it packs and unpacks BOs itself.  I added these two methods to an
		// interface because there were some uses across module, which then make it internal
		// whereas I need them to be public.  Perhaps if this swap tool is moved to it's own
		// assembly, then someone can verify whether these two methods can be make internal.

		object PersistChain(object imxChain);
		object DepersistChain(object byteArray);
	}
}
