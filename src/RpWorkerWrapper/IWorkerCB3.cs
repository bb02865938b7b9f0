namespace RpWorkerWrapper
{
	/// <summary>
	/// The callback interface that also lets a worker component ask the server to refresh its recipes
	/// (a worker that changed the setup a recipe is built from).
	/// </summary>
	public interface IWorkerCB3 : IWorkerCB2
	{
		void SetShouldRefreshRecipe(bool bShouldRefresh);
	}
}
