/*
 * Orders page layouts and XML pages for sorting. One comparer puts higher fitness scores first,
 * and the title comparers sort ascending or descending by title. Each Compare returns 0 when an
 * exception such as a null argument is thrown, so the pair counts as equal and sorting goes on.
 */
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.NGLU
{
  public class NGLUPageLayoutComparer : IComparer<INGLUPageLayout>
  {
    #region IComparer<INGLUPageLayout> Members

    /// <summary>
    /// Returns 1 when b scores higher, so the higher score sorts first. For example, scores 0.4 and
    /// 0.9 sort as 0.9, 0.4. If either score is NaN, both tests are false and the pair counts as
    /// equal.
    /// </summary>
    public int Compare(INGLUPageLayout a, INGLUPageLayout b)
    {
      try
      {
        Double aScore = a.FitnessScore;
        Double bScore = b.FitnessScore;
        if (bScore > aScore)
          return 1;
        else if (bScore < aScore)
          return -1;
        else
          return 0;
      }
      catch (Exception)
      {
        return 0;
      }
    }

    #endregion
  }

  /// <summary>
  /// Comparer that compares the page title
  /// </summary>
  public class NGLUPageLayoutTitleComparer : IComparer<INGLUPageLayout>
  {
    public int Compare(INGLUPageLayout a, INGLUPageLayout b)
    {
      try
      {
        if (!string.IsNullOrEmpty(a.Title) && !string.IsNullOrEmpty(b.Title))
        {
          String aScore = a.Title;
          String bScore = b.Title;
          // Uses the culture-sensitive string CompareTo, inverted so that a title that sorts
          // earlier returns -1, giving ascending order.
          if (bScore.CompareTo(aScore) > 0)
            return -1;
          else if (bScore.CompareTo(aScore) < 0)
            return 1;
          else
            return 0;
        }
        // Reached when at least one title is null or empty. Such titles sort before non-empty
        // ones, and two empty titles are equal. For example, "", "B", "A" sorts as "", "A", "B".
        return string.IsNullOrEmpty(a.Title) ? (string.IsNullOrEmpty(b.Title) ? 0 : -1) : 1;
      }
      catch (Exception)
      {
        return 0;
      }
    }
  }

  /// <summary>
  /// Reverse Comparer that compares the page title
  /// </summary>
  public class NGLUPageLayoutTitleReverseComparer : IComparer<INGLUPageLayout>
  {
    public int Compare(INGLUPageLayout a, INGLUPageLayout b)
    {
      try
      {
        if (!string.IsNullOrEmpty(a.Title) && !string.IsNullOrEmpty(b.Title))
        {
          String aScore = a.Title;
          String bScore = b.Title;
          // Descending order: a title that sorts later returns -1 and so comes first.
          if (bScore.CompareTo(aScore) > 0)
            return 1;
          else if (bScore.CompareTo(aScore) < 0)
            return -1;
          else
            return 0;
        }
        // Mirrors the ascending rule: empty titles sort after non-empty ones, so "", "B", "A"
        // sorts as "B", "A", "".
        return string.IsNullOrEmpty(a.Title) ? (string.IsNullOrEmpty(b.Title) ? 0 : 1) : -1;
      }
      catch (Exception)
      {
        return 0;
      }
    }
  }


  /// <summary>
  /// Comparer that compares the page title for XML
  /// </summary>
  public class NGLUXMLLayoutTitleComparer : IComparer<NGLUXMLPage>
  {
    public int Compare(NGLUXMLPage a, NGLUXMLPage b)
    {
      try
      {
        if (!string.IsNullOrEmpty(a.Title) && !string.IsNullOrEmpty(b.Title))
        {
          String aScore = a.Title;
          String bScore = b.Title;
          if (bScore.CompareTo(aScore) > 0)
            return -1;
          else if (bScore.CompareTo(aScore) < 0)
            return 1;
          else
            return 0;
        }
        // Same rules as the layout title comparer, applied to NGLUXMLPage titles, so empty titles
        // come first.
        return string.IsNullOrEmpty(a.Title) ? (string.IsNullOrEmpty(b.Title) ? 0 : -1) : 1;
      }
      catch (Exception)
      {
        return 0;
      }
    }
  }

  /// <summary>
  /// Reverse Comparer that compares the page title for NGLUXML
  /// </summary>
  public class NGLUXMLLayoutTitleReverseComparer : IComparer<NGLUXMLPage>
  {
    public int Compare(NGLUXMLPage a, NGLUXMLPage b)
    {
      try
      {
        if (!string.IsNullOrEmpty(a.Title) && !string.IsNullOrEmpty(b.Title))
        {
          String aScore = a.Title;
          String bScore = b.Title;
          if (bScore.CompareTo(aScore) > 0)
            return 1;
          else if (bScore.CompareTo(aScore) < 0)
            return -1;
          else
            return 0;
        }
        // Empty titles come last, mirroring the descending layout comparer.
        return string.IsNullOrEmpty(a.Title) ? (string.IsNullOrEmpty(b.Title) ? 0 : 1) : -1;
      }
      catch (Exception)
      {
        return 0;
      }
    }

  }
}
