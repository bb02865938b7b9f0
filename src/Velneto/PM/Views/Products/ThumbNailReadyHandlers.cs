/*
 * Declares four delegate types: three pass an index with an Image, one takes no arguments.
 */
using System.Drawing;

namespace Velneto.PM.Views.Products
{
    public delegate void ThumbNailReadyHandler (int index, Image img);
    public delegate void ThumbNailReadyHandler_Greetings(int index, Image img);
    public delegate void GreetingsDataReadyHandler();
    public delegate void FSSThumbNailReadyHandler(int index, Image img);
}
