namespace ZalbeTia {
    
    
    /// <summary>
    /// COM_UNITOFMEASURE
    /// </summary>
    public enum COM_UNITOFMEASURE {
        /// <summary>
        /// TALNORIO_INCHES = 0
        /// </summary>
        TALNORIO_INCHES = 0,
        /// <summary>
        /// TALNORIO_CENTIMETERS = 1
        /// </summary>
        TALNORIO_CENTIMETERS = 1,
        /// <summary>
        /// TALNORIO_PIXELS = 2
        /// </summary>
        TALNORIO_PIXELS = 2,
    }
}
