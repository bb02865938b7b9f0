using System;
namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// This enum is used to represent the set of input sources that we are
	/// interested in. These are 'distrinct' and hence treated as 'bit-mask'
	/// values.
	/// </summary>
	[Flags()]
	public enum InputSourceFilter {
		None			= 0x00,
		Audio			= 0x01,
		Video			= 0x02,
        Image           = 0x04,
        Generic         = 0x08,
        Zaldano        = 0x10,
        All             = 0x1F,
        DocumentSource  = 0x20,
        NoSource = None, ImageSource = Image, AudioSource = Audio, VideoSource = Video,
        GenericSource = Generic, GenericFileSource = Generic, UnknownSource = Zaldano, GenericRecipe = Zaldano,
        ImageOnly = Image, VideoOnly = Video, IPRorFileVideo = Video,
        InputSourceFilterNone = None, InputSourceFilterStillSources = Image, InputSourceFilterVideoSources = Video,
        // the CD/DVD/USB output screens' spellings (203); the device sources (cameras, USB, scanners) give pictures
        AllInputs = All, AllFiles = All, Images = Image, Movies = Video, Supplemental = Generic, AUV = All,
        Cameras = Image, USB = Image, Scanners = Image,
        ImageCollection = Image, VideoCollection = Video, AudioCollection = Audio   // 203 FormMakeArchiveDVDTypeController
        , InputSourcesFiltered = Image   // 068 FormRuckZuckCoverPageCompositionController: the pictures a photo book cover takes
        , Videos = Video   // 068 FormAutoCollageCompositionController
        , IMAGE = Image, InputFiles = Image   // 068 FormArrangeRuckZuckPhotobookController, FormPhotoBookCompositionController: the pictures a photo book takes
        , FileSources = Image   // 011 CreateAtHomeProgressController: the page pictures of a create-at-home project
        , CreateAtHome = Zaldano   // 093 ControllerCheckForCAHImages: the create-at-home project files (Zaldano files, RalteVan)
	}
}
