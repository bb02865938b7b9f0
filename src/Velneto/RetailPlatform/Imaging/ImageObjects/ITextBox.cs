using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// ITextBox supports the text to flow though it
    /// to it has text and also information on how it is placed in its parent
    /// </summary>
    public interface ITextBox : ITextBoxLayoutInfo, ICloneable
    {
        /// <summary>
        /// whether the text box needs redrawing
        /// </summary>
        new bool Dirty { get; set; }
        /// <summary>
        /// whether the text box has been changed since last save
        /// </summary>
        bool Modified { get; set; }

        /// <summary>
        /// if set, defines defaults based on this text box
        /// </summary>
        ITextBox DefaultTextBoxProperties { get; set; }
        /// <summary/>
        new string Text { get; set; }
        /// <summary/>
        new string FontName { get; set; }
        /// <summary/>
        new System.Nullable<float> FontPointSize { get; set; }
        /// <summary/>
        new System.Nullable<float> FontPointSizeMin { get; set; }
        /// <summary/>
        new System.Nullable<float> FontPointSizeMax { get; set; }
        /// <summary/>
        new System.Nullable<bool> FontStyleBold { get; set; }
        /// <summary/>
        new System.Nullable<bool> FontStyleItalic { get; set; }
        /// <summary/>
        new System.Nullable<bool> FontStyleStrikeThrough { get; set; }
        /// <summary/>
        new System.Nullable<bool> FontStyleUnderscore { get; set; }
        /// <summary/>
        new System.Nullable<TextBoxTextHorizontalAlignment> HorizontalAlignment { get; set; }
        /// <summary/>
        new System.Nullable<TextBoxTextVerticalAlignment> VerticalAlignment { get; set; }
        /// <summary/>
        new System.Nullable<TextBoxTextJustification> Justification { get; set; }
        /// <summary/>
        new System.Nullable<bool> WordWrap { get; set; }
        /// <summary/>
        new float WidthInInches { get; set; }
        /// <summary/>
        new float HeightInInches { get; set; }
        /// <summary/>
        new ITextBoxMargin TextBoxMargin { get; set; }
        /// <summary/>
        new System.Nullable<TextBoxDockingEdge> DockingEdge { get; set; }
        /// <summary/>
        new System.Nullable<double> DockingEdgeGapInInches { get; set; }
        /// <summary/>
        double DockingEdgeGapInInchesByDefault { get; set; }
        /// <summary/>
        new TextBoxRelativePlacement RelativePlacement { get; set; }
        /// <summary/>
        new System.Nullable<bool> Visible { get; set; }
        /// <summary/>
        bool VisibleByDefault { get; set; }
        /// <summary/>
        new System.Nullable<TextBoxType> TypeOfTextBox { get; set; }
        /// <summary/>
        new bool ClipShouldAddNewLines { get; set; }
        /// <summary/>
        new System.Nullable<int> ClipMaxNumLines { get; set; }

        /// <summary/>
        TextBoxClipMeasurementBasis ClipMeasurementBasis {get;set;}

        /// <summary/>
        new string Language { get; set; }
        /// <summary/>
        new string LanguageGroup { get; set; }
        /// <summary/>
        new string Script { get; set; }
        /// <summary/>
        new string CharSet { get; set; }

        /// <summary/>
        new System.Nullable<Color> TextColor { get; set; }
        /// <summary/>
        new bool TextColorReadOnly { get; }
        
        /// <summary>
        /// Before setting TextOpacity in ProductInput(Hole), make sure this call the textbox with an identical Layout as the active input [#EveryOutput]
        /// </summary>
        new System.Nullable<double> TextOpacity { get; set; }
       
        /// <summary/>
        new ITextBoxBackground Background { get; set; }
        /// <summary/>
        new ITextBoxPerimeter Perimeter { get; set; }

  }

  public interface ITextBoxBackground
  {
    /// <summary/>
    System.Nullable<double> TextBoxFillOpacity { get; }
    /// <summary/>
    System.Nullable<Color> TextBoxFillColor { get; }

    /// <summary/>
    ITextBoxBackground SetTextBoxFillOpacity(System.Nullable<double> textBoxFillOpacity);
    /// <summary/>
    ITextBoxBackground SetTextBoxFillColor(System.Nullable<Color> textBoxFillColor);
  }

  public interface ITextBoxPerimeter
  {
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    System.Nullable<double> TextBoxPerimeterOpacity { get; }
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    System.Nullable<Color> TextBoxPerimeterColor { get; }
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    System.Nullable<double> TextBoxPerimeterThicknessInInches { get; }

    /// <summary>
    /// assing null, to use product default
    /// </summary>
    ITextBoxPerimeter SetTextBoxPerimeterOpacity(System.Nullable<double> textBoxPerimeterOpacity);
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    ITextBoxPerimeter SetTextBoxPerimeterColor(System.Nullable<Color> textBoxPerimeterColor);
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    ITextBoxPerimeter SetTextBoxPerimeterThicknessInInches(System.Nullable<double> textBoxPerimeterThicknessInInches);
  }

  public interface ITextBoxMargin
  {
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    System.Nullable<double> TopInInches { get; }
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    System.Nullable<double> BottomInInches { get; }
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    System.Nullable<double> LeftInInches { get; }
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    System.Nullable<double> RightInInches { get; }

    /// <summary>
    /// assing null, to use product default
    /// </summary>
    ITextBoxMargin SetTopInInches(System.Nullable<double> topInInches);
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    ITextBoxMargin SetBottomInInches(System.Nullable<double> bottomInInches);
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    ITextBoxMargin SetLeftInInches(System.Nullable<double> leftInInches);
    /// <summary>
    /// assing null, to use product default
    /// </summary>
    ITextBoxMargin SetRightInInches(System.Nullable<double> RightInInches);
  }


}
