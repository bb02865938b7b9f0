namespace ZalbeTia {
    
    
    /// <summary>
    /// COM_ROTATION
    /// </summary>
    public enum COM_ROTATION {
        /// <summary>
        /// NOT_ROTATED = 0
        /// </summary>
        NOT_ROTATED = 0,
        /// <summary>
        /// ROTATE_90 = 1
        /// </summary>
        ROTATE_90 = 1,
        /// <summary>
        /// ROTATE_180 = 2
        /// </summary>
        ROTATE_180 = 2,
        /// <summary>
        /// ROTATE_270 = 3
        /// </summary>
        ROTATE_270 = 3,
    }
}
