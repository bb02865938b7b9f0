/*
 * Exposes a group of PDFLibrary methods that each forward one call, by name, to a late-bound
 * object through reflection. Every method packs its parameters into an object array in declaration
 * order and calls InvokeMember on the class's comType with this.comObject as the target. It then
 * unboxes the returned value as an int. The methods keep no state of their own; they share only
 * comType and comObject, which must already refer to a usable object before any of them runs. The
 * string given to InvokeMember, not the C# method name, decides which member is invoked.
 */
using System;

namespace QuickPDFAX0816
{
	public partial class PDFLibrary
	{
		/// <summary>
		/// As in every wrapper here, the quoted member name must match the target exactly; a
		/// misspelling still compiles and fails only at run time.
		/// </summary>
		public int SetTextRise( double Rise)
		{
			// The cast unboxes the result, so it throws if the target returns null or anything
			// other than a boxed int. An exception raised inside the target reaches the caller
			// wrapped in TargetInvocationException rather than directly.
			return (int)comType.InvokeMember( "SetTextRise", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Rise});
		}


		/// <summary>
		/// No argument is checked on this side, so ScalePercentage and every other value reach the
		/// target exactly as given. How out-of-range input is handled shows up only in the returned
		/// int or a thrown exception.
		/// </summary>
		public int SetTextScaling( double ScalePercentage)
		{
			return (int)comType.InvokeMember( "SetTextScaling", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					ScalePercentage});
		}


		public int SetTextShader( string ShaderName)
		{
			return (int)comType.InvokeMember( "SetTextShader", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					ShaderName});
		}


		public int SetTextSize( double TextSize)
		{
			return (int)comType.InvokeMember( "SetTextSize", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					TextSize});
		}


		public int SetTextSpacing( double Spacing)
		{
			return (int)comType.InvokeMember( "SetTextSpacing", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Spacing});
		}


		public int SetTextUnderline( int Underline)
		{
			return (int)comType.InvokeMember( "SetTextUnderline", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Underline});
		}


		/// <summary>
		/// Arguments bind by position only, so the array order Red, Green, Blue is what the target
		/// sees. Swapping entries here would silently swap colour channels, with no compile error.
		/// </summary>
		public int SetTextUnderlineColor( double Red, double Green, double Blue)
		{
			return (int)comType.InvokeMember( "SetTextUnderlineColor", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Red, Green, Blue});
		}


		/// <summary>
		/// The four channel values travel in the order C, M, Y, K, for the same positional reason
		/// as the RGB variant above.
		/// </summary>
		public int SetTextUnderlineColorCMYK( double C, double M, double Y, double K)
		{
			return (int)comType.InvokeMember( "SetTextUnderlineColorCMYK", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					C, M, Y, K});
		}


		public int SetTextUnderlineColorSep( string ColorName, double Tint)
		{
			return (int)comType.InvokeMember( "SetTextUnderlineColorSep", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					ColorName, Tint});
		}


		/// <summary>
		/// DashPattern is handed over as an unparsed string, and its format is interpreted by the
		/// target alone.
		/// </summary>
		public int SetTextUnderlineCustomDash( string DashPattern, double DashPhase)
		{
			return (int)comType.InvokeMember( "SetTextUnderlineCustomDash", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					DashPattern, DashPhase});
		}


		public int SetTextUnderlineDash( double DashOn, double DashOff)
		{
			return (int)comType.InvokeMember( "SetTextUnderlineDash", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					DashOn, DashOff});
		}


		public int SetTextUnderlineDistance( double UnderlineDistance)
		{
			return (int)comType.InvokeMember( "SetTextUnderlineDistance", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					UnderlineDistance});
		}


		public int SetTextUnderlineWidth( double UnderlineWidth)
		{
			return (int)comType.InvokeMember( "SetTextUnderlineWidth", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					UnderlineWidth});
		}


		public int SetTextWordSpacing( double WordSpacing)
		{
			return (int)comType.InvokeMember( "SetTextWordSpacing", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					WordSpacing});
		}


		public int SetTransparency( int Transparency)
		{
			return (int)comType.InvokeMember( "SetTransparency", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Transparency});
		}


		/// <summary>
		/// Option and NewValue are both int, so passing them in reverse order compiles and is
		/// caught only by the target, if at all.
		/// </summary>
		public int SetViewerPreferences( int Option, int NewValue)
		{
			return (int)comType.InvokeMember( "SetViewerPreferences", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Option, NewValue});
		}


		public int SetXFAFormFieldAccess( string XFAFieldName, int NewAccess)
		{
			return (int)comType.InvokeMember( "SetXFAFormFieldAccess", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					XFAFieldName, NewAccess});
		}


		public int SetXFAFormFieldBorderColor( string XFAFieldName, double Red, double Green, double Blue)
		{
			return (int)comType.InvokeMember( "SetXFAFormFieldBorderColor", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					XFAFieldName, Red, Green, Blue});
		}


		public int SetXFAFormFieldBorderPresence( string XFAFieldName, int NewPresence)
		{
			return (int)comType.InvokeMember( "SetXFAFormFieldBorderPresence", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					XFAFieldName, NewPresence});
		}


		public int SetXFAFormFieldBorderWidth( string XFAFieldName, double BorderWidth)
		{
			return (int)comType.InvokeMember( "SetXFAFormFieldBorderWidth", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					XFAFieldName, BorderWidth});
		}


		/// <summary>
		/// Every XFA setter here takes the field name first. A value meant for one field goes to
		/// whichever field that string names.
		/// </summary>
		public int SetXFAFormFieldValue( string XFAFieldName, string NewValue)
		{
			return (int)comType.InvokeMember( "SetXFAFormFieldValue", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					XFAFieldName, NewValue});
		}


		public int SetXFAFromString( string Source, int Options)
		{
			return (int)comType.InvokeMember( "SetXFAFromString", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Source, Options});
		}


		public int SetupCustomPrinter( string CustomPrinterName, int Setting, int NewValue)
		{
			return (int)comType.InvokeMember( "SetupCustomPrinter", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					CustomPrinterName, Setting, NewValue});
		}


		/// <summary>
		/// Nine string arguments are passed positionally. Because they share one type, the compiler
		/// cannot flag a misordered call, for example OutputFileName and PFXFileName swapped.
		/// </summary>
		public int SignFile( string InputFileName, string OpenPassword, string SignatureFieldName, string OutputFileName, string PFXFileName, string PFXPassword, string Reason, string Location, string ContactInfo)
		{
			return (int)comType.InvokeMember( "SignFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					InputFileName, OpenPassword, SignatureFieldName, OutputFileName, PFXFileName, PFXPassword, Reason, Location, ContactInfo});
		}


		public int SplitPageText( int Options)
		{
			return (int)comType.InvokeMember( "SplitPageText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Options});
		}


		public int StartPath( double StartX, double StartY)
		{
			return (int)comType.InvokeMember( "StartPath", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					StartX, StartY});
		}


		public int StoreCustomDataFromFile( string Key, string FileName, int Location, int Options)
		{
			return (int)comType.InvokeMember( "StoreCustomDataFromFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Key, FileName, Location, Options});
		}


		/// <summary>
		/// The byte array becomes one element of the argument array, so it reaches the target as a
		/// single argument rather than being spread across several. A null array is passed on as a
		/// null argument.
		/// </summary>
		public int StoreCustomDataFromVariant( string Key, byte[] NewValue, int Location, int Options)
		{
			return (int)comType.InvokeMember( "StoreCustomDataFromVariant", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Key, NewValue, Location, Options});
		}


		/// <summary>
		/// An empty argument array makes InvokeMember bind to a member that takes no parameters.
		/// Unlocked below relies on the same thing.
		/// </summary>
		public int TestTempPath()
		{
			return (int)comType.InvokeMember( "TestTempPath", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					});
		}


		public int UnlockKey( string LicenseKey)
		{
			return (int)comType.InvokeMember( "UnlockKey", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					LicenseKey});
		}


		public int Unlocked()
		{
			return (int)comType.InvokeMember( "Unlocked", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					});
		}


		/// <summary>
		/// Index is forwarded unchanged, and no bounds check happens before the call.
		/// </summary>
		public int UpdateAppearanceStream( int Index)
		{
			return (int)comType.InvokeMember( "UpdateAppearanceStream", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Index});
		}


		public int UseKerning( int Kern)
		{
			return (int)comType.InvokeMember( "UseKerning", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					Kern});
		}


		/// <summary>
		/// Like the rest, this returns whatever int the target produces, with no translation
		/// between the C# caller and the target's meaning of the value.
		/// </summary>
		public int UseUnsafeContentStreams( int SafetyLevel)
		{
			return (int)comType.InvokeMember( "UseUnsafeContentStreams", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[]{
					SafetyLevel});
		}
	}
}
