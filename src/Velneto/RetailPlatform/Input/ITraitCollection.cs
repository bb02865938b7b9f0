namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// The traits of an input or medium, by name (implemented by TraitCollection and Source).
    /// </summary>
    public interface ITraitCollection
    {
        /// <summary>Adds <paramref name="trait"/>; one of the same name is replaced only when <paramref name="bReplace"/>.</summary>
        void AddTrait(ITrait trait, bool bReplace);

        /// <summary>Removes every trait.</summary>
        void ClearTraits();

        /// <summary>The trait named <paramref name="name"/>, or null.</summary>
        ITrait GetTrait(string name);

        /// <summary>Removes the trait named <paramref name="name"/>.</summary>
        void RemoveTrait(string name);

        /// <summary>How many traits there are.</summary>
        int TraitCount { get; }
    }
}
