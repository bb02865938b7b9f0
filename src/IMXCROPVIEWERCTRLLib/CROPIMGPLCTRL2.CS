namespace IMXCROPVIEWERCTRLLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [Guid("182DD8E0-969F-11D2-B1FA-0004ACC6F9E7")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    public interface IImxCropViewer : IImxSink {

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string ControlName();

        [DispId(1610678273)]
        new string ImageSource { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;[MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        new bool StatusOK();
        
        [DispId(1610678276)]
        new string Label { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;[MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DumpGraph([In()] [MarshalAs(UnmanagedType.BStr)] string Filename);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        ImxSpatialUnit GetUnit();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetWidth();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetHeight();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetNumResolutions();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetHorzResolution([In()] int ResIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetVertResolution([In()] int ResIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Render();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AsyncRender();
        
        [DispId(1610743808)]
        int Window { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743809)]
        double CropX { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743811)]
        double CropY { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743813)]
        double CropWidth { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743815)]
        double CropHeight { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveLeft([In()] double dLeft);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveRight([In()] double dRight);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveUp([In()] double dUp);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveDown([In()] double dDown);
        
        [DispId(1610743821)]
        double CropMinWidth { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743823)]
        double CropMaxWidth { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743825)]
        double CropMaxHeight { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743827)]
        double CropMinHeight { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743829)]
        bool IsCropVisible { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743831)]
        bool IsCropMovable { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743833)]
        bool MaintainAspectRatio { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743835)]
        bool IsCropMouseMovable { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743837)]
        bool IsCropMouseResizable { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743839)]
        bool EnableZoomIn { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743840)]
        bool EnableZoomOut { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(1610743841)]
        bool EnableMoveUp { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743842)]
        bool EnableMoveDown { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743843)]
        bool EnableMoveLeft { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743844)]
        bool EnableMoveRight { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ZoomIn([In()] double dIn);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ZoomOut([In()] double dOut);
        
        [DispId(1610743848)]
        double AspectRatio { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
    
    
    [Guid("03EBB3E8-C4FD-11D3-BF90-0004AC962330")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    public interface IImxCropViewer2 : IImxCropViewer {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string ControlName();
        
        [DispId(1610678273)]
        new string ImageSource { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;[MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new bool StatusOK();
        
        [DispId(1610678276)]
        new string Label { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;[MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DumpGraph([In()] [MarshalAs(UnmanagedType.BStr)] string Filename);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        ImxSpatialUnit GetUnit();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetWidth();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetHeight();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetNumResolutions();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetHorzResolution([In()] int ResIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetVertResolution([In()] int ResIdx);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Render();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AsyncRender();
        
        [DispId(1610743808)]
        int Window { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743809)]
        double CropX { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743811)]
        double CropY { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743813)]
        double CropWidth { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743815)]
        double CropHeight { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveLeft([In()] double dLeft);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveRight([In()] double dRight);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveUp([In()] double dUp);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveDown([In()] double dDown);
        
        [DispId(1610743821)]
        double CropMinWidth { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743823)]
        double CropMaxWidth { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743825)]
        double CropMaxHeight { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743827)]
        double CropMinHeight { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743829)]
        bool IsCropVisible { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743831)]
        bool IsCropMovable { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743833)]
        bool MaintainAspectRatio { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743835)]
        bool IsCropMouseMovable { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743837)]
        bool IsCropMouseResizable { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610743839)]
        bool EnableZoomIn { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743840)]
        bool EnableZoomOut { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743841)]
        bool EnableMoveUp { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743842)]
        bool EnableMoveDown { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743843)]
        bool EnableMoveLeft { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(1610743844)]
        bool EnableMoveRight { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ZoomIn([In()] double dIn);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ZoomOut([In()] double dOut);
        
        [DispId(1610743848)]
        double AspectRatio { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        [DispId(1610809344)]
        bool ShadeOutsideArea { [MethodImpl(MethodImplOptions.InternalCall)] get;[MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
