using System;
using System.Collections;
using System.Collections.Generic;

using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.BusinessObjects.Inserters
{
	/// <summary>
	/// IInsertSource defines the AddSourceToOrder and RemoveSource methods.
	/// </summary>
	public interface IInsertSource
	{
		object AddSourceToOrder(object order, string sourceFactoryID, System.Collections.IDictionary attributes);
		void RemoveSource(object order, object source);
	} // end interface IInsertSource

	/// <summary>
	/// IInsertUserInput defines the AddUserInputToOrder and AddUserInputRenditionToOrder methods.
	/// </summary>
	public interface IInsertUserInput
	{
		object AddUserInputToOrder(object order, object source, string userInputFactoryID, string originalFileName, string copiedFileName, IDictionary attributes);
		object AddUserInputRenditionToOrder(object order, object userInput, string userInputRenditionFactoryID, object edits, IDictionary attributes);
	} // end interface IInsertUserInput

	/// <summary>
	/// IInsertUserImage defines only the AddUserImageToOrder method.
	/// </summary>
	public interface IInsertUserImage
	{
		object AddUserImageToOrder(object order, object source, string userInputFactoryID, string originalFileName, string copiedFileName,
									int imageWidthInPixels, int imageHeightInPixels, int rotationDegreesCounterclockwise, string inputType,
									string colorSpaceName, string imageSourceTag, string onRampEnhanceMode, IDictionary attributes);
	} // end interface IInsertUserImage
	
	/// <summary>
	/// IInsertUserImage2 defines the AddUserImageToOrder2 method.
	/// </summary>
	public interface IInsertUserImage2 : IInsertUserImage
	{
		object AddUserImageToOrder2(object order, object source, string userInputFactoryID, string originalFileName, string copiedFileName,
									string associatedFileName, string copiedAssociatedFileName,
									int imageWidthInPixels, int imageHeightInPixels, int rotationDegreesCounterclockwise,
									string roiString, string inputType, string colorSpaceName, string imageSourceTag, string onRampEnhanceMode,
									IDictionary attributes);
	} // end interface IInsertUserImage2

	/// <summary>
	/// IInsertUserImage3 defines the AddUserImageToOrder3 method.
	/// </summary>
	public interface IInsertUserImage3 : IInsertUserImage2
	{
		object AddUserImageToOrder3(object order, object source, string userInputFactoryID, string originalFileName, string copiedFileName,
									string associatedFileName, string copiedAssociatedFileName, string embeddedProfileFileName,
									int imageWidthInPixels, int imageHeightInPixels, int rotationDegreesCounterclockwise,
									string roiString, string inputType, string colorSpaceName, string imageSourceTag, string onRampEnhanceMode,
									IDictionary attributes);
	} // end interface IInsertUserImage3

	/// <summary>
	/// IInsertProduct defines the AddProductToOrder and RemoveProduct methods.
	/// </summary>
	public interface IInsertProduct
	{
		object AddProductToOrder(object order, string productIdentifier, string productDestination, int numberOfCopies,
								 IDictionary textAnnotations, IDictionary attributes, string [] backPrintLines);

		void RemoveProduct(object order, object product);
	} // end interface IInsertProduct

	/// <summary>
	/// IInsertProduct2 defines the AddProductToOrder method.
	/// </summary>
	public interface IInsertProduct2 : IInsertProduct
	{
		object AddProductToOrder(object order, string productIdentifier, string productDestination, int numberOfCopies,
								 IDictionary textAnnotations, IDictionary attributes, string [] backPrintLines,
								 ArrayList extFileRefs);
	} // end interface IInsertProduct2

	/// <summary>
	/// IInsertProduct3 defines the AddProductToOrder method.
	/// </summary>
	public interface IInsertProduct3 : IInsertProduct2
	{
		object AddProductToOrder(object order, string productIdentifier, string productDestination, int numberOfCopies,
								 IDictionary textAnnotations, IDictionary attributes, string[] backPrintLines,
								 ArrayList extFileRefs, System.Collections.IDictionary finishingInstructions);
	} // end interface IInsertProduct3

	/// <summary>
	/// IInsertProduct4 defines the AddProductToOrder method.
	/// </summary>
	public interface IInsertProduct4 : IInsertProduct3
	{
		object AddProductToOrder(object order, string productIdentifier, string productDestination, int numberOfCopies,
                                 IDictionary textAnnotations, IDictionary attributes, string[] backPrintLines,
                                 ArrayList extFileRefs, IDictionary finishingInstructions, List<KeyValuePair<string, object>> metadataOnImageItems);
	} // end interface IInsertProduct4

	/// <summary>
	/// IInsertProductInput defines a method for creating a new ProductInput node for an existing product node,
	/// and for creating a new Image node for an existing product node.
	/// </summary>
	public interface IInsertProductInput
	{
		object AddInputNodeToProduct(object order, object product, object input, IDictionary attributes);
        object AddInputNodeToProduct(object order, object product, object input, IDictionary attributes, List<KeyValuePair<string, object>> metadataOnImageItems);
		object AddImageNodeToProduct(object order, object product, Object imageRendition, Object productLevelEdits, String creativeIdentifier, IDictionary attributes);
        object AddImageNodeToProduct(object order, object product, Object imageRendition, Object productLevelEdits, String creativeIdentifier, IDictionary attributes, List<KeyValuePair<string, object>> metadataOnImageItems);
	} // end interface IInsertProductInput

} // end namespace Velneto.RetailPlatform.BusinessObjects.Inserters
