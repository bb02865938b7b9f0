/*
 * Declares seven delegate types sharing the plain object and EventArgs signature, so any of them
 * can hold the same handlers, plus three enums.
 */
using System;

namespace MhuLib
{
    public delegate void MyExitProgramEventHandler(object obj, EventArgs evt);
    public delegate void MyGetTextStringEventHandler(object obj, EventArgs evt);
    public delegate void MyProgressBarEventHandler(object obj, EventArgs evt);
    public delegate void MySetCntrlVisibleEventHandler(object obj, EventArgs evt);
    public delegate void MySetupChoiceEventHandler(object obj, EventArgs evt);
    public delegate void MyTextUpdateEventHandler(object obj, EventArgs evt);
    public delegate void MyUpdateSystemSummaryTableEventHandler(object obj, EventArgs evt);

    public enum eShowChoices : int { None, ExitOnly, ContinueOnly, Both, All };
    public enum OverwriteMode { Always, Never, OnlyIfNewer };
    /// <summary>
    /// IT and SP share the value 10, so a stored 10 cannot be told apart.
    /// </summary>
    public enum eVerMath : int { D = 1, IT = 10, QA = 100, F = 1000, Nightly = 9999, SP = 10 };  // need to do math using Bld
}
