/*
 * Supplies the defaults shared by every layered image object. It sets the name and configured
 * render size, offers editor-image helpers and returns fixed IEditableLayer answers, while the
 * chain and size members stay abstract. The constructor names the object after its runtime type
 * and reads ImageSize from a config path built from the full type name, so each subclass reads its
 * own settings. Editor images come from a RenderRequest queued to RenderThread; the calling thread
 * blocks until the image is produced. Clone helpers copy the client object and then the source;
 * subclasses extend them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization.Formatters;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public abstract class LayeredObjectBase : ILayeredObject, IEditableLayer, IRenderable
    {
        /// <summary>
        /// Not serialized, so it is lost on a serialization round trip; clones share the same
        /// reference.
        /// </summary>
        [NonSerialized]
        private Object mClientObj;

        #region Abstract Methods

        public abstract ILayeredObject Clone();
        public abstract double ComposedHeight { get; set; }
        public abstract double ComposedWidth { get; set; }
        public abstract ITransform GetChainForLayer(string colorSpace, ImageSize res, string editExclusions);
        public abstract double Height { get; set; }
        public abstract object Source { get; set; }
        public abstract double SourceHeight { get; }
        public abstract double SourceWidth { get; }
        public abstract ILayeredObject WeakClone();
        public abstract double Width { get; set; }

        #endregion Abstract Methods
        
        #region IRenderable Implementation

        public abstract RenderRequest.RenderImageType RenderImageType { get; }
        public abstract ITransform GetChain(string colorSpace, ImageSize res, string editExclusions);
        public abstract Image GetImage(uint maxSize);
        public abstract bool SuppliesChain { get; }

        #endregion IRenderable Implementation


        public LayeredObjectBase()
        {
            // Set before any subclass constructor body runs, so the log helper and config lookups
            // in subclasses see it.
            Name = GetType().Name;
            // Defaults to Extralarge when the key is missing. Matching ignores case, and a value
            // that is not a member name throws ArgumentException.
            ImageSize = (ImageSize)Enum.Parse(typeof(ImageSize),
                                              Cfg.GetString(ConfigKeyPath, "ImageSize", ImageSize.Extralarge.ToString()),
                                              true);
        }

        protected ImageSize ImageSize { get; set; }
        protected string ConfigKeyPath
        {
            get
            {
                // Uses the runtime type, so a subclass reads "LayeredComposite\" followed by its
                // own full type name.
                return "LayeredComposite\\" + GetType().FullName;
            }
        }

        public virtual Image GetImageForEditorConstrainedToMaxSize(int maxSize)
        {
            // The request carries this object and the size limit, and its image type comes from
            // the subclass's RenderImageType.
            RenderRequest r = new RenderRequest(GetType().FullName + "Request", this, null, (uint)maxSize, ImageSize);

            r.ImageType = RenderImageType;
            Image image = null;
            // Blocks until the render thread hands back the image.
            RenderThread.Queue.AddAndWait(r, out image);
            return image;
        }

        #region Public Convenience Methods and Properties

        public virtual double AspectRatio
        {
            get
            {
                // A zero height yields 1.0 rather than dividing by zero; 400 wide by 200 high
                // gives 2.0.
                if (Height != 0)
                {
                    return Width / Height;
                }
                return 1.0;
            }
        }

        public virtual double MaxSize
        {
            get
            {
                return Math.Max(Width, Height);
            }
        }

        #endregion Public Convenience Methods and Properties

        #region ILayeredObject Members

        public string Name { get; set; }

        public object ClientObj
        {
            get { return mClientObj; }
            set { mClientObj = value; }
        }

        public virtual Image GetImageForEditor(int editorMaxSize)
        {
            // A layer that cannot be sized is drawn at the editor's limit. A sizeable one uses its
            // own larger side, cut to an int, so 799.7 becomes 799.
            return GetImageForEditorConstrainedToMaxSize(Sizeability == Sizeability.NotSizeable ?
                editorMaxSize : (int)MaxSize);
        }

        #endregion ILayeredObject Members

        protected int mLayerGroup = 1;

        #region ILayeredObject Members

        public virtual int LayerGroup
        {
            get
            {
                return mLayerGroup;
            }
            // Only values of 1 or more are accepted; zero or less throws
            // ArgumentOutOfRangeException.
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                mLayerGroup = value;
            }
        }

        #endregion ILayeredObject Members

        #region IEditableLayer Members

        public virtual Movability Movability
        {
            get
            {
                return Movability.NotMovable;
            }
        }

        public virtual Roi Roi
        {
            get
            {
                // A new, unused Roi is returned on every call.
                Roi doNotUse = new Roi();
                return doNotUse;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual Rotatability Rotatability
        {
            get
            {
                return Rotatability.NotRotatable;
            }
        }

        public virtual double RotationAngle
        {
            get
            {
                return 0.0;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual RotationAngleLocationMode RotationAngleLocationMode
        {
            get
            {
                return RotationAngleLocationMode.RotateAndUseBoundingBoxLocation;
            }
        }

        public virtual ScaleApplicationMode ScaleApplicationMode
        {
            get
            {
                return ScaleApplicationMode.NotScalable;
            } 
        }

        public virtual double ScaleFactor
        {
            get
            {
                return 1.0;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Plain stored value, which LayeredObject's constructor fills from config.
        /// </summary>
        public virtual Selectability Selectability { get; set; }

        public virtual Sizeability Sizeability
        {
            get
            {
                return Sizeability.NotSizeable;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual double XLocation
        {
            get
            {
                return 0;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual double YLocation
        {
            get
            {
                return 0;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual double? MinComposedHeight
        {
            get
            {
                return null;
            }
        }

        public virtual double? MinComposedWidth
        {
            get
            {
                return null;
            }
        }
        
        #endregion IEditableLayer Members


        /// <summary>
        /// Does the weak copy first and then shares Source. Assigning Source to a LayeredObject
        /// clone makes it redo its source-dependent attributes. Name is not copied here.
        /// </summary>
        protected virtual void CloneMembers(ILayeredObject clone)
        {
            WeakCloneMembers(clone);

            clone.Source = Source;
        }

        protected virtual void WeakCloneMembers(ILayeredObject clone)
        {
            // Only the reference is copied, so both objects point to the same client object.
            clone.ClientObj = ClientObj;
        }
    }
}
