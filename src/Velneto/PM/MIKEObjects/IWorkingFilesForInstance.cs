using System;
using System.Collections.Generic;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Summary description for IWorkingFilesForInstance.
    /// </summary>
    public interface IWorkingFilesForInstance
    {
        void AddWorkingFilesForInstance(List<String> filepaths);
    }
}
