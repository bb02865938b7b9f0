/*
 * Keeps a process-wide pool of reusable transforms, with one TransformSubPool per label in the
 * static mSubPools table. Each sub-pool is built from the Transforms configuration with its own
 * factory. CheckOut reserves an entry under the mSubPools lock, then creates or prepares its
 * transform outside the lock. CheckIn hands the transform back so the sub-pool can run the
 * factory's PostCheckIn and then trim or delete surplus instances. An entry is reusable when it is
 * not locked and its transform's ReferenceCount reads -1. An optional monitor receives locked and
 * unlocked counts after changes.
 */
using System;
using System.IO;
using System.Collections;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Class that acts as a static pool of transforms.
	/// </summary>
	public class TransformPool
	{
		/// <summary>
		/// Gets an instance of the transform that is maintained in the pool under the specified
		/// label.  This method implements the logic that controls how many instances of that
		/// transform are in the pool.
		/// </summary>
		/// <param name="label">String that indentifies the requested transform.</param>
		/// <returns>The transform with the specified label.</returns>
		public static ITransform CheckOut(string label)
		{
			TransformSubPool subPool = null;
			TransformListEntry entry = null;
			// The log and the monitor are created lazily inside this lock, and the sub-pool for a
			// new label is built here on first request.
			lock(mSubPools)
			{
				if (mLog == null)
				{
					mLog = new LoggingHelper("TransformPool");
				}
				CreateMonitor();

				subPool = (TransformSubPool)mSubPools[label];
				if (subPool == null)
				{
					mSubPools[label] = subPool = new TransformSubPool(label, mLog);
				}

				// The reserved entry comes back with locked set, so other threads skip it while
				// its transform is created or prepared outside the lock. A sub-pool whose
				// constructor failed stays in mSubPools with mOK false, so every later request for
				// that label returns null here.
				entry = subPool.CheckOut(mLog);
				if (entry == null)
				{
					return null;
				}
			}

			bool success = false;
			// A brand-new entry has no transform yet and needs the factory's New; a reused entry
			// already holds a transform and only needs PreCheckOut.
			if (entry.xform == null)
			{
				success = subPool.CreateTransform(entry, mLog);
			}
			else
			{
				success = subPool.FinishCheckOut(entry, mLog);
			}

			// On failure the entry is removed from its sub-pool and any transform it holds is
			// deleted, under the lock because the list is shared.
			if (!success)
			{
				lock(mSubPools)
				{
					subPool.UndoCheckOut(entry, mLog);
					return null;
				}
			}

			if (mMonitor != null)
			{
				lock(mSubPools)
				{
					UpdateMonitor(label, subPool);
				}
			}

			// Clearing locked only after setup is complete keeps other CheckOut scans from reading
			// ReferenceCount on an entry whose xform may still be null.
			entry.locked = false;
			return entry.xform;
		}

		/// <summary>
		/// Checks a transform back into the static transform pool.
		/// </summary>
		/// <param name="xform">Object that implements the ITransform interface.  The 
		/// transform should have been acquired by calling CheckOut earlier.</param>
		public static void CheckIn(ITransform xform)
		{
			lock(mSubPools)
			{
				if (mLog == null)
				{
					mLog = new LoggingHelper("TransformPool");
				}

				// The sub-pool is found again from the transform's own Label; if no sub-pool has
				// that label, the call only logs an error.
				string label = xform.Label;
				TransformSubPool subPool = (TransformSubPool)mSubPools[label];
				if (subPool == null)
				{
					mLog.LogErr("TransformPool.CheckIn called for transform with label \"{0}\" but no sub-pool exists for this label", label);
					return;
				}

				subPool.CheckIn(xform, mLog);

				// The monitor is updated on every check-in; UpdateMonitor does nothing when no
				// monitor was created.
				UpdateMonitor(label, subPool);
			}
		}

		/// <summary>
		/// Causes the pool to delete all transforms whose reference count is zero.
		/// </summary>
		public static void Flush()
		{
			TransformHostThread.FlushTransformPool();
		}

		/// <summary>
		/// Method that actualy flushes the transform pool.  Called from within the host thread.
		/// </summary>
		internal static void Flush_internal()
		{
			try
			{
				// The color-conversion pool and the screen-res cache pool are flushed first,
				// before the mSubPools lock is taken.
				ColorConversionTransformPool.Flush();
				ScreenResCachePool.FlushPool();

				lock(mSubPools)
				{
					if (mLog == null)
					{
						mLog = new LoggingHelper("TransformPool");
					}
					mLog.LogInfo("TransformPool.Flush");

					// Each sub-pool is flushed on its own: an exception from one is logged and the
					// loop goes on to the next. The outer catch discards anything else, including
					// logging failures.
					foreach (DictionaryEntry entry in mSubPools)
					{
						TransformSubPool subPool = (TransformSubPool)entry.Value;
						try
						{
							subPool.Flush(mLog);
						}
						catch (Exception e)
						{
							mLog.LogErr("Exception caught in TransformPool.Flush: {0}", e.ToString());
						}
						if (mMonitor != null)
						{
							UpdateMonitor((string)entry.Key, subPool);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Resets an internal transform.  This is not the same as calling the Reset method on 
		/// the ITransform interface.  This method should be called from an implementation of 
		/// ITransform.Reset if you need a fresh copy of the underlying transform.
		/// </summary>
		public static void ResetTransform(ITransform xform)
		{
			TransformSubPool subPool = null;
			lock(mSubPools)
			{
				if (mLog == null)
				{
					mLog = new LoggingHelper("TransformPool");
				}
				subPool = (TransformSubPool)mSubPools[xform.Label];
				if (subPool == null)
				{
					mSubPools[xform.Label] = subPool = new TransformSubPool(xform.Label, mLog);
				}
			}
			// The reset runs outside the lock and calls the factory's PostCheckIn and then
			// PreCheckOut on the same transform; exceptions from those calls reach the caller.
			subPool.ResetTransform(xform);
		}

		/// <summary>
		/// Writes one block per sub-pool with its target, current and peak sizes, then one line per
		/// entry. Each line holds the index and reference count zero-padded to four digits (7
		/// becomes 0007) and the label. When the transform has a source, the line also gives that
		/// source's label and its index in its own sub-pool. Entries that are TransformCollections
		/// list each member on its own line. The dump runs under the mSubPools lock; any exception
		/// ends it silently, and the finally block still closes the file.
		/// </summary>
		public static void DumpPool(string dumpfile)
		{
			StreamWriter w = null;

            try
            {
                lock(mSubPools)
                {
                    w = File.CreateText(dumpfile);
                    w.WriteLine("Velneto.RetailPlatform.Imaging.Transforms.TransformPool Dump");

                    foreach(DictionaryEntry pair in mSubPools)
                    {
                        string          label = (string)(pair.Key);
                        TransformSubPool pool = (TransformSubPool)(pair.Value);

                        w.WriteLine("");
                        w.WriteLine("Sub-Pool (label = \"{0}\")", label);
                        w.WriteLine("    Target Size = {0}", pool.TargetSize);
                        w.WriteLine("    Current Size = {0}", pool.Count);
                        w.WriteLine("    Peak Size = {0}", pool.PeakSize);

                        for(int i = 0; i < pool.Count; i++)
                        {
                            int               refcount  = 0;
                            ITransform        xform     = null;
                            string            xformlabel = "[NULL]";
                            TransformListEntry pick     = pool.GetTransformListEntry(i);
                            if(pick.xform != null)
                            {
                                refcount = pick.xform.ReferenceCount;
                                xform    = pick.xform.Source_NoAddRef;
                                try
                                {
                                    // Label is read only when the wrapped Xform is non-null; an
                                    // exception there marks the line [EXCEPTION] instead of ending
                                    // the dump.
                                    if(pick.xform.Xform != null)
                                    {
                                        xformlabel = pick.xform.Label;
                                    }
                                }
                                catch
                                {
                                    xformlabel = "[EXCEPTION]";
                                }
                            }
                            if(xform != null)
                            {
                                w.WriteLine("    {0} ref={1} label={2} src={3}", 
                                            i.ToString("d04"),
                                            refcount.ToString("d04"),
                                            xformlabel,
                                            DebugTransformID_NoLock(xform));
                            }
                            else
                            {
                                w.WriteLine("    {0} ref={1} label={2}", 
                                            i.ToString("d04"),
                                            refcount.ToString("d04"),
                                            xformlabel);
                            }
                            TransformCollection collxform = null;
                            if(pick.xform != null)
                            {
                                collxform = pick.xform as TransformCollection;
                            }
                            if(collxform != null)
                            {
                                for(int j = 0; j < collxform.Count; j++)
                                {
                                    ITransform subxform = collxform.GetTransform_NoAddRef(j);
                                    if(subxform != null)
                                    {
                                        w.WriteLine("         {0} {1}", 
                                                    j.ToString("d04"),
                                                    DebugTransformID_NoLock(subxform));
                                    }
                                    else
                                    {
                                        w.WriteLine("         {0} null", 
                                                    j.ToString("d04"));
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if(w != null)
                {
                    w.Close();
                }
            }
        }

		/// <summary>
		/// Contains pointers to all of the transform listhosts, hashed on transform label.
		/// </summary>
		static Hashtable mSubPools = new Hashtable();


		/// <summary>
		/// One slot in a sub-pool's list. locked starts true and stays true from reservation until
		/// CheckOut has a working transform, so scans treat the slot as in use. xform is null until
		/// the factory creates it.
		/// </summary>
		class TransformListEntry
		{
			public bool locked = true;
            
			public TransformListEntry()
			{
			}

			public ITransform xform;

			/// <summary>
			/// Reference equality lets ArrayList.Remove in UndoCheckOut remove exactly this entry,
			/// never another slot.
			/// </summary>
			public override bool Equals(object obj)
			{
				return object.ReferenceEquals(this, obj);
			}
			public override int GetHashCode()
			{
				return base.GetHashCode ();
			}
		}


		/// <summary>
		/// Holds the transforms for one label, together with their factory and the target size.
		/// CheckOut, CheckIn, UndoCheckOut and Flush are called with the static mSubPools lock
		/// held. CreateTransform, FinishCheckOut and ResetTransform run outside it.
		/// </summary>
		class TransformSubPool
		{
			/// <summary>
			/// Constructor that sets up sub-pool based on Transforms.xml configuration file.
			/// </summary>
			public TransformSubPool(string label, LoggingHelper log)
			{
				// mOK stays false until configuration, factory creation and factory Init have all
				// succeeded; each early return leaves the sub-pool unusable.
				mOK = false;
				string key = null;
				try
				{
					mPeakSize = 0;
					mLabel = label;
					mTransforms = new ArrayList();
					mFactory = null;
					key = "Transforms\\" + label;
					mCheckedOutCount = 0;
					// A label with its own Transforms\\<label> key uses that key's TargetPoolSize
					// and FactoryType. Otherwise, a label containing -to- somewhere after its
					// first character is treated as a color conversion, with a configured default
					// size (5 if unset) and a ColorConversionTransformFactory.
					if (Cfg.KeyExists(key))
					{
						mTargetPoolSize = Cfg.GetInt(key, "TargetPoolSize", 0);
					}
					else if (label.IndexOf("-to-") > 0)
					{
						mTargetPoolSize = Cfg.GetInt("Transforms", "ColorConversionDefaultTargetPoolSize", 5);
						mFactory = new ColorConversionTransformFactory();
					}
					else
					{
						log.LogErr("Transform label \"{0}\" is not defined int Transforms.xml and does not comply with the format for color conversion labels", mLabel);
						return;
					}
					// A size of zero, including a missing TargetPoolSize, becomes one billion, so
					// trimming in CheckIn starts only once the list grows past that. A negative
					// value is kept as it is.
					if (mTargetPoolSize == 0)
					{
						mTargetPoolSize = 1000000000;
					}
				}
				catch(Exception e)
				{
					log.LogErr("Error initializing TransformSubPool members for label \"{0}\": {1}", label, e.ToString());
					return;
				}

				string type = null;
				try
				{
					if (mFactory == null)
					{
						// The factory class is loaded by name from FactoryType and must implement
						// ITransformFactory; a color-conversion sub-pool already has its factory
						// and skips this step.
						type = Cfg.GetString(key, "FactoryType", "");
						if (type == null || type.Length == 0)
						{
							throw new Exception("Could not get FactoryType");
						}
						Type t = Type.GetType(type);
						object obj = Activator.CreateInstance(t);
						if (obj == null)
						{
							throw new Exception("System.Activator.CreateInstance failed");
						}
						mFactory = obj as ITransformFactory;
						if (mFactory == null)
						{
							throw new Exception("Cast to ITransformFactory failed");
						}
					}
				}
				catch(Exception e)
				{
					if (type == null)
					{
						type = "[null-type]";
					}
					log.LogErr("Error creating transform factory of type \"{0}\" for label \"{1}\": {2}", type, label, e.ToString());
					return;
				}

				try
				{
					// Init receives the label so the factory can read its own settings, such as
					// the Setup values read by EBPTransformFactory and PeteyeTransformFactory.
					mFactory.Init(label);
				}
				catch(Exception e)
				{
					log.LogErr("Error initializing transform factory of type \"{0}\" for label \"{1}\": {2}", type, label, e.ToString());
					return;
				}
				

				mOK = true;
			}

			/// <summary>
			/// Returns the first free entry, now locked and with its reference count raised, or
			/// else a new empty locked entry. Returns null when the sub-pool is not OK or the scan
			/// throws.
			/// </summary>
			public TransformListEntry CheckOut(LoggingHelper log)
			{
				if (!mOK)
				{
					return null;
				}

				try
				{
					foreach (TransformListEntry entry in mTransforms)
					{
						// The locked test comes first, so entries still being set up, whose xform
						// may be null, are never dereferenced.
						if (!entry.locked && entry.xform.ReferenceCount == -1)
						{
							// *** Throw the AddRef in here a second time to be absolutely sure that
							// the reference count is not decremented again ...
							entry.xform.AddRef();
							entry.xform.AddRef();
							entry.locked = true;
							return entry;
						}
					}
				}
				catch(Exception e)
				{
					log.LogErr("Exception caught when iterating over array of transforms for label \"{0}\": {1}", mLabel, e.ToString());
					return null;
				}
				

				// If we get here, there's no usable object in the pool so we want to add
				// a new one.
				TransformListEntry entry2 = new TransformListEntry();
				entry2.locked = true;
				// The new entry is kept in the list only when the target size is positive. With a
				// negative target it is handed out unlisted, and CheckIn deletes its transform
				// instead of pooling it.
				if (mTargetPoolSize > 0)
				{
					// Pool size limiting is enabled, so add the listhost entry to the list.
					// Note that the AddRef is already called once on the hot list right after
					// creation so we don't need to call it again here.
					mTransforms.Add(entry2);
					try
					{
						if (mTransforms.Count > mPeakSize)
						{
							mPeakSize = mTransforms.Count;
						}

						// h counts whole multiples of the target and d the remainder, so the
						// warning fires only at exact multiples above one. With a target of 5,
						// sizes 10 and 15 warn with 2 and 3, while sizes 5, 11 and 14 stay silent.
						int h = mTransforms.Count / mTargetPoolSize;
						int d = mTransforms.Count % mTargetPoolSize;
						if (d == 0 && h > 1)
						{
							log.LogWarn("Pool size ({0}) for transform \"{1}\" has reached {2} times the target limit", mTransforms.Count.ToString(), mLabel, h);
						}
					}
					catch
					{
						// Discard exceptions from logging and carry on ...
					}
				}
				return entry2;
			}

			/// <summary>
			/// Builds the transform for a freshly reserved entry through the factory's New. A null
			/// result or an exception returns false so the caller undoes the reservation; only
			/// success is counted as checked out.
			/// </summary>
			public bool CreateTransform(TransformListEntry entry, LoggingHelper log)
			{
				if (entry.xform != null)
				{
					log.LogWarn("TransformSubPool.CreateTransform passed a TransformListEntry that is already associated with a transform");
					return true;
				}

				try
				{
					entry.xform = mFactory.New();
					if (entry.xform == null)
					{
						log.LogErr("TransformFactory.New returned null for transform label \"{0}\"", mLabel);
						return false;
					}
					mCheckedOutCount++;
				}
				catch(Exception e)
				{
					log.LogErr("Exception caught when adding new pool entry for label \"{0}\": {1}", mLabel, e.ToString());
					return false;
				}
				return true;
			}

			/// <summary>
			/// Prepares a reused transform with the factory's PreCheckOut, and counts the checkout
			/// only when that call succeeds.
			/// </summary>
			public bool FinishCheckOut(TransformListEntry entry, LoggingHelper log)
			{
				try
				{
					mFactory.PreCheckOut(entry.xform);
				}
				catch(Exception e)
				{
					log.LogErr("Exception caught when calling ITransformFactory.PreCheckOut for transform with label \"{0}\": {1}", mLabel, e.ToString());
					return false;
				}
				mCheckedOutCount++;
				return true;
			}

			/// <summary>
			/// Removing by reference does nothing when the entry was never listed, as happens with
			/// a non-positive target size.
			/// </summary>
			public void UndoCheckOut(TransformListEntry e, LoggingHelper log)
			{
				mTransforms.Remove(e);
				if (e.xform != null)
				{
					DeleteTransform(e.xform, log);
				}
			}

			public void CheckIn(ITransform xform_being_checked_in, LoggingHelper log)
			{
				if (!mOK)
				{
					return;
				}

				// The checked-out count drops first, before caching is turned off and before the
				// factory's PostCheckIn runs.
				mCheckedOutCount--;


				TurnOffCaching(xform_being_checked_in, log);
				mFactory.PostCheckIn(xform_being_checked_in);
				if (mTargetPoolSize > 0)
				{
					TransformListEntry entry = null;
					// Entries are removed only while the list is larger than the target, and only
					// free ones. i-- keeps the scan on the element that shifted into the removed
					// slot. For example, a target of 2 with three free entries removes just the
					// first.
					for (int i = 0; i < mTransforms.Count && mTransforms.Count > mTargetPoolSize; i++)
					{
						entry = (TransformListEntry)(mTransforms[i]);
						if (!entry.locked && entry.xform.ReferenceCount == -1)
						{
							// If here, the subject object is not locked, so get rid of it since
							// the pool is still too big.
							mTransforms.RemoveAt(i--);
							DeleteTransform(entry.xform, log);
						}
					}
				}
				else
				{
					// With a non-positive target the transform is not pooled and is deleted right
					// away.
					DeleteTransform(xform_being_checked_in, log);
				}
			}

			/// <summary>
			/// PreDelete and Dispose are tried separately, so a failing PreDelete is logged and
			/// disposal still happens.
			/// </summary>
			private void DeleteTransform(ITransform xform, LoggingHelper log)
			{
				try
				{
					mFactory.PreDelete(xform);
				}
				catch(Exception e)
				{
					log.LogErr("Exception caught when calling ITransformFactory.PreDelete for transform with label \"{0}\": {1}", mLabel, e.ToString());
				}

				try
				{
					IDisposable obj = xform as IDisposable;
					if (obj != null)
					{
						obj.Dispose();
					}
				}
				catch(Exception e)
				{
					log.LogErr("Exception caught when calling IDisposable.Dispose for transform with label \"{0}\": {1}", mLabel, e.ToString());
				}
			}

			public void ResetTransform(ITransform xform)
			{
				// We don't anticipate problems here, so just go ahead and call the various 
				// transform factory methods, but have any exceptions propagated up to the
				// caller.
				mFactory.PostCheckIn(xform);
				// This repeats the release-and-prepare cycle of a check-in followed by a reuse,
				// without touching the list or the checked-out count.
				mFactory.PreCheckOut(xform);
			}

			public bool StatusOK
			{
				get
				{
					return mOK;	
				}
			}
			public int Count
			{
				get
				{
					return mTransforms.Count;
				}
			}
			/// <summary>
			/// The running balance of successful CreateTransform and FinishCheckOut calls minus
			/// CheckIn calls.
			/// </summary>
			public int CheckedOutCount
			{
				get
				{
					return mCheckedOutCount;
				}
			}
			public int PeakSize
			{
				get
				{
					return mPeakSize;
				}
			}
			public int TargetSize
			{
				get
				{
					return mTargetPoolSize;
				}
			}
			public TransformListEntry GetTransformListEntry(int index)
            {
                return (TransformListEntry)(mTransforms[index]);
            }
            private void TurnOffCaching(ITransform xform, LoggingHelper log)
			{
				// Many transform will not permit this, so we trap exceptions are ignore them.
				try
				{
					xform.SetCaching(0, false);
				}
				catch(Exception e)
				{
					log.LogWarn("Exception caught in {0}: {1}", "TransformPool.TransformSubPool.TurnOffCaching", e.ToString());
				}
			}
			/// <summary>
			/// Causes the subpool to delete an transform instances whose reference count is zero.
			/// </summary>
            public void Flush(LoggingHelper log)
			{
				try
				{
					TransformListEntry entry = null;
					// Unlike CheckIn, this removes every free entry regardless of the target size;
					// i-- compensates for the shift after RemoveAt.
					for (int i = 0; i < mTransforms.Count; i++)
					{
						entry = (TransformListEntry)(mTransforms[i]);
						if (!entry.locked && entry.xform.ReferenceCount == -1)
						{
							log.LogInfo("Deleting transform with label \"{0}\"", mLabel);
							mTransforms.RemoveAt(i--);
							DeleteTransform(entry.xform, log);
						}
					}
				}
				catch(Exception e)
				{
					log.LogErr("Exception caught when flushing transforms with label \"{0}\": {1}", mLabel, e.ToString());
				}
				log.LogInfo("There are {0} transforms in the pool with label \"{1}\"", mTransforms.Count, mLabel);
			}


			string				mLabel;
			int					mTargetPoolSize;
			ITransformFactory	mFactory;
			ArrayList			mTransforms;
			bool				mOK;
			/// <summary>
			/// The largest list length reached; it is raised only when CheckOut adds an entry.
			/// </summary>
			int					mPeakSize;
			int					mCheckedOutCount;
		}


		// Utility methods for the diagnostic pool dump.



		static string DebugTransformID_NoLock(ITransform xform)
		{
			string sublabel = "<unknown>";
			string sub_ix = "????";
			try
			{
				sublabel = xform.Label;
				// Looks up the sub-pool for the transform's own label and reports the transform's
				// list index there; the caller must already hold the mSubPools lock. The result is
				// the label followed by an index such as :0003. It shows ???? when the transform
				// is not in the list, and <unknown> when reading the label throws.
				TransformSubPool sub_subpool = (TransformSubPool)(mSubPools[xform.Label]);
				for(int j = 0; j < sub_subpool.Count; j++)
				{
					TransformListEntry pick = sub_subpool.GetTransformListEntry(j);
					if(Object.ReferenceEquals(xform, pick.xform))
					{
						sub_ix = j.ToString("d04");
						break;
					}
				}
			}
			catch
			{
			}
			string answer = sublabel + ":" + sub_ix;
			return answer;
		}

		static LoggingHelper	mLog					= null;
		static EPXINTERFACESLib.IEpxTransformPoolMonitor mMonitor = null;
		static bool				mFirstTime			= true;

		private static void CreateMonitor()
		{
			// mFirstTime makes monitor creation a one-time attempt: whether the monitor is
			// unconfigured, created or fails, later calls do nothing. The method relies on mLog
			// already existing and on the mSubPools lock being held, as in CheckOut.
			if (mFirstTime)
			{
				mFirstTime = false;
				string progID = Cfg.GetString("Transforms", "Monitor", "");
				if (progID != null && progID.Length > 0)
				{
					try
					{
						mMonitor = (EPXINTERFACESLib.IEpxTransformPoolMonitor)TransformHostThread.New(progID);
					}
					catch(Exception e)
					{
						mLog.LogErr("Exception caught when trying to instantiate transform pool monitor with progID = \"{0}\": {1}", progID, e.ToString());
					}
				}
			}
		}

		private static void UpdateMonitor(string label, TransformSubPool pool)
		{
			if (mMonitor != null)
			{
				try
				{
					int totalCount = pool.Count;
					int lockedCount = pool.CheckedOutCount;
					// Unlocked is the list length minus the checked-out count, floored at zero.
					// Five entries with 2 checked out report 2 locked and 3 unlocked. Unlisted
					// checkouts can push the count above the length, and then 0 unlocked is
					// reported.
					int unlockedCount = totalCount - lockedCount;
					if (unlockedCount < 0)
					{
						unlockedCount = 0;
					}
					mMonitor.Update(label, lockedCount, unlockedCount);
				}
				catch
				{
					// ignore exceptions
				}
			}
		}
	}
}
