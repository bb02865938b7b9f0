/*
 * Builds a map from each user-text name on a page to a TextNodeContainer, and keeps the latest map
 * in one shared, lazily created instance.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
  public class TextNodeHelper
  {
    protected static TextNodeHelper _me;
    Dictionary<string, TextNodeContainer> _myNodes;

    public static TextNodeHelper Instance
    {
      get
      {
        if (_me == null)
        {
          _me = new TextNodeHelper();
        }
        return _me;
      }
    }

    public Dictionary<string, TextNodeContainer> CreateTextNodeDictionaryForPage(IPhotoBookProductInstance pbProduct, IPhotoBookPage pageInfo)
    {
      // Each call replaces the stored map that TextNodeDictionaryForPage returns.
      _myNodes = new Dictionary<string, TextNodeContainer>();

      List<string> nameSpaceBaseList;
      List<Roi> myRois;
      List<ITextBox> myTextBoxList;
      pbProduct.GetUserSuppliedTextForPage(pageInfo, out nameSpaceBaseList, out myRois, out myTextBoxList);
      int iCount = 0;
      // Names pair with regions and boxes by position, so those lists must be at least as long; a
      // repeated name makes Add throw.
      foreach (string ns in nameSpaceBaseList)
      {
        _myNodes.Add(ns, new TextNodeContainer(myRois[iCount], myTextBoxList[iCount]));
        iCount++;
      }

      return _myNodes;
    }

    public Dictionary<string, TextNodeContainer> TextNodeDictionaryForPage
    {
      get
      {
        // Before any page is built, this returns an empty map rather than null.
        if (_myNodes == null)
        {
          _myNodes = new Dictionary<string, TextNodeContainer>();
        }
        return _myNodes;
      }
    }


  }
}
