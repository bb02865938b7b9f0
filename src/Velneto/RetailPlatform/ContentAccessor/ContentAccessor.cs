/*
 * Keeps a submitter id, a language and a filter list, and starts grouping and content requests
 * that are handed those settings. Each request first registers its cookie in the cookie jar for
 * its kind, then builds an impl object with the settings, the jar and the callback, and starts it.
 * The two Cancel methods pass a cookie to the matching jar.
 */
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.ContentAccessor {
  public class ContentAccessor : IContentAccessor {
    string mSubmitterId;
    string mLanguage;
    List<IFilterCondition> mFilters;

    public ContentAccessor() {
    }

    public string SubmitterId {
      get { return mSubmitterId; }
      set { mSubmitterId = value; }
    }

    public string Language {
      get { return mLanguage; }
      set { mLanguage = value; }
    }

    /// <summary>
    /// The list is created on first read, so callers can add conditions without setting a list. The
    /// same instance is then given to every request started afterwards.
    /// </summary>
    public List<IFilterCondition> Filters {
      get {
        if (mFilters == null) {
          mFilters = new List<IFilterCondition>();
        }

        return mFilters;
      }
    }

    /// <summary>
    /// Grouping and content use separate jars, so cancelling a cookie of one kind only reaches the
    /// jar for that kind.
    /// </summary>
    CookieJar mGetGroupingCookies = new CookieJar();
    CookieJar mGetContentCookies = new CookieJar();

    public void GetGrouping(string cookie, object clientData,
                            Action<string, object, ContentAccessorError, IContentGroupCollection> callback,
                            params ContentGroupingType[] groupBy) {
      //----------------------------------------------------------
      // always expect callback to be called
      {
        // The cookie is added to the jar before Start, so it is already registered when the impl
        // receives the jar.
        mGetGroupingCookies.AddRef(cookie);
        GetGroupingImpl impl = new GetGroupingImpl(SubmitterId, Language, Filters, cookie, mGetGroupingCookies, clientData, groupBy, callback);
        impl.Start();
      }
    }

    public void CancelGetGrouping(string cookie) {
      mGetGroupingCookies.Cancel(cookie);
    }

    //-----------------------------------------------------------------

    public void GetContent(string cookie, object clientData, IContentCollection collectionToAppendTo,
                        int startingIndex, int maxItemsToReturn,
                        Action<string, object, ContentAccessorError, IContentCollection> callback) {
      mGetContentCookies.AddRef(cookie);
      // Unlike grouping, this request also receives the accessor itself, the collection to append
      // to and the paging window.
      GetContentImpl impl = new GetContentImpl(this, SubmitterId, Language, Filters, cookie, mGetContentCookies, clientData, collectionToAppendTo, startingIndex, maxItemsToReturn, callback);
      impl.Start();
    }

    public void CancelGetContent(string cookie) {
      mGetContentCookies.Cancel(cookie);
    }
  }
}
