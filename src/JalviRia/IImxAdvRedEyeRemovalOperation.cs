namespace JalviRia {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// <para>Interface ID is {96E69A35-4DEE-11D4-820D-0020AF27B2FF}</para>
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("96E69A35-4DEE-11D4-820D-0020AF27B2FF")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    public interface IImxAdvRedEyeRemovalOperation : IImxTransform {
        
        /// <summary>
        /// <para>Returns the name of this library.</para>
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string ControlName();
        
        /// <summary>
        /// <para>Gets or sets the image source for this node&apos;s largest input.</para>
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678273)]
        new string ImageSource {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// <para>True if the Advanced Red-Eye Removal dongle is plugged in and license is valid, false otherwise.</para>
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new bool StatusOK();
        
        /// <summary>
        /// <para>Gets or sets the label for this node, primarily used for debugging purposes.</para>
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678276)]
        new string Label {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// <para>Dumps the Transform graph to a DC file.</para>
        /// </summary>
        /// <param name="Filename">
        /// <para>[in] BSTR - File name to which to dump the graph.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Dumps the transform graph associated with the object instance, on which it is called.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void DumpGraph([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Filename);
        
        /// <summary>
        /// <para>Gets or sets the output caching; this may disable caching outputs for th ISolutionApplyControl.</para>
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678279)]
        new bool Caching {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// <para>Sets node `s output caching flag for the specified output.</para>
        /// </summary>
        /// <param name="OutIdx">
        /// <para>[in] long - Output index.</para>
        /// </param>
        /// <param name="CachingEnabled">
        /// <para>[in] VARIANT_BOOL - True to caching enabled.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void SetCaching([System.Runtime.InteropServices.In()] int OutIdx, [System.Runtime.InteropServices.In()] bool CachingEnabled);
        
        /// <summary>
        /// <para>Gets node´s output caching flag for the specified output.</para>
        /// </summary>
        /// <param name="OutIdx">
        /// <para>[in] long - Output index.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new bool GetCaching([System.Runtime.InteropServices.In()] int OutIdx);
        
        /// <summary>
        /// <para>Gets the output colorspace enum type, as an IM::ColorSpaceEnum, for the desired output.</para>
        /// </summary>
        /// <param name="OutIdx">
        /// <para>[in] long - Output index.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new ImxColorSpace GetColorSpace([System.Runtime.InteropServices.In()] int OutIdx);
        
        /// <summary>
        /// <para>Gets the spatial unit used for the desired output, as an IM::SpatialUnit enum value.</para>
        /// </summary>
        /// <param name="OutIdx">
        /// <para>[in] long - Output index.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new ImxSpatialUnit GetUnit([System.Runtime.InteropServices.In()] int OutIdx);
        
        /// <summary>
        /// <para>Gets the horizontal spatial width of the desired output, in the current spatial unit.</para>
        /// </summary>
        /// <param name="OutIdx">
        /// <para>[in] long - Output index.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new double GetWidth([System.Runtime.InteropServices.In()] int OutIdx);
        
        /// <summary>
        /// <para>Gets the vertical spatial height of the desired output, in the current spatial unit.</para>
        /// </summary>
        /// <param name="OutIdx">
        /// <para>[in] long - Output index.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new double GetHeight([System.Runtime.InteropServices.In()] int OutIdx);
        
        /// <summary>
        /// <para>Gets the number of resolutions provided by this output.</para>
        /// </summary>
        /// <param name="OutIdx">
        /// <para>[in] long - Output index.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new int GetNumResolutions([System.Runtime.InteropServices.In()] int OutIdx);
        
        /// <summary>
        /// <para>Gets the horizontal resolution for each output resolution index.</para>
        /// </summary>
        /// <param name="OutIdx">
        /// <para>[in] long - Output index.</para>
        /// </param>
        /// <param name="ResIdx">
        /// <para>[in] long - Resolution index.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new int GetHorzResolution([System.Runtime.InteropServices.In()] int OutIdx, [System.Runtime.InteropServices.In()] int ResIdx);
        
        /// <summary>
        /// <para>Gets the vertical resolution for each output resolution index.</para>
        /// </summary>
        /// <param name="OutIdx">
        /// <para>[in] long - Output index.</para>
        /// </param>
        /// <param name="ResIdx">
        /// <para>[in] long - Resolution index.</para>
        /// </param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new int GetVertResolution([System.Runtime.InteropServices.In()] int OutIdx, [System.Runtime.InteropServices.In()] int ResIdx);
        
        /// <summary>
        /// <para>Controls how defects are detected.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        ///             If true, the defect detection is manually handled by the
        ///             methods/properties of this interface.
        ///             If false, the defect detection is automatically handled by
        ///             the properties of the ImxAdvRedEyeRemovalParameters object
        ///             that is applied to this node.
        ///         </para>
        /// <para>
        ///                 The default value of the property is false.
        ///             </para>
        /// </remarks>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        bool UseManualDetection {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// <para>The ImxAdvRedEyeRemovalParameters name for manual mode.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        ///             Gets of sets parameter name used if this module is set to manual mode, called on a UI2/UI3 image.
        ///         </para>
        /// <para>
        ///                 The default value of the property is "ImxAdvRedEyeRemovalParameters".
        ///             </para>
        /// </remarks>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        string ParameterFilename {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// <para>Start the defect detection engine.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        ///             The ParameterFilename shoud specified before calling this method.
        ///         </para>
        /// <para>
        ///                 Returns the number of defects found.
        ///             </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int DetectDefects();
        
        /// <summary>
        /// <para>The X coordinate of the defect center.</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the X center of the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short GetDefectXCenter([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The X coordinate of the defect center.</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="XCenter">
        /// <para>The center of the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the X center of the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectXCenter([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] short XCenter);
        
        /// <summary>
        /// <para>The Y coordinate of the defect center.</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the Y center of the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short GetDefectYCenter([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The Y coordinate of the defect center.</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="YCenter">
        /// <para>The center of the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the Y center of the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectYCenter([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] short YCenter);
        
        /// <summary>
        /// <para>The Horizontal Size of the defect.</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             gets of sets the X size of the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short GetDefectXSize([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The Horizontal Size of the defect.</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="XSize">
        /// <para>The X size of the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             gets of sets the X size of the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectXSize([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] short XSize);
        
        /// <summary>
        /// <para>The Vertical Size of the defect.</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the Y size of the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short GetDefectYSize([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The Vertical Size of the defect.</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="YSize">
        /// <para>The Y size of the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the Y size of the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectYSize([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] short YSize);
        
        /// <summary>
        /// <para>The red-eye luminance threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the red-eye luminance threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetDefectLuminance([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The red-eye luminance threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="Luminance">
        /// <para>The red-eye luminance threshold.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the red-eye luminance threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectLuminance([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Luminance);
        
        /// <summary>
        /// <para>The red-eye Hue threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the red-eye Hue threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetDefectHue([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The red-eye Hue threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="Hue">
        /// <para>The Hue luminance threshold.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the Hue threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectHue([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Hue);
        
        /// <summary>
        /// <para>The red-eye Saturation threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the red-eye Hue threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetDefectSaturation([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The red-eye Saturation threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="Saturation">
        /// <para>The red-eye Saturation threshold.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the red-eye Hue threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectSaturation([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Saturation);
        
        /// <summary>
        /// <para>The skin luminance threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the skin luminance threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetDefectSkinLuminance([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The red-eye luminance threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="Luminance">
        /// <para>The red-eye luminance threshold.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the skin luminance threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectSkinLuminance([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Luminance);
        
        /// <summary>
        /// <para>The skin Hue threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the Skin Hue threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetDefectSkinHue([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The Skin Hue threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="Hue">
        /// <para>The Skin Hue luminance threshold.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the heSkin Hue threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectSkinHue([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Hue);
        
        /// <summary>
        /// <para>The Skin Saturation threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the skin Saturation threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetDefectSkinSaturation([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The skin Saturation threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="Saturation">
        /// <para>The Skin Saturation threshold.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the skin Saturation threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectSkinSaturation([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Saturation);
        
        /// <summary>
        /// <para>The InterEyeDistance threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the InterEyeDistance threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetDefectInterEyeDistance([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The InterEyeDistance threshold</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="InterEyeDistance">
        /// <para>The InterEyeDistance threshold.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the InterEyeDistance threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectInterEyeDistance([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double InterEyeDistance);
        
        /// <summary>
        /// <para>The Defect Correction level</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the Defect Correction level percent threshold for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetDefectCorrectionLevel([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>The Defect Correction level</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <param name="Level">
        /// <para>The Defect Correction level.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             Gets of sets the Defect Correction level for the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefectCorrectionLevel([System.Runtime.InteropServices.In()] int defectIndex, [System.Runtime.InteropServices.In()] double Level);
        
        /// <summary>
        /// <para>The number of defects found in the detection process.</para>
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743837)]
        int NumDefects {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// <para>Remove a defect from the detected defect list.</para>
        /// </summary>
        /// <param name="defectIndex">
        /// <para>The index to the defect.</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             removes the defect specified by <paramref name="defectIndex"/>.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveDefectFromList([System.Runtime.InteropServices.In()] int defectIndex);
        
        /// <summary>
        /// <para>Append a new defect to the detected defect list.</para>
        /// </summary>
        /// <param name="XCenter">
        /// <para>The X coordinate of the defect center.</para>
        /// </param>
        /// <param name="YCenter">
        /// <para>The Y coordinate of the defect center.</para>
        /// </param>
        /// <param name="XSize">
        /// <para>The Horizontal Size of the defect.</para>
        /// </param>
        /// <param name="YSize">
        /// <para>The Vertical Size of the defect.</para>
        /// </param>
        /// <param name="Luminance">
        /// <para>The red-eye luminance threshold</para>
        /// </param>
        /// <param name="Hue">
        /// <para>The red-eye Hue threshold</para>
        /// </param>
        /// <param name="Saturation">
        /// <para>The red-eye Saturation threshold</para>
        /// </param>
        /// <param name="SkinLuminance">
        /// <para>The skin luminance threshold</para>
        /// </param>
        /// <param name="SkinHue">
        /// <para>The Skin Hue threshold</para>
        /// </param>
        /// <param name="SkinSaturation">
        /// <para>The skin Saturation threshold</para>
        /// </param>
        /// <param name="InterEyeDistance">
        /// <para>The InterEyeDistance threshold</para>
        /// </param>
        /// <param name="Level">
        /// <para>The Defect Correction level</para>
        /// </param>
        /// <remarks>
        /// <para>
        ///             define and append a new defect,
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AppendDefectToList([System.Runtime.InteropServices.In()] short XCenter, [System.Runtime.InteropServices.In()] short YCenter, [System.Runtime.InteropServices.In()] short XSize, [System.Runtime.InteropServices.In()] short YSize, [System.Runtime.InteropServices.In()] double Luminance, [System.Runtime.InteropServices.In()] double Hue, [System.Runtime.InteropServices.In()] double Saturation, [System.Runtime.InteropServices.In()] double SkinLuminance, [System.Runtime.InteropServices.In()] double SkinHue, [System.Runtime.InteropServices.In()] double SkinSaturation, [System.Runtime.InteropServices.In()] double InterEyeDistance, [System.Runtime.InteropServices.In()] double Level);
        
        /// <summary>
        /// <para>The ImxAdvRedEyeRemovalParameters root directory name for manual mode.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        ///             This path, in combination with ParameterFilename, is used to find the .imf portion of the parameter object, called on a UI2/UI3 image.
        ///         </para>
        /// <para>
        ///                 The default value of the property is "ImxAdvRedEyeRemovalParameters".
        ///             </para>
        /// </remarks>
        [System.Runtime.InteropServices.DispIdAttribute(1610743840)]
        string ParameterRootDirName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// <para>The Defect Correction level for all detected defects.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        ///             Gets of sets the Defect Correction level percent threshold for all the defects detected in applying the parameter files.
        ///         </para>
        /// </remarks>
        [System.Runtime.InteropServices.DispIdAttribute(1610743842)]
        double DefectCorrectionLevelForAll {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// <para>Clear the detected defect list.</para>
        /// </summary>
        /// <remarks>
        /// <para>
        ///             Clears the list of detected defects.
        ///         </para>
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClearDefectList();
    }
}
