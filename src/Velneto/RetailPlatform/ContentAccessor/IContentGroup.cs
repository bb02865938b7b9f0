/*
 * Describes a group of content under one language and a list of filter conditions. It exposes an
 * id, a name, a grouping type, a content count and an optional glyph image that is fetched
 * asynchronously. NewFilterCondition returns the same IFilterCondition type that Filters holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface IContentGroup
    {
        String Language { get; }
        List<IFilterCondition> Filters { get; }

        ContentGroupingType Type { get; }

        String Id { get; }

        String Name { get; }

        Boolean HasGlyph { get; }

        /// <summary>
        /// The callback's first two parameter types match cookie and clientData. CancelGetGlyph
        /// takes the same cookie string.
        /// </summary>
        void GetGlyph(String cookie, Object clientData,
                      Action<String, Object, ContentAccessorError, Image> callback);

        void CancelGetGlyph(String cookie);

        Int32 ContentCount { get; }

        IFilterCondition NewFilterCondition();
    }
}
