/*
 * Exposes a block of PDF operations (page boxes, text-extraction settings, drawing, encryption,
 * page extraction, fonts, form fields, annotations and destinations) as typed C# methods. Each
 * method forwards to a late-bound call. It boxes its arguments into an object array in parameter
 * order and calls InvokeMember with BindingFlags.InvokeMethod on the comType field, with comObject
 * as the target. The member is named by a string literal equal to the method's own name. The
 * object that comes back is converted by return type: unboxing casts for int, double and IntPtr, a
 * reference cast for byte[], and Convert.ToString for strings. Apart from those two fields these
 * methods keep no state, and none calls another.
 */
namespace QuickPDFAX0816
{
    public partial class PDFLibrary
    {
        /// <summary>
        /// FileHandle, PageRef and BoxIndex come first and the two corner points follow, matching
        /// the positional array below. Reordering the signature without also reordering the array
        /// would send values to the wrong parameters.
        /// </summary>
        public int DASetPageBox(int FileHandle, int PageRef, int BoxIndex, double X1, double Y1, double X2, double Y2)
        {
            // The (int) cast is an unboxing cast. It succeeds only when the late-bound call hands
            // back a boxed Int32; a null or any other boxed type throws instead of converting.
            return (int)comType.InvokeMember("DASetPageBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {FileHandle, PageRef, BoxIndex, X1, Y1, X2, Y2});
        }
        
        /// <summary>
        /// Same forwarding shape as DASetPageBox, with the two identifiers ahead of the width and
        /// height values.
        /// </summary>
        public int DASetPageSize(int FileHandle, int PageRef, double PntWidth, double PntHeight)
        {
            // The member name is a string literal, so renaming the C# method does not rename what
            // is invoked, and a misspelt name fails only at runtime.
            return (int)comType.InvokeMember("DASetPageSize", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {FileHandle, PageRef, PntWidth, PntHeight});
        }
        
        /// <summary>
        /// The four doubles are boxed as Double and matched to the target's parameters purely by
        /// position.
        /// </summary>
        public int DASetTextExtractionArea(double Left, double Top, double Width, double Height)
        {
            return (int)comType.InvokeMember("DASetTextExtractionArea", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height});
        }
        
        /// <summary>
        /// Both integers are forwarded unchanged. Nothing here checks OptionID or NewValue against
        /// any range.
        /// </summary>
        public int DASetTextExtractionOptions(int OptionID, int NewValue)
        {
            return (int)comType.InvokeMember("DASetTextExtractionOptions", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {OptionID, NewValue});
        }
        
        /// <summary>
        /// Options goes first and the horizontal and vertical values follow, in that order in the
        /// array.
        /// </summary>
        public int DASetTextExtractionScaling(int Options, double Horizontal, double Vertical)
        {
            return (int)comType.InvokeMember("DASetTextExtractionScaling", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Options, Horizontal, Vertical});
        }
        
        /// <summary>
        /// Builds a one-element argument array; the gap value is passed through without clamping or
        /// rounding.
        /// </summary>
        public int DASetTextExtractionWordGap(double NewWordGap)
        {
            return (int)comType.InvokeMember("DASetTextExtractionWordGap", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {NewWordGap});
        }
        
        /// <summary>
        /// Parameterless methods still pass an empty object array rather than null, so InvokeMember
        /// sees zero arguments.
        /// </summary>
        public int Decrypt()
        {
            return (int)comType.InvokeMember("Decrypt", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// Both paths and the password are forwarded as given, with no null, empty-string or
        /// existence checks in this wrapper.
        /// </summary>
        public int DecryptFile(string InputFileName, string OutputFileName, string Password)
        {
            return (int)comType.InvokeMember("DecryptFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {InputFileName, OutputFileName, Password});
        }
        
        /// <summary>
        /// The analysis identifier is forwarded as is, and the int status from the call is returned
        /// unchanged.
        /// </summary>
        public int DeleteAnalysis(int AnalysisID)
        {
            return (int)comType.InvokeMember("DeleteAnalysis", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {AnalysisID});
        }
        
        /// <summary>
        /// Takes a positional Index and does no bounds checking here; any out-of-range handling
        /// belongs to the invoked member.
        /// </summary>
        public int DeleteAnnotation(int Index)
        {
            return (int)comType.InvokeMember("DeleteAnnotation", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index});
        }
        
        /// <summary>
        /// No arguments are sent, so the call acts only on whatever state comObject already holds.
        /// </summary>
        public int DeleteContentStream()
        {
            return (int)comType.InvokeMember("DeleteContentStream", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// Forwards Index unchanged, like DeleteAnnotation.
        /// </summary>
        public int DeleteFormField(int Index)
        {
            return (int)comType.InvokeMember("DeleteFormField", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index});
        }
        
        /// <summary>
        /// The group identifier is passed through without validation.
        /// </summary>
        public int DeleteOptionalContentGroup(int OptionalContentGroupID)
        {
            return (int)comType.InvokeMember("DeleteOptionalContentGroup", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {OptionalContentGroupID});
        }
        
        /// <summary>
        /// DictIndex is boxed and forwarded as the only argument.
        /// </summary>
        public int DeletePageLGIDict(int DictIndex)
        {
            return (int)comType.InvokeMember("DeletePageLGIDict", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {DictIndex});
        }
        
        /// <summary>
        /// A call such as DeletePages(3, 2) builds {3, 2}, StartPage first and PageCount second. No
        /// end-page arithmetic or overflow check happens here.
        /// </summary>
        public int DeletePages(int StartPage, int PageCount)
        {
            return (int)comType.InvokeMember("DeletePages", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {StartPage, PageCount});
        }
        
        /// <summary>
        /// Both strings go across in the order ActionType, JavaScript; the script text is passed
        /// verbatim.
        /// </summary>
        public int DocJavaScriptAction(string ActionType, string JavaScript)
        {
            return (int)comType.InvokeMember("DocJavaScriptAction", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {ActionType, JavaScript});
        }
        
        /// <summary>
        /// The count arrives as a boxed object and is unboxed to int, so a non-Int32 result throws
        /// InvalidCastException.
        /// </summary>
        public int DocumentCount()
        {
            return (int)comType.InvokeMember("DocumentCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// Pie is an int rather than a bool, so whatever value the caller picks is forwarded as a
        /// boxed Int32.
        /// </summary>
        public int DrawArc(double XPos, double YPos, double Radius, double StartAngle, double EndAngle, int Pie, int DrawOptions)
        {
            return (int)comType.InvokeMember("DrawArc", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Radius, StartAngle, EndAngle, Pie, DrawOptions});
        }
        
        /// <summary>
        /// Text sits between the four geometry values and the two integer codes, in signature
        /// order.
        /// </summary>
        public int DrawBarcode(double Left, double Top, double Width, double Height, string Text, int Barcode, int Options)
        {
            return (int)comType.InvokeMember("DrawBarcode", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height, Text, Barcode, Options});
        }
        
        /// <summary>
        /// Geometry first, then DrawOptions, all forwarded positionally.
        /// </summary>
        public int DrawBox(double Left, double Top, double Width, double Height, int DrawOptions)
        {
            return (int)comType.InvokeMember("DrawBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height, DrawOptions});
        }
        
        /// <summary>
        /// CaptureID leads the array, ahead of the placement rectangle.
        /// </summary>
        public int DrawCapturedPage(int CaptureID, double Left, double Top, double Width, double Height)
        {
            return (int)comType.InvokeMember("DrawCapturedPage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {CaptureID, Left, Top, Width, Height});
        }
        
        /// <summary>
        /// Centre coordinates, radius and options are forwarded in that order.
        /// </summary>
        public int DrawCircle(double XPos, double YPos, double Radius, int DrawOptions)
        {
            return (int)comType.InvokeMember("DrawCircle", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Radius, DrawOptions});
        }
        
        /// <summary>
        /// Seven arguments with Text in fourth position; Encoding here is an int passed through,
        /// not a System.Text.Encoding.
        /// </summary>
        public int DrawDataMatrixSymbol(double Left, double Top, double ModuleSize, string Text, int Encoding, int SymbolSize, int Options)
        {
            return (int)comType.InvokeMember("DrawDataMatrixSymbol", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, ModuleSize, Text, Encoding, SymbolSize, Options});
        }
        
        /// <summary>
        /// Same argument pattern as DrawBox, with XPos and YPos in place of Left and Top.
        /// </summary>
        public int DrawEllipse(double XPos, double YPos, double Width, double Height, int DrawOptions)
        {
            return (int)comType.InvokeMember("DrawEllipse", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Width, Height, DrawOptions});
        }
        
        /// <summary>
        /// Carries eight arguments; StartAngle and EndAngle precede Pie and DrawOptions in the
        /// array.
        /// </summary>
        public int DrawEllipticArc(double XPos, double YPos, double Width, double Height, double StartAngle, double EndAngle, int Pie, int DrawOptions)
        {
            return (int)comType.InvokeMember("DrawEllipticArc", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Width, Height, StartAngle, EndAngle, Pie, DrawOptions});
        }
        
        /// <summary>
        /// The markup string is forwarded verbatim, with no escaping or parsing in this wrapper.
        /// </summary>
        public int DrawHTMLText(double Left, double Top, double Width, string HTMLText)
        {
            return (int)comType.InvokeMember("DrawHTMLText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, HTMLText});
        }
        
        /// <summary>
        /// Unlike the neighbouring Draw methods, this one returns a string rather than an int
        /// status.
        /// </summary>
        public string DrawHTMLTextBox(double Left, double Top, double Width, double Height, string HTMLText)
        {
            // Convert.ToString returns an empty string for a null result and the object's ToString
            // text otherwise, so callers cannot tell a null result from "".
            return System.Convert.ToString(comType.InvokeMember("DrawHTMLTextBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height, HTMLText}));
        }
        
        /// <summary>
        /// Four placement values only; the call names no image argument of its own.
        /// </summary>
        public int DrawImage(double Left, double Top, double Width, double Height)
        {
            return (int)comType.InvokeMember("DrawImage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height});
        }
        
        /// <summary>
        /// The six components go across in the order M11, M12, M21, M22, MDX, MDY.
        /// </summary>
        public int DrawImageMatrix(double M11, double M12, double M21, double M22, double MDX, double MDY)
        {
            return (int)comType.InvokeMember("DrawImageMatrix", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {M11, M12, M21, M22, MDX, MDY});
        }
        
        /// <summary>
        /// Eight arguments, with BarcodeData as a string in seventh position before Options.
        /// </summary>
        public int DrawIntelligentMailBarcode(double Left, double Top, double BarWidth, double FullBarHeight, double TrackerHeight, double SpaceWidth, string BarcodeData, int Options)
        {
            return (int)comType.InvokeMember("DrawIntelligentMailBarcode", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, BarWidth, FullBarHeight, TrackerHeight, SpaceWidth, BarcodeData, Options});
        }
        
        /// <summary>
        /// Start point then end point, forwarded as four doubles.
        /// </summary>
        public int DrawLine(double StartX, double StartY, double EndX, double EndY)
        {
            return (int)comType.InvokeMember("DrawLine", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {StartX, StartY, EndX, EndY});
        }
        
        /// <summary>
        /// Delimiter comes before Text; both strings are passed untouched, and no splitting happens
        /// on the managed side.
        /// </summary>
        public int DrawMultiLineText(double XPos, double YPos, string Delimiter, string Text)
        {
            return (int)comType.InvokeMember("DrawMultiLineText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Delimiter, Text});
        }
        
        /// <summary>
        /// Position, text and options in that order.
        /// </summary>
        public int DrawPDF417Symbol(double Left, double Top, string Text, int Options)
        {
            return (int)comType.InvokeMember("DrawPDF417Symbol", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Text, Options});
        }
        
        /// <summary>
        /// PathOptions is the sole argument and is forwarded unchanged.
        /// </summary>
        public int DrawPath(int PathOptions)
        {
            return (int)comType.InvokeMember("DrawPath", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {PathOptions});
        }
        
        /// <summary>
        /// Same shape as DrawPath but invokes a separately named member.
        /// </summary>
        public int DrawPathEvenOdd(int PathOptions)
        {
            return (int)comType.InvokeMember("DrawPathEvenOdd", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {PathOptions});
        }
        
        /// <summary>
        /// PSRef is forwarded without checking.
        /// </summary>
        public int DrawPostScriptXObject(int PSRef)
        {
            return (int)comType.InvokeMember("DrawPostScriptXObject", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {PSRef});
        }
        
        /// <summary>
        /// The rotated variants take Bottom as their second coordinate where DrawBox takes Top.
        /// Either way it is placed second in the array.
        /// </summary>
        public int DrawRotatedBox(double Left, double Bottom, double Width, double Height, double Angle, int DrawOptions)
        {
            return (int)comType.InvokeMember("DrawRotatedBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Bottom, Width, Height, Angle, DrawOptions});
        }
        
        /// <summary>
        /// CaptureID leads, then the rectangle, and Angle comes last.
        /// </summary>
        public int DrawRotatedCapturedPage(int CaptureID, double Left, double Bottom, double Width, double Height, double Angle)
        {
            return (int)comType.InvokeMember("DrawRotatedCapturedPage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {CaptureID, Left, Bottom, Width, Height, Angle});
        }
        
        /// <summary>
        /// Same argument layout as DrawRotatedCapturedPage minus the capture identifier.
        /// </summary>
        public int DrawRotatedImage(double Left, double Bottom, double Width, double Height, double Angle)
        {
            return (int)comType.InvokeMember("DrawRotatedImage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Bottom, Width, Height, Angle});
        }
        
        /// <summary>
        /// Angle precedes Delimiter and Text; the positions must match the signature order.
        /// </summary>
        public int DrawRotatedMultiLineText(double XPos, double YPos, double Angle, string Delimiter, string Text)
        {
            return (int)comType.InvokeMember("DrawRotatedMultiLineText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Angle, Delimiter, Text});
        }
        
        /// <summary>
        /// Angle sits between the coordinates and the text string.
        /// </summary>
        public int DrawRotatedText(double XPos, double YPos, double Angle, string Text)
        {
            return (int)comType.InvokeMember("DrawRotatedText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Angle, Text});
        }
        
        /// <summary>
        /// Seven arguments, with Angle before Text and Options last.
        /// </summary>
        public int DrawRotatedTextBox(double Left, double Top, double Width, double Height, double Angle, string Text, int Options)
        {
            return (int)comType.InvokeMember("DrawRotatedTextBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height, Angle, Text, Options});
        }
        
        /// <summary>
        /// Radius is inserted between the rectangle and DrawOptions.
        /// </summary>
        public int DrawRoundedBox(double Left, double Top, double Width, double Height, double Radius, int DrawOptions)
        {
            return (int)comType.InvokeMember("DrawRoundedBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height, Radius, DrawOptions});
        }
        
        /// <summary>
        /// A single Scale factor follows the position; no separate width or height is passed.
        /// </summary>
        public int DrawScaledImage(double Left, double Top, double Scale)
        {
            return (int)comType.InvokeMember("DrawScaledImage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Scale});
        }
        
        /// <summary>
        /// Spacing precedes Text in the array.
        /// </summary>
        public int DrawSpacedText(double XPos, double YPos, double Spacing, string Text)
        {
            return (int)comType.InvokeMember("DrawSpacedText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Spacing, Text});
        }
        
        /// <summary>
        /// This is the only Draw method here whose result is unboxed as double. A boxed int coming
        /// back would throw InvalidCastException rather than widen.
        /// </summary>
        public double DrawTableRows(int TableID, double Left, double Top, double Height, int FirstRow, int LastRow)
        {
            return (double)comType.InvokeMember("DrawTableRows", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {TableID, Left, Top, Height, FirstRow, LastRow});
        }
        
        /// <summary>
        /// The simplest text call: two coordinates and the string.
        /// </summary>
        public int DrawText(double XPos, double YPos, string Text)
        {
            return (int)comType.InvokeMember("DrawText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Text});
        }
        
        /// <summary>
        /// Radius and Angle come before Text, and DrawOptions comes last.
        /// </summary>
        public int DrawTextArc(double XPos, double YPos, double Radius, double Angle, string Text, int DrawOptions)
        {
            return (int)comType.InvokeMember("DrawTextArc", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Radius, Angle, Text, DrawOptions});
        }
        
        /// <summary>
        /// Same layout as DrawRotatedTextBox without the Angle argument.
        /// </summary>
        public int DrawTextBox(double Left, double Top, double Width, double Height, string Text, int Options)
        {
            return (int)comType.InvokeMember("DrawTextBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height, Text, Options});
        }
        
        /// <summary>
        /// Width follows the start position and precedes Text.
        /// </summary>
        public int DrawWrappedText(double XPos, double YPos, double Width, string Text)
        {
            return (int)comType.InvokeMember("DrawWrappedText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {XPos, YPos, Width, Text});
        }
        
        /// <summary>
        /// No arguments; the int result is returned as received.
        /// </summary>
        public int EditableContentStream()
        {
            return (int)comType.InvokeMember("EditableContentStream", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// Title, FileName and MIMEType are forwarded as three strings in that order.
        /// </summary>
        public int EmbedFile(string Title, string FileName, string MIMEType)
        {
            return (int)comType.InvokeMember("EmbedFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Title, FileName, MIMEType});
        }
        
        /// <summary>
        /// The result is unboxed to int; nothing is cached between calls.
        /// </summary>
        public int EmbeddedFileCount()
        {
            return (int)comType.InvokeMember("EmbeddedFileCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        public int EncapsulateContentStream()
        {
            return (int)comType.InvokeMember("EncapsulateContentStream", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// Eight int flags are sent in a fixed order, CanPrint through CanPrintFull. Swapping two
        /// parameters silently changes which flag the target receives.
        /// </summary>
        public int EncodePermissions(int CanPrint, int CanCopy, int CanChange, int CanAddNotes, int CanFillFields, int CanCopyAccess, int CanAssemble, int CanPrintFull)
        {
            return (int)comType.InvokeMember("EncodePermissions", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {CanPrint, CanCopy, CanChange, CanAddNotes, CanFillFields, CanCopyAccess, CanAssemble, CanPrintFull});
        }
        
        /// <summary>
        /// NumberList is a byte[] and goes into the array as a single element holding that array,
        /// not expanded value by value.
        /// </summary>
        public string EncodeStringFromVariant(byte[] NumberList, string Encoding, int UnmatchedAction)
        {
            // A null result becomes an empty string through Convert.ToString.
            return System.Convert.ToString(comType.InvokeMember("EncodeStringFromVariant", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {NumberList, Encoding, UnmatchedAction}));
        }
        
        /// <summary>
        /// The owner and user strings precede the two integer settings.
        /// </summary>
        public int Encrypt(string Owner, string User, int Strength, int Permissions)
        {
            return (int)comType.InvokeMember("Encrypt", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Owner, User, Strength, Permissions});
        }
        
        /// <summary>
        /// Six arguments: three file-related strings are followed by User, then Strength and
        /// Permissions.
        /// </summary>
        public int EncryptFile(string InputFileName, string OutputFileName, string Owner, string User, int Strength, int Permissions)
        {
            return (int)comType.InvokeMember("EncryptFile", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {InputFileName, OutputFileName, Owner, User, Strength, Permissions});
        }
        
        /// <summary>
        /// The fingerprint string is the only argument.
        /// </summary>
        public int EncryptWithFingerprint(string Fingerprint)
        {
            return (int)comType.InvokeMember("EncryptWithFingerprint", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Fingerprint});
        }
        
        public int EncryptionAlgorithm()
        {
            return (int)comType.InvokeMember("EncryptionAlgorithm", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// The status is returned as the raw int from the call, with no mapping on the managed
        /// side.
        /// </summary>
        public int EncryptionStatus()
        {
            return (int)comType.InvokeMember("EncryptionStatus", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        public int EncryptionStrength()
        {
            return (int)comType.InvokeMember("EncryptionStrength", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// No arguments are sent; the int result is passed straight back to the caller.
        /// </summary>
        public int EndPageUpdate()
        {
            return (int)comType.InvokeMember("EndPageUpdate", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// The byte[] cast is a reference cast rather than an unboxing cast. A null result comes
        /// back as null, so callers must check for it, and a non-array result throws
        /// InvalidCastException.
        /// </summary>
        public byte[] ExtractFilePageContentToVariant(string InputFileName, string Password, int Page)
        {
            return ((byte[])(comType.InvokeMember("ExtractFilePageContentToVariant", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {InputFileName, Password, Page})));
        }
        
        /// <summary>
        /// Page and Options follow the file name and password; the extracted text passes through
        /// Convert.ToString.
        /// </summary>
        public string ExtractFilePageText(string InputFileName, string Password, int Page, int Options)
        {
            return System.Convert.ToString(comType.InvokeMember("ExtractFilePageText", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {InputFileName, Password, Page, Options}));
        }
        
        /// <summary>
        /// OutputFileName sits third, after the password, unlike DecryptFile where it comes second.
        /// </summary>
        public int ExtractFilePages(string InputFileName, string Password, string OutputFileName, string RangeList)
        {
            return (int)comType.InvokeMember("ExtractFilePages", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {InputFileName, Password, OutputFileName, RangeList});
        }
        
        /// <summary>
        /// RangeList is forwarded as one string, with no parsing in this wrapper.
        /// </summary>
        public int ExtractPageRanges(string RangeList)
        {
            return (int)comType.InvokeMember("ExtractPageRanges", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {RangeList});
        }
        
        /// <summary>
        /// StartPage and PageCount go across in that order, mirroring DeletePages.
        /// </summary>
        public int ExtractPages(int StartPage, int PageCount)
        {
            return (int)comType.InvokeMember("ExtractPages", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {StartPage, PageCount});
        }
        
        /// <summary>
        /// ListName selects the list; the count is unboxed to int.
        /// </summary>
        public int FileListCount(string ListName)
        {
            return (int)comType.InvokeMember("FileListCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {ListName});
        }
        
        /// <summary>
        /// Pairs with FileListCount: ListName plus an Index, with a null item returned as "".
        /// </summary>
        public string FileListItem(string ListName, int Index)
        {
            return System.Convert.ToString(comType.InvokeMember("FileListItem", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {ListName, Index}));
        }
        
        public int FindFonts()
        {
            return (int)comType.InvokeMember("FindFonts", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// The Title string is forwarded verbatim; the int result comes straight from the call.
        /// </summary>
        public int FindFormFieldByTitle(string Title)
        {
            return (int)comType.InvokeMember("FindFormFieldByTitle", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Title});
        }
        
        public int FindImages()
        {
            return (int)comType.InvokeMember("FindImages", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// HAlign, VAlign and Rotate are int codes forwarded after the rectangle.
        /// </summary>
        public int FitImage(double Left, double Top, double Width, double Height, int HAlign, int VAlign, int Rotate)
        {
            return (int)comType.InvokeMember("FitImage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height, HAlign, VAlign, Rotate});
        }
        
        /// <summary>
        /// Same argument layout as DrawRotatedTextBox, sent to a different member name.
        /// </summary>
        public int FitRotatedTextBox(double Left, double Top, double Width, double Height, double Angle, string Text, int Options)
        {
            return (int)comType.InvokeMember("FitRotatedTextBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height, Angle, Text, Options});
        }
        
        public int FitTextBox(double Left, double Top, double Width, double Height, string Text, int Options)
        {
            return (int)comType.InvokeMember("FitTextBox", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Left, Top, Width, Height, Text, Options});
        }
        
        /// <summary>
        /// Index is forwarded without range checks.
        /// </summary>
        public int FlattenFormField(int Index)
        {
            return (int)comType.InvokeMember("FlattenFormField", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index});
        }
        
        public int FontCount()
        {
            return (int)comType.InvokeMember("FontCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// String getters such as this one never return null to the caller, because
        /// Convert.ToString maps null to "".
        /// </summary>
        public string FontFamily()
        {
            return System.Convert.ToString(comType.InvokeMember("FontFamily", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {}));
        }
        
        public int FontHasKerning()
        {
            return (int)comType.InvokeMember("FontHasKerning", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        public string FontName()
        {
            return System.Convert.ToString(comType.InvokeMember("FontName", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {}));
        }
        
        public string FontReference()
        {
            return System.Convert.ToString(comType.InvokeMember("FontReference", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {}));
        }
        
        /// <summary>
        /// The size is unboxed as int, so a fractional size returned as a boxed double would throw
        /// InvalidCastException rather than round.
        /// </summary>
        public int FontSize()
        {
            return (int)comType.InvokeMember("FontSize", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        public int FontType()
        {
            return (int)comType.InvokeMember("FontType", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        public int FormFieldCount()
        {
            return (int)comType.InvokeMember("FormFieldCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {});
        }
        
        /// <summary>
        /// The int result is returned as received; no conversion to bool happens here.
        /// </summary>
        public int FormFieldHasParent(int Index)
        {
            return (int)comType.InvokeMember("FormFieldHasParent", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index});
        }
        
        /// <summary>
        /// Index, ActionType and JavaScript are sent in that order.
        /// </summary>
        public int FormFieldJavaScriptAction(int Index, string ActionType, string JavaScript)
        {
            return (int)comType.InvokeMember("FormFieldJavaScriptAction", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index, ActionType, JavaScript});
        }
        
        /// <summary>
        /// Same shape as FormFieldJavaScriptAction with Link in place of the script.
        /// </summary>
        public int FormFieldWebLinkAction(int Index, string ActionType, string Link)
        {
            return (int)comType.InvokeMember("FormFieldWebLinkAction", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index, ActionType, Link});
        }
        
        public int GetActionDest(int ActionID)
        {
            return (int)comType.InvokeMember("GetActionDest", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {ActionID});
        }
        
        /// <summary>
        /// ActionID is forwarded, and the result is converted with Convert.ToString.
        /// </summary>
        public string GetActionType(int ActionID)
        {
            return System.Convert.ToString(comType.InvokeMember("GetActionType", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {ActionID}));
        }
        
        public string GetActionURL(int ActionID)
        {
            return System.Convert.ToString(comType.InvokeMember("GetActionURL", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {ActionID}));
        }
        
        /// <summary>
        /// Two ints are sent; whatever object comes back is turned into its string form.
        /// </summary>
        public string GetAnalysisInfo(int AnalysisID, int AnalysisItem)
        {
            return System.Convert.ToString(comType.InvokeMember("GetAnalysisInfo", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {AnalysisID, AnalysisItem}));
        }
        
        public int GetAnnotActionID(int Index)
        {
            return (int)comType.InvokeMember("GetAnnotActionID", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index});
        }
        
        /// <summary>
        /// Index and Tag go across; the result must be a boxed Double for the unboxing cast to
        /// succeed.
        /// </summary>
        public double GetAnnotDblProperty(int Index, int Tag)
        {
            return (double)comType.InvokeMember("GetAnnotDblProperty", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index, Tag});
        }
        
        public int GetAnnotDest(int Index)
        {
            return (int)comType.InvokeMember("GetAnnotDest", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index});
        }
        
        /// <summary>
        /// Int counterpart of GetAnnotDblProperty, with the same Index and Tag order.
        /// </summary>
        public int GetAnnotIntProperty(int Index, int Tag)
        {
            return (int)comType.InvokeMember("GetAnnotIntProperty", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index, Tag});
        }
        
        public int GetAnnotQuadCount(int Index)
        {
            return (int)comType.InvokeMember("GetAnnotQuadCount", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index});
        }
        
        /// <summary>
        /// Three ints are sent in the order Index, QuadNumber, PointNumber; the coordinate is
        /// unboxed as double.
        /// </summary>
        public double GetAnnotQuadPoints(int Index, int QuadNumber, int PointNumber)
        {
            return (double)comType.InvokeMember("GetAnnotQuadPoints", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index, QuadNumber, PointNumber});
        }
        
        /// <summary>
        /// String counterpart of the property getters above; a null result becomes "".
        /// </summary>
        public string GetAnnotStrProperty(int Index, int Tag)
        {
            return System.Convert.ToString(comType.InvokeMember("GetAnnotStrProperty", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Index, Tag}));
        }
        
        /// <summary>
        /// NominalWidth leads, then Text and the Barcode code; the result is unboxed as double.
        /// </summary>
        public double GetBarcodeWidth(double NominalWidth, string Text, int Barcode)
        {
            return (double)comType.InvokeMember("GetBarcodeWidth", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {NominalWidth, Text, Barcode});
        }
        
        public string GetBaseURL()
        {
            return System.Convert.ToString(comType.InvokeMember("GetBaseURL", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {}));
        }
        
        public int GetCSDictEPSG(int CSDictID)
        {
            return (int)comType.InvokeMember("GetCSDictEPSG", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {CSDictID});
        }
        
        /// <summary>
        /// CSDictID is the only argument, as for the neighbouring CSDict getters.
        /// </summary>
        public int GetCSDictType(int CSDictID)
        {
            return (int)comType.InvokeMember("GetCSDictType", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {CSDictID});
        }
        
        public string GetCSDictWKT(int CSDictID)
        {
            return System.Convert.ToString(comType.InvokeMember("GetCSDictWKT", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {CSDictID}));
        }
        
        /// <summary>
        /// The result is unboxed to IntPtr, which requires the call to return a boxed IntPtr; a
        /// boxed int would throw. The handle value is handed to the caller without any wrapping
        /// here.
        /// </summary>
        public System.IntPtr GetCanvasDC(int CanvasWidth, int CanvasHeight)
        {
            return ((System.IntPtr)(comType.InvokeMember("GetCanvasDC", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {CanvasWidth, CanvasHeight})));
        }
        
        public string GetCatalogInformation(string Key)
        {
            return System.Convert.ToString(comType.InvokeMember("GetCatalogInformation", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Key}));
        }
        
        /// <summary>
        /// Same reference-cast behaviour as ExtractFilePageContentToVariant: null passes through
        /// and callers must check it.
        /// </summary>
        public byte[] GetContentStreamToVariant()
        {
            return ((byte[])(comType.InvokeMember("GetContentStreamToVariant", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {})));
        }
        
        public string GetCustomInformation(string Key)
        {
            return System.Convert.ToString(comType.InvokeMember("GetCustomInformation", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Key}));
        }
        
        /// <summary>
        /// Location is an int forwarded as is, and the keys come back through Convert.ToString.
        /// </summary>
        public string GetCustomKeys(int Location)
        {
            return System.Convert.ToString(comType.InvokeMember("GetCustomKeys", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {Location}));
        }
        
        public string GetDefaultPrinterName()
        {
            return System.Convert.ToString(comType.InvokeMember("GetDefaultPrinterName", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {}));
        }
        
        public string GetDestName(int DestID)
        {
            return System.Convert.ToString(comType.InvokeMember("GetDestName", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {DestID}));
        }
        
        /// <summary>
        /// DestID is forwarded; the page is unboxed as int.
        /// </summary>
        public int GetDestPage(int DestID)
        {
            return (int)comType.InvokeMember("GetDestPage", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {DestID});
        }
        
        public int GetDestType(int DestID)
        {
            return (int)comType.InvokeMember("GetDestType", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {DestID});
        }
        
        /// <summary>
        /// DestID and ValueKey are sent in that order, and the value is unboxed as double.
        /// </summary>
        public double GetDestValue(int DestID, int ValueKey)
        {
            return (double)comType.InvokeMember("GetDestValue", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {DestID, ValueKey});
        }
        
        public string GetDocJavaScript(string ActionType)
        {
            return System.Convert.ToString(comType.InvokeMember("GetDocJavaScript", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {ActionType}));
        }
        
        /// <summary>
        /// No arguments; a null result reaches the caller as an empty string.
        /// </summary>
        public string GetDocumentFileName()
        {
            return System.Convert.ToString(comType.InvokeMember("GetDocumentFileName", System.Reflection.BindingFlags.InvokeMethod, null, this.comObject, new object[] {}));
        }
    }
}
