namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// ImageInput or TextBlockInput are required, Undefined only allowed to create a structure.
    /// </summary>
    public enum LayoutInputType
    {
        /// <summary/>
        Undefined = 0,
        /// <summary/>
        ImageInput = 1,
        /// <summary/>
        TextBlockInput = 2,
        Image = ImageInput,         // the greeting card face's spellings
        Text = TextBlockInput
    }
}
