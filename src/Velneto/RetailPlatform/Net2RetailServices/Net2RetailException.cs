using System;


namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// An exception category defined for the Net2Retail services.
    /// </summary>
    class Net2RetailException : Exception
    {
        public ResultCode ErrCode
        {
            get;
            set;
        }
        /// <summary>
        /// Constructs a Net2Retail exception with no inner exception
        /// </summary>
        /// <param name="result">Result code in failure</param>
        /// <param name="msg">Any commentary about the problem</param>
        public Net2RetailException(ResultCode result, string msg)
            : base(msg)
        {
            this.ErrCode = result;
        }

        /// <summary>
        /// Constructs a Net2Retail exception with an inner exception
        /// </summary>
        /// <param name="result">Result code in failure</param>
        /// <param name="msg">Any commentary about the problem</param>
        /// <param name="inner">The triggering exception</param>
        public Net2RetailException(ResultCode result, string msg, Exception inner)
            : base(msg, inner)
        {
            this.ErrCode = result;
        }
    }
}
