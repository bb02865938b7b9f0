/*
 * Serializable view of a content search starter, copied from a ContentSearchStarter by one of two
 * internal constructors. Filter text is kept as a string and parsed into Filter objects lazily on
 * the first read of SearchFilters, using the current Language. Setting the string clears the
 * cached array, so the next read parses again. The language-free constructor qualifies the glyph
 * path and uses Language.unknown, while the other copies the glyph URL as is.
 */
using System;
using Velneto.RetailPlatform.Config;
using System.Runtime.Serialization;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ContentService
{
	[DataContract]
	public class ContentSearchStarterInfo
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string GlyphURL { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string ShortDescTextFile { get; set; }

		[DataMember]
		public string LongDescTextFile { get; set; }

		[DataMember]
		public Language Language { get; set; }
		
		[DataMember]
		public int? RollOnDayOfYear { get; set; }

		[DataMember]
		public int? RollOffDayOfYear { get; set; }

		/// <summary>
		/// Neither constructor sets this, so it stays null unless assigned later.
		/// </summary>
		[DataMember]
		public bool? isEnabled { get; set; }

		private string mFilterString;

		[DataMember]
		public string SearchFilterString 
		{ 
			get { return mFilterString; }
			set 
			{ 
				mFilterString = value; 
				// Without this reset, SearchFilters would keep returning filters parsed from the
				// previous string.
				mFilters = null; 
			}	
		}

		private Filter[] mFilters;
		public Filter[] SearchFilters 
		{
			get
			{
				// A null or empty string leaves the cache null, so the getter returns null and
				// checks again on every read.
				if (mFilters == null && !String.IsNullOrEmpty(SearchFilterString))
				{
					// Language is read only at parse time; changing it later does not re-parse
					// cached filters.
					mFilters = Filter.CreateFilterList(SearchFilterString, Language).ToArray();
				}
				return mFilters;
			}
		}

		internal ContentSearchStarterInfo(Language language, ContentSearchStarter starter)
		{
			Id = starter.Id;
			Name = starter.Name;
			GlyphURL = starter.GlyphURL;
			ShortDescTextFile = starter.ShortDescTextFile;
			LongDescTextFile = starter.LongDescTextFile;
			Language = language;

			SearchFilterString = starter.Filters;

			RollOffDayOfYear = starter.RollOffDayOfYear;
			RollOnDayOfYear = starter.RollOnDayOfYear;
		}

		internal ContentSearchStarterInfo(ContentSearchStarter starter)
		{
			Id = starter.Id;
			Name = starter.Name;
			GlyphURL = PathAccessor.Qualify(starter.GlyphURL);
			ShortDescTextFile = starter.ShortDescTextFile;
			LongDescTextFile = starter.LongDescTextFile;
			Language = Language.unknown;

			SearchFilterString = starter.Filters;

			RollOffDayOfYear = starter.RollOffDayOfYear;
			RollOnDayOfYear = starter.RollOnDayOfYear;
		}
	}
}
