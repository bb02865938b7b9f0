/*
 * Declares the enums, notification delegates and one interface shared by the install-borders
 * views, including sort-field enums whose alias members reuse the existing numeric values.
 */
namespace Velneto.PM.Views.InstallBorders
{
       /// <summary>
       /// Aliases share values, so SortContentName equals SortName (0); ToString or Enum.GetName on
       /// a shared value may return either name.
       /// </summary>
       public enum ContentSortFields
	{
		SortName = 0,
		SortCategory = 1,
		SortApplication = 2,
		SortLanguage = 3,
		SortCollection = 4,
		SortProductSize = 5,
		// the XL manage borders screen's spellings (190 FormManageBordersXL)
		SortContentName = SortName, SortContentCategory = SortCategory, SortContentApplication = SortApplication,
		SortContentLanguage = SortLanguage, SortContentCollection = SortCollection, SortContentProductSize = SortProductSize
	}
	/// <summary>
	/// Since ID and SortId are both 2, one switch cannot list both as case labels.
	/// </summary>
	public enum MyGreetingsContentSortFields
	{
		SortName = 0,
		SortLanguage = 1,
		SortId = 2,
		SortClass = 3,
		SortDesigner = 4,
		SortVendor = 5,
		// the my greetings screens' spellings (078 FormManageMyGreetingsController)
		Name = SortName, Language = SortLanguage, ID = SortId, Class = SortClass, Designer = SortDesigner, Vendor = SortVendor
	}
    public delegate void MyGreetingsContentDeleteHandler();

    public delegate void MyGreetingsContentReadyHandler();
    public delegate void MyGreetingsGroupReadyHandler();
    public delegate void MyGreetingsImageReadyHandler();
    public delegate void InstallMultiHeadBordersMessageReadyHandler();
    public delegate void BorderFilesEventHandler(object sender, BorderFilesEventArgs args);
    /// <summary>
    /// Subscribers receive border-file updates through BorderFilesEventHandler's sender and args.
    /// </summary>
    public interface IBorderProgress
    {
        event BorderFilesEventHandler OnBorderFilesEvent;
    }
    /// <summary>
    /// NONE equals None (0), the default value of an unset field.
    /// </summary>
    public enum eShowChoices { None, ExitOnly, ContinueOnly, Both, RetryExit, All, NONE = None };
}
