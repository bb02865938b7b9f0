/*
 * Declares a COM interface through which managed code drives a native red-eye removal operation.
 * It reads image properties for each output index, runs defect detection, and then reads, edits,
 * appends or removes entries in a defect list by index. Every call crosses into native code
 * through the runtime's COM interop, with strings passed as BSTRs. Output, resolution and defect
 * indices are passed straight through without any check on the managed side, so the native object
 * decides how out-of-range values are handled.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace JalviRia
{
	/// <summary>
	/// ComImport with InterfaceType value 1 (InterfaceIsIUnknown) binds calls by vtable slot, not
	/// by DispId. The runtime does not lay out inherited interface members in this vtable, so every
	/// member here takes one slot in declaration order, with each property using get then set.
	/// Moving, inserting or removing a member shifts every later slot.
	/// </summary>
	[ComImport]
	[Guid("C36900E4-2D41-4C38-B046-55B0E0A811A7")]
	[InterfaceType(1)]
	[TypeLibType(256)]
	public interface IRenvotraAdvRedEyeRemovalOperation4 : IImxAdvRedEyeRemovalOperation3
	{
		/// <summary>
		/// No PreserveSig is applied, so a failing HRESULT from the native call surfaces as a
		/// managed exception. The returned string comes from the retval out parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ControlName();

		[DispId(1610678273)]
		string ImageSource
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		bool StatusOK();

		[DispId(1610678276)]
		string Label
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		void DumpGraph([In][MarshalAs(UnmanagedType.BStr)] string Filename);

		[DispId(1610678279)]
		bool Caching
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		/// <summary>
		/// These take an output index, unlike the unindexed Caching property above.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetCaching([In] int OutIdx, [In] bool CachingEnabled);

		[MethodImpl(MethodImplOptions.InternalCall)]
		bool GetCaching([In] int OutIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		ImxColorSpace GetColorSpace([In] int OutIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		ImxSpatialUnit GetUnit([In] int OutIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetWidth([In] int OutIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetHeight([In] int OutIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		int GetNumResolutions([In] int OutIdx);

		/// <summary>
		/// ResIdx chooses among the resolutions that GetNumResolutions reports for the same OutIdx.
		/// Both arguments reach native code unchecked.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		int GetHorzResolution([In] int OutIdx, [In] int ResIdx);

		[MethodImpl(MethodImplOptions.InternalCall)]
		int GetVertResolution([In] int OutIdx, [In] int ResIdx);

		[DispId(1610743808)]
		bool UseManualDetection
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1610743810)]
		string ParameterFilename
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		int DetectDefects();

		/// <summary>
		/// Centres and sizes travel as 16-bit shorts, while colour and level values travel as
		/// doubles. A coordinate above 32767 therefore cannot be passed through these parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		short GetDefectXCenter([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectXCenter([In] int defectIndex, [In] short XCenter);

		[MethodImpl(MethodImplOptions.InternalCall)]
		short GetDefectYCenter([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectYCenter([In] int defectIndex, [In] short YCenter);

		[MethodImpl(MethodImplOptions.InternalCall)]
		short GetDefectXSize([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectXSize([In] int defectIndex, [In] short XSize);

		[MethodImpl(MethodImplOptions.InternalCall)]
		short GetDefectYSize([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectYSize([In] int defectIndex, [In] short YSize);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetDefectLuminance([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectLuminance([In] int defectIndex, [In] double Luminance);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetDefectHue([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectHue([In] int defectIndex, [In] double Hue);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetDefectSaturation([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectSaturation([In] int defectIndex, [In] double Saturation);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetDefectSkinLuminance([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectSkinLuminance([In] int defectIndex, [In] double Luminance);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetDefectSkinHue([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectSkinHue([In] int defectIndex, [In] double Hue);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetDefectSkinSaturation([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectSkinSaturation([In] int defectIndex, [In] double Saturation);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetDefectInterEyeDistance([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectInterEyeDistance([In] int defectIndex, [In] double InterEyeDistance);

		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetDefectCorrectionLevel([In] int defectIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetDefectCorrectionLevel([In] int defectIndex, [In] double Level);

		[DispId(1610743837)]
		int NumDefects
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// RemoveDefectFromList, AppendDefectToList and ClearDefectList change the list that the
		/// defectIndex accessors address.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoveDefectFromList([In] int defectIndex);

		/// <summary>
		/// Arguments are positional. The four shorts are centre X, centre Y, size X and size Y. The
		/// eight doubles follow the same order as the per-defect setters above, ending with the
		/// correction level. Swapping two doubles still compiles, so a mistake here is not caught
		/// at build time.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void AppendDefectToList([In] short XCenter, [In] short YCenter, [In] short XSize, [In] short YSize, [In] double Luminance, [In] double Hue, [In] double Saturation, [In] double SkinLuminance, [In] double SkinHue, [In] double SkinSaturation, [In] double InterEyeDistance, [In] double Level);

		[DispId(1610743840)]
		string ParameterRootDirName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1610743842)]
		double DefectCorrectionLevelForAll
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		void ClearDefectList();

		[DispId(1610809344)]
		bool RetainVectors
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		/// <summary>
		/// The callback is marshaled as a raw IUnknown pointer, and a managed object passed here
		/// reaches native code through a COM-callable wrapper. The interface that native code
		/// expects on it is not declared in this interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DetectDefectsAsync([In][MarshalAs(UnmanagedType.IUnknown)] object pCB);

		[DispId(1610874880)]
		bool DisableAutoDetect
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		void ResetControl();

		/// <summary>
		/// Unlike the other per-defect members, this takes a short index. It returns the centre as
		/// two doubles through out parameters, rather than one short per call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetDefectLocation([In] short defectIndex, out double pXCenter, out double pYCenter);

		/// <summary>
		/// UnmanagedType.Struct marshals the object as a VARIANT, so the managed value is whatever
		/// variant type the native side fills in. BytearrayToVectors accepts the same VARIANT form.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void VectorsToBytearray([Out][MarshalAs(UnmanagedType.Struct)] out object pVarPersistBytes);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void BytearrayToVectors([In][MarshalAs(UnmanagedType.Struct)] object varPersistBytes);

		/// <summary>
		/// These accessors occupy the last vtable slots. Any member declared after them must match
		/// a slot the native object actually provides.
		/// </summary>
		[DispId(1610940416)]
		bool EnableMultiResCorrection
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
	}
}
