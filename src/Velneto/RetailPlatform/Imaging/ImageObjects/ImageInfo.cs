using System;
using FileReaderLib;

using Velneto.RetailPlatform.RpCommonCode;


namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
  public class ImageInfo
  {
    private IFileReaderActiveX mReader = null;
    private IEKCMetaDataRead mMetaDataReader = null;
    private Object mLock = new Object();

    public ImageInfo()
    {
      mReader = new FileReaderClass();
      mMetaDataReader = (IEKCMetaDataRead)mReader;
    }

    /// <summary>
    /// Releases any file readers held by this ImageInfo object.
    /// </summary>
    public void Dispose()
    {
      lock (mLock)
      {
        IFileReaderActiveX reader = mReader;
        mReader = null;
        if( reader != null)
        {
          try
          {
            while (System.Runtime.InteropServices.Marshal.ReleaseComObject(reader) > 0)
            {
              ;
            }
          }
          catch
          {
          }
          reader = null;
        }
      }
    }

    /// <summary>
    /// Get the width, height, and orientation of an image on disk.
    /// </summary>
    /// <param name="src">The image, which can be a FileImageSource or a subclass of it.</param>
    /// <param name="width">The width of the image.</param>
    /// <param name="height">The height of the image.</param>
    /// <param name="orientation">The image orientation.</param>
    /// <returns>True if the image could be interrogated; false if the image format is not handled by the library or
    /// if the image file does not exist.</returns>
    public bool GetInfo(FileImageSource src, out int width, out int height, out OrientationMetaDatum orientation)
    {
      return GetInfo(src.OriginalFileName, out width, out height, out orientation);
    }

    /// <summary>
    /// Get the width, height, and orientation of an image on disk.
    /// </summary>
    /// <param name="path">The full path of the image.</param>
    /// <param name="width">The width of the image.</param>
    /// <param name="height">The height of the image.</param>
    /// <param name="orientation">The image orientation.</param>
    /// <returns>True if the image could be interrogated; false if the image format is not handled by the library or
    /// if the image file does not exist.</returns>
    public bool GetInfo(string path, out int width, out int height, out OrientationMetaDatum orientation)
    {
      lock (mLock)
      {
        width = 0;
        height = 0;
        orientation = OrientationMetaDatum.ORIENTATION_UP;

        if (mReader != null)
        {
          try
          {
            mReader.CurrentImage = path;
            try
            {
              if( !GetWidthAndHeight(out width, out height) )
              {
                return false;
              }

              if( !GetOrientation(out orientation) )
              {
                return false;
              }

              return true;
            }
            finally
            {
              mReader.CurrentImage = null;
            }
          }
          catch
          {
          }
        }
      }

      return false;
    }

    private bool GetWidthAndHeight(out int w, out int h)
    {
      w = 0;
      h = 0;

      try
      {
        int numResolutions = mReader.NumCurImageResolutions;
        for (int i = 1; i <= numResolutions; i++)
        {
          int r = mReader[i];
          if( r > w )
          {
            w = r;
            h = mReader.get_CurImageVertResolution(i);
          }
        }
      }
      catch
      {
        return false;
      }

      return true;
    }

    private bool GetOrientation(out OrientationMetaDatum orientation)
    {
      orientation = OrientationMetaDatum.ORIENTATION_UP;

      string strOrientation = GetMetaData("ImageContainer.Orientation");
      if (strOrientation != null && strOrientation.Length == 1)
      {
        switch (strOrientation[0])
        {
          case '1':
            orientation = OrientationMetaDatum.ORIENTATION_UP;
            break;
          case '2':
            orientation = OrientationMetaDatum.ORIENTATION_UP_MIRRORED;
            break;
          case '3':
            orientation = OrientationMetaDatum.ORIENTATION_UPSIDE_DOWN;
            break;
          case '4':
            orientation = OrientationMetaDatum.ORIENTATION_UPSIDE_DOWN_MIRRORED;
            break;
          case '5':
            orientation = OrientationMetaDatum.ORIENTATION_ROTATED_90_MIRRORED;
            break;
          case '6':
            orientation = OrientationMetaDatum.ORIENTATION_ROTATED_90;
            break;
          case '7':
            orientation = OrientationMetaDatum.ORIENTATION_ROTATED_270_MIRRORED;
            break;
          case '8':
            orientation = OrientationMetaDatum.ORIENTATION_ROTATED_270;
            break;
          default:
            orientation = OrientationMetaDatum.ORIENTATION_UP;
            break;
        }
      }

      return true;
    }

    private string GetMetaData(string keyName)
    {
      string valueString = null;
      object oValue = null;

      try
      {
        oValue = mMetaDataReader.GetMetaData(keyName);
        if (oValue != null)
        {
          Array arKeyValuePairs = (Array)oValue;
          foreach (Array kvPair in arKeyValuePairs)
          {
            int nLowerBound = kvPair.GetLowerBound(0);
            int nUpperBound = kvPair.GetUpperBound(0);
            if (nUpperBound - nLowerBound + 1 == 3)
            {
              Type theType = kvPair.GetValue(nUpperBound).GetType();
              if (theType.IsArray)
              {
                valueString = "";
                Array arSingleKeyValuePair = (Array)kvPair.GetValue(nUpperBound);
                int startInd = arSingleKeyValuePair.GetLowerBound(0);
                int endInd = arSingleKeyValuePair.GetUpperBound(0);
                int length = arSingleKeyValuePair.Length;
                Type t = arSingleKeyValuePair.GetValue(0).GetType();

                if (t.Equals(typeof(Byte)))
                {
                  for (int i = 0; i < length; i++)
                  {
                    valueString += (Byte)arSingleKeyValuePair.GetValue(i);
                    if (i < length - 1)
                    {
                      valueString += ",";
                    }
                  }
                }
                else if (t.Equals(typeof(Int16)))
                {
                  for (int i = 0; i < length; i++)
                  {
                    valueString += (Int16)arSingleKeyValuePair.GetValue(i);
                    if (i < length - 1)
                    {
                      valueString += ",";
                    }
                  }
                }
                else if (t.Equals(typeof(Int32)))
                {
                  for (int i = 0; i < length; i++)
                  {
                    valueString += (Int32)arSingleKeyValuePair.GetValue(i);
                    if (i < length - 1)
                    {
                      valueString += ",";
                    }
                  }
                }
                else
                {
                    valueString = arSingleKeyValuePair.ToString();
                }
              }
              else
              {
                  valueString = kvPair.GetValue(nUpperBound).ToString();
              }
            }
            else
            {
                valueString = "";
            }
          }
        }
        else
        {
            valueString = "";
        }
      }
      catch
      {
          valueString = "";
      }

      return valueString;
    }
  }
}
