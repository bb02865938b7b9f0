/*
 * Decides whether a form is shown as the user moves through tasks identified by Guids. ShowForm
 * runs on entering a task: it clears the per-task memory when the Guid changes, classifies the
 * entry, and applies the ShowFormWhen policy. LeavingForm runs on exit and records the direction,
 * which the next ShowForm call for the same task reads.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.AppObjects
{
	public class FormEntryHelper
	{
		#region Private Members

		private Guid _firstTaskTaskId;
		private Guid _currentTaskTaskId;
		private ShowFormWhen _showFormWhen;

		/// <summary>
		/// True once the form was left forward in the current task; cleared by a backward exit or
		/// when ShowForm sees a new task Guid.
		/// </summary>
		private bool _formShownThisTask;

		#endregion Private Members

		#region Public Types

		public enum EntryState {
			Unknown = 0,
			FirstTaskFirstTime = 1,
			FirstTaskPrevious = 2,
			SubsequentTaskPrevious = 3,
			SubsequentTaskFirstTime = 4
		};

		public enum ShowFormWhen
		{
			FirstTimeOnly
		};

		#endregion Public Types

		#region Constructor

		public FormEntryHelper(Guid firstTaskTaskId, ShowFormWhen showFormWhen)
		{
			_firstTaskTaskId = firstTaskTaskId;
			_currentTaskTaskId = firstTaskTaskId;
			_showFormWhen = showFormWhen;
		}

		#endregion Constructor

		#region Private Methods

		private bool ShowFormWhenFirstTimeOnly(Guid currentTaskId)
		{
			EntryState entryState = GetEntryState(currentTaskId);

			bool b = false;

			// Under FirstTimeOnly, only entries into the first task return true, whether or not
			// the form was already passed there; every other task gets false.
			if (EntryState.FirstTaskFirstTime == entryState)
			{
				b = true;
			}
			if (EntryState.FirstTaskPrevious == entryState)
			{
				b = true;
			}
			return b;

		}

		private EntryState GetEntryState(Guid currentTaskId)
		{
			EntryState entryState = EntryState.Unknown;

			if (_firstTaskTaskId == currentTaskId)
			{
				if (_formShownThisTask)
				{
					entryState = EntryState.FirstTaskPrevious;
				}
				else
				{
					entryState = EntryState.FirstTaskFirstTime;
				}
			}
			else
			{
				if (_formShownThisTask)
				{
					entryState = EntryState.SubsequentTaskPrevious;
				}
				else
				{
					entryState = EntryState.SubsequentTaskFirstTime;
				}
			}
			return entryState;
		}

		#endregion Private Methods

		#region Public Methods

		public bool ShowForm(Guid currentTaskId)
		{
			// Example: built with task A, ShowForm(A) returns true; after LeavingForm(false) then
			// ShowForm(B), the flag resets and B classifies as SubsequentTaskFirstTime, giving
			// false.
			if (_currentTaskTaskId != currentTaskId)
			{
				_formShownThisTask = false;
				_currentTaskTaskId = currentTaskId;
			}

			bool showForm = false;

			switch (_showFormWhen)
			{
				case ShowFormWhen.FirstTimeOnly:
					showForm = ShowFormWhenFirstTimeOnly(currentTaskId);
					break;
			}

			return showForm;
		}

		public void LeavingForm(bool isPrevious)
		{
			if (isPrevious)
			{
				_formShownThisTask = false;
			}
			else
			{
				_formShownThisTask = true;
			}
		}

		#endregion Public Methods
	}
}
