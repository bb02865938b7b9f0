using System;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input.Sorting;

namespace Velneto.RetailPlatform.Input.Grouping
{
	/// <summary>
	/// Base class for grouping algorithms
	/// </summary>
	public abstract class GroupAlgBase : GroupSortAlgBase, IGroup
	{
		protected string _suggestedSorter;

		public event GroupEventHandler GroupEvent;
		
		protected IGroupInfo _rootGroup = null;

	 	//accessed directly by subclasses, thus protected
		protected IGroupContext2 _groupContext=null;
		
		protected ISort _mySorter=null;  //helper algorithm
		protected int _totalNumGroupsWithSources=0;  //total number of groups, which contain at least one source, that this instance created when Group was called

		protected Thread _groupThread=null;
		protected bool _groupingCancelled=false;

		public GroupAlgBase(string groupConfigSubKey, IGroupContext2 gc) : base(GROUPERS_FULL_KEY, groupConfigSubKey)
		{
			_groupContext = gc;

			//read in config values
			string fullConfigKey = GROUPERS_FULL_KEY + "\\" + groupConfigSubKey;  //for readability
			try 
			{
				_suggestedSorter = Cfg.GetString(fullConfigKey, "SuggestedSorter", "");
			}
			catch(Exception ex)
			{
				_eventLogger.LogErr("Exception caught when reading config values from \"{0}\": {1}", fullConfigKey, ex.ToString());
			}
		}

		public IGroupContext2 GroupContext
		{
			get
			{
				return _groupContext;
			}
			set
			{
				_groupContext = value;
				//discards the results of any previous grouping
				Clear();
			}
		}

		/// <summary>
		/// derived classes should override this function to signify if the grouping algorithm should or should not be used
		/// </summary>
		/// <returns></returns>
		public virtual bool IsUsable() 
		{
			return (_groupContext != null);
		}

	    #region IGroup Members
        public virtual void Clear()
		{
			if (_rootGroup != null)
			{
				_rootGroup.Clear();
				_rootGroup = null;
			}

			_totalNumGroupsWithSources = 0;
		}

		
		public int TotalNumberOfGroupsWithSources
		{
			get
			{
				return _totalNumGroupsWithSources;
			}
		}

		/// <summary>
		/// RootGroup returns the root of the groups created by the last grouping, or null if none
		/// </summary>
		/// <returns></returns>
		public IGroupInfo RootGroup
		{
			get
			{
				return _rootGroup;
			}
		}

		/// <summary>
		/// Starts grouping on a separate thread
		/// Returns false if the grouping thread could not be started
		/// </summary>
		/// <returns></returns>
		public bool Group()
		{
			try
			{
				if (_groupContext == null)
				{
					_eventLogger.LogErr("Group method cannot be called before setting _groupContext");
					return false;
				}

				_groupingCancelled = false;

				_groupThread = new Thread(new ThreadStart(InternalGroup));
				_groupThread.Name = "InternalGroupThread";
				_groupThread.Start();
				return true;

			}
			catch(Exception ex)
			{
				_eventLogger.LogErr("Exception caught in GroupAlgBase.Group(): {0}", ex.ToString());
				return false;
			}
		}

		public void CancelGrouping()
		{
			_groupingCancelled = true;
			if (_groupThread != null && _groupThread.IsAlive)
			{
				DoCancelGrouping();
			}
			else
			{
				Clear();
				SendGroupCancelledEvent();
			}
		}

		/// <summary>
		/// Runs on the grouping thread and performs the specialized grouping
		/// </summary>
		protected virtual void InternalGroup()
		{
			try
			{
				SendGroupStartEvent();

				Clear();
				SpecializedGroup();

            }
			catch(ThreadAbortException ex)
			{
				_eventLogger.LogWarn("ThreadAbortException caught in GroupAlgBase.InternalGroup().  Grouping in progress must have been cancelled: {0}", ex.ToString());
				Clear();
				SendGroupCancelledEvent();
				Thread.ResetAbort();
			}
			catch(Exception ex)
			{
				_eventLogger.LogErr("Exception caught in GroupAlgBase.InternalGroup(): {0}", ex.ToString());
			}
			finally
			{
				_groupThread = null;
				SendGroupCompleteEvent(); //because derived classes do not send progress event for last level!
			}
		}
		#endregion //IGroup Members

		protected abstract void SpecializedGroup();
		protected abstract void DoCancelGrouping();

		protected void SendGroupStartEvent()
		{
			SendGroupEvent(GroupEventArgs.GroupEventType.GroupingStart, 0, null);
		}

		protected void SendGroupErrorEvent(string errorDesc)
		{
			SendGroupEvent(GroupEventArgs.GroupEventType.GroupingError, 0, errorDesc);
		}

		//progress is in range 0..100
		protected void SendGroupProgressEvent(int progress)
		{
			if (progress < 100)
			{
				SendGroupEvent(GroupEventArgs.GroupEventType.GroupingProgress, progress, null);
			}
		}

		protected void SendGroupCompleteEvent()
		{
			SendGroupEvent(GroupEventArgs.GroupEventType.GroupingComplete, 100, null);
		}

		protected void SendGroupCancelledEvent()
		{
			SendGroupEvent(GroupEventArgs.GroupEventType.GroupingCancelled, 0, null);
		}

		protected void SendGroupEvent(GroupEventArgs.GroupEventType ev, int progress, string err)
		{
			if (GroupEvent == null)
				return;

			try
			{
				GroupEventArgs args = new GroupEventArgs();
				args._groupEventType = ev;
				args._progress = progress;
				args._error = err;
				args._numberOfSources = (_groupContext.SourceList== null)? 0 : _groupContext.SourceList.Count;
				GroupEvent(this, args);
			}
			catch(Exception ex)
			{
				_eventLogger.LogErr("GroupAlgBase:SendGroupEvent - Exception caught sending GroupEvent of type " + ev.ToString() + " : " + ex.ToString());
			}
		}
	}
}
