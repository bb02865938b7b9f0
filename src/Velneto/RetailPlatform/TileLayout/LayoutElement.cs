/*
 * Holds one layout element's size, position, scale, rotation, skew and z-order. Width, Height and
 * the center values are computed from SourceWidth and SourceHeight times the scale factor, and are
 * not stored. Many setters raise a name-only event, and the position and size setters also send a
 * canvas property name with the new value. This lets a subscriber push changes to a view. GetClone
 * copies the state into a new element, and the enums at the end name the layout options.
 */
using System;

namespace Velneto.RetailPlatform.TileLayout
{
    public delegate void ChangePropertyEventHandler(String propertyName);
    public delegate void ElementPropertyEventHandler(String propertyName, double propertyValue);
    
    public class LayoutElement
    {
        /// <summary>
        /// Starts at 1, so Width and Height equal the source sizes until a scale is set.
        /// </summary>
        private double _ScaleFactor = 1;
        private string _Filename = "";
        private double _SkewrotationX = 0;
        private double _SkewrotationY = 0;
        
        /// <summary>
        /// These fields are public, so writing them directly skips the events that XPos and YPos
        /// raise.
        /// </summary>
        public double _XLoc;
        public double _YLoc;
        private double _Zorder;
        private string _text = null;

        /// <summary>The product item of the element's picture, and the unique ID of its text box (the layout editor's swaps).</summary>
        public string ProductId { get; set; }
        public string UniqueID { get; set; }

        public double SourceWidth { get; set; }
        public double SourceHeight { get; set; }
        /// <summary>
        /// The default thickness is 5; its setter raises the name "Thickness", so subscribers must
        /// match that name and not "BorderThickness".
        /// </summary>
        private double _BorderThickness = 5;
        public double CaptionTextHeight { get; set; }
        private double _rotation;
        
        public virtual event ChangePropertyEventHandler OnPropertyChangedEventHandler;             
        public virtual event ElementPropertyEventHandler OnElementPropertyEventHandler;

        public LayoutElement()
        {
        }
        public LayoutElement(double x, double y)
        {
            _XLoc = x;
            _YLoc = y;
        }

        /// <summary>
        /// With no subscriber the call does nothing, so setters can raise events on an element that
        /// nothing observes.
        /// </summary>
        public void OnPropertyChanged(String property)
        {
            if (this.OnPropertyChangedEventHandler != null)
            {
                this.OnPropertyChangedEventHandler(property);
            }
        }
        public void OnElementPropertyChanged(String propertyName, double propertyValue)
        {
            if (this.OnElementPropertyEventHandler != null)
            {
                this.OnElementPropertyEventHandler(propertyName, propertyValue);
            }
        }
        /// <summary>
        /// The clone has no subscribers, so the notifications its setters raise here go nowhere.
        /// The constructor's x and y are overwritten by XPos and YPos further down. Assigning
        /// RectCenter, SkewCenter and Width-like values only notifies; they follow from the copied
        /// SourceWidth, SourceHeight and ScaleFactor. Event subscriptions are not copied.
        /// </summary>
        public LayoutElement GetClone()
        {
            LayoutElement Clone = new LayoutElement(this.Width, this.Height);
            Clone._BorderThickness = this._BorderThickness;
            Clone.ScaleFactor = this.ScaleFactor;
            Clone.RectCenterX = this.RectCenterX;
            Clone.RectCenterY = this.RectCenterY;
            Clone.SkewCenterX = this.SkewCenterX;
            Clone.SkewCenterY = this.SkewCenterY;
            Clone._SkewrotationX = this._SkewrotationX;
            Clone._SkewrotationY = this._SkewrotationY;
            Clone.SourceHeight = this.SourceHeight;
            Clone.SourceWidth = this.SourceWidth;
            Clone.Rotation = this.Rotation;
            Clone.XPos = this.XPos;
            Clone.YPos = this.YPos;
            Clone.Filename = this.Filename;
            Clone.Text = this.Text;
            Clone._Zorder = this._Zorder;
            Clone.Id = this.Id;
            Clone.ProductId = this.ProductId;
            Clone.UniqueID = this.UniqueID;
            return Clone;
        }

        //Physical Params
        public string Text
        {
            get { return this._text; }
            set { this._text = value; }
        }
        public double BorderThickness
        {
            get { return _BorderThickness; }
            set { this._BorderThickness = value; OnPropertyChanged("Thickness"); }
        }
        public String Id { get; set; }
        public double Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                _rotation = value;
                OnPropertyChanged("Rotation");
            }
        }
        public double RectCenterX
        {
            get
            {
                // For example, SourceWidth 200 at ScaleFactor 1.5 gives 150, half the scaled
                // width.
                return SourceWidth * _ScaleFactor / 2;
            }
            set
            {
                // The assigned value is discarded; only the notification is raised, and the getter
                // keeps returning the computed center.
                OnPropertyChanged("RectCenterX");
            }
        }
        public double RectCenterY
        {
            get
            {
                return SourceHeight * _ScaleFactor/ 2;
            }
            set
            {
                OnPropertyChanged("RectCenterY");
            }
        }
        public double Width
        {
            get
            {
                return SourceWidth * _ScaleFactor;
            }
            set
            {
                // Nothing is stored, so the getter still returns SourceWidth times ScaleFactor.
                // The value only reaches subscribers, and to change the width itself you change
                // SourceWidth or ScaleFactor.
                OnElementPropertyChanged("Canvas.WidthProperty", value);
                OnPropertyChanged("Width");
            }
        }
        public double Height
        {
            get { return SourceHeight * _ScaleFactor; }
            set
            {
                OnElementPropertyChanged("Canvas.HeightProperty", value);
                OnPropertyChanged("Height");
            }
        }
        public double XPos
        {
            get
            {
                return _XLoc;
            }
            set
            {
                // The canvas event fires before _XLoc is updated, so a handler that reads XPos at
                // that moment sees the old position. The name event fires after the store.
                OnElementPropertyChanged("Canvas.LeftProperty", value);
                _XLoc = value;
                
                OnPropertyChanged("XPos");
            }
        }
        public double YPos
        {
            get
            {
                return _YLoc;
            }
            set
            {
                OnElementPropertyChanged("Canvas.TopProperty", value);
                _YLoc = value;
                
                OnPropertyChanged("YPos");
            }

        }
        public double ScaleFactor
        {
            get { return this._ScaleFactor; }
            set
            {
                // Zero or negative values are ignored silently, which keeps the scale positive so
                // scaled sizes keep the sign of the source sizes. This setter raises no event.
                if (value > 0)
                {
                    this._ScaleFactor = value;
                }
            }
        }
        /// <summary>
        /// Filename and Text change without raising any event, so a subscriber learns of them only
        /// by reading them.
        /// </summary>
        public string Filename
        {
            get
            {
                return _Filename;
            }
            set
            {
                _Filename = value;
            }
        }
        public double SkewRotationX
        {
            get
            {
                return this._SkewrotationX;
            }
            set
            {
                this._SkewrotationX = value;
                OnPropertyChanged("SkewRotationX");
            }
        }
        public double SkewRotationY
        {
            get
            {
                return this._SkewrotationY;
            }
            set
            {
                this._SkewrotationY = value;
                OnPropertyChanged("SkewRotationY");
            }
        }
        public double SkewCenterX
        {
            get
            {
                // This equals Width / 2, the same value as RectCenterX, because both come from the
                // scaled width.
                return this.Width / 2;
            }
            set
            {
                OnPropertyChanged("SkewCenterX");
            }
        }
        public double SkewCenterY
        {
            get
            {
                return this.Height / 2;
            }
            set
            {
                OnPropertyChanged("SkewCenterY");
            }
        }
        /// <summary>
        /// Stored as a double, so fractional orders can sit between whole ones; GetClone copies the
        /// field directly without raising this event.
        /// </summary>
        public double Zorder
        {
            get
            {
                return this._Zorder;
            }
            set
            {
                this._Zorder = value;
                OnPropertyChanged("Zorder");
            }
        }
    }

    public enum BorderStyle
    {
        None = 0,
        Fat = 1,
        Medium = 2,
        Thin = 3,
        PencilThin = 4,
    }

    /// <summary>
    /// Delete values run from 1 to 10 and Add values from -1 to -10, with Nominal at 0. Default is
    /// only another name for Nominal.
    /// </summary>
    public enum LayoutStrategy
    {
        Delete10 = 10,
        Delete9 = 9,
        Delete8 = 8,
        Delete7 = 7,
        Delete6 = 6,
        Delete5 = 5,
        Delete4 = 4,
        Delete3 = 3,
        Delete2 = 2,
        Delete1 = 1,
        Nominal = 0,
        Add1 = -1,
        Add2 = -2,
        Add3 = -3,
        Add4 = -4,
        Add5 = -5,
        Add6 = -6,
        Add7 = -7,
        Add8 = -8,
        Add9 = -9,
        Add10 = -10,

        Default = Nominal,
    }
    
    public enum PlacementMethod
    {
        /// <summary>
        /// Members have no explicit values, so they are numbered from 0 in declaration order, and
        /// reordering them changes stored numbers.
        /// </summary>
        AvoidOrphans,
        Matrix,
        MoveHoles,        
    }

    public enum SortMethod
    {
        Random,
        Talls,
        Wides,
    }

    public enum LayoutDirection
    {
        Rows,
        Columns,
        /// <summary>
        /// LeftToRight has the same value as Columns, so the two compare equal and cannot be told
        /// apart at run time.
        /// </summary>
        LeftToRight = Columns
    }
}
