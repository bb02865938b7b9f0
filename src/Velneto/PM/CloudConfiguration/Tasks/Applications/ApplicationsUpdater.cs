/*
 * Keeps the installed applications in step with a newly downloaded application list. Update
 * requires a current collection, loads the collection saved by the previous run from a JSON file
 * in the configured storage folder, and returns early when the old and new lists are both empty.
 * Otherwise ProcessApplications first removes each previously saved webapp, after rebuilding its
 * category-to-product rows, and then adds each current webapp with image etags carried over from
 * its earlier entry. The current collection is then written to the same file, so the next run
 * treats it as the previous state. A failure on one application is logged and the rest still run.
 */
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
	internal class ApplicationsUpdater
	{
		/// <summary>
		/// Configuration attribute under CfgKey naming the storage folder; Read and Save both
		/// qualify it with PathAccessor and join it with the file name below, so they always use
		/// the same file.
		/// </summary>
		protected const string _CFG_FILE_STORAGE_LOCATION = "file_storage_location";
		protected const string _CURRENT_APPLICATION_OBJECTS_FILE_NAME = "CloudConfiguration_CurrentApplicationObjects.txt";

		protected enum ProcessingOperation
		{
			Create = 0,
			Update = 1,
			Delete = 2
		}

		private ILoggingHelper _log;
		protected ILoggingHelper Log
		{
			get
			{
				if (_log == null)
				{
					_log = new LoggingHelper("ApplicationsUpdater");
				}
				return _log;
			}
		}
		/// <summary>
		/// Two applications are equal when their ApplicationId values match. GetHashCode returns 0
		/// for every object, so hash-based lookups fall back entirely to Equals.
		/// </summary>
		public class CompareApplicationInformation : IEqualityComparer<ApplicationObject>
		{
			public bool Equals(ApplicationObject x, ApplicationObject y)
			{
				return x.Data.ApplicationId == y.Data.ApplicationId;
			}
			public int GetHashCode(ApplicationObject obj)
			{
				return 0;
			}
		};
		public string CfgKey
		{
			get;
			set;
		}
		protected ApplicationObjectCollection PreviousApplicationObjects
		{
			get;
			set;
		}
		public ApplicationObjectCollection CurrentApplicationObjects
		{
			protected get;
			set;
		}
		/// <summary>
		/// A missing file gives an empty collection, so on the first run every current application
		/// is treated as new. On an exception the error is logged and PreviousApplicationObjects
		/// keeps its earlier value, which is null on a new updater.
		/// </summary>
		protected void ReadCurrentApplicationObjects()
		{
			string path = null;
			try
			{
				path = PathAccessor.Qualify(Cfg.GetString(CfgKey, _CFG_FILE_STORAGE_LOCATION));
				path = System.IO.Path.Combine(path, _CURRENT_APPLICATION_OBJECTS_FILE_NAME);
				if (!System.IO.File.Exists(path))
				{
					PreviousApplicationObjects = new ApplicationObjectCollection
					{
						Applications = new List<ApplicationObject>()
					};
					return;
				}
				DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(ApplicationObjectCollection));
				using (var fileStream = File.Open(path, FileMode.Open, FileAccess.Read))
				{
					PreviousApplicationObjects = serializer.ReadObject(fileStream) as ApplicationObjectCollection;
				}
			}
			catch (Exception x)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("ReadCurrentApplicationObjects - exception deserializing the CurrentApplicationObjects file to PreviousApplicationObjects.");
				sb.AppendLine(string.Format("file: {0}", path));
				sb.Append(x.ToString());
				Log.LogErr(sb.ToString());
			}
		}
		/// <summary>
		/// FileMode.Create overwrites any earlier file. Errors are logged, not thrown, so after a
		/// failed save the next run compares against the older file.
		/// </summary>
		protected void SaveCurrentApplicationObjects()
		{
			string path = null;
			try
			{
				path = PathAccessor.Qualify(Cfg.GetString(CfgKey, _CFG_FILE_STORAGE_LOCATION));
				path = System.IO.Path.Combine(path, _CURRENT_APPLICATION_OBJECTS_FILE_NAME);
				DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(ApplicationObjectCollection));
				using (var fileStream = File.Open(path, FileMode.Create, FileAccess.Write))
				{
					serializer.WriteObject(fileStream, CurrentApplicationObjects);
				}
			}
			catch (Exception x)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("SaveCurrentApplicationObjects - exception serializing CurrentApplicationObjects to a file.");
				sb.AppendLine(string.Format("file: {0}", path));
				sb.Append(x.ToString());
				Log.LogErr(sb.ToString());
			}
		}

		/// <summary>
		/// For each of the four button states, every locale in the current image takes the etag of
		/// the same locale in the previous image, or "-1" when there is none. Example: previous Up
		/// has en-US etag "abc" and current Up has en-US and fr-FR, so en-US gets "abc" and fr-FR
		/// gets "-1".
		/// </summary>
		protected void SetLocalizedImageEtags(ApplicationObject previous, ApplicationObject current)
		{
			Action<CloudImage, CloudImage> set = (pi, ci) =>
			{
				if (ci == null || ci.Resources == null) return;
				ci.Resources.Keys.ToList().ForEach(ck =>
				{
					if (pi == null || pi.Resources == null || !pi.Resources.Keys.Contains(ck))
					{
						ci.Resources[ck].Etag = "-1";
					}
					else
					{
						ci.Resources[ck].Etag = pi.Resources[ck].Etag;
					}
				});
			};
			ButtonStateImages pimages = (previous != null && previous.Glyph != null && previous.Glyph.Images != null) ? previous.Glyph.Images : null;
			ButtonStateImages cimages = (current != null && current.Glyph != null && current.Glyph.Images != null) ? current.Glyph.Images : null;
			set(pimages != null ? pimages.Disabled : null, cimages != null ? cimages.Disabled : null);
			set(pimages != null ? pimages.Down : null, cimages != null ? cimages.Down : null);
			set(pimages != null ? pimages.Highlighted : null, cimages != null ? cimages.Highlighted : null);
			set(pimages != null ? pimages.Up : null, cimages != null ? cimages.Up : null);
		}

		/// <summary>
		/// Runs only when a category name and a non-empty product list are present. It deletes
		/// every cross-reference row for the category, then adds one row for each non-empty product
		/// id, saving after each row.
		/// </summary>
		protected void UpdateCategorySupportedProducts(ApplicationObject app)
		{
			if (app.Data != null && !String.IsNullOrEmpty(app.Data.CategoryToProductName) && app.Data.SupportedProducts != null && 0 < app.Data.SupportedProducts.Count)
			{
				IBOFactory boFactory = new BOFactory();
				if (boFactory != null)
				{
					string catName = app.Data.CategoryToProductName;
					IRowCollection c2pXrefRows = boFactory.GetBO("CategoryToProductXRefCollection") as IRowCollection;
					if (c2pXrefRows != null)
					{
						// Single quotes are doubled so the name stays inside the filter literal;
						// for example, Kid's becomes Kid''s.
						string catIs = "(CategoryName = '" + catName.Replace("'", "''") + "')";
						c2pXrefRows.GetRows(true); // Prepopulate.
						IRow[] searchRows = c2pXrefRows.GetRows(true, catIs);
						if (searchRows != null && 0 < searchRows.Length)
						{
							foreach (IRow row in searchRows)
							{
								c2pXrefRows.DeleteRow(row);
							}
							c2pXrefRows.Update();
						}
						foreach (string productId in app.Data.SupportedProducts)
						{
							if (!String.IsNullOrEmpty(productId))
							{
								IRow row = c2pXrefRows.AddRow();
								row["IsVelnetoInstalled"] = true;
								row["CategoryName"] = catName;
								row["ProductIdentifier"] = productId;
								row["SortValue"] = 200801;
								c2pXrefRows.Update();
							}
						}
					}
				}
				boFactory = null;
			}
		}

		protected void ProcessApplications()
		{
			// PreviousApplicationObjects is null when reading the saved file failed, and then the
			// removal pass is skipped entirely.
			if (PreviousApplicationObjects != null && PreviousApplicationObjects.Applications != null)
			{
				// Process previous applications only if data were previously saved.
				foreach (ApplicationObject app in PreviousApplicationObjects.Applications)
				{
					try
					{
						if (app.Data.SupportedProducts != null && 0 < app.Data.SupportedProducts.Count)
						{
							UpdateCategorySupportedProducts(app);
						}
						if (app.Data.ApplicationType == "webapp")
						{
							WebAppUpdate webAppUpdate = new WebAppUpdate()
							{
								App = app,
								CurrentApplicationObjects = CurrentApplicationObjects
							};
							webAppUpdate.Remove();
						}
						else
						{
							Log.LogWarn("ProcessApplications - no ApplicationUpdate for '{0}' application type.", app.Data.ApplicationType);
						}
					}
					catch (Exception x)
					{
						StringBuilder sb = new StringBuilder();
						sb.AppendLine(string.Format("ProcessApplications - exception removing application '{0}'.", app.Data.ApplicationName));
						sb.Append(x.ToString());
						Log.LogErr(sb.ToString());
					}
				}
			}
			// Update has already ensured that CurrentApplicationObjects is not null before this
			// runs.
			foreach (ApplicationObject app in CurrentApplicationObjects.Applications)
			{
				try
				{
					if (app.Data.ApplicationType == "webapp")
					{
						// The previous entry is matched by Key, not by ApplicationId. The etags
						// must be set here, before Add uses the application.
						SetLocalizedImageEtags((PreviousApplicationObjects != null && PreviousApplicationObjects.Applications != null) ? PreviousApplicationObjects.Applications.FirstOrDefault(pa => pa.Key == app.Key) : null, app);
						WebAppUpdate webAppUpdate = new WebAppUpdate()
						{
							App = app,
							CurrentApplicationObjects = CurrentApplicationObjects
						};
						webAppUpdate.Add();
					}
					else
					{
						Log.LogWarn("ProcessApplications - no ApplicationUpdate for '{0}' application type.", app.Data.ApplicationType);
					}
				}
				catch (Exception x)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendLine(string.Format("ProcessApplications - exception adding application '{0}'.", app.Data.ApplicationName));
					sb.Append(x.ToString());
					Log.LogErr(sb.ToString());
				}
			}
		}
		public void Update()
		{
			// Update is the only public entry point, and CurrentApplicationObjects must be set
			// before calling it.
			if (CurrentApplicationObjects == null)
			{
				throw new InvalidOperationException("ApplicationObjects is null.");
			}
			this.ReadCurrentApplicationObjects();
			// False only when there is no previous data, or it is empty, and the current list is
			// also empty. Example: 2 previous and 0 current gives true, so the removal pass still
			// runs.
			bool hasChanges = !(
				(PreviousApplicationObjects == null ||
				PreviousApplicationObjects.Applications.Count < 1) &&
				CurrentApplicationObjects.Applications.Count < 1
			);
			if (!hasChanges)
			{
				Log.LogInfo("Update - no previous or current applications to update.");
				return;
			}
			ProcessApplications();
			this.SaveCurrentApplicationObjects();
		}
	}
}
