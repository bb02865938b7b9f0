/*
 * Wraps one region of interest and its text box definition. The second constructor copies the
 * box's text, font, colour, justification, alignment and read-only flags into a mutable
 * TextAttributes record. Callers read the region and box through read-only properties and work on
 * the public textAttributes field. That field also holds edit state the constructor leaves at
 * defaults: user text, rotation, name and move flags.
 */
using System.Drawing;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.ImageEdit
{
  public class TextNodeContainer
  {
    private LoggingHelper _logger = null;
    private Roi _roi;
    private ITextBox _userSuppliedTextBox;
    /// <summary>
    /// Created for every instance, so the parameterless constructor yields attributes with
    /// PositionReadonly true and every other field zero, false or null.
    /// </summary>
    public TextAttributes textAttributes = new TextAttributes();

    /// <summary>
    /// Only this constructor sets the logger; the region, text box and attributes stay at their
    /// defaults.
    /// </summary>
    public TextNodeContainer()
    {
      _logger = new LoggingHelper("TextNodeContainer");
    }

    public TextNodeContainer(Roi roi, ITextBox textbox)
    {
      _roi = roi;
      // Writes the current culture code into the caller's text box before storing it, so the
      // passed object is changed too.
      textbox.Language = Velneto.RetailPlatform.Media.Languages.CurrentCultureCode;
      _userSuppliedTextBox = textbox;
      textAttributes.Location = roi.ToRectangleF();
      textAttributes.SuggestedText = textbox.SuggestedText;
      textAttributes.SuggestedTextIsSampleTextOnly = textbox.SuggestedTextIsSampleTextOnly;
      textAttributes.SuggestedTextIsAppendable = textbox.SuggestedTextIsAppendable;
      textAttributes.SuggestedTextReadonly = textbox.SuggestedTextReadOnly;
      textAttributes.Font = textbox.FontName;
      textAttributes.FontReadonly = textbox.FontNameReadOnly;
      // The attribute starts at the box's maximum point size.
      textAttributes.FontSize = textbox.FontPointSizeMax;
      textAttributes.FontSizeReadonly = textbox.FontSizeReadOnly;
      textAttributes.FontColor = textbox.TextColor;
      textAttributes.FontColorReadonly = textbox.TextColorReadOnly;
      // Rebuilds the justification from the text form of the box's value.
      textAttributes.Justification = new TextJustification(textbox.Justification.ToString());
      textAttributes.JustificationReadonly = textbox.JustificationReadOnly;
      textAttributes.PositionReadonly = textbox.PositionReadOnly;
      textAttributes.Bold = textbox.FontStyleBold;
      textAttributes.Italic = textbox.FontStyleItalic;
      textAttributes.HorzAlignment = textbox.HorizontalAlignment;
      textAttributes.VertAlignment = textbox.VerticalAlignment;
      // RectangleF is a struct, so this is a separate copy: Location can be moved while
      // OriginalLocation keeps the starting bounds.
      textAttributes.OriginalLocation = roi.ToRectangleF();
    }

    public Roi ROI
    {
      get { return _roi; }
    }

    public ITextBox TextBox
    {
      get { return _userSuppliedTextBox; }
    }

    public class TextAttributes
    {
      public RectangleF Location;
      public string SuggestedText;
      public bool SuggestedTextIsSampleTextOnly;
      public bool SuggestedTextIsAppendable;
      public bool SuggestedTextReadonly;
      public string Font;
      public bool FontReadonly;
      public float? FontSize;
      public bool FontSizeReadonly;
      public Color? FontColor;
      public bool FontColorReadonly;
      public TextJustification Justification;
      public bool JustificationReadonly;
      public bool PositionReadonly = true;
      public bool? Bold;
      public bool? Italic;
      public TextBoxTextHorizontalAlignment? HorzAlignment;
      public TextBoxTextVerticalAlignment? VertAlignment;
      public RectangleF OriginalLocation;
      public string UserEnteredText;
      public float RotationAngle;
      public string Name;
      public bool Moved;
      public bool EditMoved;
    }
  }
}
