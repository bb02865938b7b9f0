/*
 * Drives a slide show from one XML file. Setting XmlFileName loads the document, CurrentSlideShow
 * selects a show, and CurrentSlide selects a slide within that show and caches its image, text and
 * hotspot lists. The per-slide getters read attributes of that slide node and fall back to
 * defaults when an attribute is absent. Images, texts, fonts, alignments and sounds are looked up
 * by name in shared tables elsewhere in the document; text and sound lookups are keyed by the
 * current language. The caller chains slides by feeding CurrentSlideNextSlide back into
 * CurrentSlide.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	[CLSCompliant(false)]
	public class SlideShowControllerSample : ISlideShowController2, ISlideShowController
	{
		/// <summary>
		/// Path of the loaded XML file; relative image and audio filenames are resolved against its
		/// directory.
		/// </summary>
		protected string _slideShowXmlFile;
		protected XmlDocument _slideShowXmlDocument;
		/// <summary>
		/// Selected SlideShow element; every later lookup needs it non-null, so CurrentSlideShow
		/// must be set before CurrentSlide or any helper lookup.
		/// </summary>
		protected XmlNode _currentShowNode;
		protected XmlNode _currentSlideNode;

		protected string _currentSlideName;
		protected string _currentShowName;
	
		/// <summary>
		/// These three are filled together each time CurrentSlide is set, so every index-based
		/// getter works against the same slide until the next slide change.
		/// </summary>
		protected XmlNodeList _currentSlideImageNodes;
		protected XmlNodeList _currentSlideTextNodes;
		protected string[] _currentSlideHotSpots;

		/// <summary>
		/// Used as the Name of the Language element in text and audio lookups and passed to
		/// SupplyText handlers.
		/// </summary>
		protected string _language = "English - US";


		public SlideShowControllerSample()
		{

		}

		public event ClientTextNeeded SupplyText;

		#region ISlideShowController Members

		// CurrentSlideShow 
		//	find the specified ShowName node
		//	put the node in _currentShowNode
		public virtual string CurrentSlideShow{
			set{
				_currentShowName = value;

				// The leading "//" searches the whole document, and with duplicate show names only
				// the first match is kept.
				XmlNodeList nodeList = _slideShowXmlDocument.SelectNodes("//SlideShows/SlideShow[@Name='"+value+"']");
				if( nodeList.Count > 0 ){
					_currentShowNode = nodeList[0];
				}
				else{
					throw new Exception( "XmlSlideShowController: Invalid value set on CurrentSlideShow");
				}
			}
		}


		public virtual string CurrentSlideShowFirstSlide{
			get{
				if( _currentShowNode == null ){
					throw new Exception("XmlSlideShowController: CurrentSlideShowFirstSlide.get referenced without assigning CurrentSlideShow" );
				}
				// The check below rejects an empty FirstSlide value.
				string firstSlide = _currentShowNode.Attributes["FirstSlide"].Value;
				if( firstSlide == null || firstSlide.Length == 0 ){
					throw new Exception("XmlSlideShowController: CurrentSlideShowFirstSlide.get could not determine first slide");
				}
				return firstSlide;
			}
		}

		public virtual string CurrentSlide{
			set{
				if( _currentShowNode == null ){
					throw new Exception("XmlSlideShowController: CurrentSlide.set called without assigning CurrentSlideShow" );
				}
				_currentSlideName = value;

				// A relative path, so only Slide elements that are direct children of the selected
				// show can match; the first duplicate wins.
				XmlNodeList nodeList = _currentShowNode.SelectNodes("Slide[@Name='"+value+"']");
				if( nodeList.Count > 0 ){
					_currentSlideNode = nodeList[0];
				}
				else{
					throw new Exception( "XmlSlideShowController: Invalid value -- CurrentSlide.set: " + value);
				}
		
							
				// Relative to the slide node, so only its own Images/Image and Text/Message
				// children are listed.
				_currentSlideImageNodes = _currentSlideNode.SelectNodes("Images/Image");
				_currentSlideTextNodes = _currentSlideNode.SelectNodes("Text/Message");
				// Must run after _currentSlideNode is assigned, since GetHotSpots reads that node.
				_currentSlideHotSpots = GetHotSpots();
			}

		}

		public virtual string CurrentSlideTransition{
			get{
				string transition = "cut";
				// All per-slide attribute getters read _currentSlideNode directly and so require
				// CurrentSlide to have been set.
				XmlAttribute transitionAttribute = _currentSlideNode.Attributes["Transition"];
				if( transitionAttribute != null ){
					transition = transitionAttribute.Value;
				}
				return transition;
			}
		}

		public virtual float CurrentSlideFadeIncrement{
			get{
				// Used when the FadeIncrement attribute is absent; a present value is parsed with
				// Single.Parse and throws if it is not a number.
				float fadeNumber = .3F;
				XmlAttribute fadeIncrementAttribute = _currentSlideNode.Attributes["FadeIncrement"];
				if(  fadeIncrementAttribute != null ){
					fadeNumber = Single.Parse(fadeIncrementAttribute.Value);
				}
				return fadeNumber;
			}
		}

		public virtual bool CurrentSlideIsCachePoint{
			get{

				bool isCachePoint = false;
				XmlAttribute isCachePointAttribute = _currentSlideNode.Attributes["IsCachePoint"];
				if( isCachePointAttribute != null ){
					isCachePoint = Boolean.Parse(isCachePointAttribute.Value);
				}
				return isCachePoint;
			}
		}

		public virtual bool CurrentSlideFromCachePoint{
			get{
				bool fromCachePoint = false;
				XmlAttribute fromCachePointAttribute = _currentSlideNode.Attributes["FromCachePoint"];
				if( fromCachePointAttribute != null ){
					fromCachePoint = Boolean.Parse(fromCachePointAttribute.Value);
				}
				return fromCachePoint;
			}
		}




		public virtual int CurrentSlideDuration{
			get{
				// Default when no Duration attribute exists, e.g. a slide with Duration="5000"
				// returns 5000.
				int durationNumber = 3000;
				XmlAttribute durationAttribute = _currentSlideNode.Attributes["Duration"];
				if(  durationAttribute != null ){
					durationNumber = Int32.Parse(durationAttribute.Value);
				}
				return durationNumber;
			}
		}

		public virtual string CurrentSlideNextSlide{
			get{
				// The returned name is meant to be assigned to CurrentSlide to advance the show.
				string nextSlide = _currentSlideNode.Attributes["NextSlide"].Value;
				if( nextSlide == null || nextSlide.Length == 0 ){
					throw new Exception("XmlSlideShowController: CurrentSlideNextSlide.get found no next slide (slide=" + _currentSlideName + ")");
				}
				return nextSlide;
			}
		}

		public virtual int CurrentSlideNumberOfImages{
			get{
				if( _currentSlideImageNodes == null ){
					return 0;
				}
				return _currentSlideImageNodes.Count;
			}
		}

		public virtual System.Drawing.Image GetCurrentSlideImage(int index){
			// Valid indexes are 0 to Count-1; anything else, or no slide selected, yields null
			// instead of throwing.
			if( _currentSlideImageNodes == null || index < 0 || index > _currentSlideImageNodes.Count - 1 ){
				return null;
			}

			XmlNode xmlNode = _currentSlideImageNodes[index];
			// The slide's Name refers to an entry in the shared image table, not to a file
			// directly.
			return GetImage(xmlNode.Attributes["Name"].Value);

		}
		
		/// <summary>
		/// Each GetCurrentSlideImage call creates a new Image from disk, so the caller hands it
		/// back here to release the file and its memory.
		/// </summary>
		public virtual void DoneWithSlideImage(System.Drawing.Image img){
			if( img != null )
				img.Dispose();

		}

		/// <summary>
		/// GetCurrentSlideTextFont creates a new Font on every call, including the fallback paths,
		/// so callers return it here for disposal.
		/// </summary>
		public virtual void DoneWithTextFont(System.Drawing.Font font){
			if( font != null )
				font.Dispose();
		}


		public virtual System.Drawing.RectangleF GetCurrentSlideImageRect(int index){

			if( _currentSlideImageNodes == null || index < 0 || index > _currentSlideImageNodes.Count - 1 ){
				return System.Drawing.RectangleF.FromLTRB(0,0,0,0);
			}


			XmlNode xmlNode = _currentSlideImageNodes[index];
			if( xmlNode.Attributes["Rectangle"] == null ){
				// Default rect is fullscreen for the image
				return System.Drawing.RectangleF.FromLTRB(0,0,1,1);
			}

			// Comma-separated left, top, right, bottom; for example "0.25,0,0.75,1" gives X 0.25
			// and Width 0.5. Fewer than four parts throws.
			string locationString = xmlNode.Attributes["Rectangle"].Value;
			string [] coordString = locationString.Split(new char[] {','});

			System.Drawing.RectangleF rect = System.Drawing.RectangleF.FromLTRB( Single.Parse(coordString[0]),
				Single.Parse(coordString[1]),
				Single.Parse(coordString[2]),
				Single.Parse(coordString[3]));

			return rect;
		}




		public virtual System.Drawing.RectangleF GetCurrentSlideImageSourceRect(int index){

			if( _currentSlideImageNodes == null || index < 0 || index > _currentSlideImageNodes.Count - 1 ){
				return System.Drawing.RectangleF.FromLTRB(0,0,0,0);
			}


			XmlNode xmlNode = _currentSlideImageNodes[index];
			// The source rectangle is read from its own attribute, independent of Rectangle.
			if( xmlNode.Attributes["SourceRectangle"] == null ){
				// Default rect is fullscreen for the image
				return System.Drawing.RectangleF.FromLTRB(0,0,1,1);
			}

			string locationString = xmlNode.Attributes["SourceRectangle"].Value;
			string [] coordString = locationString.Split(new char[] {','});

			System.Drawing.RectangleF sourceRect = System.Drawing.RectangleF.FromLTRB( Single.Parse(coordString[0]),
																						Single.Parse(coordString[1]),
																						Single.Parse(coordString[2]),
																						Single.Parse(coordString[3]));

			return sourceRect;
		}



		public virtual int CurrentSlideNumberOfTexts{
			get{
				if( _currentSlideTextNodes == null ){
					return 0;
				}
				return _currentSlideTextNodes.Count;
			}
		}

		public virtual string GetCurrentSlideText(int index){
			if( _currentSlideTextNodes == null || index < 0 || index > _currentSlideTextNodes.Count - 1 ){
				return "";
			}


			XmlNode xmlNode = _currentSlideTextNodes[index];
			string messageName = xmlNode.Attributes["Name"].Value;

			// Client text is used only when a handler is attached and ClientSuppliesText parses as
			// true; otherwise the text comes from the language table.
			if (SupplyText!=null && xmlNode.Attributes["ClientSuppliesText"]!=null 
				 && Boolean.Parse(xmlNode.Attributes["ClientSuppliesText"].Value)==true)
			{
				// Starts empty, so a handler that leaves the ref argument unassigned yields "".
				String ClientText="";
				SupplyText(_currentShowName, _currentSlideName, messageName, _language, ref ClientText);
				return ClientText;
			}

			return GetText(messageName);


		}


		public virtual System.Drawing.RectangleF GetCurrentSlideTextRect(int index){

			if( _currentSlideTextNodes == null || index < 0 || index > _currentSlideTextNodes.Count - 1 ){
				return System.Drawing.RectangleF.FromLTRB(0,0,0,0);
			}

			XmlNode xmlNode = _currentSlideTextNodes[index];

			// Unlike images, a text without Rectangle gets an empty rectangle rather than the full
			// area.
			if( xmlNode.Attributes["Rectangle"] == null ){
				// Default rect is all 0 (no rect) 
				return System.Drawing.RectangleF.FromLTRB(0,0,0,0);
			}

			string locationString = xmlNode.Attributes["Rectangle"].Value;
			string [] coordString = locationString.Split(new char[] {','});

			System.Drawing.RectangleF rect = System.Drawing.RectangleF.FromLTRB( Single.Parse(coordString[0]),
				Single.Parse(coordString[1]),
				Single.Parse(coordString[2]),
				Single.Parse(coordString[3]));
			return rect;
		}

		public virtual System.Drawing.Color GetCurrentSlideTextColor(int index){
			if( _currentSlideTextNodes == null || index < 0 || index > _currentSlideTextNodes.Count - 1 ){
				return System.Drawing.Color.White;
			}


			XmlNode xmlNode = _currentSlideTextNodes[index];
			// A missing or empty Color falls back to white before the first character is
			// inspected.
			if( xmlNode.Attributes["Color"] == null || xmlNode.Attributes["Color"].Value.Length == 0 ){
				return System.Drawing.Color.White;
			}
			string colorString = xmlNode.Attributes["Color"].Value;

			// Found numbers
			if( Char.IsDigit( colorString[0] ) ){
				String [] colorNumberString = colorString.Split(new char[]{','});
				return System.Drawing.Color.FromArgb(Int32.Parse(colorNumberString[0]), Int32.Parse(colorNumberString[1]), Int32.Parse(colorNumberString[2]));
			}

			// Use Color const
			return System.Drawing.Color.FromName( colorString );
		}

		public virtual System.Drawing.ContentAlignment GetCurrentSlideTextAlign(int index){
			if( _currentSlideTextNodes == null || index < 0 || index > _currentSlideTextNodes.Count - 1 ){
				return System.Drawing.ContentAlignment.TopLeft;
			}


			XmlNode xmlNode = _currentSlideTextNodes[index];
			// Alignment is looked up through the message name in the language table, not read from
			// the slide's Message node as rectangle, color and opacity are.
			string messageName = xmlNode.Attributes["Name"].Value;

			return GetTextAlign(messageName);
		}




		public virtual System.Drawing.Font GetCurrentSlideTextFont(int index){
			if( _currentSlideTextNodes == null || index < 0 || index > _currentSlideTextNodes.Count - 1 ){
				return new System.Drawing.Font("Arial", 12);
			}

			XmlNode xmlNode = _currentSlideTextNodes[index];
			// Font family and size also come from the language table entry for this message name.
			string messageName = xmlNode.Attributes["Name"].Value;
			return GetFont(messageName);
		}

		public virtual int GetCurrentSlideTextOpacity(int index){
			if( _currentSlideTextNodes == null || index < 0 || index > _currentSlideTextNodes.Count - 1 ){
				return 255;
			}


			XmlNode xmlNode = _currentSlideTextNodes[index];

			int opacityInt = 255;

			// Missing opacity attriube defaults to max opacity
			if( xmlNode.Attributes["Opacity"] == null ){
				return opacityInt;
			}

			string opacityString = xmlNode.Attributes["Opacity"].Value;

			// User specified 0.0 - 1.0, we have to use 0 - 255
			float opacityFloat = Single.Parse(opacityString);
			if( opacityFloat < 0.0 ){
				opacityFloat = 0.0F;
			}
			if( opacityFloat > 1.0 ){
				opacityFloat = 1.0F;
			}
			opacityInt = (int)( 255 * opacityFloat );

			return opacityInt;
		}



		public virtual int CurrentSlideNumberOfHotSpots{
			get{
				if( _currentSlideHotSpots == null ){
					return 0;
				}
				
				return _currentSlideHotSpots.Length ;

			}
		}

		public virtual System.Drawing.RectangleF GetCurrentSlideHotSpotRect(int index){
		
			if( _currentSlideHotSpots == null || index < 0 || index > _currentSlideHotSpots.Length - 1 ){
				return System.Drawing.RectangleF.FromLTRB(0,0,0,0);
			}

			// The slide only stores names; coordinates live in the shared HotSpots list.
			string hotspotName = _currentSlideHotSpots[index];

			// Get hotspot from shared hotspot list
			XmlNode xmlNode = _slideShowXmlDocument.SelectSingleNode("//SlideShows/HotSpots/HotSpot[@Name='"+hotspotName+"']" );
	
			if( xmlNode == null || xmlNode.Attributes["Rectangle"] == null ){
				// Default rect is all 0 (no rect) 
				return System.Drawing.RectangleF.FromLTRB(0,0,0,0);
			}

			string locationString = xmlNode.Attributes["Rectangle"].Value;
			string [] coordString = locationString.Split(new char[] {','});

			System.Drawing.RectangleF rect = System.Drawing.RectangleF.FromLTRB( Single.Parse(coordString[0]),
				Single.Parse(coordString[1]),
				Single.Parse(coordString[2]),
				Single.Parse(coordString[3]));
			return rect;

		}

		public virtual string GetCurrentSlideHotSpotName(int index){
			if( _currentSlideHotSpots == null || index < 0 || index > _currentSlideHotSpots.Length - 1 ){
				return "";
			}
				
			return _currentSlideHotSpots[index];

		}

		public bool CurrentSlideStartsAudio
		{
			get
			{
				bool start = false;
				// Only the presence of StartAudio matters here; its value is the sound name used
				// by CurrentSlideAudioFileName.
				XmlAttribute audioAttribute = _currentSlideNode.Attributes["StartAudio"];
				if (audioAttribute != null)
				{
					start = true;
				}
				return start;
			}
		}

		public string CurrentSlideAudioFileName
		{
			get
			{
				// Stays null when the slide has no StartAudio, whereas an unknown sound name
				// yields "" from GetAudioFilename.
				string audioFilename = null;

				XmlAttribute audioAttribute = _currentSlideNode.Attributes["StartAudio"];
				if (audioAttribute != null)
				{
					audioFilename = GetAudioFilename(audioAttribute.Value);
				}
				return audioFilename;
			}
		}

		public bool CurrentSlideWaitsForAudio
		{
			get
			{
				bool wait = false;
				XmlAttribute waitAttribute = _currentSlideNode.Attributes["WaitForAudio"];
				if (waitAttribute != null)
				{
					// Any value that Boolean.Parse rejects is treated as false.
					try
					{
						wait = Boolean.Parse(waitAttribute.Value);
					}
					catch
					{
						// if parsing fails due to unexpected values assume a no-wait behavior
						wait = false;
					}
				}
				return wait;
			}
		}

		public void LogMessage(string message){
		}
		#endregion

		#region "Helper Functions"

		public virtual string XmlFileName{
			get{
				return _slideShowXmlFile;
			}

			// Loading a new file replaces the document and clears the current show and slide, so
			// CurrentSlideShow and CurrentSlide must be set again.
			set{
				_slideShowXmlFile = value;
				_slideShowXmlDocument = new XmlDocument();
				_slideShowXmlDocument.Load(_slideShowXmlFile);

				_currentShowNode = null;
				_currentSlideNode = null;
			}
		}

		public virtual string Language{
			get{
				return _language;
			}

			// Takes effect on the next text, alignment, font or audio lookup; cached slide lists
			// are not rebuilt.
			set{
				_language = value;
			}
		}





		protected virtual System.Drawing.Image GetImage(string imageName){

			// Although called on _currentShowNode, the "//" path searches the whole document, so
			// images are shared by all shows; the show node must still be non-null.
			XmlNodeList nodeList = _currentShowNode.SelectNodes("//SlideShows/Images/Image[@Name='"+imageName+"']");

			// ERROR:
			// couldn't find node
			if( nodeList == null || nodeList.Count == 0 ){
				return null;
			}


			string filename = nodeList[0].Attributes["Filename"].Value;
			// A rooted filename is loaded as is; a relative one such as "img\a.png" is combined
			// with the XML file's directory.
			if( System.IO.Path.IsPathRooted(filename) ){
		
				return System.Drawing.Image.FromFile(filename);
		
			}
			string xmlpath = System.IO.Path.GetDirectoryName (this._slideShowXmlFile);
			return System.Drawing.Image.FromFile(System.IO.Path.Combine(xmlpath,filename));
		}

		protected virtual string GetAudioFilename( String audioName )
		{
			// Sounds are grouped per language, so the same audio name can map to a different file
			// for each Language value.
			XmlNodeList nodeList = _currentShowNode.SelectNodes("//SlideShows/Audio/Language[@Name='"+_language+"']/Sound[@Name='"+audioName+"']");

			// ERROR:
			// couldn't find node - or no attributes - return empty string
			if( nodeList == null || nodeList.Count == 0 )
			{
				return "";
			}

			string filename = nodeList[0].Attributes["Filename"].Value;
			if( Path.IsPathRooted(filename) )
			{
				return filename;
			}

			string xmlpath = System.IO.Path.GetDirectoryName (this._slideShowXmlFile);
			return Path.Combine(xmlpath, filename);
		}

		protected virtual string GetText(string textName){

			// The first matching Message supplies the Text attribute; a missing message returns
			// "".
			XmlNodeList nodeList = _currentShowNode.SelectNodes("//SlideShows/Text/Language[@Name='"+_language+"']/Message[@Name='"+textName+"']");

			// ERROR:
			// couldn't find node - or no attributes - return empty string
			if( nodeList == null || nodeList.Count == 0 ){
				return "";
			}

			string text = nodeList[0].Attributes["Text"].Value;
			return text;
		}



		protected virtual System.Drawing.ContentAlignment GetTextAlign(string textName){

			XmlNodeList nodeList = _currentShowNode.SelectNodes("//SlideShows/Text/Language[@Name='"+_language+"']/Message[@Name='"+textName+"']");

			// ERROR:
			// couldn't find node - return default alignment
			if( nodeList == null || nodeList.Count == 0 ){
				return System.Drawing.ContentAlignment.TopLeft;
			}

			XmlNode textNode = nodeList[0];

			// Error - default
			if( textNode.Attributes["Align"] == null ){
				return System.Drawing.ContentAlignment.TopLeft;
			}


			string alignString = textNode.Attributes["Align"].Value;
			System.Drawing.ContentAlignment  alignEnum = System.Drawing.ContentAlignment.TopLeft;

			// Ignores case
			alignEnum = (System.Drawing.ContentAlignment)System.Enum.Parse(alignEnum.GetType(), alignString, true);

			return alignEnum;
		}



		protected virtual System.Drawing.Font GetFont(string textName){

			XmlNodeList nodeList = _currentShowNode.SelectNodes("//SlideShows/Text/Language[@Name='"+_language+"']/Message[@Name='"+textName+"']");

			// ERROR:
			// couldn't find node - return default font
			if( nodeList == null || nodeList.Count == 0 ){
				return new System.Drawing.Font("Arial", 12);
			}

			XmlNode textNode = nodeList[0];

			// Size and family default independently, so a message with only Font="Verdana" gets
			// Verdana at 12.
			float size = 12;
			if( textNode.Attributes["FontSize"] != null ){
				size = Single.Parse(textNode.Attributes["FontSize"].Value);
			}

			string family = "Arial";
			if( textNode.Attributes["Font"] != null ){
				family = textNode.Attributes["Font"].Value;
			}

			System.Drawing.Font font = new System.Drawing.Font(family, size);
			return font;
		}

		protected virtual string[] GetHotSpots(){
			XmlAttribute hotspotsAttribute = _currentSlideNode.Attributes["HotSpots"];
			if( hotspotsAttribute == null ){
				// returns empty array
				return new string[0];
			}
			string hotspots = hotspotsAttribute.Value;
			// Split does not trim, so "A,B" gives "A" and "B", but "A, B" gives " B", which will
			// not match a HotSpot named "B".
			string [] hotspotNames = hotspots.Split(new char[] {','});

			return hotspotNames;
		}
		#endregion 
	}
}
