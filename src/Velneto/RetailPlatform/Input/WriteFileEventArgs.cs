namespace Velneto.RetailPlatform.Input
{
    public class  WriteFileEventArgs 
    {
        public enum WriteFileEventType
        {
            WriteFileStart    = 0,
            WriteFileProgress = 1,
            WriteFileError    = 2,
            WriteFileComplete = 3
        }

        public WriteFileEventType mWriteFileEventType;      //Async event type
        public int mWriteFileCookie;                        //Id of file (if caller knows id of file)
        public int mWriteFileProgress;                      //% completion
        public string mWriteFileError;                      //Error string       
        
        public WriteFileEventArgs()
        {
        }  
    }
}
