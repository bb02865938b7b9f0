namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public interface ITransformList
    {
        void Add(string xformLabel);

        void Insert(ITransform xform);
        
        int Count { get; }

        ITransform this[string label] { get; }

        ITransform At(int index);

        ITransform MakeChain(string outColorSpace, string inColorSpace);

        /// <summary>
        /// Instructs the list whether this list is being requested for doing the fulfillment-time full resolution correction (expensive corrections)
        /// </summary>
        bool IsForFulfillment { set; get; }
    }

    public interface ITransformList2 : ITransformList
    {
        bool Contains(string label);
    }

    public interface ITransformList3 : ITransformList2
    {
        void Remove(string label);
    }

}
