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
        Unspecific = ImageInput     // the greeting card product's spelling (its MaxItems: the faces' picture holes, the only kind of its items)
    }
}
