/*
 * Loads a font from an embedded resource into unmanaged memory and exposes it through one shared
 * PrivateFontCollection that later Create calls reuse. Create fills both static fields, and
 * Release disposes the collection and frees the memory, after which Create builds them again.
 */
using System.IO;
using System.Reflection;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace Velneto.PM.WebBrowser
{
    /// <summary>
    /// Font loader
    /// </summary>
    public class PrivateFontCollectionFactory
    {
        static PrivateFontCollection _fontCollection;
        static System.IntPtr _ptrFontAwesome = System.IntPtr.Zero;

        /// <summary>
        /// Create the font collection
        /// </summary>
        /// <returns>PrivateFontCollection</returns>
        public static PrivateFontCollection Create()
        {
            // A second call returns the same collection without reading the resource again.
            if (_fontCollection != null)
            {
                return _fontCollection;
            }

            _fontCollection = new PrivateFontCollection();

            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Velneto.PM.WebBrowser.fontawesome-webfont.ttf"))
            {
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);
                // The font bytes live in unmanaged memory kept in _ptrFontAwesome, and only
                // Release frees them.
                _ptrFontAwesome = Marshal.AllocHGlobal(buffer.Length);
                Marshal.Copy(buffer, 0, _ptrFontAwesome, buffer.Length);
                _fontCollection.AddMemoryFont(_ptrFontAwesome, buffer.Length);
            }

            return _fontCollection;
        }

        /// <summary>
        /// Method for releasing resources
        /// </summary>
        public static void Release()
        {
            if (_fontCollection != null)
            {
                // The collection is disposed before the memory it was given is freed below.
                _fontCollection.Dispose();
                _fontCollection = null;
            }

            if (_ptrFontAwesome != System.IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ptrFontAwesome);
                _ptrFontAwesome = System.IntPtr.Zero;
            }
        }
    }
}
