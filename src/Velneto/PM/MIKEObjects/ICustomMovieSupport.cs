namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// interface ICustomMovieSupport
    /// Defines methods use to support a custom movie. 
    /// </summary>
    public interface ICustomMovieSupport
    {
        /// <summary>
        /// event to create subsample movie inputs
        /// </summary>
        event CreateSubsampledMovieInputsEventHandler OnCreateSubsampledMovieInputsEvent;
        /// <summary>
        /// Holds whether or not to include movie on DVD
        /// </summary>
        bool IncludeMovieOnDVD { get; set; }
        /// <summary>
        /// Holds the movie music track name
        /// </summary>
        string MovieMusicTrack { get; set; }
        /// <summary>
        /// Holds the name of the movie (name of directory containing movie)
        /// </summary>
        string TheMovie { get; set; }
        /// <summary>
        /// Holds max allowed inputs for a movie
        /// </summary>
        int MaxInputsAllowedInMovie { get; set; }
        /// <summary>
        /// Holds current number of movie inputs
        /// </summary>
        int CurrentNumberOfMovieInputs { get;}
        /// <summary>
        /// Holds an array of movie inputs
        /// </summary>
        /// <returns></returns>
        IProductItem[] MovieInputs();
        /// <summary>
        /// Determines if the specified movie input can be added to the movie input list.
        /// </summary>
        /// <param name="newMovieInput">the specified movie input</param>
        /// <returns>True, can add. False, cannot add</returns>
        bool CanMovieInputBeAdded(IProductItem newMovieInput);
        /// <summary>
        /// Adds the specified movie input to the movie input list.
        /// </summary>
        /// <param name="movieInputToAdd">the movie input to add</param>
        void AddMovieInput(IProductItem movieInputToAdd);
        /// <summary>
        /// Remove the specified movie input from the movie input list.
        /// </summary>
        /// <param name="movieInputToRemove">the movie input to remove</param>
        void RemoveMovieInput(IProductItem movieInputToRemove);
        /// <summary>
        /// Move a movie input from one position to another in the movie input list.
        /// </summary>
        /// <param name="existingInputIndex">the existing index of the movie input</param>
        /// <param name="newInputIndex">the desired/new index for the movie input</param>
        void MoveMovieInput(int existingInputIndex, int newInputIndex);
        /// <summary>
        /// Holds the longest dimension for subsampled image in pixels
        /// </summary>
        int LongestDimensionForSubsampledImageInPixels { get; set;}
        /// <summary>
        /// Holds the minimum value for the longest dimension for subsampled image in pixels
        /// </summary>
        int MinLongestDimensionForSubsampledImageInPixels { get; set;}
        /// <summary>
        /// Indicates to the ICustomMovieSupport object to fire events for each movie input  
        /// so that it can be determined how many inputs remain to be processed.
        /// </summary>
        void InitiateBackgroundSubsampling();
        /// <summary>
        /// Suspend background subsampling.
        /// </summary>
        void SuspendBackgroundSubsampling();
        /// <summary>
        /// Holds the number of movie inputs remaining to be subsampled.
        /// </summary>
        int MovieInputsRemainingToBeSubsampled { get; }
        /// <summary>
        /// Causes subsampled movie inputs to be created synchronously.
        /// </summary>
        void CreateSubsampledMovieInputs();
        /// <summary>
        /// Gets the subsampled movie inputs
        /// </summary>
        /// <returns>custom object with info for subsampled image</returns>
        SubsampledMovieInputFileInfo[] GetSubsampledMovieInputs();
        /// <summary>
        /// Holds the name of the theme (name of directory containing theme)
        /// </summary>
        string TheMovieThemeName { get; set; }
        /// <summary>
        /// Holds the whether or not to have pan zoom effect enabled.
        /// </summary>
        bool EnablePanZoomEffect { get; set; }

        #region movie title

        /// <summary>
        /// Add movie title
        /// </summary>
        void AddMovieTitle(string strMovieTitle);
        /// <summary>
        /// Retrieves movie titles
        /// </summary>
        /// <returns></returns>
        string[] MovieTitles();
        /// <summary>
        /// Remove all movie titles
        /// </summary>
        void RemoveAllMovieTitles();
        #endregion
    }
}
