/*
 * Builds, edits and saves the order settings that one input source (kiosk, lab, film drop and
 * others) offers on a form. EnteringForm builds a list of setting groups for the source. Each
 * group is a header key with Setting entries, and the list is kept in a static field.
 * ControlClicked keeps each group to one checked entry and, for film drop, adjusts the service
 * level and film-length groups. SaveClicked reads the checked entries and writes them through
 * OrderSettingsHelper and PickupOptionsHelper, then navigates back. EnteringForm has to run first:
 * every later handler finds its groups by header key in that shared static list.
 */
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velneto.DPS.EnterOrder
{
    /// <summary>
    /// Controller behind the order settings form. Through the form's IController interface it
    /// answers entry, re-entry, click, save and cancel events and exposes FormTitle and
    /// SettingsList. Each instance keeps the input source given at entry and a lazily created
    /// pickup options helper. The settings list itself is static and shared by all instances.
    /// </summary>
    public class FormOrderSettingsController : FormDPSBaseController, FormGenericOrderSettings.IController
    {
        /// <summary>
        /// The navigator goes to the base class, which supplies HandlePrevious and State to the
        /// save and cancel paths. The logger created here is used by the error paths of SaveClicked
        /// and RenteringForm. m_eInputSource keeps its default value until EnteringForm sets it.
        /// </summary>
        public FormOrderSettingsController(Navigator navigator) : base(navigator)
        {
            this.m_log = new LoggingHelper("FormOrderSettings");
        }

        /// <summary>
        /// Resource key for the form title, chosen from the input source stored by EnteringForm.
        /// </summary>
        public string FormTitle
        {
            get
            {
                // Fallback key for Unknown, FlatBedScanner, ReadCD and any source not listed
                // below. It uses the "OrderSettings" prefix rather than "FormOrderSettings". For
                // example, Lab gives "FormOrderSettings.Film", while ReadCD stays on this
                // fallback.
                string text = "OrderSettings.Unknown";
                switch (this.m_eInputSource)
                {
                    case InputSource.Unknown:
                        break;
                    case InputSource.FlatBedScanner:
                        break;
                    case InputSource.ReadCD:
                        break;
                    case InputSource.Verity:
                        text = "FormOrderSettings.Completed";
                        break;
                    case InputSource.BatchScanner:
                        text = "FormOrderSettings.BatchScan";
                        break;
                    case InputSource.Kiosk:
                        text = "FormOrderSettings.Digital";
                        break;
                    case InputSource.Lab:
                        text = "FormOrderSettings.Film";
                        break;
                    case InputSource.FilmDrop:
                        text = "FormOrderSettings.FilmDrop";
                        break;
                    case InputSource.DigitalProject:
                        text = "FormOrderSettings.DigitalProject";
                        break;
                }
                return text;
            }
        }

        /// <summary>
        /// Returns the static list itself, not a copy. The form therefore shows the same Setting
        /// objects that ControlClicked, RenteringForm and SaveClicked read and change.
        /// </summary>
        public List<SettingsListItem> SettingsList
        {
            get
            {
                return FormOrderSettingsController.m_arrOrderSettings;
            }
        }

        /// <summary>
        /// Handles a click on the entry named value inside the group named header. First it makes
        /// that group behave as a single choice. Then, only for film drop, it applies the
        /// dependencies between order type, service level, film type and film length. It changes
        /// Setting objects in the shared list and persists nothing; SaveClicked does that later.
        /// </summary>
        public void ControlClicked(string header, string value)
        {
            // Finds the group by header key in the shared list, so EnteringForm must already have
            // built it.
            ArrayList settings = FormOrderSettingsController.GetSettings(header);
            for (int i = 0; i < settings.Count; i++)
            {
                Setting setting = settings[i] as Setting;
                if (setting != null)
                {
                    // Every entry is set, not only the clicked one. For example, clicking
                    // "FormOrderSettings.lblOff" under the red-eye header checks Off and unchecks
                    // On. If value matches no entry name, every entry in the group ends up
                    // unchecked.
                    setting.Checked = (setting.Name == value);
                }
            }
            // The film-drop dependencies run after the click has been applied, so the checks below
            // see the new selection.
            if (this.m_eInputSource == InputSource.FilmDrop)
            {
                // While the reprint order type is checked, every click, whatever its header,
                // forces the service-level group back to the next-day entry.
                if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblOrderType", "FormOrderSettings.FDReprint"))
                {
                    ArrayList settings2 = FormOrderSettingsController.GetSettings("FormOrderSettings.lblServiceLevel");
                    for (int j = 0; j < settings2.Count; j++)
                    {
                        Setting setting2 = settings2[j] as Setting;
                        if (setting2 != null)
                        {
                            // Matching is on Name, which SetupPrioritySelection fills from
                            // UIDatabaseKey. If no service-level entry has this name, all of them
                            // end up unchecked.
                            setting2.Checked = (setting2.Name == "FormOrderSettings.PriorityNextDay");
                        }
                    }
                }
                // The film-length choices depend on both film type and order type (see
                // SetFilmLengthSettings). The length group is therefore rebuilt whenever one of
                // these three groups is clicked.
                if (header.Equals("FormOrderSettings.lblFilmType") || header.Equals("FormOrderSettings.lblFilmLength") || header.Equals("FormOrderSettings.lblOrderType"))
                {
                    ArrayList settings3 = FormOrderSettingsController.GetSettings("FormOrderSettings.lblFilmLength");
                    // An empty key tells SetFilmLengthSettings to start from the stored film-drop
                    // length.
                    string keyFilmLength = "";
                    // When the film type itself changed, the length currently checked belongs to
                    // the other film type. It is not carried over, so the key stays empty.
                    if (!header.Equals("FormOrderSettings.lblFilmType"))
                    {
                        for (int k = 0; k < settings3.Count; k++)
                        {
                            Setting setting3 = settings3[k] as Setting;
                            // Only the first checked length is taken. If none is checked, the key
                            // stays empty and the stored length is used.
                            if (setting3.Checked)
                            {
                                keyFilmLength = setting3.Name;
                                break;
                            }
                        }
                    }
                    // Example: APS is checked, the order type is new and 25 was just clicked. The
                    // group is rebuilt as 15, 25, 40 with 25 checked. If the order type is
                    // reprint, it is rebuilt with 15 checked and 25 and 40 built with a false
                    // third argument.
                    if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblFilmType", "FormOrderSettings.APS"))
                    {
                        FormOrderSettingsController.SetFilmLengthSettings(settings3, true, keyFilmLength);
                        return;
                    }
                    // If neither film type is checked, the length group keeps whatever the first
                    // loop left in it.
                    if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblFilmType", "FormOrderSettings.35mm"))
                    {
                        FormOrderSettingsController.SetFilmLengthSettings(settings3, false, keyFilmLength);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the form's current choices for m_eInputSource and navigates back. The service
        /// level goes through the pickup options helper. The other groups go through
        /// OrderSettingsHelper static setters, and each source writes only the groups that
        /// CreateSettingList added for it. The steps run inside one try block. A failure part-way
        /// is logged, settings written before it stay written, and navigation does not happen.
        /// </summary>
        public void SaveClicked()
        {
            try
            {
                // Only the first checked service-level entry is used. If none is checked,
                // SelectedPriorityName is left as the helper already had it.
                ArrayList settings = FormOrderSettingsController.GetSettings("FormOrderSettings.lblServiceLevel");
                for (int i = 0; i < settings.Count; i++)
                {
                    Setting setting = settings[i] as Setting;
                    if (setting != null && setting.Checked)
                    {
                        // OtherName holds the pickup option's Name(i), while Name holds its UI
                        // key. The helper is matched by OtherName, just as SetupPrioritySelection
                        // compares it.
                        this.GetPOHelper().SelectedPriorityName = setting.OtherName;
                        break;
                    }
                }
                // Unknown, FlatBedScanner, ReadCD and DigitalProject have no case, so only the
                // service level is written for them.
                switch (this.m_eInputSource)
                {
                    case InputSource.Verity:
                        {
                            // This is the reverse of CreateSettingList, which checks
                            // ImageSelectAll when the stored selection is not AutoSelect. Checked
                            // ImageSelectAll therefore saves ManualSelect, and checked
                            // ImageSelectManual saves AutoSelect, so the value round-trips
                            // unchanged.
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblImageSelect", "FormOrderSettings.ImageSelectAll"))
                            {
                                OrderSettingsHelper.SetImageSelection(this.m_eInputSource, DPSImageSelection.ManualSelect);
                            }
                            else
                            {
                                OrderSettingsHelper.SetImageSelection(this.m_eInputSource, DPSImageSelection.AutoSelect);
                            }
                            // The red-eye group's header key is "FormOrderSettings.RedEye" without
                            // the "lbl" prefix. Its On entry reuses the shared
                            // "FormOrderSettings.lblOn" key.
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.RedEye", "FormOrderSettings.lblOn"))
                            {
                                OrderSettingsHelper.SetRedEye(this.m_eInputSource, true);
                            }
                            else
                            {
                                OrderSettingsHelper.SetRedEye(this.m_eInputSource, false);
                            }
                            break;
                        }
                    case InputSource.BatchScanner:
                        {
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.RedEye", "FormOrderSettings.lblOn"))
                            {
                                OrderSettingsHelper.SetRedEye(this.m_eInputSource, true);
                            }
                            else
                            {
                                OrderSettingsHelper.SetRedEye(this.m_eInputSource, false);
                            }
                            // Scanner health is read again at save time, not taken from when the
                            // list was built. The groups written below can therefore differ from
                            // those shown if health changed while the form was open.
                            bool batchScannerHealthy = BatchScannerHelper.Instance.IsScannerHealthy;
                            bool flatbedScannerHealthy = FlatbedScannerHelper.Instance.IsScannerHealthy;
                            // Scanner type is written only when both scanners are healthy, the
                            // same condition under which CreateSettingList added the scanner-type
                            // group.
                            if (flatbedScannerHealthy && batchScannerHealthy)
                            {
                                if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblScannerType", "FormOrderSettings.FlatbedScanner"))
                                {
                                    // InputSource.BatchScanner here equals m_eInputSource, since
                                    // this case is only reached for that source.
                                    OrderSettingsHelper.SetPrintScannerType(InputSource.BatchScanner, PrintScannerType.FlatbedScanner);
                                }
                                else
                                {
                                    OrderSettingsHelper.SetPrintScannerType(InputSource.BatchScanner, PrintScannerType.RapidPrintScanner);
                                }
                            }
                            // Resolution is written only when the flatbed is healthy, the same
                            // condition under which CreateSettingList added the resolution group.
                            if (flatbedScannerHealthy)
                            {
                                // Low and Medium are tested by name; anything else, including
                                // nothing checked, saves High.
                                if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblScanResolution", "FormOrderSettings.ScanResLow"))
                                {
                                    OrderSettingsHelper.SetScanResolution(this.m_eInputSource, FilmScanResolution.Low);
                                }
                                else if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblScanResolution", "FormOrderSettings.ScanResMedium"))
                                {
                                    OrderSettingsHelper.SetScanResolution(this.m_eInputSource, FilmScanResolution.Medium);
                                }
                                else
                                {
                                    OrderSettingsHelper.SetScanResolution(this.m_eInputSource, FilmScanResolution.High);
                                }
                            }
                            break;
                        }
                    case InputSource.Kiosk:
                        {
                            // Kiosk is the only source whose KPT group has all four entries. The
                            // checks run from Enhanced to Off, and if none of the three is
                            // checked, KPTPro is saved.
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblKPT", "FormOrderSettings.KPTEnhanced"))
                            {
                                OrderSettingsHelper.SetKPT(this.m_eInputSource, ImageProcessing.KPTEnhanced);
                            }
                            else if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblKPT", "FormOrderSettings.KPTOn"))
                            {
                                OrderSettingsHelper.SetKPT(this.m_eInputSource, ImageProcessing.KPTOn);
                            }
                            else if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblKPT", "FormOrderSettings.KPTOff"))
                            {
                                OrderSettingsHelper.SetKPT(this.m_eInputSource, ImageProcessing.KPTOff);
                            }
                            else
                            {
                                OrderSettingsHelper.SetKPT(this.m_eInputSource, ImageProcessing.KPTPro);
                            }
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblImageSelect", "FormOrderSettings.ImageSelectAll"))
                            {
                                OrderSettingsHelper.SetImageSelection(this.m_eInputSource, DPSImageSelection.ManualSelect);
                            }
                            else
                            {
                                OrderSettingsHelper.SetImageSelection(this.m_eInputSource, DPSImageSelection.AutoSelect);
                            }
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.RedEye", "FormOrderSettings.lblOn"))
                            {
                                OrderSettingsHelper.SetRedEye(this.m_eInputSource, true);
                            }
                            else
                            {
                                OrderSettingsHelper.SetRedEye(this.m_eInputSource, false);
                            }
                            break;
                        }
                    case InputSource.Lab:
                        {
                            // Lab's KPT group has only Enhanced and On, so anything other than
                            // Enhanced saves KPTOn.
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblKPT", "FormOrderSettings.KPTEnhanced"))
                            {
                                OrderSettingsHelper.SetKPT(this.m_eInputSource, ImageProcessing.KPTEnhanced);
                            }
                            else
                            {
                                OrderSettingsHelper.SetKPT(this.m_eInputSource, ImageProcessing.KPTOn);
                            }
                            // Digital ICE and black-and-white film each save true only when their
                            // On entry is checked; otherwise they save false.
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblDigitalICE", "FormOrderSettings.lblOn"))
                            {
                                OrderSettingsHelper.SetDigitalICE(this.m_eInputSource, true);
                            }
                            else
                            {
                                OrderSettingsHelper.SetDigitalICE(this.m_eInputSource, false);
                            }
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblBWFilm", "FormOrderSettings.lblOn"))
                            {
                                OrderSettingsHelper.SetBWFilm(this.m_eInputSource, true);
                            }
                            else
                            {
                                OrderSettingsHelper.SetBWFilm(this.m_eInputSource, false);
                            }
                            // Lab order type maps to two stored values. NewFull gives
                            // MinilabNewOrder with FullRoll, ReorderFull gives MinilabReorder with
                            // FullRoll, and anything else, the cut strips entry, gives
                            // MinilabReorder with CutStrips.
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblOrderType", "FormOrderSettings.OrderTypeNewFull"))
                            {
                                OrderSettingsHelper.SetOrderType(this.m_eInputSource, OrderType.MinilabNewOrder);
                                OrderSettingsHelper.SetRollType(this.m_eInputSource, FilmRollType.FullRoll);
                            }
                            else if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblOrderType", "FormOrderSettings.OrderTypeReorderFull"))
                            {
                                OrderSettingsHelper.SetOrderType(this.m_eInputSource, OrderType.MinilabReorder);
                                OrderSettingsHelper.SetRollType(this.m_eInputSource, FilmRollType.FullRoll);
                            }
                            else
                            {
                                OrderSettingsHelper.SetOrderType(this.m_eInputSource, OrderType.MinilabReorder);
                                OrderSettingsHelper.SetRollType(this.m_eInputSource, FilmRollType.CutStrips);
                            }
                            // Example: with 16-base scanning off, the group has only Medium and
                            // Low. A stored High shows with neither checked, and since neither is
                            // checked here, High is saved again.
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblScanResolution", "FormOrderSettings.ScanResLow"))
                            {
                                OrderSettingsHelper.SetScanResolution(this.m_eInputSource, FilmScanResolution.Low);
                            }
                            else if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblScanResolution", "FormOrderSettings.ScanResMedium"))
                            {
                                OrderSettingsHelper.SetScanResolution(this.m_eInputSource, FilmScanResolution.Medium);
                            }
                            else
                            {
                                OrderSettingsHelper.SetScanResolution(this.m_eInputSource, FilmScanResolution.High);
                            }
                            break;
                        }
                    case InputSource.FilmDrop:
                        {
                            // Film drop offers only new and reprint. Any order type other than
                            // NewFull, including FDReprint, saves MinilabReorder.
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblOrderType", "FormOrderSettings.OrderTypeNewFull"))
                            {
                                OrderSettingsHelper.SetOrderType(this.m_eInputSource, OrderType.MinilabNewOrder);
                            }
                            else
                            {
                                OrderSettingsHelper.SetOrderType(this.m_eInputSource, OrderType.MinilabReorder);
                            }
                            // The length is saved against the checked film type. Entries are
                            // looked up by name, and a length that is not one of the first two
                            // names saves the longest roll of that type.
                            if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblFilmType", "FormOrderSettings.APS"))
                            {
                                OrderSettingsHelper.SetFilmType(this.m_eInputSource, DPSFilmType.APSFilm);
                                if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblFilmLength", "FormOrderSettings.15"))
                                {
                                    // Film drop lengths pass InputSource.FilmDrop literally, which
                                    // matches m_eInputSource in this case and matches
                                    // SetFilmLengthSettings, which reads the stored lengths for
                                    // FilmDrop.
                                    OrderSettingsHelper.SetAPSFilmLength(InputSource.FilmDrop, DPSAPSFilmLength.APSROLL15);
                                }
                                else if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblFilmLength", "FormOrderSettings.25"))
                                {
                                    OrderSettingsHelper.SetAPSFilmLength(InputSource.FilmDrop, DPSAPSFilmLength.APSROLL25);
                                }
                                else
                                {
                                    OrderSettingsHelper.SetAPSFilmLength(InputSource.FilmDrop, DPSAPSFilmLength.APSROLL40);
                                }
                            }
                            else
                            {
                                OrderSettingsHelper.SetFilmType(this.m_eInputSource, DPSFilmType.Type35mmFilm);
                                if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblFilmLength", "FormOrderSettings.12"))
                                {
                                    OrderSettingsHelper.Set35mmFilmLength(InputSource.FilmDrop, DPS35mmFilmLength.Film35mmRoll12);
                                }
                                else if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblFilmLength", "FormOrderSettings.24"))
                                {
                                    OrderSettingsHelper.Set35mmFilmLength(InputSource.FilmDrop, DPS35mmFilmLength.Film35mmRoll24);
                                }
                                else
                                {
                                    OrderSettingsHelper.Set35mmFilmLength(InputSource.FilmDrop, DPS35mmFilmLength.Film35mmRoll36);
                                }
                            }
                            // This is the same lab-upload condition CreateSettingList uses to
                            // decide whether to add the KPT, Digital ICE, black-and-white and
                            // resolution groups for film drop. Those groups are read here only
                            // under that condition.
                            if (!LabUploadHelper.EnableLabUpload || !LabUploadHelper.WhichLabEnabled.Equals("DLS"))
                            {
                                if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblKPT", "FormOrderSettings.KPTEnhanced"))
                                {
                                    OrderSettingsHelper.SetKPT(this.m_eInputSource, ImageProcessing.KPTEnhanced);
                                }
                                else
                                {
                                    OrderSettingsHelper.SetKPT(this.m_eInputSource, ImageProcessing.KPTOn);
                                }
                                if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblDigitalICE", "FormOrderSettings.lblOn"))
                                {
                                    OrderSettingsHelper.SetDigitalICE(this.m_eInputSource, true);
                                }
                                else
                                {
                                    OrderSettingsHelper.SetDigitalICE(this.m_eInputSource, false);
                                }
                                if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblBWFilm", "FormOrderSettings.lblOn"))
                                {
                                    OrderSettingsHelper.SetBWFilm(this.m_eInputSource, true);
                                }
                                else
                                {
                                    OrderSettingsHelper.SetBWFilm(this.m_eInputSource, false);
                                }
                                if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblScanResolution", "FormOrderSettings.ScanResLow"))
                                {
                                    OrderSettingsHelper.SetScanResolution(this.m_eInputSource, FilmScanResolution.Low);
                                }
                                else if (FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblScanResolution", "FormOrderSettings.ScanResMedium"))
                                {
                                    OrderSettingsHelper.SetScanResolution(this.m_eInputSource, FilmScanResolution.Medium);
                                }
                                else
                                {
                                    OrderSettingsHelper.SetScanResolution(this.m_eInputSource, FilmScanResolution.High);
                                }
                            }
                            break;
                        }
                }
                // Persists what the helper holds, including SelectedPriorityName set above, as
                // well as the values given to OrderSettingsHelper.
                this.GetPOHelper().SaveAllSettings();
                // Leaves a flag in the navigation state for whatever runs after this form.
                base.State["bOrderSettingsSaved"] = true;
                // Dropping the helper means the next GetPOHelper call builds a fresh one from
                // stored settings instead of reusing this one's selected priority.
                this.m_poHelper = null;
                base.HandlePrevious();
            }
            catch (Exception e)
            {
                // The message and stack trace are joined into one string. The form stays open
                // because HandlePrevious is inside the try block.
                this.m_log.LogErr("Exception caught trying to save settings. " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Leaves without saving. The helper is discarded, so a priority set on it is not carried
        /// into a later visit. The Setting objects in the shared list are left as they are until
        /// the next EnteringForm rebuilds them.
        /// </summary>
        public void CancelClicked()
        {
            this.m_poHelper = null;
            base.HandlePrevious();
        }

        /// <summary>
        /// Must run before any other handler, because each handler searches the static list built
        /// here. The source is stored first, so FormTitle, ControlClicked and SaveClicked use the
        /// same view the list was built for.
        /// </summary>
        public void EnteringForm(InputSource view)
        {
            FormOrderSettingsController.m_arrOrderSettings = new List<SettingsListItem>();
            this.m_eInputSource = view;
            FormOrderSettingsController.m_arrOrderSettings = FormOrderSettingsController.CreateSettingList(view);
        }

        /// <summary>
        /// Builds the setting groups for one input source and fills each with entries reflecting
        /// stored values. It creates all eleven groups but adds to the result only those the source
        /// uses, in a fixed order per source. Entries are filled in for groups that were not added
        /// too, but GetSettings cannot reach those because they are not in the list. The method
        /// also assigns the shared static list as a side effect.
        /// </summary>
        public static List<SettingsListItem> CreateSettingList(InputSource inputsource)
        {
            List<SettingsListItem> result = new List<SettingsListItem>();
            // The eleven groups, in order: service level, KPT, image select, red eye, Digital ICE,
            // black-and-white film, order type, scan resolution, film type, film length and
            // scanner type. Each starts with an empty ArrayList.
            SettingsListItem settingsListItem = new SettingsListItem();
            settingsListItem.Header = "FormOrderSettings.lblServiceLevel";
            settingsListItem.Settings = new ArrayList();
            SettingsListItem settingsListItem2 = new SettingsListItem();
            settingsListItem2.Header = "FormOrderSettings.lblKPT";
            settingsListItem2.Settings = new ArrayList();
            SettingsListItem settingsListItem3 = new SettingsListItem();
            settingsListItem3.Header = "FormOrderSettings.lblImageSelect";
            settingsListItem3.Settings = new ArrayList();
            SettingsListItem settingsListItem4 = new SettingsListItem();
            settingsListItem4.Header = "FormOrderSettings.RedEye";
            settingsListItem4.Settings = new ArrayList();
            SettingsListItem settingsListItem5 = new SettingsListItem();
            settingsListItem5.Header = "FormOrderSettings.lblDigitalICE";
            settingsListItem5.Settings = new ArrayList();
            SettingsListItem settingsListItem6 = new SettingsListItem();
            settingsListItem6.Header = "FormOrderSettings.lblBWFilm";
            settingsListItem6.Settings = new ArrayList();
            SettingsListItem settingsListItem7 = new SettingsListItem();
            settingsListItem7.Header = "FormOrderSettings.lblOrderType";
            settingsListItem7.Settings = new ArrayList();
            SettingsListItem settingsListItem8 = new SettingsListItem();
            settingsListItem8.Header = "FormOrderSettings.lblScanResolution";
            settingsListItem8.Settings = new ArrayList();
            SettingsListItem settingsListItem9 = new SettingsListItem();
            settingsListItem9.Header = "FormOrderSettings.lblFilmType";
            settingsListItem9.Settings = new ArrayList();
            SettingsListItem settingsListItem10 = new SettingsListItem();
            settingsListItem10.Header = "FormOrderSettings.lblFilmLength";
            settingsListItem10.Settings = new ArrayList();
            SettingsListItem settingsListItem11 = new SettingsListItem();
            settingsListItem11.Header = "FormOrderSettings.lblScannerType";
            settingsListItem11.Settings = new ArrayList();
            // Stored values are read once up front and used when the entries are filled in below.
            ImageProcessing kpt = OrderSettingsHelper.GetKPT(inputsource);
            bool redEye = OrderSettingsHelper.GetRedEye(inputsource);
            bool digitalICE = OrderSettingsHelper.GetDigitalICE(inputsource);
            bool bWFilm = OrderSettingsHelper.GetBWFilm(inputsource);
            FilmScanResolution scanResolution = OrderSettingsHelper.GetScanResolution(inputsource);
            // flag is true when the stored image selection is AutoSelect. ImageSelectManual starts
            // with flag and ImageSelectAll with its opposite.
            bool flag = false;
            if (OrderSettingsHelper.GetImageSelection(inputsource) == DPSImageSelection.AutoSelect)
            {
                flag = true;
            }
            bool flag2 = false;
            bool flag3 = false;
            // Scanner health is queried only for the batch scanner source. For every other source
            // both flags stay false.
            if (inputsource == InputSource.BatchScanner)
            {
                flag2 = BatchScannerHelper.Instance.IsScannerHealthy;
                flag3 = FlatbedScannerHelper.Instance.IsScannerHealthy;
            }
            // The order of Add calls fixes the order of groups in the returned list.
            // FlatBedScanner, ReadCD and sources without a case, such as Unknown, get an empty
            // list.
            switch (inputsource)
            {
                case InputSource.FlatBedScanner:
                    break;
                case InputSource.ReadCD:
                    break;
                case InputSource.Kiosk:
                    result.Add(settingsListItem);
                    result.Add(settingsListItem4);
                    result.Add(settingsListItem3);
                    result.Add(settingsListItem2);
                    break;
                case InputSource.Verity:
                    result.Add(settingsListItem);
                    result.Add(settingsListItem4);
                    result.Add(settingsListItem3);
                    break;
                case InputSource.BatchScanner:
                    result.Add(settingsListItem);
                    result.Add(settingsListItem4);
                    // The scanner-type group appears only when both scanners are healthy. The
                    // resolution group needs only the flatbed to be healthy. With no healthy
                    // flatbed, the batch scanner shows just service level and red eye.
                    if (flag3 && flag2)
                    {
                        result.Add(settingsListItem11);
                    }
                    if (flag3)
                    {
                        result.Add(settingsListItem8);
                    }
                    break;
                case InputSource.Lab:
                    result.Add(settingsListItem);
                    result.Add(settingsListItem8);
                    result.Add(settingsListItem5);
                    result.Add(settingsListItem7);
                    result.Add(settingsListItem6);
                    result.Add(settingsListItem2);
                    break;
                case InputSource.FilmDrop:
                    result.Add(settingsListItem);
                    result.Add(settingsListItem7);
                    result.Add(settingsListItem9);
                    result.Add(settingsListItem10);
                    // When lab upload is enabled for the lab named "DLS", film drop shows only
                    // service level, order type, film type and film length.
                    if (!LabUploadHelper.EnableLabUpload || !LabUploadHelper.WhichLabEnabled.Equals("DLS"))
                    {
                        result.Add(settingsListItem8);
                        result.Add(settingsListItem5);
                        result.Add(settingsListItem2);
                        result.Add(settingsListItem6);
                    }
                    break;
                case InputSource.DigitalProject:
                    result.Add(settingsListItem);
                    break;
            }
            // The static list is assigned before the groups are filled. SetFilmLengthSettings,
            // called further down for film drop, reads the order type through GetSettingChecked,
            // and that searches this static field.
            FormOrderSettingsController.m_arrOrderSettings = result;
            // Fills the service-level group in place. Its ArrayList is the one already held by the
            // first group in the result.
            FormOrderSettingsController.SetupPrioritySelection(inputsource, settingsListItem.Settings);
            // Each on/off pair gets opposite values as its last argument, so the two entries start
            // in opposite states.
            settingsListItem3.Settings.Add(new Setting("FormOrderSettings.ImageSelectAll", "", true, !flag));
            settingsListItem3.Settings.Add(new Setting("FormOrderSettings.ImageSelectManual", "", true, flag));
            settingsListItem4.Settings.Add(new Setting("FormOrderSettings.lblOn", "", true, redEye));
            settingsListItem4.Settings.Add(new Setting("FormOrderSettings.lblOff", "", true, !redEye));
            settingsListItem5.Settings.Add(new Setting("FormOrderSettings.lblOn", "", true, digitalICE));
            settingsListItem5.Settings.Add(new Setting("FormOrderSettings.lblOff", "", true, !digitalICE));
            settingsListItem6.Settings.Add(new Setting("FormOrderSettings.lblOn", "", true, bWFilm));
            settingsListItem6.Settings.Add(new Setting("FormOrderSettings.lblOff", "", true, !bWFilm));
            // Batch scanner entries depend on the health flags read earlier, mirroring which
            // groups were added.
            if (inputsource == InputSource.BatchScanner)
            {
                Setting item = null;
                // item stays null unless both scanners are healthy. It then holds the
                // FlatbedScanner entry, whose last argument is true only when the stored print
                // scanner type is FlatbedScanner.
                if (flag3 && flag2)
                {
                    if (OrderSettingsHelper.GetPrintScannerType(inputsource) == PrintScannerType.FlatbedScanner)
                    {
                        item = new Setting("FormOrderSettings.FlatbedScanner", "", true, true);
                        settingsListItem11.Settings.Add(item);
                        settingsListItem11.Settings.Add(new Setting("FormOrderSettings.RapidPrintScanner", "", true, false));
                    }
                    else
                    {
                        item = new Setting("FormOrderSettings.FlatbedScanner", "", true, false);
                        settingsListItem11.Settings.Add(item);
                        settingsListItem11.Settings.Add(new Setting("FormOrderSettings.RapidPrintScanner", "", true, true));
                    }
                }
                if (flag3)
                {
                    // Each resolution entry gets item as an extra constructor argument: the
                    // FlatbedScanner scanner-type entry, or null when that group was not built.
                    // The stored resolution decides which of the three entries gets true. Any
                    // value other than High or Medium checks Low.
                    if (scanResolution == FilmScanResolution.High)
                    {
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResHigh", "", true, true, item));
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResMedium", "", true, false, item));
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResLow", "", true, false, item));
                    }
                    else if (scanResolution == FilmScanResolution.Medium)
                    {
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResHigh", "", true, false, item));
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResMedium", "", true, true, item));
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResLow", "", true, false, item));
                    }
                    else
                    {
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResHigh", "", true, false, item));
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResMedium", "", true, false, item));
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResLow", "", true, true, item));
                    }
                }
            }
            // Exactly one of the four KPT flags becomes true. Any value other than Enhanced, On or
            // Off counts as Pro.
            bool flag4 = false;
            bool flag5 = false;
            bool flag6 = false;
            bool flag7 = false;
            if (kpt == ImageProcessing.KPTEnhanced)
            {
                flag4 = true;
            }
            else if (kpt == ImageProcessing.KPTOn)
            {
                flag5 = true;
            }
            else if (kpt == ImageProcessing.KPTOff)
            {
                flag6 = true;
            }
            else
            {
                flag7 = true;
            }
            // Enhanced and On are added for every source; Off and Pro only for kiosk. For lab or
            // film drop with a stored Off or Pro, neither entry starts checked, and SaveClicked
            // would then save KPTOn.
            settingsListItem2.Settings.Add(new Setting("FormOrderSettings.KPTEnhanced", "", true, flag4));
            settingsListItem2.Settings.Add(new Setting("FormOrderSettings.KPTOn", "", true, flag5));
            if (inputsource == InputSource.Kiosk)
            {
                settingsListItem2.Settings.Add(new Setting("FormOrderSettings.KPTOff", "", true, flag6));
                settingsListItem2.Settings.Add(new Setting("FormOrderSettings.KPTPro", "", true, flag7));
            }
            if (inputsource == InputSource.Lab)
            {
                // Lab order type: a stored MinilabNewOrder checks NewFull. Any other order type
                // checks ReorderFull when the stored roll type is FullRoll, and CutStrips
                // otherwise.
                if (OrderSettingsHelper.GetOrderType(InputSource.Lab) == OrderType.MinilabNewOrder)
                {
                    settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeNewFull", "", true, true));
                    settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeReorderFull", "", true, false));
                    settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeCutStrips", "", true, false));
                }
                else
                {
                    settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeNewFull", "", true, false));
                    if (OrderSettingsHelper.GetRollType(InputSource.Lab) == FilmRollType.FullRoll)
                    {
                        settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeReorderFull", "", true, true));
                        settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeCutStrips", "", true, false));
                    }
                    else
                    {
                        settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeReorderFull", "", true, false));
                        settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeCutStrips", "", true, true));
                    }
                }
                // The High entry exists only when 16-base scanning is enabled. With it disabled
                // and High stored, Medium and Low are both added unchecked.
                if (scanResolution == FilmScanResolution.High)
                {
                    if (FilmScannerHelper.Instance.Is16BaseScanningEnabled)
                    {
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResHigh", "", true, true));
                    }
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResMedium", "", true, false));
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResLow", "", true, false));
                }
                else if (scanResolution == FilmScanResolution.Medium)
                {
                    if (FilmScannerHelper.Instance.Is16BaseScanningEnabled)
                    {
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResHigh", "", true, false));
                    }
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResMedium", "", true, true));
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResLow", "", true, false));
                }
                else
                {
                    if (FilmScannerHelper.Instance.Is16BaseScanningEnabled)
                    {
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResHigh", "", true, false));
                    }
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResMedium", "", true, false));
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResLow", "", true, true));
                }
            }
            // Film drop order type has two entries. A stored MinilabNewOrder checks NewFull;
            // anything else checks FDReprint. These entries must exist before
            // SetFilmLengthSettings runs below, because it reads which one is checked.
            if (inputsource == InputSource.FilmDrop)
            {
                if (OrderSettingsHelper.GetOrderType(InputSource.FilmDrop) == OrderType.MinilabNewOrder)
                {
                    settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeNewFull", "", true, true));
                    settingsListItem7.Settings.Add(new Setting("FormOrderSettings.FDReprint", "", true, false));
                }
                else
                {
                    settingsListItem7.Settings.Add(new Setting("FormOrderSettings.OrderTypeNewFull", "", true, false));
                    settingsListItem7.Settings.Add(new Setting("FormOrderSettings.FDReprint", "", true, true));
                }
                // Same resolution rule as for lab, including leaving out High when 16-base
                // scanning is disabled.
                if (scanResolution == FilmScanResolution.High)
                {
                    if (FilmScannerHelper.Instance.Is16BaseScanningEnabled)
                    {
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResHigh", "", true, true));
                    }
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResMedium", "", true, false));
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResLow", "", true, false));
                }
                else if (scanResolution == FilmScanResolution.Medium)
                {
                    if (FilmScannerHelper.Instance.Is16BaseScanningEnabled)
                    {
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResHigh", "", true, false));
                    }
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResMedium", "", true, true));
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResLow", "", true, false));
                }
                else
                {
                    if (FilmScannerHelper.Instance.Is16BaseScanningEnabled)
                    {
                        settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResHigh", "", true, false));
                    }
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResMedium", "", true, false));
                    settingsListItem8.Settings.Add(new Setting("FormOrderSettings.ScanResLow", "", true, true));
                }
                // Under the DLS lab upload condition, both film types are offered, and the stored
                // film type picks the checked one and the matching length choices.
                if (LabUploadHelper.EnableLabUpload && LabUploadHelper.WhichLabEnabled.Equals("DLS"))
                {
                    if (OrderSettingsHelper.GetFilmType(InputSource.FilmDrop) == DPSFilmType.APSFilm)
                    {
                        settingsListItem9.Settings.Add(new Setting("FormOrderSettings.35mm", "", true, false));
                        settingsListItem9.Settings.Add(new Setting("FormOrderSettings.APS", "", true, true));
                        FormOrderSettingsController.SetFilmLengthSettings(settingsListItem10.Settings, true, "");
                    }
                    else
                    {
                        settingsListItem9.Settings.Add(new Setting("FormOrderSettings.35mm", "", true, true));
                        settingsListItem9.Settings.Add(new Setting("FormOrderSettings.APS", "", true, false));
                        FormOrderSettingsController.SetFilmLengthSettings(settingsListItem10.Settings, false, "");
                    }
                }
                else
                {
                    // Otherwise 35mm is checked and APS is built with a false third argument. The
                    // 35mm lengths are used whatever film type is stored.
                    settingsListItem9.Settings.Add(new Setting("FormOrderSettings.35mm", "", true, true));
                    settingsListItem9.Settings.Add(new Setting("FormOrderSettings.APS", "", false, false));
                    FormOrderSettingsController.SetFilmLengthSettings(settingsListItem10.Settings, false, "");
                }
            }
            return result;
        }

        /// <summary>
        /// Runs when the form is shown again. Only the service-level group is rebuilt, so the
        /// current pickup options replace the old ones while the previous choice is kept when its
        /// key still exists. The view argument picks which options are listed.
        /// </summary>
        public void RenteringForm(InputSource view)
        {
            try
            {
                // Remembers the Name of the first checked entry. If none is checked, text stays
                // empty and no rebuilt entry matches it.
                ArrayList settings = FormOrderSettingsController.GetSettings("FormOrderSettings.lblServiceLevel");
                string text = "";
                for (int i = 0; i < settings.Count; i++)
                {
                    Setting setting = (Setting)settings[i];
                    if (setting.Checked)
                    {
                        text = setting.Name;
                        break;
                    }
                }
                // The list is cleared in place rather than replaced, so the group in the shared
                // static list, and the form showing it, keep the same ArrayList object.
                settings.Clear();
                // Starts from SetupPrioritySelection's own choice: the option matching the
                // helper's stored priority, or else the first entry.
                FormOrderSettingsController.SetupPrioritySelection(view, settings);
                for (int j = 0; j < settings.Count; j++)
                {
                    Setting setting2 = (Setting)settings[j];
                    // Example: if Name "B" was checked before and the rebuilt list holds A, B and
                    // C with A checked by default, B becomes checked and A and C are unchecked. If
                    // "B" is no longer offered, the default choice stays.
                    if (setting2.Name.Equals(text))
                    {
                        setting2.Checked = true;
                        for (int k = 0; k < settings.Count; k++)
                        {
                            if (k != j)
                            {
                                ((Setting)settings[k]).Checked = false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures only log. The group may be left empty or part-filled, because it was
                // cleared before the rebuild.
                this.m_log.LogErr("Exception occurred while refreshing the form during reactivation. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Linear search of the shared list for the first group whose Header equals headername;
        /// null entries are skipped. It returns that group's ArrayList itself, so callers change
        /// the live entries. If no group matches, it returns null.
        /// </summary>
        private static ArrayList GetSettings(string headername)
        {
            ArrayList result = null;
            for (int i = 0; i < FormOrderSettingsController.m_arrOrderSettings.Count; i++)
            {
                SettingsListItem settingsListItem = FormOrderSettingsController.m_arrOrderSettings[i];
                if (settingsListItem != null && settingsListItem.Header == headername)
                {
                    result = settingsListItem.Settings;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Reports the Checked state of the first entry named valuename in the named group. It
        /// returns false when no entry has that name.
        /// </summary>
        private static bool GetSettingChecked(string headername, string valuename)
        {
            bool result = false;
            ArrayList settings = FormOrderSettingsController.GetSettings(headername);
            for (int i = 0; i < settings.Count; i++)
            {
                Setting setting = settings[i] as Setting;
                if (setting != null && setting.Name == valuename)
                {
                    result = setting.Checked;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the helper on first use for the current input source and reuses it until
        /// SaveClicked or CancelClicked sets the field back to null.
        /// </summary>
        private PickupOptionsHelper GetPOHelper()
        {
            if (this.m_poHelper == null)
            {
                this.m_poHelper = new PickupOptionsHelper(this.m_eInputSource);
            }
            return this.m_poHelper;
        }

        /// <summary>
        /// Appends one Setting per offered pickup option to the given list. It does not clear the
        /// list first; RenteringForm clears it before calling. Each entry's Name is the option's UI
        /// key and its OtherName is the option's Name. The entry whose OtherName equals the
        /// helper's selected priority name is checked.
        /// </summary>
        private static void SetupPrioritySelection(InputSource view, ArrayList sli_prioritySettings)
        {
            try
            {
                PickupOptionsHelper pickupOptionsHelper = new PickupOptionsHelper(view);
                bool flag = false;
                // Every source except film drop lists each enabled option, in the helper's own
                // index order.
                if (view != InputSource.FilmDrop)
                {
                    for (int i = 0; i < pickupOptionsHelper.NumberOfOptions; i++)
                    {
                        if (pickupOptionsHelper.IsEnabled(i))
                        {
                            Setting setting = new Setting();
                            setting.Name = pickupOptionsHelper.UIDatabaseKey(i);
                            setting.OtherName = pickupOptionsHelper.Name(i);
                            setting.Enabled = true;
                            if (pickupOptionsHelper.SelectedPriorityName.CompareTo(setting.OtherName) == 0)
                            {
                                setting.Checked = true;
                                flag = true;
                            }
                            else
                            {
                                setting.Checked = false;
                            }
                            sli_prioritySettings.Add(setting);
                        }
                    }
                }
                else
                {
                    // Film drop instead lists options by their Priority value, 4 first and then 2.
                    // The outer loop runs over these values, so all options with the first value
                    // come before any with the second. Options with other values, and the
                    // IsEnabled check, are not used here.
                    int[] array = new int[]
                    {
                        4,
                        2
                    };
                    for (int j = 0; j < array.GetLength(0); j++)
                    {
                        for (int k = 0; k < pickupOptionsHelper.NumberOfOptions; k++)
                        {
                            if (array[j] == pickupOptionsHelper.Priority(k))
                            {
                                Setting setting2 = new Setting();
                                setting2.Name = pickupOptionsHelper.UIDatabaseKey(k);
                                setting2.OtherName = pickupOptionsHelper.Name(k);
                                setting2.Enabled = true;
                                if (pickupOptionsHelper.SelectedPriorityName.CompareTo(setting2.OtherName) == 0)
                                {
                                    setting2.Checked = true;
                                    flag = true;
                                }
                                else
                                {
                                    setting2.Checked = false;
                                }
                                sli_prioritySettings.Add(setting2);
                            }
                        }
                    }
                }
                // If no option matched the selected priority name, the first entry is checked, so
                // a non-empty list starts with a selection.
                if (!flag && sli_prioritySettings.Count > 0)
                {
                    ((Setting)sli_prioritySettings[0]).Checked = true;
                }
            }
            catch (Exception e)
            {
                // The method is static, so it builds its own logger named after the view. A
                // failure leaves the list with whatever entries were added before it.
                LoggingHelper loggingHelper = new LoggingHelper("Order Settings " + view.ToString());
                loggingHelper.LogErr("Exception caught trying to get order priorities. " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Refills the film-drop length group for APS or 35mm. keyFilmLength is the length name to
        /// check, or empty to use the stored film-drop length. The checked order type also limits
        /// the choices. Each path adds three entries and passes true as the last argument to
        /// exactly one of them.
        /// </summary>
        private static void SetFilmLengthSettings(ArrayList flSettings, bool bAPS, string keyFilmLength)
        {
            flSettings.Clear();
            // The non-short-circuit & gives the same result as && here, since both operands are
            // plain bools. A stored APS length other than 15 or 25 maps to 40.
            if (keyFilmLength.Length == 0 & bAPS)
            {
                switch (OrderSettingsHelper.GetAPSFilmLength(InputSource.FilmDrop))
                {
                    case DPSAPSFilmLength.APSROLL15:
                        keyFilmLength = "FormOrderSettings.15";
                        break;
                    case DPSAPSFilmLength.APSROLL25:
                        keyFilmLength = "FormOrderSettings.25";
                        break;
                    default:
                        keyFilmLength = "FormOrderSettings.40";
                        break;
                }
            }
            // A stored 35mm length other than 12 or 24 maps to 36.
            if (keyFilmLength.Length == 0 && !bAPS)
            {
                switch (OrderSettingsHelper.Get35mmFilmLength(InputSource.FilmDrop))
                {
                    case DPS35mmFilmLength.Film35mmRoll12:
                        keyFilmLength = "FormOrderSettings.12";
                        break;
                    case DPS35mmFilmLength.Film35mmRoll24:
                        keyFilmLength = "FormOrderSettings.24";
                        break;
                    default:
                        keyFilmLength = "FormOrderSettings.36";
                        break;
                }
            }
            // Reads the order type from the shared list, so the order-type group must already be
            // filled. Only a checked NewFull counts as new; reprint or no match gives false.
            bool settingChecked = FormOrderSettingsController.GetSettingChecked("FormOrderSettings.lblOrderType", "FormOrderSettings.OrderTypeNewFull");
            if (bAPS)
            {
                // For a reprint, the shortest roll is checked whatever key was passed, and the
                // longer rolls get settingChecked (false) as their third argument. For example,
                // key "FormOrderSettings.40" with reprint checked gives 15 checked.
                if (keyFilmLength.Equals("FormOrderSettings.15") || !settingChecked)
                {
                    flSettings.Add(new Setting("FormOrderSettings.15", "", true, true));
                    flSettings.Add(new Setting("FormOrderSettings.25", "", settingChecked, false));
                    flSettings.Add(new Setting("FormOrderSettings.40", "", settingChecked, false));
                    return;
                }
                // For a new order, the passed or stored key picks the checked entry. A key that is
                // neither 15 nor 25 checks 40.
                if (keyFilmLength.Equals("FormOrderSettings.25"))
                {
                    flSettings.Add(new Setting("FormOrderSettings.15", "", true, false));
                    flSettings.Add(new Setting("FormOrderSettings.25", "", true, true));
                    flSettings.Add(new Setting("FormOrderSettings.40", "", true, false));
                    return;
                }
                flSettings.Add(new Setting("FormOrderSettings.15", "", true, false));
                flSettings.Add(new Setting("FormOrderSettings.25", "", true, false));
                flSettings.Add(new Setting("FormOrderSettings.40", "", true, true));
                return;
            }
            else
            {
                // Same rule for 35mm. A reprint forces 12 and builds 24 and 36 with a false third
                // argument; for a new order, any key other than 12 or 24 checks 36.
                if (keyFilmLength.Equals("FormOrderSettings.12") || !settingChecked)
                {
                    flSettings.Add(new Setting("FormOrderSettings.12", "", true, true));
                    flSettings.Add(new Setting("FormOrderSettings.24", "", settingChecked, false));
                    flSettings.Add(new Setting("FormOrderSettings.36", "", settingChecked, false));
                    return;
                }
                if (keyFilmLength.Equals("FormOrderSettings.24"))
                {
                    flSettings.Add(new Setting("FormOrderSettings.12", "", true, false));
                    flSettings.Add(new Setting("FormOrderSettings.24", "", true, true));
                    flSettings.Add(new Setting("FormOrderSettings.36", "", true, false));
                    return;
                }
                flSettings.Add(new Setting("FormOrderSettings.12", "", true, false));
                flSettings.Add(new Setting("FormOrderSettings.24", "", true, false));
                flSettings.Add(new Setting("FormOrderSettings.36", "", true, true));
                return;
            }
        }

        /// <summary>
        /// Each key constant below has the same text as the string literals used in the methods
        /// above. Changing a key means changing the matching literals too, or the header and name
        /// lookups stop matching.
        /// </summary>
        private const string headerkey_ServiceLevel = "FormOrderSettings.lblServiceLevel";

        private const string headerkey_KPT = "FormOrderSettings.lblKPT";

        private const string headerkey_ImageSelect = "FormOrderSettings.lblImageSelect";

        private const string headerkey_RedEye = "FormOrderSettings.RedEye";

        private const string headerkey_DigitalICE = "FormOrderSettings.lblDigitalICE";

        private const string headerkey_BandW = "FormOrderSettings.lblBWFilm";

        private const string headerkey_OrderType = "FormOrderSettings.lblOrderType";

        private const string headerkey_ScanRes = "FormOrderSettings.lblScanResolution";

        private const string headerkey_FilmType = "FormOrderSettings.lblFilmType";

        private const string headerkey_FilmLength = "FormOrderSettings.lblFilmLength";

        private const string headerkey_ScannerType = "FormOrderSettings.lblScannerType";

        private const string settingkey_KPTEnhanced = "FormOrderSettings.KPTEnhanced";

        private const string settingkey_KPTOn = "FormOrderSettings.KPTOn";

        private const string settingkey_KPTOff = "FormOrderSettings.KPTOff";

        private const string settingkey_KPTPro = "FormOrderSettings.KPTPro";

        private const string settingkey_SelectAll = "FormOrderSettings.ImageSelectAll";

        private const string settingkey_ManualSelect = "FormOrderSettings.ImageSelectManual";

        private const string settingkey_On = "FormOrderSettings.lblOn";

        private const string settingkey_Off = "FormOrderSettings.lblOff";

        private const string settingkey_NewOrder = "FormOrderSettings.OrderTypeNewFull";

        private const string settingkey_Reorder = "FormOrderSettings.OrderTypeReorderFull";

        private const string settingkey_CutStrips = "FormOrderSettings.OrderTypeCutStrips";

        private const string settingkey_HighRes = "FormOrderSettings.ScanResHigh";

        private const string settingkey_MediumRes = "FormOrderSettings.ScanResMedium";

        private const string settingkey_LowRes = "FormOrderSettings.ScanResLow";

        private const string settingkey_Reprint = "FormOrderSettings.FDReprint";

        private const string settingkey_35mm = "FormOrderSettings.35mm";

        private const string settingkey_APS = "FormOrderSettings.APS";

        private const string settingkey_12 = "FormOrderSettings.12";

        private const string settingkey_15 = "FormOrderSettings.15";

        private const string settingkey_24 = "FormOrderSettings.24";

        private const string settingkey_25 = "FormOrderSettings.25";

        private const string settingkey_36 = "FormOrderSettings.36";

        private const string settingkey_40 = "FormOrderSettings.40";

        private const string settingkey_FlatbedScanner = "FormOrderSettings.FlatbedScanner";

        private const string settingkey_RapidPrintScanner = "FormOrderSettings.RapidPrintScanner";

        /// <summary>
        /// Logger named "FormOrderSettings", used by the instance error paths. The static
        /// SetupPrioritySelection builds its own.
        /// </summary>
        private LoggingHelper m_log;

        /// <summary>
        /// Lazily created by GetPOHelper for m_eInputSource, and set back to null after save or
        /// cancel.
        /// </summary>
        private PickupOptionsHelper m_poHelper;

        /// <summary>
        /// Set only by EnteringForm. FormTitle, ControlClicked, SaveClicked and GetPOHelper all
        /// depend on it.
        /// </summary>
        private InputSource m_eInputSource;

        /// <summary>
        /// Static, so every controller instance shares one list. Any EnteringForm or
        /// CreateSettingList call replaces it, and every header lookup in this class searches it.
        /// </summary>
        private static List<SettingsListItem> m_arrOrderSettings;
    }
}
