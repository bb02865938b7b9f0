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
        Text = TextBlockInput,
        Imaging = ImageInput,       // the NGLU tile layout's spelling
        Unspecific = Undefined      // the greeting card product's spelling: no particular kind of input
    }
}
