/*
 * Code-behind for a WPF button content control that exposes a button descriptor, a graphic size,
 * and color and font keys for its text and sub-text as dependency properties, so XAML can bind or
 * style each one per instance.
 */
using System.Windows;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views.MainScreenCommon;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.MainScreen
{
	public partial class GraphicLeftButtonContent
	{

		public GraphicLeftButtonContent()
		{
			// Builds the named elements from the paired XAML, so it must run before any of them
			// are touched.
			this.InitializeComponent();
		}

		public override string ToString()
		{
			// Appends the descriptor's own text to the base type name, or "unknown context" when
			// no descriptor is set, so the button can be told apart in logs.
			return string.Format("Class:{0}; {1}", base.ToString(), this.ButtonDescriptor != null ? this.ButtonDescriptor.ToString() : "unknown context");
		}

		#region Dependency Properties

		public ButtonDescriptor ButtonDescriptor
		{
			// Returns null until a descriptor is assigned, because null is the registered default.
			get { return (ButtonDescriptor)this.GetValue(ButtonDescriptorProperty); }
			set { this.SetValue(ButtonDescriptorProperty, value); }
		}
		/// <summary>
		/// Registered with a change callback, so each new value, including one from a binding,
		/// passes through ButtonDescriptorChanged.
		/// </summary>
		public static readonly DependencyProperty ButtonDescriptorProperty =
			DependencyProperty.Register(
				"ButtonDescriptor",
				typeof(ButtonDescriptor),
				typeof(GraphicLeftButtonContent),
				new PropertyMetadata(null,
						new PropertyChangedCallback(ButtonDescriptorChanged)
				));
		private static void ButtonDescriptorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GraphicLeftButtonContent control = d as GraphicLeftButtonContent;
			if (d != null) 
			{
				var l = control.ButtonDescriptor;
			}
		}


		public Size GraphicSize
		{
			get { return (Size)this.GetValue(GraphicSizeProperty); }
			set { this.SetValue(GraphicSizeProperty, value); }
		}
		/// <summary>
		/// With no value set, each instance reads 60 by 60.
		/// </summary>
		public static readonly DependencyProperty GraphicSizeProperty =
			DependencyProperty.Register(
				"GraphicSize",
				typeof(Size),
				typeof(GraphicLeftButtonContent),
				new PropertyMetadata(new Size(60, 60)
														));


		public string TextColorKey
		{
			get { return (string)this.GetValue(TextColorKeyProperty); }
			set { this.SetValue(TextColorKeyProperty, value); }
		}
		/// <summary>
		/// Stores a key string rather than a brush, with "default" as the fallback value.
		/// </summary>
		public static readonly DependencyProperty TextColorKeyProperty =
			DependencyProperty.Register(
				"TextColorKey",
				typeof(string),
				typeof(GraphicLeftButtonContent),
				new PropertyMetadata("default"
														));

		public string SubTextColorKey
		{
			get { return (string)this.GetValue(SubTextColorKeyProperty); }
			set { this.SetValue(SubTextColorKeyProperty, value); }
		}
		public static readonly DependencyProperty SubTextColorKeyProperty =
			DependencyProperty.Register(
				"SubTextColorKey",
				typeof(string),
				typeof(GraphicLeftButtonContent),
				new PropertyMetadata("default"
														));

		public string TextFontKey
		{
			get { return (string)this.GetValue(TextFontKeyProperty); }
			set { this.SetValue(TextFontKeyProperty, value); }
		}
		/// <summary>
		/// The text font falls back to "MEDIUM:13" and the sub-text font to "REGULAR:15"; this
		/// class keeps both strings as given without parsing them.
		/// </summary>
		public static readonly DependencyProperty TextFontKeyProperty =
			DependencyProperty.Register(
				"TextFontKey",
				typeof(string),
				typeof(GraphicLeftButtonContent),
				new PropertyMetadata("MEDIUM:13"
														));

		public string SubTextFontKey
		{
			get { return (string)this.GetValue(SubTextFontKeyProperty); }
			set { this.SetValue(SubTextFontKeyProperty, value); }
		}
		public static readonly DependencyProperty SubTextFontKeyProperty =
			DependencyProperty.Register(
				"SubTextFontKey",
				typeof(string),
				typeof(GraphicLeftButtonContent),
				new PropertyMetadata("REGULAR:15"
														));

		#endregion


	}
}
