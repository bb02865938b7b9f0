/*
 * Feeds the online training screen from configuration. Under OnlineTrainingModules it reads a
 * comma-separated list of languages, and for each language a module count plus numbered Module
 * sections that hold each module's Name and File. The view reads the language keys and their flag
 * graphics first, then asks for one language's module names, then maps a chosen name to its lesson
 * file. The last step depends on the parallel name and file lists filled by GetListOfModuleNames,
 * so it must come after that call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using LanguageDefinition = Velneto.RetailPlatform.Media.Languages.LanguageDefinition;

namespace Velneto.PM.Views.Setup
{
    internal class FormOnlineUserTrainingController : SetupKioskFormController, FormOnlineUserTraining.IController
    {
        #region Constants
        private const string MAIN_CONFIG_KEY = "OnlineTrainingModules";
        private const string LANGUAGE_LIST_KEY = "Languages";
        private const string MODULE_NUMBER_KEY = "NumberOfModules";
        private const string MODULE_FRAGEMENT_KEY = "Module";
        private const string MODULE_NAME_KEY = "Name";
        private const string MODULE_FILE_KEY = "File";
        #endregion

        #region Private Data Members
        private LoggingHelper _logger;
        private List<string> _languageKeys;
        private List<string> _modNameList;
        private List<string> _modFileList;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FormOnlineUserTrainingController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormOnlineUserTrainingController");
        }
        #endregion

        #region FormOnlineUserTraining methods
        /// <summary>
        /// Rebuilt on each read with one graphic key per language key in the same order, so index i
        /// of both lists refers to the same language.
        /// </summary>
        public List<string> ListOfFlagKeys
        {
            get
            {
                List<string> flagKeys = new List<string>();
                List<string> langKeys = ListOfLangKeys;

                foreach(string lang in langKeys)
                {
                    flagKeys.Add(LanguageDefinition.GetButtonGraphicKey(lang));
                }

                return flagKeys;
            }
        }

        public List<string> ListOfLangKeys
        {
            get
            {
                // Cached after the first non-empty read. An empty result leaves the cache empty,
                // so configuration is read again next time.
                if (_languageKeys == null || _languageKeys.Count == 0)
                {

                    //Create and populate _languageKeys list from the comma delimited language keys stored in config
                    _languageKeys = new List<string>();

                    string languageString = Cfg.GetString(MAIN_CONFIG_KEY, LANGUAGE_LIST_KEY);
                    if (languageString != "")
                    {
                        // Pieces are kept exactly as split, with no trimming, so "en, fr" gives
                        // "en" and " fr".
                        string[] languageArray = languageString.Split(',');

                        foreach (string language in languageArray)
                        {
                            _languageKeys.Add(language);
                        }
                    }
                }

                return _languageKeys;
            }
        }

        /// <summary>
        /// Both cached lists are replaced on every call, so lesson lookups refer to the language
        /// most recently requested.
        /// </summary>
        public List<string> GetListOfModuleNames(string selectedlanguage)
        {
            //Create and populate _modNameList from previously equated moduleName and moduleFilePath stored in config

            _modNameList = new List<string>();

            _modFileList = new List<string>();

            // Sections nest with backslashes: for "en" the count is read from
            // OnlineTrainingModules\en and module 1 from OnlineTrainingModules\en\Module1. A count
            // of 0 leaves both lists empty.
            int numberOfModules = Cfg.GetInt(MAIN_CONFIG_KEY + @"\" + selectedlanguage, MODULE_NUMBER_KEY);

            for(int i = 0; i < numberOfModules; i++)
            {
                // Config sections are numbered from 1 while the loop counts from 0, hence i+1.
                string currentModuleName = Cfg.GetString(MAIN_CONFIG_KEY + @"\" + selectedlanguage + @"\" + MODULE_FRAGEMENT_KEY + (i+1).ToString(), MODULE_NAME_KEY);
                string currentModuleFile = Cfg.GetString(MAIN_CONFIG_KEY + @"\" + selectedlanguage + @"\" + MODULE_FRAGEMENT_KEY + (i+1).ToString(), MODULE_FILE_KEY);

                _modNameList.Add(currentModuleName);
                _modFileList.Add(currentModuleFile);
            }

            return _modNameList;
        }

        public string GetSelectedLessonPath(string modulename)
        {
            // grab the path to the html file based on the module name

            string lessonPath = "";

            try
            {

                // The name and file lists share an index, and duplicate names resolve to the first
                // match. An unknown name gives -1, so the indexer throws; the exception is logged
                // and "" is returned. The same happens if no module list has been loaded yet.
                int index = _modNameList.IndexOf(modulename);

                lessonPath = _modFileList[index];

            }
            catch (Exception e)
            {
                _logger.LogErr("Exception caught getting lession path. " + e.Message + e.StackTrace);
            }
            
            return lessonPath;
        }

        public void Navigate()
        {
            // Passes the "continue" transition to the base Navigate overload; without the argument
            // this call would resolve to this method again.
            this.Navigate("continue");
        }
        #endregion
    }
}
