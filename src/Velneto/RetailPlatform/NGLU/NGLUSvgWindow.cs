/*
 * Hosts SVG documents for the SharpVectors DOM by loading them from a URI, a path string, a
 * stream, a text reader or an XML reader into a new SvgDocument bound to this window. Relative
 * paths, whether set through Source or passed to the string overload, are resolved against the
 * executing assembly's file and then passed to the Uri overload. Each loader ignores null input,
 * applies _settings when present, and replaces Document only after the load returns. Alerts are
 * discarded, and owned windows are created as the same type with this window as their parent.
 */
using Microsoft.Win32.SafeHandles;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using System.Security;



using System;
using System.Xml;
using System.IO;
using System.Reflection;

using SharpVectors.Dom;
using SharpVectors.Xml;
using SharpVectors.Dom.Css;
using SharpVectors.Dom.Svg;

namespace Velneto.RetailPlatform.NGLU
{
    public class NGLUSvgWindow : SvgWindow 
    {
        /// <summary>
        /// Reader settings copied onto each new SvgDocument; when null, CustomSettings is left
        /// unassigned.
        /// </summary>
        private XmlReaderSettings _settings;
        public NGLUSvgWindow(long innerWidth, long innerHeight, ISvgRenderer renderer) : base(innerWidth, innerHeight, renderer)
        {
        }

        public NGLUSvgWindow(SvgWindow parentWindow, long innerWidth, long innerHeight) : base(parentWindow, innerWidth, innerHeight)
        {
        }



        public override DirectoryInfo WorkingDir
        {
            get
            {
                // Read access to all local files is asserted so reading the assembly Location is
                // not refused for lacking callers; a SecurityException from the assert or lookup
                // falls back to the process's current directory.
                try
                {
                    FileIOPermission filePermission = new FileIOPermission(
                        PermissionState.None);
                    filePermission.AllLocalFiles = FileIOPermissionAccess.Read;
                    filePermission.Assert();

                    return new DirectoryInfo(Path.GetDirectoryName(
                        Assembly.GetExecutingAssembly().Location));
                }
                catch (SecurityException)
                {
                    return new DirectoryInfo(Directory.GetCurrentDirectory());
                }
            }
        }

        public override string Source
        {
            get
            {
                SvgDocument document = (SvgDocument)this.Document;
                if (document == null)
                {
                    // With no document loaded, the getter yields an empty string rather than null.
                    return string.Empty;
                }
                return document.Url;
            }
            set
            {
                Uri sourceUri = new Uri(new Uri(
                    Assembly.GetExecutingAssembly().Location), value);
                this.LoadDocument(sourceUri);
            }
        }

        public void LoadDocument(Uri documentUri)
        {
            // Null or relative URIs return without error, because Load is given AbsoluteUri, which
            // needs an absolute URI.
            if (documentUri == null || !documentUri.IsAbsoluteUri)
            {
                return;
            }

            SvgDocument document = new SvgDocument(this);
            if (_settings != null)
            {
                document.CustomSettings = _settings;
            }
            document.Load(documentUri.AbsoluteUri);
            // Assigned only after Load returns, so a load that throws leaves the previous document
            // in place; the other overloads keep the same order.
            this.Document = document;
        }

        public void LoadDocument(string documentSource)
        {
            if (string.IsNullOrEmpty(documentSource))
            {
                return;
            }

            Uri sourceUri = new Uri(new Uri(
                Assembly.GetExecutingAssembly().Location), documentSource);
            this.LoadDocument(sourceUri);
        }

        public void LoadDocument(Stream documentStream)
        {
            if (documentStream == null)
            {
                return;
            }

            SvgDocument document = new SvgDocument(this);
            if (_settings != null)
            {
                document.CustomSettings = _settings;
            }
            document.Load(documentStream);
            this.Document = document;
        }

        public void LoadDocument(TextReader textReader)
        {
            if (textReader == null)
            {
                return;
            }

            SvgDocument document = new SvgDocument(this);
            if (_settings != null)
            {
                document.CustomSettings = _settings;
            }
            document.Load(textReader);
            this.Document = document;
        }

        public void LoadDocument(XmlReader xmlReader)
        {
            if (xmlReader == null)
            {
                return;
            }

            SvgDocument document = new SvgDocument(this);
            if (_settings != null)
            {
                document.CustomSettings = _settings;
            }
            document.Load(xmlReader);
            this.Document = document;
        }

        public override void Alert(string message)
        {
            // we just ignore this message
        }

        public override SvgWindow CreateOwnedWindow(long innerWidth, long innerHeight)
        {
            // The child is linked to this window as its parent and shares this type's working
            // directory and loading rules.
            return new NGLUSvgWindow(this, innerWidth, innerHeight);
        }
    }
}
