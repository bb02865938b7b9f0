/*
 * Defines the two answers a view gives about whether it should be shown, plus many other names for
 * them. Every other name equals one of the two base members, so code comparing values sees only
 * two outcomes, whatever name a view or controller used.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// A switch on ViewChange needs only AcceptShow and RejectShow as cases. A case label for any
	/// other name would repeat one of those values and not compile.
	/// </summary>
	public enum ViewChange
	{
		/// <summary>
		/// Takes value 0 implicitly, so default(ViewChange), an unassigned field or a cast of zero
		/// all mean the view is shown.
		/// </summary>
		AcceptShow,
		/// <summary>
		/// Takes value 1 implicitly.
		/// </summary>
		RejectShow,

		// The views and controllers name the answer of InitializeKioskFormView /
		// ShouldShowForm in many ways; each name stands for one of the two answers.
		// Show the view:
		Accept = AcceptShow, Advance = AcceptShow, Allow = AcceptShow, AllowViewChange = AcceptShow,
		/// <summary>
		/// BACK and Back differ only in case, yet BACK shows the view and Back does not, so names
		/// must be matched case-sensitively. Enum.Parse does this unless asked to ignore case.
		/// </summary>
		BACK = AcceptShow, Changed = AcceptShow, ChangePerform = AcceptShow, ChangeView = AcceptShow,
		CONTINUE = AcceptShow, Continue = AcceptShow, CONTINUE_CURRENT = AcceptShow, ContinuePath = AcceptShow,
		ContinueSameForm = AcceptShow,
		CreateNewView = AcceptShow, CurrentForm = AcceptShow, CurrentView = AcceptShow, Cycled = AcceptShow,
		DataNeitherSent = AcceptShow, Default = AcceptShow, DEFAULT = AcceptShow, Display = AcceptShow,
		Forward = AcceptShow, FULL_VIEW_CHANGE = AcceptShow, Handled = AcceptShow, Immediate = AcceptShow, Invalidate = AcceptShow,
		Keep = AcceptShow, KeepSameView = AcceptShow, KioskFormView = AcceptShow, KioskViewActivated = AcceptShow,
		Me = AcceptShow, MessageDialogSpecialized = AcceptShow, Modified = AcceptShow, Nochange = AcceptShow,
		NoChange = AcceptShow, None = AcceptShow, NonSignificant = AcceptShow, Noop = AcceptShow,
		NoRefresh = AcceptShow, Normal = AcceptShow, NormalBegin = AcceptShow, NormalProcessing = AcceptShow,
		Nothing = AcceptShow, NotProcessed = AcceptShow, NoView = AcceptShow, NoViewChange = AcceptShow,
		/// <summary>
		/// Ok, ok and OK are separate names with one value. Turning such a value back into text may
		/// give any name that shares it, so a stored or logged name need not match the one that was
		/// assigned.
		/// </summary>
		Ok = AcceptShow, ok = AcceptShow, OK = AcceptShow, ON = AcceptShow, OnActivated = AcceptShow,
		OriginalView = AcceptShow, Permitted = AcceptShow, Present = AcceptShow, Prompt = AcceptShow,
		Re_eval = AcceptShow, Refresh = AcceptShow, ReplaceMe = AcceptShow, Return = AcceptShow,
		/// <summary>
		/// Show accepts while Shown rejects; a name's wording or tense does not decide its value.
		/// </summary>
		SameView = AcceptShow, ShouldShowView = AcceptShow, SHOW = AcceptShow, Show = AcceptShow,
		ShowCurrentReplacingPrevious = AcceptShow, ShowForm = AcceptShow, ShowNewView = AcceptShow,
		ShowView = AcceptShow, Stay = AcceptShow, StayAtCurrentView = AcceptShow, StayInCurrentView = AcceptShow,
		Success = AcceptShow, Successful = AcceptShow, Sustain = AcceptShow, Take = AcceptShow,
		Transition = AcceptShow, Unchanged = AcceptShow, Unknown = AcceptShow, Update = AcceptShow,
		Updated = AcceptShow, ViewChanged = AcceptShow, ViewChangeIgnored = AcceptShow, ViewThis = AcceptShow,
		visible = AcceptShow, Whatever = AcceptShow, WithHistory = AcceptShow, Yes = AcceptShow,

		// Do not show the view (it was skipped, redirected or navigated away from; a view that redirects from
		// InitializeKioskFormView is not shown whatever it answers, see KioskFormContainer.Activate):
		AbortPageLoad = RejectShow, Back = RejectShow, BackupOnceThenNavigate = RejectShow, Backward = RejectShow,
		Bypass = RejectShow, BypassForm = RejectShow, CANCEL = RejectShow, Cancel = RejectShow,
		cancel = RejectShow, CancelTransition = RejectShow, Change = RejectShow, ChangeFromSelf = RejectShow,
		ChangePage = RejectShow, CommandProcessed = RejectShow, Complete = RejectShow,
		CompleteRefresh = RejectShow, Continuation = RejectShow,
		DenyViewChange = RejectShow, Dispose = RejectShow, DoNotShow = RejectShow, DontChangeViews = RejectShow,
		DontRender = RejectShow, DontShow = RejectShow, Exit = RejectShow, FormChangeAbort = RejectShow,
		FormExit = RejectShow, HandleEventAndStay = RejectShow, Hide = RejectShow, HideView = RejectShow,
		Ignore = RejectShow, KeepPage = RejectShow, Navigate = RejectShow,
		Never = RejectShow, NewView = RejectShow, Next = RejectShow, NextView = RejectShow, No = RejectShow,
		NO_VIEW_CHANGE = RejectShow, NoChangePerform = RejectShow, NoShow = RejectShow, NotHandled = RejectShow,
		Obscure = RejectShow, OnNavigation = RejectShow, Previous = RejectShow, Proceed = RejectShow,
		Processing = RejectShow, PushCurrentView = RejectShow, Redirect = RejectShow, Redirected = RejectShow,
		RedirectedToAnotherGui = RejectShow, RedirectToReferral = RejectShow, RefuseChangeContinue = RejectShow,
		Reject = RejectShow, Remain = RejectShow, Renavigate = RejectShow, Replace = RejectShow,
		ReplacedFormState = RejectShow, Same = RejectShow, Shown = RejectShow,
		/// <summary>
		/// ShowNextView and ShowNextReplacingCurrent begin with Show, yet both equal RejectShow.
		/// </summary>
		ShowNextReplacingCurrent = RejectShow, ShowNextView = RejectShow, Skip = RejectShow, SkipView = RejectShow,
		Stop = RejectShow, Suppress = RejectShow, SuppressView = RejectShow, unseen = RejectShow,
		/// <summary>
		/// Each name added after this one needs an explicit initializer. Without one it would take
		/// RejectShow plus one, a third value.
		/// </summary>
		ViewNext = RejectShow,
	}
}
