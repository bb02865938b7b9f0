using System;
using System.Collections.Generic;
using System.Linq;
using BO = Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.PerformanceLogging;
using System.ServiceModel;
using System.IO;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.ContentService
{
	public partial class Content
	{
		/// <summary>
		/// Return all the content whose metadata match the all the filters.
		/// </summary>
		/// <param name="filters">List of filter</param>
		/// <param name="language">The language to return glyph in image.</param>
		/// <param name="startingOffset">the zero based index where the content will be returned</param>
		/// <param name="numberToReturn">Number of content to be returned starting from the startingOffset location</param>
		/// <param name="sortBy">Sort key</param>
		/// <param name="totalFound">total number of contents that matches the filters</param>
		/// <returns></returns>
		public static ContentInfo[] Find(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortBy, out int totalFound)
		{
			return Content.Find(submitterId, language, filters, startingOffset, numberToReturn, sortBy, Omit.DESIGNS | Omit.CONTENT_COLLECTIONS, out totalFound);
		}


        public static ContentInfo[] FindEmptyDesigns(string submitterId, string designType, Language language, int startingOffset, int numberToReturn, out int totalFound)
        {
			ContentService.PerformanceLog.LogEvent(Velneto.RetailPlatform.PerformanceLogging.PerformanceEvent.FIND_BEGIN_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.FindEmptyDesigns!!");

			// An enum DesignUsageType has a few value.  Convert a given string value "designType" to one of the enum value
			DesignUsageType designTypeOfInterest;
			if (!Enum.TryParse<DesignUsageType>(designType, true, out designTypeOfInterest))
			{
				ContentServiceFault svcFault = new ContentServiceFault { ErrCode = ContentServiceError.INVALID_DESIGN_TYPE, Message = string.Format("{0} is not a valid design type", designType) };
				throw new FaultException<ContentServiceFault>(svcFault);
			}

			List<ContentInfo> resultList = new List<ContentInfo>();

            using (BO.DLXEntities DLX = new BO.DLXEntities())
            {
				// The basic query to find an empty design, 1) the usage is design, and 2) the design is not contained by other content
				var query = DLX.ContentInfos
					.Include("Vendor")
					.Include("Designer")
					.Include("ContentInfoRetailSiteXRefs")
					.Where(ci => ci.Usage == designType && !DLX.DesignToContentXRefs.Any(x => x.DesignIdentifier == ci.Identifier));

				// Does it need to check submitter
				if (!ContentService.IgnoreSubmitter(submitterId))
				{
					submitterId = DLX.MapToInternalSubmitter(submitterId);

					query = query.Where(x => x.ContentInfoRetailSiteXRefs.Any(xref => xref.RetailSite.Identifier == submitterId));
				}

				// order by design identifier
				query = query.OrderBy(x => x.Identifier);

				ContentService.PerformanceLog.LogEvent(Velneto.RetailPlatform.PerformanceLogging.PerformanceEvent.FIND_BEGIN_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.FindEmptyDesigns!! get total hits...");

				// Gets the total number of designs that has no content
				totalFound = query.Count();

				ContentService.PerformanceLog.LogEvent(Velneto.RetailPlatform.PerformanceLogging.PerformanceEvent.FIND_END_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.FindEmptyDesigns!! get total hits...");

				// select a subset based on startingOffset and NumberToReturn
				IQueryable<BO.ContentInfo> subset = query.Skip(startingOffset)
														 .Take(numberToReturn);

				ContentService.PerformanceLog.LogEvent(Velneto.RetailPlatform.PerformanceLogging.PerformanceEvent.FIND_BEGIN_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.FindEmptyDesigns!! query subset load records...");

				var resultsSubSet = subset.ToList<BO.ContentInfo>();

				ContentService.PerformanceLog.LogEvent(Velneto.RetailPlatform.PerformanceLogging.PerformanceEvent.FIND_END_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.FindEmptyDesigns!! query subset load records...");


				foreach (var bo in resultsSubSet)
				{
					// copy data from BO to service schema
					var contentInfo = new ContentInfo
					{
						Id = bo.Identifier,
						LocalizedName = bo.Identifier != null ? DLX.Translate(bo.Identifier, language) : null,
						Usage = bo.Usage,
						Class = bo.Class,
						Vendor = bo.Vendor == null ? null : bo.Vendor.Name,
						Designer = bo.Designer == null ? null : bo.Designer.Name,
						GlyphURL = makeGlyphURL(bo, language),
						BearsRoyalty = bo.BearsRoyalty,
						Popularity = bo.Popularity,
						Width = !bo.Width.HasValue ? 0 : bo.Width.Value,
						Height = !bo.Height.HasValue ? 0 : bo.Height.Value,
						NumAssetGroups = 0,
						TrampData = bo.TrampData,
						MatchingContainedContentCount = 0,
					};

					if (bo.ContentInfoRetailSiteXRefs != null && bo.ContentInfoRetailSiteXRefs.Count > 0)
					{
						contentInfo.ContentCollections = new string[bo.ContentInfoRetailSiteXRefs.Count];
						int j = 0;
						foreach (var xref in bo.ContentInfoRetailSiteXRefs)
						{
							if (!xref.RetailSiteReference.IsLoaded)
							{
								xref.RetailSiteReference.Load();
							}
							contentInfo.ContentCollections[j++] = xref.RetailSite.Identifier;
						}
					}

					// Add content to list

					resultList.Add(contentInfo);
				}
			}



			ContentService.PerformanceLog.LogEvent(Velneto.RetailPlatform.PerformanceLogging.PerformanceEvent.FIND_END_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.FindEmptyDesigns!!");

            return resultList.ToArray();

        }


		/// <summary>
		/// Determines if any content exist that satisfies the required filters
		/// </summary>
		/// <param name="submitterId">Identifies the submitter of the request</param>
		/// <param name="filters">The list of filters that specify desired content attributes</param>
		public static bool ContentExist(string submitterId, Language language, Filter[] filters)
		{
			bool exists = false;
			int totalFound = 0;
			ContentService.PerformanceLog.LogEvent(PerformanceEvent.FIND_BEGIN_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.Find!!");

			List<ContentInfo> resultList = new List<ContentInfo>();

			using (BO.DLXEntities DLX = new BO.DLXEntities())
			{
				// apply filter to query
				IQueryable<BO.ContentGrouping> query = DLX.ContentGroupings
					.Include("ContentInfo");
				Nullable<DesignUsageType> designTypeOfInterest;
				List<string> keyWordFilters;
				query = query.ApplyFilters(filters, out designTypeOfInterest, out keyWordFilters);

				// Check if submitterID is actually valid
				if (!ContentService.IgnoreSubmitter(submitterId))
				{
					submitterId = DLX.MapToInternalSubmitter(submitterId);

					query = query.Where(cg => cg.ContentInfo.ContentInfoRetailSiteXRefs.Any(xref => xref.RetailSite.Identifier == submitterId));
				}

				IQueryable<FindResult> allTypeQuery;
				if (!designTypeOfInterest.HasValue || designTypeOfInterest.Value == DesignUsageType.ContentDesign)
				{
					allTypeQuery = query.Select(cg => new FindResult
					{
						ContentInfo = cg.ContentInfo,
						Vendor = cg.ContentInfo.Vendor,
						Designer = cg.ContentInfo.Designer
					});
				}
				else
				{
					int t = (int)designTypeOfInterest.Value;

					var designsXRef = DLX.DesignToContentXRefs.Where(xref => xref.DesignType == t);
					var regList = query.Join(designsXRef, regCG => regCG.ContentInfo.Id, xref => xref.ContentInfo.Id,
																					(regCG, xref) => new
																					{
																						ContentInfoId = xref.ContentInfo.Id,
																						DesignIdentifier = xref.DesignIdentifier
																					});

					var regGroups = regList.GroupBy(anon => anon.DesignIdentifier, anon => anon.ContentInfoId);

					var designCounts = regGroups.Select(grouping => new
					{
						DesignIdentifier = grouping.Key,
						ContentCount = grouping.Distinct().Count()
					});

					var designItems = designCounts.Join(DLX.ContentInfos, g => g.DesignIdentifier, ci => ci.Identifier,
															(g, ci) => new FindResult
															{
																ContentInfo = ci,
																Vendor = ci.Vendor,
																Designer = ci.Designer,
																ContainedItemCount = g.ContentCount
															});

					allTypeQuery = designItems;
				}

				// filter by keywords
				if (keyWordFilters != null)
				{
					allTypeQuery = allTypeQuery.Where(x => DLX.Translations.Where(y => keyWordFilters.Any(t => y.Text.ToUpper().Contains(t)))
														 .Select(y => y.LookupKey)
														 .Contains(x.ContentInfo.Identifier));
				}

				ContentService.PerformanceLog.LogEvent(PerformanceEvent.FIND_BEGIN_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.Find!! get total hits...");

				// Gets the total number of records that satisfies the filter
				totalFound = allTypeQuery.Count();
				exists = totalFound > 0;

				ContentService.PerformanceLog.LogEvent(PerformanceEvent.FIND_END_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.Find!! get total hits...");
			}

			ContentService.PerformanceLog.LogEvent(PerformanceEvent.FIND_END_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.Find!!");

            return exists;
        }


		/// <summary>
		/// Converts a get number of asset groups.  An asset group is a set of assets located under the given StorageLocation.
		/// If there are assets directly under the StorageLocation, that is anallowed to count as one asset group.
		/// If there is a directory under the StorageLocation, that directory is counted as an asset group.
		/// </summary>
		private static int GetNumAssetGroups(string storageLocation, Language language)
		{
			int numAssetGroups = 0;
			if (storageLocation != null)
			{
				var pathToSearch = PathAccessor.Qualify(storageLocation, true);
				DirectoryInfo folderInfo = new DirectoryInfo(pathToSearch);
				if (folderInfo.Exists)
				{
					numAssetGroups += folderInfo.GetDirectories().Count();
				}

				var assetFilePath = Path.Combine(pathToSearch, "Assets.xml");
				numAssetGroups += (File.Exists(assetFilePath) ? 1 : 0);
			}
			return numAssetGroups;

		}

		/// <summary>
		/// Returns the content identified by the content identifier.
		/// </summary>
		/// <param name="contentIdentifier"></param>
		/// <returns></returns>
		public static BO.ContentInfo GetContentInfo(string submitterId, string contentIdentifier)
		{
			using (var DLX = new BO.DLXEntities())
			{
				return GetContentInfo(DLX, submitterId, contentIdentifier);
			}
		}

        /// <summary>
        /// Returns the content identified by the content identifier using the given DLXEntities
        /// </summary>
        /// <param name="DLX"></param>
        /// <param name="submitterId"></param>
        /// <param name="contentIdentifier"></param>
        public static BO.ContentInfo GetContentInfo(BO.DLXEntities DLX, string submitterId, string contentIdentifier, bool loadContentGroupings = false)
        {
            BO.ContentInfo boContentInfo = null;
            try
            {
                // get boContentInfo
                bool ignoreSubmitter = ContentService.IgnoreSubmitter(submitterId);
                if (ignoreSubmitter)
                    boContentInfo = DLX.FindContentInfo(contentIdentifier, loadContentGroupings);
                else
                    boContentInfo = DLX.FindContentInfo(contentIdentifier, submitterId, loadContentGroupings);

                if (boContentInfo == null)
                {
                    throw new Exception(
                        string.Format("Failed to find content with identifier \"{0}\" and submitterId \"{1}\"", contentIdentifier,
                        ignoreSubmitter ? "never mind,it was ignored" : submitterId));
                }

            }
            catch (Exception ex)
            {
                ContentServiceFault csf = new ContentServiceFault
                {
                    ErrCode = ContentServiceError.INVALID_CONTENTID,
                    Message = " Content ID:" + contentIdentifier.ToString() + " not found." + ex.Message
                };
                throw new FaultException<ContentServiceFault>(csf);
            }
            return boContentInfo;
        }


		/// <summary>
		/// Finds the content, update its popularity, and returns the update information.
		/// </summary>
		/// <param name="submitterId"></param> 
		/// <param name="contentIdentifier"></param>
		/// <param name="language"></param>
		/// <param name="updatedPopularity"></param>
		/// <returns></returns>
		public static ContentInfo UpdatePopularity(string submitterId, string contentIdentifier, Language language, int updatedPopularity)
		{
			using (var DLX = new BO.DLXEntities())
			{
				var boContentInfo = GetContentInfo(DLX, submitterId, contentIdentifier);
				if (boContentInfo == null)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = string.Format("Failed to find record for contentId \"{0}\"", contentIdentifier) });
				}

				// update popularity of boContentInfo
				boContentInfo.Popularity = updatedPopularity;
				boContentInfo.UpdatedAt = DateTime.Now;

				// Saving the changes.
				DLX.SaveChanges();
			}

			// Return service info BO.ContentInfo
			return Find(submitterId, contentIdentifier, language, refreshContentUpdatedDate: false);
		}

		/// <summary>
		/// Finds the content, creates a new translation, and returns the updated information.  This method does NOT 
		/// add/remove a language to the content.
		/// </summary>
		/// <param name="submitterId"></param> 
		/// <param name="contentIdentifier"></param>
		/// <param name="language"></param>
		/// <param name="translationLanguage">Language of the translation</param>
		/// <param name="updatedTranslation">the new translation</param>
		/// <returns></returns>
		public static ContentInfo UpdateTranslation(string submitterId, string contentIdentifier, Language language, Language translationLanguage, string updatedTranslation)
		{
			if (string.IsNullOrEmpty(updatedTranslation))
			{
				throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_TRANSLATION, Message = string.Format(@"Cannot set translation to empty string") });

			}
			using (var DLX = new BO.DLXEntities())
			{
				var boContentInfo = GetContentInfo(DLX, submitterId, contentIdentifier);
				if (boContentInfo == null)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = string.Format("Failed to find record for contentId \"{0}\"", contentIdentifier) });
				}

				// Gets the translation corresponding to the Identifer and Language, and set the translatoin
				var translation = DLX.Translations.FirstOrDefault(x => x.LookupKey == contentIdentifier && x.LanguageCode == (int)translationLanguage);
				if (translation == null)
				{
					// Add a new translation object to Table
					translation = new BO.Translation
					{
						LanguageCode = (int)translationLanguage,
						LookupKey = contentIdentifier,
						Text = updatedTranslation,
					};
					DLX.Translations.AddObject(translation);
				}
				else
				{
					translation.Text = updatedTranslation;
				}
				boContentInfo.UpdatedAt = DateTime.Now;
				DLX.SaveChanges();
			}

			// Return service info BO.ContentInfo
			return Find(submitterId, contentIdentifier, language, refreshContentUpdatedDate: false);
		}


		/// <summary>
		/// Finds the content and set its language. 
		/// </summary>
		/// <param name="contentIdentifier"></param>
		/// <param name="languageCode"></param>
		private static void AddLanguage(string submitterId, string contentIdentifier, Language language, Language newLanguage)
		{
			using (var DLX = new BO.DLXEntities())
			{
				BO.ContentInfo boContentInfo = GetContentInfo(DLX, submitterId, contentIdentifier);
				if (boContentInfo == null)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = string.Format("Failed to find record for contentId \"{0}\"", contentIdentifier) });
				}
				// Always ensure changes are applied to a loaded entity:
				if (!boContentInfo.ContentInfoLanguages.IsLoaded)
					boContentInfo.ContentInfoLanguages.Load();

				if (boContentInfo.ContentInfoLanguages != null)
				{
					//ensure that the language isn't already in the list
					var existingLanguage = boContentInfo.ContentInfoLanguages.FirstOrDefault(x => x.LanguageCode == (int)newLanguage);
					if (existingLanguage != null)
					{
						//language's already in our list so just return
						return;
					}
				}
				var newLang = new BO.ContentInfoLanguage
				{
					ContentInfo = boContentInfo,
					LanguageCode = (int)newLanguage
				};
				boContentInfo.ContentInfoLanguages.Add(newLang);

				boContentInfo.UpdatedAt = DateTime.Now;
				// Saving the changes.
				DLX.SaveChanges();
			}
		}

		/// <summary>
		/// Removes the language
		/// </summary>
		/// <param name="contentIdentifier"></param>
		/// <param name="language"></param>
		private static void RemoveLanguage(string submitterId, string contentIdentifier, Language language, Language removeLanguage)
		{
			if (language == removeLanguage)
			{
				throw new FaultException<ContentServiceFault>(new ContentServiceFault
				{
					ErrCode = ContentServiceError.INVALID_LANGUAGE,
					Message = string.Format(@"Cannot specify to remove language ""{0}"" and get translations the same language", removeLanguage.ToString())
				});
			}

			using (var DLX = new BO.DLXEntities())
			{
				BO.ContentInfo boContentInfo = GetContentInfo(DLX, submitterId, contentIdentifier);
				if (boContentInfo == null)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = string.Format("Failed to find record for contentId \"{0}\"", contentIdentifier) });
				}
				if (!boContentInfo.ContentInfoLanguages.IsLoaded)
					boContentInfo.ContentInfoLanguages.Load();

				if (boContentInfo.ContentInfoLanguages == null || boContentInfo.ContentInfoLanguages.Count == 0)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CONTENTID,
						Message = string.Format(@"Content with Id ""{0}"" does not have any languages", contentIdentifier, removeLanguage.ToString())
					});
				}

				var removeCil = boContentInfo.ContentInfoLanguages.FirstOrDefault(x => x.LanguageCode == (int)removeLanguage);
				if (removeCil == null)
				{
					return; //language is already removed
				}

                int numLanguages = boContentInfo.ContentInfoLanguages.Count;
                if (numLanguages == 1)
                {
                    throw new FaultException<ContentServiceFault>(new ContentServiceFault
                    {
                        ErrCode = ContentServiceError.INVALID_LANGUAGE,
                        Message = string.Format(@"Content with Id ""{0}"" only has 1 language, cannot remove the last language", contentIdentifier)
                    });
                }

                DLX.DeleteObject(removeCil);
                boContentInfo.UpdatedAt = DateTime.Now;
                DLX.SaveChanges();
			}
		}

		/// <summary>
		/// Adds a new group
		/// </summary>
		/// <param name="contentIdentifier"></param>
		/// <param name="group"></param>
		/// <param name="groupValue"></param>
		/// <param name="subGroup"></param>
		/// <param name="subGroupValue"></param>
		private static void AddContentGrouping(string submitterId, string contentIdentifier, GroupingType group, string groupValue, GroupingType? subGroup = null, string subGroupValue = null)
		{
			using (var DLX = new BO.DLXEntities())
			{
				var boContentInfo = GetContentInfo(DLX, submitterId, contentIdentifier, true);
				if (boContentInfo == null)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = string.Format("Failed to find record for contentId \"{0}\"", contentIdentifier) });
				}

				BO.Group grp = DLX.Groups.FirstOrDefault(x => x.Identifier == groupValue);
				if (grp == null)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_GROUP, Message = string.Format("No Classification value exists matching \"{0}\"", groupValue) });
				}
				BO.Group subGrp = null;
				if (subGroup.HasValue)
				{
					if (string.IsNullOrEmpty(subGroupValue))
					{
						throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_SUBGROUP, Message = "Sub Classification value not specified" });
					}
					subGrp = DLX.Groups.FirstOrDefault(x => x.Identifier == subGroupValue);
					if (subGrp == null)
					{
						throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_SUBGROUP, Message = string.Format("No Classification value exists matching \"{0}\"", subGroupValue) });
					}
				}

				switch (group)
				{
					case GroupingType.GROUP0: // for greeting card this is the "type"
						if (!ContentService.ExistingGreetingCardTypes.Contains(groupValue, StringComparer.InvariantCultureIgnoreCase))
						{
							throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CLASSIFICATION, Message = string.Format("Classification value \"{0}\" is an invalid type", groupValue) });
						}
						break;

					case GroupingType.GROUP1: // for greeting card this is the "category"
						{
							var tempCategory = ContentService.ExistingGreetingCardCategoriesAndThemes.FirstOrDefault(x => x.Key.ToUpperInvariant() == groupValue.ToUpperInvariant());
							if (string.IsNullOrEmpty(tempCategory.Key))
							{
								throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CLASSIFICATION, Message = string.Format("Classification value \"{0}\" is not defined in GreetingCardCategoriesAndThemesCfgKey", groupValue) });
							}

							// if the optional subgroup was specified, also verify its validity
							if (subGroup.HasValue && !tempCategory.Value.Contains(subGroupValue))
							{
								throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CLASSIFICATION, Message = string.Format("Classification value \"{0}\" is not defined in GreetingCardCategoriesAndThemesCfgKey", subGroupValue) });
							}
						}
						break;

					case GroupingType.GROUP3: // for greeting card this is the "detail"
						if (!ContentService.ExistingGreetingCardDetails.Contains(groupValue, StringComparer.InvariantCultureIgnoreCase))
						{
							throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CLASSIFICATION, Message = string.Format("Classification value \"{0}\" is an invalid detail", groupValue) });
						}
						break;
				}

				// convert Filter to a lambda expression
				var useConditionFirstPartEXPByBool = Filter.MapGroupTypeExpValueToBool(group, groupValue);

				// Check if the content already has the categoryValue
				bool isExist = boContentInfo.ContentGroupings.AsQueryable()
															 .Any(useConditionFirstPartEXPByBool);
				if (isExist)
				{
					if (subGroup == null)
					{
						return;
					}
					else
					{
						// convert Filter to a lambda expression
						var useConditionSecondPartEXPByBool = Filter.MapGroupTypeExpValueToBool(subGroup.Value, subGroupValue);

							// Find the Group record that we need to update
						isExist = boContentInfo.ContentGroupings.AsQueryable()
																.Any(useConditionSecondPartEXPByBool);
						// Check if the content already has the theme value
						// If yes, then return.  There is no need to add it
						if (isExist)
						{
							return;
						}
					}
				}   // if (isExist)

				// ok, this content doesn't have the combination of the groupValue and subGroupValue
				// create an IQueryable of ContentGrouping of the category if it is existed in the database
				var anyIdentifierInConfiguredMedian = (IQueryable<string>)null;
				var anySubIdentifierInConfiguredMedian = (IQueryable<string>)null;
				// Create a ContentGrouping table with the configured mediant
				var configuredMediant = boContentInfo.ContentGroupings
												.AsQueryable()
												.Where(Filter.MapGroupTypeExpNotNull(group));


				// If subGroup is not null, then revise the configuredMedian ContentGrouping table
				if (subGroup != null)
				{
					// revise the conffigureMedianne contentGrouping table
					configuredMediant = configuredMediant.Where(Filter.MapGroupTypeExpNotNull(subGroup.Value));

					// Gets a list of non-null subGroup.Value.

					// Gets a list of unique non-null categoryValue from conffiguredMedianne that is obtained by using the non-null CTID
					anySubIdentifierInConfiguredMedian = configuredMediant.Select(Filter.MapGroupTypeExp(subGroup.Value));
				}

				// Gets a list of non-null categoryValue.
				anyIdentifierInConfiguredMedian = configuredMediant.Select(Filter.MapGroupTypeExp(group));

				// Checks whether the configured groupings hold any values.
				var isAnyIdentifierInConfiguredMedian = anyIdentifierInConfiguredMedian != null && anyIdentifierInConfiguredMedian.Count() > 0;
				var isAnySubIdentifierInConfiguredMedian = anySubIdentifierInConfiguredMedian != null && anySubIdentifierInConfiguredMedian.Count() > 0;

				IQueryable<BO.ContentGrouping> buildQuery = null;
				if (isAnyIdentifierInConfiguredMedian)
				{
					buildQuery = boContentInfo.ContentGroupings
										   .AsQueryable<BO.ContentGrouping>()
										   .Where(Filter.MapGroupTypeExpValueToBool(group, anyIdentifierInConfiguredMedian.First()));
					if (subGroup != null)
					{
						if (isAnySubIdentifierInConfiguredMedian)
						{
							buildQuery = buildQuery.Where(Filter.MapGroupTypeExpValueToBool(subGroup.Value, anySubIdentifierInConfiguredMedian.First()));
						}
					}
				}
				else
				{
					buildQuery = boContentInfo.ContentGroupings
										   .AsQueryable<BO.ContentGrouping>();
				}

				// Create a list of ContentGrouping to insert
				var listOfBOContentGroupingToAdd = new List<BO.ContentGrouping>();

				// Get a list of to insert
				var existingConfiguredContentGroup = buildQuery.ToList();

				foreach (var anyContentGroup in existingConfiguredContentGroup)
				{
					BO.ContentGrouping currentContentGroup = null;

					// For one content, but, we create a set of new content groupings that can have the same categoryValue or the same subCategoryValue
					if (isAnyIdentifierInConfiguredMedian)
					{
						// Only one soft copy for contentgrouping.
						currentContentGroup = new BO.ContentGrouping(anyContentGroup);
					}
					else
					{
						currentContentGroup = anyContentGroup;
					}

					switch (group)
					{
						case GroupingType.GROUP0:
							currentContentGroup.Group0 = grp;
							break;
						case GroupingType.GROUP1:
							currentContentGroup.Group1 = grp;
							break;
						case GroupingType.GROUP2:
							currentContentGroup.Group2 = grp;
							break;
						case GroupingType.GROUP3:
							currentContentGroup.Group3 = grp;
							break;
					}
					if (subGroup != null)
					{
						switch (subGroup.Value)
						{
							case GroupingType.GROUP0:
								currentContentGroup.Group0 = subGrp;
								break;
							case GroupingType.GROUP1:
								currentContentGroup.Group1 = subGrp;
								break;
							case GroupingType.GROUP2:
								currentContentGroup.Group2 = subGrp;
								break;
							case GroupingType.GROUP3:
								currentContentGroup.Group3 = subGrp;
								break;
						}
					}

					// Add the content grouing to insert to the list
					if (isAnyIdentifierInConfiguredMedian)
					{
						if (subGroup == null || isAnySubIdentifierInConfiguredMedian)
						{
							listOfBOContentGroupingToAdd.Add(currentContentGroup);
						}
					}

				}   // foreach( var anyContentGroup in existingConfiguredContentGroup )

				if (listOfBOContentGroupingToAdd.Count > 0)
				{
					foreach (var item in listOfBOContentGroupingToAdd)
					{
                        boContentInfo.ContentGroupings.Add(item);
                    }

				}

				DLX.SaveChanges();

				DesignUsageType designUsageType;
				if (!Enum.TryParse<DesignUsageType>(boContentInfo.Usage, out designUsageType))
				{
					// If this isn't a product templet and the content is a part of a design then for each design in which the content is contained, 
					// we must update all the design's relations on any of this content's groupings?	(i.e. where the main dlx returns an updated count of the design's children.)

					var designToContentXRef = DLX.DesignToContentXRefs.Where(x => x.ContentInfo.Identifier == boContentInfo.Identifier);

					// Get the design to which that this content in it.
					var items = DLX.ContentInfos
									.Where(y => designToContentXRef.Count(x => x.DesignIdentifier == y.Identifier) > 0)
									.ToList();

					if (items != null && items.Count() > 0)
					{
						foreach (var design in items)
						{
							Enum.TryParse<DesignUsageType>(design.Usage, out designUsageType);
							// Gets the query for a member of design
							var designContentList = DLX.DesignToContentXRefs.Where(xref => xref.DesignIdentifier == design.Identifier && xref.DesignType == (int)designUsageType);
							var designContentBOList = designContentList.Select(xref => xref.ContentInfo).ToList();
							var designContentIDList = designContentBOList.Select(x => x.Id).ToList();
							design.UpdateContentGroupings(DLX, designContentIDList);
							design.UpdatedAt = DateTime.Now;
						}
					}
				}

				boContentInfo.UpdatedAt = DateTime.Now;
				// Saving the changes.
				DLX.SaveChanges();
			}
		}


		/// <summary>
		/// Removes the group record
		/// </summary>
		/// <param name="contentIdentifier"></param>
		/// <param name="group"></param>
		/// <param name="groupValue"></param>
		/// <param name="subGroup"></param>
		/// <param name="subGroupValue"></param>
		private static void RemoveContentGrouping(string submitterId, string contentIdentifier, GroupingType group, string groupValue, GroupingType? subGroup = null, string subGroupValue = null)
		{
			using (var DLX = new BO.DLXEntities())
			{
				var boContentInfo = GetContentInfo(DLX, submitterId, contentIdentifier, true);
				if (boContentInfo == null)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = string.Format("Failed to find record for contentId \"{0}\"", contentIdentifier) });
				}

				BO.Group grp = DLX.Groups.FirstOrDefault(x => x.Identifier == groupValue);
				if (grp == null)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_GROUP, Message = string.Format("No Classification value exists matching \"{0}\"", groupValue) });
				}
				BO.Group subGrp = null;
				if (subGroup != null)
				{
					if (string.IsNullOrEmpty(subGroupValue))
					{
						throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_SUBGROUP, Message = "Sub Classification value not specified" });
					}
					subGrp = DLX.Groups.FirstOrDefault(x => x.Identifier == subGroupValue);
					if (subGrp == null)
					{
						throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_SUBGROUP, Message = string.Format("No Classification value exists matching \"{0}\"", subGroupValue) });
					}
				}

				var anyCategory = boContentInfo.ContentGroupings.AsQueryable().Where(Filter.MapGroupTypeExpValueToBool(group, groupValue));
				if (subGroup != null)
				{
					anyCategory = anyCategory.Where(Filter.MapGroupTypeExpValueToBool(subGroup.Value, subGroupValue));
				}

				// If the content doesn't have any record that has  matched signs, then
				// we will return
				if (anyCategory == null || anyCategory.Count() == 0)
				{
					return;
				}

				// Gets true if the combination of current categoryValue and theme Value doesn't appear in any other row in the database.
				var anyRowDeleted = (boContentInfo.ContentGroupings.Count - anyCategory.Count()) == 0;
				foreach (var row in anyCategory.ToList<BO.ContentGrouping>())
				{
					if (anyRowDeleted)
					{
						switch (group)
						{
							case GroupingType.GROUP0:
								row.Group0 = null;
								break;
							case GroupingType.GROUP1:
							case GroupingType.GROUP2:
								row.Group1 = null;
								row.Group2 = null;
								break;
							case GroupingType.GROUP3:
								row.Group3 = null;
								break;
						}
					}
					else
					{
						DLX.DeleteObject(row);
					}
				}

				DLX.SaveChanges();

				DesignUsageType designUsageType;
				if (!Enum.TryParse<DesignUsageType>(boContentInfo.Usage, out designUsageType))
				{
					// If this isn't a product templet and the content is a part of a design then for each design in which the content is contained, 
					// we must update all the design's relations on any of this content's groupings?	(i.e. where the main dlx returns an updated count of the design's children.)

					var designToContentXRef = DLX.DesignToContentXRefs.Where(x => x.ContentInfo.Identifier == boContentInfo.Identifier);

					// Get the design to which that this content in it.
					var items = DLX.ContentInfos.Where(y => designToContentXRef.Count(x => x.DesignIdentifier == y.Identifier) > 0).ToList<BO.ContentInfo>();
					if (items != null && items.Count() > 0)
					{
						foreach (var design in items)
						{
							DesignUsageType designUsageTypeX;
							// Gets the ContentInfo of design
							Enum.TryParse<DesignUsageType>(design.Usage, out designUsageTypeX);

							var designContentQuery = DLX.DesignToContentXRefs.Where(xref => xref.DesignIdentifier == design.Identifier && xref.DesignType == (int)designUsageTypeX);
							var designContentBOQuery = designContentQuery.Select(xref => xref.ContentInfo);
							var designContentBOList = designContentBOQuery.ToList();
							var designContentIDList = designContentBOList.Select(x => x.Id).ToList();

							design.UpdateContentGroupings(DLX, designContentIDList);
							design.UpdatedAt = DateTime.Now;
						}
					}
				}

				boContentInfo.UpdatedAt = DateTime.Now;
				// Saving the changes.
				DLX.SaveChanges();

			}
		}


		/// <summary>
		/// Sets an additional grouping on a content.  Note that this does NOT create a relation to the design to which the content belongs.
		/// </summary>
		/// <returns></returns>
		public static ContentInfo AddClassification(string submitterId, string contentIdentifier, Language language, Classification newClassification)
		{
			var normalizedGroupType = newClassification.GroupingType.ToUpper();

			switch (normalizedGroupType)
			{
				case "LANGUAGE":
					Language newLanguage = Language.ALL;
					try
					{
						newLanguage = (Language)Enum.Parse(typeof(Language), newClassification.Id);
					}
					catch
					{
						throw new FaultException<ContentServiceFault>(new ContentServiceFault
						{
							ErrCode = ContentServiceError.INVALID_LANGUAGE,
							Message = string.Format(@"""{0}"" is not a valid language", newClassification.Id)
						});
					}
					AddLanguage(submitterId, contentIdentifier, language, newLanguage);
					break;

				case "TYPE":
				case "DETAIL":
					var tempGrouping = Filter.ConvertGroupingType(normalizedGroupType);
					AddContentGrouping(submitterId, contentIdentifier, tempGrouping, newClassification.Id);
					break;

				case "CATEGORY":
				case "THEME":
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = string.Format(@"""{0}"" is a linked Classification, cannot add this classification without specifying the other linked classifications", normalizedGroupType)
					});

				default:
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = string.Format(@"""{0}"" is not a supported Classification at this time", normalizedGroupType)
					});
			}
			return Find(submitterId, contentIdentifier, language, refreshContentUpdatedDate: true);
		}

		public static ContentInfo AddLinkedClassification(string submitterId, string contentIdentifier, Language language, Classification[] linkedClassifications)
		{

			if (linkedClassifications == null || linkedClassifications.Length == 0)
			{
				throw new FaultException<ContentServiceFault>(new ContentServiceFault
				{
					ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
					Message = "no classifications were provided"
				});
			}
			var groupTypes = linkedClassifications.Select(x => x.GroupingType.ToUpper()).ToList();

			if (groupTypes.Count(x => x == "CATEGORY" || x == "THEME") == groupTypes.Count)
			{
				//special case
				int categoryCount = groupTypes.Count(x => x == "CATEGORY");
				if (categoryCount == 0)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = "no category specified"
					});
				}
				if (categoryCount > 1)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = "only 1 category can be specified"
					});
				}

				var themeCount = groupTypes.Count(x => x == "THEME");
				if (themeCount == 0)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = "no theme specified"
					});
				}
				if (themeCount > 1)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = "only 1 theme can be specified"
					});
				}

				var categoryString = linkedClassifications.First(x => x.GroupingType.ToUpper() == "CATEGORY").Id;
				var themeString = linkedClassifications.First(x => x.GroupingType.ToUpper() == "THEME").Id;

				var categoryGrouping = Filter.ConvertGroupingType("CATEGORY");
				var themeGrouping = Filter.ConvertGroupingType("THEME");
				AddContentGrouping(submitterId, contentIdentifier, categoryGrouping, categoryString, themeGrouping, themeString);
			}
			else
			{
				var groupTypeString = groupTypes[0];
				for (int i = 1; i < groupTypes.Count; i++)
				{
					groupTypeString = groupTypeString + "," + groupTypes[i];
				}
				throw new FaultException<ContentServiceFault>(new ContentServiceFault
				{
					ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
					Message = string.Format(@"""{0}"" is not a supported linked Classification at this time", groupTypeString)
				});
			}
			return Find(submitterId, contentIdentifier, language, refreshContentUpdatedDate: true);
		}



		/// <summary>
		/// Removes an additional grouping from a content.  Note that this does NOT update the design to which the content belongs.
		/// </summary>
		/// <returns></returns>
		public static ContentInfo RemoveClassification(string submitterId, string contentIdentifier, Language language, Classification removeClassification)
		{
			var normalizedGroupType = removeClassification.GroupingType.ToUpper();

			switch (normalizedGroupType)
			{
				case "LANGUAGE":
					Language removeLanguage = Language.ALL;
					try
					{
						removeLanguage = (Language)Enum.Parse(typeof(Language), removeClassification.Id);
					}
					catch
					{
						throw new FaultException<ContentServiceFault>(new ContentServiceFault
						{
							ErrCode = ContentServiceError.INVALID_LANGUAGE,
							Message = string.Format(@"""{0}"" is not a valid language", removeClassification.Id)
						});
					}
					RemoveLanguage(submitterId, contentIdentifier, language, removeLanguage);
					break;

				case "TYPE":
				case "DETAIL":
					var tempGrouping = Filter.ConvertGroupingType(normalizedGroupType);
					RemoveContentGrouping(submitterId, contentIdentifier, tempGrouping, removeClassification.Id);
					break;

				case "CATEGORY":
				case "THEME":
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = string.Format(@"""{0}"" is a linked Classification, cannot remove this classification without specifying the other linked classifications", normalizedGroupType)
					});

				default:
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = string.Format(@"""{0}"" is not a supported Classification at this time", normalizedGroupType)
					});
			}
			return Find(submitterId, contentIdentifier, language, refreshContentUpdatedDate: true);
		}

		public static ContentInfo RemoveLinkedClassification(string submitterId, string contentIdentifier, Language language, Classification[] removeClassification)
		{
			if (removeClassification == null || removeClassification.Length == 0)
			{
				throw new FaultException<ContentServiceFault>(new ContentServiceFault
				{
					ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
					Message = "no classifications were provided"
				});
			}

			var groupTypes = removeClassification.Select(x => x.GroupingType.ToUpper()).ToList();

			if (groupTypes.Count(x => x == "CATEGORY" || x == "THEME") == groupTypes.Count)
			{
				//special case
				int categoryCount = groupTypes.Count(x => x == "CATEGORY");
				if (categoryCount == 0)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = "no category specified"
					});
				}
				if (categoryCount > 1)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = "only 1 category can be specified"
					});
				}

				var themeCount = groupTypes.Count(x => x == "THEME");
				if (themeCount == 0)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = "no theme specified"
					});
				}
				if (themeCount > 1)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault
					{
						ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
						Message = "only 1 theme can be specified"
					});
				}

				var categoryString = removeClassification.First(x => x.GroupingType.ToUpper() == "CATEGORY").Id;
				var themeString = removeClassification.First(x => x.GroupingType.ToUpper() == "THEME").Id;

				var categoryGrouping = Filter.ConvertGroupingType("CATEGORY");
				var themeGrouping = Filter.ConvertGroupingType("THEME");
				RemoveContentGrouping(submitterId, contentIdentifier, categoryGrouping, categoryString, themeGrouping, themeString);
			}
			else
			{
				var groupTypeString = groupTypes[0];
				for (int i = 1; i < groupTypes.Count; i++)
				{
					groupTypeString = groupTypeString + "," + groupTypes[i];
				}
				throw new FaultException<ContentServiceFault>(new ContentServiceFault
				{
					ErrCode = ContentServiceError.INVALID_CLASSIFICATION,
					Message = string.Format(@"""{0}"" is not a supported linked Classification at this time", groupTypeString)
				});
			}
			return Find(submitterId, contentIdentifier, language, refreshContentUpdatedDate: true);
		}

		public static ContentInfo RefreshUpdatedDate(string submitterId, string contentIdentifier, Language language)
		{
			using (var DLX = new BO.DLXEntities())
			{
				var boContentInfo = GetContentInfo(DLX, submitterId, contentIdentifier);
				if (boContentInfo == null)
				{
					throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_CONTENTID, Message = string.Format("Failed to find record for contentId \"{0}\"", contentIdentifier) });
				}

				boContentInfo.UpdatedAt = DateTime.Now;
				// Saving the changes.
				DLX.SaveChanges();
			}

			// Return service info BO.ContentInfo
			return Find(submitterId, contentIdentifier, language, refreshContentUpdatedDate: true);
		}


        public static string GetContentPath(string submitterId, string contentIdentifier, Language language)
        {
            Nullable<Language> actualLanguageUsed;
            string formatControl = null;

            using (var DLX = new BO.DLXEntities())
            {
                var boContentInfo = GetContentInfo(DLX, submitterId, contentIdentifier, false);

                lock (sGlyphURLFormatByUsage)
                {
                    if (!string.IsNullOrEmpty(boContentInfo.Usage)
                        && !sGlyphURLFormatByUsage.TryGetValue(boContentInfo.Usage, out formatControl))
                    {
                        formatControl = ContentService.AppConfig.Get("ContentGlyphURLFormat." + boContentInfo.Usage);
                        if (formatControl == null)
                        {
                            formatControl = "";
                        }

                        sGlyphURLFormatByUsage[boContentInfo.Usage] = formatControl;
                    }
                }

                if (formatControl != null)
                {
                    formatControl = formatControl.Replace("{content-root-url}", "{content-root}");
                }

                return qualifyGlyphURL(formatControl, language, out actualLanguageUsed, boContentInfo);
            }


        }


		public static string makeGlyphURL(BO.ContentInfo boContentInfo, Language language)
		{
			Nullable<Language> actualLanguageUsed;

			return makeGlyphURL(boContentInfo, language, out actualLanguageUsed);
		}

		public static string makeGlyphURL(BO.ContentInfo boContentInfo, Language language, out Nullable<Language> actualLanguageUsed)
		{
			actualLanguageUsed = null;
			string formatControl = null;
			lock (sGlyphURLFormatByUsage)
			{
				if (!string.IsNullOrEmpty(boContentInfo.Usage)
					&& !sGlyphURLFormatByUsage.TryGetValue(boContentInfo.Usage, out formatControl))
				{
					formatControl = ContentService.AppConfig.Get("ContentGlyphURLFormat." + boContentInfo.Usage);
					if (formatControl == null)
					{
						formatControl = "";
					}

					sGlyphURLFormatByUsage[boContentInfo.Usage] = formatControl;
				}
			}

			return qualifyGlyphURL(formatControl, language, out actualLanguageUsed, boContentInfo);
		}

		private static string qualifyGlyphURL(string formatStr, Language language, out Nullable<Language> actualLanguageUsed, BO.ContentInfo boContentInfo = null)
		{
			actualLanguageUsed = null;
			if (!string.IsNullOrEmpty(formatStr))
			{
				if (formatStr.Contains("{5}")) // this means to use storage location and see if the file exists
				{
					string langaugeSearchString = language.ToString();
					string langId = "";
					if (boContentInfo != null && ContentService.SupportedGlyphLanguagesClasses.Contains(boContentInfo.Class))
					{
						// Returns a zero-based index of the first occurrence of the given language string found in the SupportLanguage list.  
						// Note that the value of the first SupportLanguage[0] is negative one (NULL)
						var indexOfFirstOccurrenceFoundInDB = Array.FindIndex<string>(ContentService.SupportedGlyphLanguages, l => l == langaugeSearchString);
						// the found language is ja_JP, then look for ja
						if (indexOfFirstOccurrenceFoundInDB == -1 && langaugeSearchString.IndexOf('_') > -1)
						{
							langaugeSearchString = langaugeSearchString.Substring(0, langaugeSearchString.IndexOf('_'));
							indexOfFirstOccurrenceFoundInDB = Array.FindIndex<string>(ContentService.SupportedGlyphLanguages, l => l == langaugeSearchString);
						}
						if (indexOfFirstOccurrenceFoundInDB > -1)
						{
							langId = ContentService.SupportedGlyphLanguageValues[indexOfFirstOccurrenceFoundInDB] + "_";
						}

					}
					return PathAccessor.Qualify(string.Format(formatStr, boContentInfo.Usage, boContentInfo.Class, boContentInfo.Identifier, null, FixStorageLocationForURL(boContentInfo.StorageLocation), langId), false);
				}
				else if (formatStr.Contains("{3}")) // this means to use language and see if the file exists
				{
					actualLanguageUsed = language;
					if (language != Language.en_US)
					{
						string glyphPathFormat = GlyphPathFormatString(formatStr);
						if (glyphPathFormat != null)
						{
							while (actualLanguageUsed.Value != Language.en_US)
							{
								if (GlyphExists(glyphPathFormat, boContentInfo, actualLanguageUsed.Value))
								{
									break;
								}
								actualLanguageUsed = ContentService.AlternateLanguage(actualLanguageUsed.Value);
							}
						}
					}
					return PathAccessor.Qualify(string.Format(formatStr, boContentInfo.Usage, boContentInfo.Class, boContentInfo.Identifier, actualLanguageUsed.Value, FixStorageLocationForURL(boContentInfo.StorageLocation)), false);
				}

				return PathAccessor.Qualify(string.Format(formatStr, boContentInfo.Usage, boContentInfo.Class, boContentInfo.Identifier, "", FixStorageLocationForURL(boContentInfo.StorageLocation)), false);
			}
			else
			{
				var dirPathSeparatorChar = Path.DirectorySeparatorChar;

				var tempUrlBaseGlyphURL = BaseGlyphURL.ToLower();
				if (tempUrlBaseGlyphURL.StartsWith("http://") || tempUrlBaseGlyphURL.StartsWith("https://"))
				{
					dirPathSeparatorChar = @"/".ToCharArray()[0];
				}


				var glyphUrlStr = BaseGlyphURL + dirPathSeparatorChar + boContentInfo.Class + dirPathSeparatorChar + boContentInfo.Identifier + dirPathSeparatorChar + boContentInfo.Identifier + "_glyph.jpg";
				return PathAccessor.Qualify(glyphUrlStr, false);
			}
		}

		static Dictionary<string, string> sGlyphURLFormatByUsage = new Dictionary<string, string>();

		private static string FixStorageLocationForURL(string storageLocation)
		{
			string newStorageLoc = "";
			if (!string.IsNullOrEmpty(storageLocation))
			{
				newStorageLoc = storageLocation.Substring(storageLocation.IndexOf("}") + 2).Replace(@"\", "/");
			}
			return newStorageLoc;
		}

		private static bool GlyphExists(string glyphPathFormat, BO.ContentInfo boContentInfo, Language language)
		{
			string fileCheckPath = PathAccessor.Qualify(string.Format(glyphPathFormat, boContentInfo.Usage, boContentInfo.Class, boContentInfo.Identifier, language, FixStorageLocationForURL(boContentInfo.StorageLocation)), false);
			return File.Exists(fileCheckPath);
		}

		private static string GlyphPathFormatString(string urlFormat)
		{
			string glyphPathFormat = urlFormat;
			if (sFileCheckTokenReplacements == null)
			{
				sFileCheckTokenReplacements = GetFileCheckTokenReplacements();
			}

			foreach (var keyValuePair in sFileCheckTokenReplacements)
			{
				if (keyValuePair.Value == "{}")
				{
					if (glyphPathFormat.Contains(keyValuePair.Key))
					{
						return null;
					}
				}
				else
				{
					glyphPathFormat = glyphPathFormat.Replace(keyValuePair.Key, keyValuePair.Value);
				}
			}

			return glyphPathFormat.Replace('/', '\\');

		}

		static Dictionary<string, string> sFileCheckTokenReplacements = null;

		private static Dictionary<string, string> GetFileCheckTokenReplacements()
		{
			var retValue = new Dictionary<string, string>();
			var tokenStr = ContentService.AppConfig.Get("FileCheckTokenReplacements");
			if (string.IsNullOrEmpty(tokenStr))
			{
				return retValue;
			}

			var mappings = tokenStr.Split(';');

			foreach (var mapping in mappings)
			{
				var keyValue = mapping.Split(',');
				if (keyValue.Length == 2)
				{
					retValue[keyValue[0]] = keyValue[1];
				}
			}

			return retValue;
		}

		public static string BaseGlyphURL { get; set; }

		private static string ConvertGroupName(string name)
		{
			var tempName = name.ToUpper();
			switch (tempName)
			{
				case "TYPE":
					return "GROUP0";
				case "CATEGORY":
					return "GROUP1";
				case "THEME":
					return "GROUP2";
				case "DETAIL":
					return "GROUP3";
				case "FORMAT":
					return "GROUP4";
				case "NUM_PHOTOS":
					return "GROUP5";
				default:
					return tempName;
			}
		}

		internal class FindResult
		{
			public BO.ContentInfo ContentInfo;
			public BO.Vendor Vendor;
			public BO.Designer Designer;
			public Nullable<int> ContainedItemCount;
		}

		public static List<Filter> CreateFilterList(string filters, Language language)
		{
			return Filter.CreateFilterList(filters, language, null, false);
		}

        private static void TempSaveContentId(string contentIdentifier)
        {
            string path = @"C:\temp\ContentChanged.txt";

            string[] ids = null;
            try
            {
                if (File.Exists(path))
                {
                    ids = File.ReadAllLines(path);
                }

                if (ids != null && ids.Contains(contentIdentifier))
                {
                    return;
                }

                List<string> bag = new List<string>();
                if (ids != null)
                {
                    bag.AddRange(ids);
                }
                bag.Add(contentIdentifier);

                File.WriteAllLines(path, bag.ToArray());
            }
            catch
            {
            }
        }
	}
}
