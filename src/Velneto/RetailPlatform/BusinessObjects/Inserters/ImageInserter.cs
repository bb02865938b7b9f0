using System;
using System.Collections;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.BusinessObjects.Inserters
{
	/// <summary>
	/// ImageInserter defines methods for creating frames and their related image objects, both "user input"
	/// and "user input rendition".
	/// </summary>
	public class ImageInserter : BaseInserter, IInsertUserInput, IInsertUserImage3, IInsertUserImage2, IInsertUserImage
	{
		public ImageInserter()
		{
		}

		/// <summary>
		/// Add an image object to a user's frame.  Returns the new user input object.
		/// The source is expected to be a Frame object instantiated from the global DDT.
		/// This method has been deprecated in favor of AddUserImageToOrder3.
		/// </summary>
		/// <param name="order">An Order business object instantiated by the global DDT.  This is only used has a
		/// container in which to put the new user input object.</param>
		/// <param name="source">A Source business object that is contained in the order's source collection.  This
		/// is only used has a container in which to put the new user input object.</param>
		/// <param name="userInputFactoryID">The BO Factory ID of a UserInput object.</param>
		/// <param name="originalFileName">The file name on which this user input is to be based.  The presence of
		/// this file is expected to be verified elsewhere.</param>
		/// <param name="copiedFileName">The name of a copy of the original file.</param>
		/// <param name="attributes">A dictionary of key-value attribute-value pairs that should
		/// be assigned to the new object.  May be null in which case no additional
		/// attributes are assigned.</param>
		/// <returns>The new user input object</returns>
		public object AddUserInputToOrder(object order, object source, string userInputFactoryID, string originalFileName,
			string copiedFileName, IDictionary attributes)
		{
			return AddUserImageToOrder(order, source, userInputFactoryID, originalFileName, copiedFileName,
										0, 0, -1, null, null, null, null, attributes);

		} // end AddUserInputToOrder

		/// <summary>
		/// Add an image object to a user's frame.  Returns the new user input object.
		/// The source is expected to be a Frame object instantiated from the global DDT.
		/// This method has been deprecated in favor of AddUserImageToOrder3.
		/// No associated files and no region of interest are assigned.
		/// </summary>
		/// <returns>The new user input object</returns>
		public object AddUserImageToOrder(object order, object source, string userInputFactoryID, string originalFileName,
			string copiedFileName, int imageWidthInPixels, int imageHeightInPixels, int rotationDegreesCounterclockwise,
			string inputType, string colorSpaceName, string imageSourceTag, string onRampEnhanceMode, IDictionary attributes)
		{
			return AddUserImageToOrder2(order, source, userInputFactoryID, originalFileName, copiedFileName, null, null,
				imageWidthInPixels, imageHeightInPixels, rotationDegreesCounterclockwise, null,
				inputType, colorSpaceName, imageSourceTag, onRampEnhanceMode, attributes);
		} // end AddUserImageToOrder

		/// <summary>
		/// Add an image object to a user's frame.  Returns the new user input object.
		/// The source is expected to be a Frame object instantiated from the global DDT.
		/// This method has been deprecated in favor of AddUserImageToOrder3.
		/// </summary>
		/// <param name="order">An Order business object instantiated by the global DDT.  This is only used has a
		/// container in which to put the new user input object.</param>
		/// <param name="source">A Source business object that is contained in the order's source collection.  This
		/// is only used has a container in which to put the new user input object.</param>
		/// <param name="userInputFactoryID">The BO Factory ID of a UserInput object.</param>
		/// <param name="originalFileName">The file name on which this user input is to be based.  The presence of
		/// this file is expected to be verified elsewhere.</param>
		/// <param name="copiedFileName">The name of a copy of the original file.</param>
		/// <param name="associatedFileName">The file name on which this user input is to be based.  The presence of
		/// this file is expected to be verified elsewhere.  May be a zero-length string or null if there are no associated files.</param>
		/// <param name="copiedAssociatedFileName">The name of a copy of the associated file, if any.  May be a zero-length string or null if there are no associated files.</param>
		/// <param name="imageWidthInPixels">The width of the image in pixels.  Not all image types need
		/// have or will want this, so a zero can be passed meaning "ignore/don't use this parameter".</param>
		/// <param name="imageHeightInPixels">The height of the image in pixels.  Not all image types need
		/// have or will want this, so a zero can be passed meaning "ignore/don't use this parameter".</param>
		/// <param name="roiString">A string giving the "overall desired region of interest" for the frame,
		/// which is then used to generate rotation and cropping in a later step.  May be null in
		/// which case it is not set.</param>
		/// <param name="inputType">The image inputType to be assigned to the image.</param>
		/// <param name="colorSpaceName">The input image colorspaceName to be assigned to the image.</param>
		/// <param name="imageSourceTag">The image imageSourceTag to be assigned to the image.</param>
		/// <param name="onRampEnhanceMode">The onRampEnhanceMode to be assigned to the image.</param>
		/// <param name="attributes">A dictionary of key-value attribute-value pairs that should
		/// be assigned to the new object, or to it's related image object.  May be null
		/// in which case no additional attributes are assigned.</param>
		/// <returns>The new user input object</returns>
		public object AddUserImageToOrder2(object order, object source, string userInputFactoryID,
				string originalFileName, string copiedFileName, string associatedFileName, string copiedAssociatedFileName,
				int imageWidthInPixels, int imageHeightInPixels, int rotationDegreesCounterclockwise, string roiString,
				string inputType, string colorSpaceName, string imageSourceTag, string onRampEnhanceMode,
				IDictionary attributes)
		{
			return AddUserImageToOrder3(order, source, userInputFactoryID, originalFileName, copiedFileName, associatedFileName, 
				copiedAssociatedFileName, null, imageWidthInPixels, imageHeightInPixels, rotationDegreesCounterclockwise, roiString,
				inputType, colorSpaceName, imageSourceTag, onRampEnhanceMode, attributes);
		} // end AddUserImageToOrder2

		/// <summary>
		/// Add an image object to a user's frame.  Returns the new user input object.
		/// The source is expected to be a Frame object instantiated from the global DDT.
		/// </summary>
		/// <param name="order">An Order business object instantiated by the global DDT.  This is only used has a
		/// container in which to put the new user input object.</param>
		/// <param name="source">A Source business object that is contained in the order's source collection.  This
		/// is only used has a container in which to put the new user input object.</param>
		/// <param name="userInputFactoryID">The BO Factory ID of a UserInput object.</param>
		/// <param name="originalFileName">The file name on which this user input is to be based.  The presence of
		/// this file is expected to be verified elsewhere.</param>
		/// <param name="copiedFileName">The name of a copy of the original file.</param>
		/// <param name="associatedFileName">The file name on which this user input is to be based.  The presence of
		/// this file is expected to be verified elsewhere.  May be a zero-length string or null if there are no associated files.</param>
		/// <param name="copiedAssociatedFileName">The name of a copy of the associated file, if any.  May be a zero-length string or null if there are no associated files.</param>
		/// <param name="embeddedProfileFileName">The name of the profile that has been extracted from the original image but saved or as an asexternally saved profile file
		/// .  May be a zero-length string or null if there are no associated files.</param>
		/// <param name="imageWidthInPixels">The width of the image in pixels.  Not all image types need
		/// have or will want this, so a zero can be passed meaning "ignore/don't use this parameter".</param>
		/// <param name="imageHeightInPixels">The height of the image in pixels.  Not all image types need
		/// have or will want this, so a zero can be passed meaning "ignore/don't use this parameter".</param>
		/// <param name="roiString">A string giving the "overall desired region of interest" for the frame,
		/// which is then used to generate rotation and cropping in a later step.  May be null in
		/// which case it is not set.</param>
		/// <param name="inputType">The image inputType to be assigned to the image.</param>
		/// <param name="colorSpaceName">The input image colorspaceName to be assigned to the image.</param>
		/// <param name="imageSourceTag">The image imageSourceTag to be assigned to the image.</param>
		/// <param name="onRampEnhanceMode">The onRampEnhanceMode to be assigned to the image.</param>
		/// <param name="attributes">A dictionary of key-value attribute-value pairs that should
		/// be assigned to the new object, or to it's related image object.  May be null
		/// in which case no additional attributes are assigned.</param>
		/// <returns>The new user input object</returns>
		public object AddUserImageToOrder3(object order, object source, string userInputFactoryID,
			string originalFileName, string copiedFileName, string associatedFileName, string copiedAssociatedFileName, string embeddedProfileFileName,
			int imageWidthInPixels, int imageHeightInPixels, int rotationDegreesCounterclockwise, string roiString,
			string inputType, string colorSpaceName, string imageSourceTag, string onRampEnhanceMode,
			IDictionary attributes)
		{
			IRow		srcObj = source as IRow;
			if (srcObj == null)
				throw new Exception("Source object passed to ImageInserter.AddUserImageToOrder2 is not an IRow");

			if (userInputFactoryID == null || userInputFactoryID.Length == 0)
				throw new Exception("User input factory ID passed to ImageInserter.AddUserImageToOrder2 is null or empty");

			IRowCollection		frameCollection = (IRowCollection) srcObj.GetChild("FrameCollection");
			IRow				frameObj = frameCollection.AddRow(userInputFactoryID);
			IRow				imageObj = CreateImageObject(frameCollection, frameObj);
			
			SetFrameOrImageAttribute(frameCollection, frameObj, frameObj, "OriginalFile", originalFileName);
			SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "ImageFile", copiedFileName);

			if (!String.IsNullOrEmpty(associatedFileName))
				SetFrameOrImageAttribute(frameCollection, frameObj, frameObj, "associatedfile", associatedFileName);
			if (!String.IsNullOrEmpty(copiedAssociatedFileName))
				SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "associatedfile", copiedAssociatedFileName);
			if (!String.IsNullOrEmpty(embeddedProfileFileName))
				SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "embeddedprofilefile", embeddedProfileFileName);

			SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "wipcolorspace", 0);
			SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "InputType", inputType);
			SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "ColorSpaceName", colorSpaceName);
			SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "ImageSourceTag", imageSourceTag);
			SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "OnRampEnhanceMode", onRampEnhanceMode);

			if (imageWidthInPixels > 0)
				SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "width", (double)imageWidthInPixels);
			if (imageHeightInPixels > 0)
				SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "height", (double)imageHeightInPixels);

			if (rotationDegreesCounterclockwise >= 0)
				SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "CCRotation", rotationDegreesCounterclockwise);

			SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, "Roi", roiString);

			SetFrameAndImageAttributes(frameCollection, frameObj, imageObj, attributes);

			return frameObj;
		} // end AddUserImageToOrder3
		public object AddUserInputRenditionToOrder(object order, object userInput, string userInputRenditionFactoryID, object edits, IDictionary attributes)
		{
			IRow		userInputObj = userInput as IRow;
			if (userInputObj == null)
				throw new Exception("User input object passed to ImageInserter.AddUserInputRenditionToOrder is not an IRow");

			if (userInputRenditionFactoryID == null || userInputRenditionFactoryID.Length == 0)
				userInputRenditionFactoryID = "ImageRendition";

			IRowCollection		userInputRenditionCollection = (IRowCollection) userInputObj.GetChild("ImageRenditionCollection");
			IRow				userInputRenditionObj = userInputRenditionCollection.AddRow(userInputRenditionFactoryID);

				SetAttribute(userInputRenditionCollection, userInputRenditionObj, "imageChain", edits, "ImageInserter.AddUserInputRenditionToOrder");
				SetAttributes(userInputRenditionCollection, userInputRenditionObj, attributes, "ImageInserter.AddUserInputRenditionToOrder");

				return userInputRenditionObj;
		} // end AddUserInputRenditionToOrder

		private IRow CreateImageObject(IRowCollection frameCollection, IRow frame)
		{
			IRowCollection		imageCollection = null;
			IRow				image = null;

			try
			{
				imageCollection = (IRowCollection) frame.GetChild("ImageCollection");
				image = imageCollection.AddRow("Image");
			}
			catch
			{
				try			  { frameCollection.DeleteRow(frame); }
				catch		  { }
				throw;
			}

			return image;

		} // end CreateImageObject

		private void SetFrameOrImageAttribute(IRowCollection frameCollection, IRow frame, IRow frameOrImage, string valueName, object valueValue)
		{
			if (valueValue == null)
				return;
			bool isFrame = Object.ReferenceEquals(frame, frameOrImage);
			try { frameOrImage[valueName] = valueValue; }
			catch(Exception ex)
			{
				try			  { frameCollection.DeleteRow(frame); }
				catch		  { }
				if (isFrame)
					throw new Exception("Exception caught while setting attribute \"" + valueName +
									"\" on frame or frame-like object created in ImageInserter.AddUserInputToOrder: " + ex.ToString());
				else
					throw new Exception("Exception caught while setting attribute \"" + valueName +
									"\" on image object created in ImageInserter.AddUserInputToOrder: " + ex.ToString());
			}

		} // end SetFrameOrImageAttribute

		private void SetFrameAndImageAttributes(IRowCollection frameCollection, IRow frameObj, IRow imageObj, IDictionary attributes)
		{
			string imageDotStr = "Image.";
			int imageDotLen = imageDotStr.Length;

			bool rolledBack  = true;
			try
			{
				if (attributes == null)
					return;
				string nameStr;
				bool isForImage;
				foreach(DictionaryEntry entry in attributes)
				{
					nameStr = entry.Key as string;
					if (nameStr == null || nameStr.Length == 0)
						throw new Exception("while in ImageInserter.AddUserInputToOrder, an entry in the attribute collection contained a key that was null, not a string, or empty");
					isForImage = (nameStr.IndexOf(imageDotStr) == 0);
					if (isForImage &&  nameStr.Length == imageDotLen)
						throw new Exception("while in ImageInserter.AddUserInputToOrder, an entry in the attribute collection contained a key whose value was \"Image.\" with nothing after the dot");

					rolledBack  = false;
					if (isForImage) // if it starts with "Image.", assign the attribute on the nested image object rather than the outer frame
						SetFrameOrImageAttribute(frameCollection, frameObj, imageObj, nameStr.Substring(imageDotLen), entry.Value);
					else
						SetFrameOrImageAttribute(frameCollection, frameObj, frameObj, nameStr, entry.Value);
					rolledBack  = true;
				}
			}
			catch
			{
				try
				{
					if (rolledBack)
						frameCollection.DeleteRow(frameObj);
				}
				catch
				{
				}
				throw;
			}

		} // end SetFrameAndImageAttributes
	} // end class ImageInserter
} // end namespace Velneto.RetailPlatform.BusinessObjects.Inserters
