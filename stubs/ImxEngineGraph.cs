// Stand-in for the imaging engine's node graph, shared by the engine's node stand-ins in stubs/IMX*.cs: each node gets a
// unique control name; a node's ImageSource names its upstream node; a sink renders the chain ending at a node by
// decoding the picture of the chain's file source (the file reader's current image) with System.Drawing, or taking the
// picture of a node that makes its own (ImxGraph.ISource: a CTS layout's blank canvas), passing it through
// the chain's nodes that change a picture (ImxGraph.IOperation: the crop of a user image, a colour adjustment) and scaling
// it to the size asked for. The other nodes (composition, enhancement) pass the picture on unchanged: the engine's
// renderer is not rebuilt.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ImxEngineStandIn
{
    public static class ImxGraph
    {
        /// <summary>A node that changes the picture passing through it.</summary>
        public interface IOperation
        {
            /// <summary>The size of the node's picture for a picture of <paramref name="input"/> coming in.</summary>
            Size OutputSize(Size input);

            /// <summary>The node's picture for the picture <paramref name="input"/> coming in (the input itself, changed, or a new one).</summary>
            Bitmap Apply(Bitmap input);
        }

        /// <summary>A node at the head of a chain that makes its own picture instead of reading a file.</summary>
        public interface ISource
        {
            /// <summary>The node's picture; null: none.</summary>
            Bitmap Picture();
        }

        private static readonly object sLock = new object();
        private static readonly ConditionalWeakTable<object, string> sNames = new ConditionalWeakTable<object, string>();
        private static readonly Dictionary<string, WeakReference> sNodes = new Dictionary<string, WeakReference>();
        private static readonly Dictionary<int, IntPtr> sBuffers = new Dictionary<int, IntPtr>();
        private static int sNextName, sNextHandle;

        /// <summary>The node's control name, unique in the engine.</summary>
        public static string NameOf(object node)
        {
            lock (sLock)
            {
                string name;
                if (!sNames.TryGetValue(node, out name))
                {
                    name = "ImxNode" + (++sNextName);
                    sNames.Add(node, name);
                    sNodes[name] = new WeakReference(node);
                }
                return name;
            }
        }

        /// <summary>The width (horizontal) or height of the picture at the head of the chain ending at the node; 0: none.</summary>
        public static int SizeOf(object node, bool horizontal)
        {
            List<IOperation> operations = new List<IOperation>();
            object head = HeadOf(node, operations);
            if (head == null)
                return 0;
            Size size;
            using (Image image = head is ISource ? ((ISource)head).Picture() : Image.FromFile((string)head))
            {
                if (image == null)
                    return 0;
                size = image.Size;
            }
            foreach (IOperation operation in operations)
                size = operation.OutputSize(size);
            return horizontal ? size.Width : size.Height;
        }

        /// <summary>
        /// Renders the chain ending at the node named <paramref name="controlName"/> into packed rows of
        /// <paramref name="channels"/> bytes a pixel (R, G, B[, A]); returns the buffer's handle (0: nothing to render).
        /// </summary>
        public static int Render(string controlName, int width, int height, int channels)
        {
            List<IOperation> operations = new List<IOperation>();
            if (width <= 0 || height <= 0)
                return 0;
            Bitmap image = Decode(HeadOf(Find(controlName), operations));
            if (image == null)
                return 0;
            byte[] pixels = new byte[width * height * channels];
            foreach (IOperation operation in operations)
            {
                Bitmap changed = operation.Apply(image);
                if (changed != image)
                    image.Dispose();
                image = changed;
            }
            using (image)
            using (Bitmap scaled = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(scaled))
                    g.DrawImage(image, new Rectangle(0, 0, width, height));
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        Color c = scaled.GetPixel(x, y);
                        int i = (y * width + x) * channels;
                        pixels[i] = c.R;
                        pixels[i + 1] = c.G;
                        pixels[i + 2] = c.B;
                        if (channels > 3)
                            pixels[i + 3] = c.A;
                    }
            }
            IntPtr buffer = Marshal.AllocHGlobal(pixels.Length);
            Marshal.Copy(pixels, 0, buffer, pixels.Length);
            lock (sLock)
            {
                sBuffers[++sNextHandle] = buffer;
                return sNextHandle;
            }
        }

        /// <summary>The memory of a rendered buffer (GlobalLock of the engine's handle); IntPtr.Zero: no such buffer.</summary>
        public static IntPtr Lock(int handle)
        {
            lock (sLock)
            {
                IntPtr buffer;
                return sBuffers.TryGetValue(handle, out buffer) ? buffer : IntPtr.Zero;
            }
        }

        /// <summary>Frees a rendered buffer (GlobalFree of the engine's handle).</summary>
        public static void Free(int handle)
        {
            lock (sLock)
            {
                IntPtr buffer;
                if (sBuffers.TryGetValue(handle, out buffer))
                {
                    sBuffers.Remove(handle);
                    Marshal.FreeHGlobal(buffer);
                }
            }
        }

        private static object Find(string controlName)
        {
            lock (sLock)
            {
                WeakReference node;
                return controlName != null && sNodes.TryGetValue(controlName, out node) ? node.Target : null;
            }
        }

        // The picture of a chain's head (a file's path or an ISource); null: none.
        private static Bitmap Decode(object head)
        {
            ISource source = head as ISource;
            if (source != null)
                return source.Picture();
            if (head == null)
                return null;
            using (Image decoded = Image.FromFile((string)head))
                return new Bitmap(decoded);
        }

        // The head of the chain ending at the node: its file source's file, or a node that makes its own picture; the
        // chain's operations go into operations, first to last.
        private static object HeadOf(object node, List<IOperation> operations)
        {
            for (int hops = 0; node != null && hops < 64; hops++)
            {
                IOperation operation = node as IOperation;
                if (operation != null)
                    operations.Insert(0, operation);
                if (node is ISource)
                    return node;
                IMXCOMIMAGESOURCECTRLLib.ImxComImageSourceClass source = node as IMXCOMIMAGESOURCECTRLLib.ImxComImageSourceClass;
                if (source != null)
                {
                    FileReaderLib.FileReaderStandIn reader = source.GetInputObject() as FileReaderLib.FileReaderStandIn;
                    return reader == null ? null : reader.CurrentImage;
                }
                System.Reflection.PropertyInfo upstream = node.GetType().GetProperty("ImageSource");
                node = upstream == null ? null : Find(upstream.GetValue(node, null) as string);
            }
            return null;
        }
    }
}
