using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Controller of the XL common image selection screen (FormCommonImageSelection): the pictures of the session's
    /// current input source collection, of which the customer picks the ones the product uses. The picked pictures are
    /// the task's selected set in MIKE (State "SelectedImageSetID"); Continue checks the number picked and, for pictures
    /// whose high resolution file is still on the phone or web album, fetches it first, then navigates "continue".
    /// </summary>
    public class FormCommonImageSelectionController : KpkFormController, FormCommonImageSelection.IController, INotifyPropertyChanged
    {
        private readonly LoggingHelper _log = new LoggingHelper("FormCommonImageSelectionController");
        private MIKE _mikeObjects;
        private int _selectedSetCount;

        /// <summary>
        /// The task's selected set in MIKE.
        /// </summary>
        protected ISelectedSet _selectedSet;

        public FormCommonImageSelectionController(Navigator navigator)
            : base(navigator)
        {
            Pictures = new ObservableCollection<IInputSource>();
            SelectedSet = new ObservableCollection<IInputSource>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when Continue is pressed with fewer pictures picked than the screen needs.
        /// </summary>
        public event ShowNoPictureSelectedWarningEventHandler ShowNoPictureSelectedWarning;

        /// <summary>
        /// The pictures of the current input source collection.
        /// </summary>
        public ObservableCollection<IInputSource> Pictures { get; private set; }

        /// <summary>
        /// The pictures picked (the selected set).
        /// </summary>
        public ObservableCollection<IInputSource> SelectedSet { get; private set; }

        /// <summary>
        /// The number of pictures picked.
        /// </summary>
        public int SelectedSetCount
        {
            get { return _selectedSetCount; }
            set
            {
                _selectedSetCount = value;
                RaisePropertyChanged("SelectedSetCount");
            }
        }

        /// <summary>
        /// The text under the screen's title; none by default.
        /// </summary>
        public virtual string SubHeaderText
        {
            get { return null; }
        }

        public bool ShowSubHeaderText
        {
            get { return !String.IsNullOrEmpty(SubHeaderText); }
        }

        /// <summary>
        /// Whether the screen limits the number of pictures picked to MaximumSelectionCount.
        /// </summary>
        protected virtual bool HasMaximumSelectionCount
        {
            get { return false; }
        }

        protected virtual int MinimumSelectionCount
        {
            get { return 1; }
        }

        protected virtual int MaximumSelectionCount
        {
            get { return Int32.MaxValue; }
        }

        protected override string ActionNavigateValue
        {
            get { return "continue"; }
        }

        /// <summary>
        /// Whether the task state holds the key.
        /// </summary>
        protected bool StateContains(string key)
        {
            return State.Contains(key);
        }

        /// <summary>
        /// Loads the pictures of the current input source collection and the task's selected set.
        /// </summary>
        public override void EnteringForm()
        {
            base.EnteringForm();

            ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mikeObjects = taskSession.GetBusinessObject("mike") as MIKE;
            Hashtable sessionState = taskSession.GetBusinessObject("session-state") as Hashtable;

            SelectedSetIdentifier id = State.Contains("SelectedImageSetID") ? (SelectedSetIdentifier)State["SelectedImageSetID"] : null;
            _selectedSet = id != null ? _mikeObjects.GetSelectedSet(id) : null;
            if (_selectedSet == null)
            {
                id = _mikeObjects.CreateSelectedSet();
                State["SelectedImageSetID"] = id;
                _selectedSet = _mikeObjects.GetSelectedSet(id);
            }

            Pictures.Clear();
            string collectionName = sessionState != null ? sessionState["current-input-source-collection"] as string : null;
            if (!String.IsNullOrEmpty(collectionName))
            {
                foreach (IInputSource inputSource in _mikeObjects.GetInputSourceCollection(collectionName).GetInputSources())
                {
                    Pictures.Add(inputSource);
                }
            }
            else
            {
                _log.LogWarn("EnteringForm: the session has no current input source collection.");
            }

            RefreshSelectedSet();
        }

        /// <summary>
        /// Picks a picture, or takes a picked one out of the selected set.
        /// </summary>
        public virtual void SelectPicture(IInputSource picture)
        {
            if (picture == null || _selectedSet == null)
            {
                return;
            }

            if (_selectedSet.InputSourceIsInSet(picture))
            {
                _selectedSet.RemoveInputSourceFromSet(picture);
            }
            else if (!HasMaximumSelectionCount || _selectedSet.NumberOfInputSourcesInSet < MaximumSelectionCount)
            {
                _selectedSet.AddInputSourceToSet(picture);
            }

            RefreshSelectedSet();
        }

        public override async void HandleAction()
        {
            if (CheckSelectionCountAndDisplayWarning(false))
            {
                List<object> needHighRes = NeedToCheckForHighResData;
                if (needHighRes.Count > 0 && !await BeginCheckingForHighResDataAsync(needHighRes))
                {
                    return;
                }
                base.HandleAction();
            }
        }

        /// <summary>
        /// Whether the number of pictures picked suits the screen; if not, and the warning was not shown already, shows it.
        /// </summary>
        protected virtual bool CheckSelectionCountAndDisplayWarning(bool alreadyShown)
        {
            bool validSelection = ValidateSelection();
            if (!validSelection && !alreadyShown && ShowNoPictureSelectedWarning != null)
            {
                ShowNoPictureSelectedWarning();
            }
            return validSelection;
        }

        protected virtual bool ValidateSelection()
        {
            return SelectedSetCount >= MinimumSelectionCount
                && (!HasMaximumSelectionCount || SelectedSetCount <= MaximumSelectionCount);
        }

        /// <summary>
        /// The picked pictures whose high resolution file is not here yet (phone, web album).
        /// </summary>
        protected List<object> NeedToCheckForHighResData
        {
            get
            {
                return SelectedSet.Select(inputSource => inputSource.Source)
                    .OfType<IRenderableNeedsABoost>()
                    .Where(source => source.NeedsABoost)
                    .Cast<object>()
                    .ToList();
            }
        }

        /// <summary>
        /// Fetches the high resolution files of the pictures; true when all are here.
        /// </summary>
        protected Task<bool> BeginCheckingForHighResDataAsync(List<object> imageObjects)
        {
            return Task.Run(() =>
            {
                bool allFetched = true;
                foreach (IRenderableNeedsABoost source in imageObjects.OfType<IRenderableNeedsABoost>())
                {
                    if (!source.Fetch(ImageSize.High))
                    {
                        _log.LogWarn("BeginCheckingForHighResDataAsync: the high resolution file of a picture could not be fetched.");
                        allFetched = false;
                    }
                }
                return allFetched;
            });
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void RefreshSelectedSet()
        {
            SelectedSet.Clear();
            foreach (IInputSource inputSource in _selectedSet.InputSourcesInSet)
            {
                SelectedSet.Add(inputSource);
            }
            SelectedSetCount = _selectedSet.NumberOfInputSourcesInSet;
        }
    }
}
