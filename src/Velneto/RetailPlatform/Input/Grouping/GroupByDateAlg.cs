/*
 * Builds a three-level year/month/day group tree from the context's sources on the base class's
 * grouping thread. SpecializedGroup copies the source list and hands it to a SortByDateAlg helper.
 * It then blocks on an AutoResetEvent that HandleSortEvent signals when sorting completes, and
 * sort progress is rescaled into the overall grouping progress. MakeGroups walks the sorted copy
 * once per level and starts a new group whenever the date differs from the previous source, so it
 * depends on the list being in date order. Cancellation is checked between steps and discards any
 * partial tree.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using System.Threading;
using Velneto.RetailPlatform.Input.Sorting;

namespace Velneto.RetailPlatform.Input.Grouping
{
	/// <summary>
	/// Grouping algorithm which organizes pictures into groups based on the date the picture was taken
	/// 3 level grouping is always performed:
	///		top level 0 is a 4 digit year
	///		top level 1 is the year followed by the month name
	///		top level 2 is the year and month followed by the day
	/// </summary>
	public class GroupByDateAlg : GroupAlgBase
	{
		/// <summary>
		/// The progress already reported, and the share of the 0..100 range that the running sort
		/// covers; HandleSortEvent combines the two.
		/// </summary>
		protected int _currentProgressLevel;
		protected int _currentProgressPercent;

		private AutoResetEvent _sortDone = new AutoResetEvent(false);
		private bool _sortingErrReceived;
		protected ArrayList _sourceList;

		/// <summary>
		/// The wait limit for the helper sort; the -1 default makes WaitOne wait with no limit.
		/// </summary>
		private int _sortingTimeoutInMS;

		public GroupByDateAlg(string groupConfigSubKey, IGroupContext2 gc) : base(groupConfigSubKey, gc)
		{
			_sortingTimeoutInMS = Cfg.GetInt(GROUP_SORT_ALG_PRIVATE, SORTING_TIMEOUT_IN_MS, -1);
		}

		#region IGroup Members

		public override void Clear()
		{
			if (_rootGroup != null)
			{
				_rootGroup.Clear();
				_rootGroup = null;
			}

			_totalNumGroupsWithSources = 0;
		}

		#endregion //IGroup Members

		#region GroupAlgBase methods

		/// <summary>
		/// Grouping by date is not used for scanning devices
		/// </summary>
		/// <returns></returns>
		public override bool IsUsable() 
		{
			// The match is case-sensitive, so any device name containing "SCAN" disables this
			// grouper.
			bool groupBy = _groupContext != null && _groupContext.DeviceName!= null && _groupContext.DeviceName.Contains("SCAN");
			return base.IsUsable() && !groupBy;
		}

		protected override void SpecializedGroup()
		{
			try
			{
				_currentProgressLevel = 10;
				SendGroupProgressEvent(_currentProgressLevel);
				// With a null or empty source list nothing is built, so RootGroup stays null and
				// the count stays zero.
				if (_groupContext.SourceList != null && _groupContext.SourceList.Count > 0)
				{
					//sort a copy of the groupContext list
					_sourceList = (ArrayList)_groupContext.SourceList.Clone();

					// The sorter reorders the shallow clone, which leaves the context's own list
					// in its original order.
					_mySorter = new SortByDateAlg(_suggestedSorter);
					_mySorter.SortEvent += new SortEventHandler(HandleSortEvent);
					_currentProgressPercent = 50; //portion of the progress covered by sorting
					_sortingErrReceived = false;
					if (!_mySorter.Sort(ref _sourceList))
						throw new Exception("Helper Sorting Algorithm failed to spin a sorting thread.");

					_sortingErrReceived = false;
					// Blocks until HandleSortEvent sets _sortDone on SortingComplete; false means
					// the timeout expired first. An AutoResetEvent rearms itself after releasing
					// the wait, so the next grouping waits again.
					bool successfulSort = _sortDone.WaitOne(_sortingTimeoutInMS, false);
					//sort done
					_mySorter.SortEvent -= new SortEventHandler(HandleSortEvent);
					// Cancellation is checked before timeout or sort error, so the caller gets a
					// cancelled event rather than an error.
					if (_groupingCancelled)
					{
						Clear();
						SendGroupCancelledEvent();
						return;
					}

					if (!successfulSort)
					{
						throw new Exception("Call to Helper Sort timed out.");
					}
					else if (_sortingErrReceived)
					{
						throw new Exception("HandleSortEvent ran into a problem.");
					}

					MakeGroups();
					SendGroupProgressEvent(99);
				}
			}
			catch(Exception ex)
			{
				// Failures are logged and reported as an error event but not rethrown, so
				// InternalGroup still sends its completion event afterwards.
				_eventLogger.LogErr("Exception caught in GroupByDateAlg.internalGroup : {0}", ex.ToString());
				SendGroupErrorEvent("Exception caught in GroupByDateAlg.internalGroup");
			}
		}

		/// <summary>
		/// Only the sort phase is interrupted here; MakeGroups stops by polling _groupingCancelled,
		/// which CancelGrouping sets before calling this.
		/// </summary>
		protected override void DoCancelGrouping()
		{
			if (_mySorter != null)
				_mySorter.CancelSorting();
		}

		#endregion //GroupAlgBase methods

		#region MakeGroups helper methods

		private void HandleSortEvent(object sender, EventArgs args) 
		{
			SortEventArgs sortEvent = args as SortEventArgs;
			if (sortEvent == null)
			{
				_eventLogger.LogErr("HandleSortEvent args parameter was not of type SortEventArgs");
				return;
			}

			if (sortEvent._sortEventType == SortEventArgs.SortEventType.SortingStart)
			{
				//do nothing
			}
			else if (sortEvent._sortEventType == SortEventArgs.SortEventType.SortingError)
			{
				_sortingErrReceived = true;
				_eventLogger.LogErr("HandleSortEvent received an error event : " + sortEvent._error);
			}
			else if (sortEvent._sortEventType == SortEventArgs.SortEventType.SortingCancelled)
			{
				_eventLogger.LogInfo("HandleSortEvent received a cancel event");
			}
			else if (sortEvent._sortEventType == SortEventArgs.SortEventType.SortingProgress)
			{
				// Maps sort progress onto 10..60. With level 10 and share 50, a sort at 40%
				// reports 10 + 50 * 0.4 = 30.
				SendGroupProgressEvent((int)(_currentProgressLevel + _currentProgressPercent * (sortEvent._progress * .01)));
			}
			else if (sortEvent._sortEventType == SortEventArgs.SortEventType.SortingComplete)
			{
				_sortDone.Set();
			}
			else
			{
				_eventLogger.LogErr("HandleSortEvent event is not supported : " + sortEvent._sortEventType.ToString());
			}
		}

		/// <summary>
		/// Runs three passes over the sorted list. Pass 0 adds year groups, pass 1 adds month
		/// groups under the year found by name, and pass 2 adds day groups that hold the sources.
		/// Progress reads 60, then 70, 80 and 90 after each pass.
		/// </summary>
		protected virtual void MakeGroups()
		{
			_currentProgressLevel = 60;
			SendGroupProgressEvent(_currentProgressLevel);

			ArrayList groups = new ArrayList(); //used by root group
			IGroupInfo root = new GenericGroup(_name, null, null, groups);
            int currYear = -1;
			int currMonth = -1;
			int currDay = -1;

			int numGroupsWithSources = 0;

			ArrayList currDayGroupCollection = null; //collection of sources for one day - set when day is set
			for(int i=0; i<3; i++) //1st level - year, 2nd level - month, 3rd level - day
			{
				foreach(ISource2 source in _sourceList)
				{
					// dt is passed by ref with the current time as its starting value; if the call
					// leaves it unchanged, the source is grouped under today.
					DateTime dt = DateTime.Now;
					source.GetDateTimeInfo(SourceInfoEnum.SourceCreated, ref dt);
					switch(i)
					{
						case 0: //year
							if (currYear != dt.Year)
							{
								currYear = dt.Year;
								root.SubGroups.Add(new GenericGroup(currYear.ToString(), root, null, new ArrayList())); //create the Year group
							}
							break;
						case 1: //month
							if (currMonth != dt.Month || currYear != dt.Year)
							{
								currMonth = dt.Month;
								currYear = dt.Year;
								
								foreach(IGroupInfo gi in root.SubGroups)
								{
									//find Year group
									if (gi.Name == dt.Year.ToString())
									{
										// The month group's name is the year name, a space, and
										// the localized text for the month key.
										gi.SubGroups.Add(new GenericGroup(gi.Name + " " + MediaSupport.Instance.GetTextString(ConvertIntegerMonthToString(currMonth)), gi, null, new ArrayList()));
										break;
									}
								}
							}
							break;
						case 2: //day
							// All three parts are compared, so the same day number in a different
							// month or year still starts a new group.
							if (currDay != dt.Day || currMonth != dt.Month || currYear != dt.Year)
							{
								currDay = dt.Day;
								currMonth = dt.Month;
								currYear = dt.Year;
								foreach(IGroupInfo gi in root.SubGroups)
								{
									//find Year group
									if (gi.Name == dt.Year.ToString())
									{
										foreach(IGroupInfo giMonth in gi.SubGroups)
										{
											if (giMonth.Name == gi.Name + " " + MediaSupport.Instance.GetTextString(ConvertIntegerMonthToString(dt.Month)))
											{
												ArrayList sources = new ArrayList();
												sources.Add(source);
												// Day groups are the only ones that hold sources,
												// and each one counts toward numGroupsWithSources.
												// Their names are not zero-padded, so day 7 ends in
												// " 7".
												giMonth.SubGroups.Add(new GenericGroup(giMonth.Name + " " + currDay.ToString(), giMonth, sources, null));
												currDayGroupCollection = sources;
												++numGroupsWithSources;
												break; //from foreach giMonth.SubGroups
											}
										}
										break; //from foreach gi - root.SubGroups
									}
								}
							}
							else  //process more than one per day
							{
								// The date matches the previous source, so this source is appended
								// to the day group created last. The first source of each pass
								// never reaches here, because the date values start at -1.
								currDayGroupCollection.Add(source);
							}

							break;
						default:
							break;
					}

					if (_groupingCancelled)
						break;
				}

				//reset the current date values for the next round through
				currDay = currMonth = currYear = -1;

				_currentProgressLevel += 10;
				SendGroupProgressEvent(_currentProgressLevel); //one more level done
				if (_groupingCancelled)
					break;
			} //for i through year, month, day

			// A cancelled run never assigns _rootGroup, so the partial tree is dropped and
			// RootGroup stays null.
			if (_groupingCancelled)
			{
				Clear();
				SendGroupCancelledEvent();
				return;
			}

			// The tree is published only after all three passes finish.
			_rootGroup = root;
			_totalNumGroupsWithSources = numGroupsWithSources;
		}

		private	string ConvertIntegerMonthToString(int month)
		{
			string retMonth = null;

			// The returned key is looked up through MediaSupport for localized text. Case 12 and
			// default share the December key, so any value outside 1..11 maps there.
			switch (month) 
			{
				case 1:
					retMonth = "MONTH_JANUARY";
					break;
				case 2:
					retMonth = "MONTH_FEBRUARY";
					break;
				case 3:
					retMonth = "MONTH_MARCH";
					break;
				case 4:
					retMonth = "MONTH_APRIL";
					break;
				case 5:
					retMonth = "MONTH_MAY";
					break;
				case 6:
					retMonth = "MONTH_JUNE";
					break;
				case 7:
					retMonth = "MONTH_JULY";
					break;
				case 8:
					retMonth = "MONTH_AUGUST";
					break;
				case 9:
					retMonth = "MONTH_SEPTEMBER";
					break;
				case 10:
					retMonth = "MONTH_OCTOBER";
					break;
				case 11:
					retMonth = "MONTH_NOVEMBER";
					break;
				case 12:
				default:
					retMonth = "MONTH_DECEMBER";
					break;
			}

			return retMonth;
		}
		#endregion

	}
}
