/*
 * Serializable link from a submitter, by string id, to a search starter, by integer id, with a
 * sort order and language.
 */
using System;
using System.Runtime.Serialization;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ContentService
{
	[DataContract]
	public class SubmitterToSSXRef
	{
		[DataMember]
		public String SubmitterId { get; set; }

		[DataMember]
		public int StarterId { get; set; }

		[DataMember]
		public int SortOrder { get; set; }

		[DataMember]
		public Language LanguageCode { get; set; }
	}
}
