using System;
using System.Collections;
using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.RetailPlatform.BusinessObjects.Inserters
{
	/// <summary>
	/// SourceInserter is responsible for inserting a new source business object into an order
	/// business object.
	/// </summary>
	public class SourceInserter : BaseInserter, IInsertSource
	{
		public SourceInserter()
		{
		}

		/// <summary>
		/// Add a source object to an order business object.  Returns the new source business object.
		/// The order is expected to be an Order object instantiated from the global DDT.
		/// </summary>
		/// <param name="order">An Order business object instantiated by the global DDT.</param>
		/// <param name="sourceFactoryID">The BO Factory ID of a Source object.</param>
		/// <param name="attributes">A dictionary of key-value attribute-value pairs that should
		/// be assigned to the new object.  May be null in which case no additional
		/// attributes are assigned.</param>
		/// <returns>The new Source object</returns>
		public object AddSourceToOrder(object order, string sourceFactoryID, IDictionary attributes)
		{
			IRow		orderObj = order as IRow;
			if (orderObj == null)
				throw new Exception("Order object passed to SourceInserter.AddSourceToOrder is not an IRow");

			if (sourceFactoryID == null || sourceFactoryID.Length == 0)
				throw new Exception("Source factory ID passed to SourceInserter.AddSourceToOrder is null or empty");

			IRowCollection		sourceCollection = (IRowCollection) orderObj.GetChild("SourceCollection");
			IRow				sourceObj = sourceCollection.AddRow(sourceFactoryID);

				SetAttribute(sourceCollection, sourceObj, "CaptureComplete", true, "SourceInserter.AddSourceToOrder");
				SetAttributes(sourceCollection, sourceObj, attributes, "SourceInserter.AddSourceToOrder");

				return sourceObj;
		} // end AddSourceToOrder

		/// <summary>
		/// Removes a source object from an order business object.  This method does not remove
		/// source-related user input or user input renditions from the order's user input or rendition
		/// collections (they could be related to other source objects).  They will need to be removed
		/// at a later time after you determine that they are not related to any other source objects,
		/// likely with the assistance of your DDT.
		/// </summary>
		/// <param name="order">An Order business object instantiated by the global DDT.</param>
		/// <param name="source">A Source business object that is contained in the order's source collection.</param>
		public void RemoveSource(object order, object source)
		{
			IRow		orderObj = order as IRow;
			if (orderObj == null)
				throw new Exception("Order object passed to SourceInserter.RemoveSource is not an IRow");

			IRow		sourceObj = source as IRow;
			if (sourceObj == null)
				throw new Exception("Source object passed to SourceInserter.RemoveSource is not an IRow");

			IRowCollection	sourceCollection = (IRowCollection) orderObj.GetChild("SourceCollection");
			sourceCollection.DeleteRow(sourceObj);
		} // end RemoveSource
	} // end class SourceInserter

	/// <summary>
	/// GenericInputInserter is responsible for inserting a new user input business object into a source
	/// business object.  The new object is expected to be a "generic" input as opposed to an input that
	/// contains image information.  This does NOT mean any file-based inputs as in AddUserInputToOrder
	/// and AddUserInputRenditionToOrder.  "generic input" means anything other than an image; it's contrasted
	/// with "image inputs".  GenericInputInserter could likely be used for video or audio file-based
	/// inputs if not for the type of processing that is performed on them after insertion.
	/// </summary>
	public class GenericInputInserter : BaseInserter, IInsertUserInput
	{
		public GenericInputInserter()
		{
		}

		/// <summary>
		/// Add a generic-type user input object to a source object.  Returns the new user input object.
		/// The source is expected to be a Source object instantiated from the global DDT.
		/// If the userInputFactoryID is something other than "FileInput" or "FileInputRendition", you're
		/// obviously doing something extraordinary----you'll have to create an AddUserInputRenditionToOrder()
		/// counterpart to this routine yourself...GenericInputInserter has no method for that case.  GenericInputInserter
		/// does not instantiate or set up for later instantiation any renditions from scratch, as the
		/// new user input object is assumed to be using based on a file created elsewhere (which can
		/// and does occur in some scenarios).  user input renditions come about exclusively via DLX anyway.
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
		public object AddUserInputToOrder(object order, object source, string userInputFactoryID, string originalFileName, string copiedFileName, IDictionary attributes)
		{
			IRow		srcObj = source as IRow;
			if (srcObj == null)
				throw new Exception("Source passed to GenericInputInserter.AddUserInputToOrder is not an IRow");

			if (userInputFactoryID == null || userInputFactoryID.Length == 0)
				throw new Exception("User input factory ID passed to GenericInputInserter.AddUserInputToOrder is null or empty");

			IRowCollection		userInputCollection = (IRowCollection) srcObj.GetChild(userInputFactoryID + "Collection");
			IRow				userInputObj = userInputCollection.AddRow(userInputFactoryID);

				SetAttribute(userInputCollection, userInputObj, "originalFileName", originalFileName, "GenericInputInserter.AddUserInputToOrder");
				SetAttribute(userInputCollection, userInputObj, "fileName", copiedFileName, "GenericInputInserter.AddUserInputToOrder");
				SetAttributes(userInputCollection, userInputObj, attributes, "GenericInputInserter.AddUserInputToOrder");

				return userInputObj;
		} // end AddUserInputToOrder

		public object AddUserInputRenditionToOrder(object order, object userInput, string userInputRenditionFactoryID, object edits, IDictionary attributes)
		{
			throw new System.NotImplementedException("GenericInputInserter.AddUserInputRenditionToOrder NOT IMPLEMENTED");
		} // end AddUserInputRenditionToOrder
	} // end class GenericInputInserter
} // end namespace Velneto.RetailPlatform.BusinessObjects.Inserters
