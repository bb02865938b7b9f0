/*
 * Keeps qualified paths to several recipe files in static fields and copies the one that fits the
 * current configuration over the destination recipe. Every setter passes its value through
 * PathAccessor.Qualify, and the getters return the stored result unchanged.
 * ChangeRecipeForMultiHead chooses a source from the lab flag and the satellite state.
 * ChangeRecipeForPCM first overwrites the lab and lab-satellite recipes with their PCM versions,
 * then calls ChangeRecipeForMultiHead, so a lab choice picks up the PCM content. The paths must be
 * set before either method runs, and failures inside both methods are logged rather than thrown.
 */
using System;
using System.IO;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.MultiheadHelper;

namespace Velneto.PM.EnablerManagement
{
    public class SatelliteHelper
    {
        /// <summary>
        /// One logger shared by every static method of the class.
        /// </summary>
        private static LoggingHelper logger = new LoggingHelper("SatelliteHelper");

        /// <summary>
        /// These stay null until their setters run; a null source then fails the File.Exists check
        /// below and is logged instead of copied.
        /// </summary>
        private static string _defaultRecipe = null;
        private static string _labRecipe = null;
        private static string _satelliteRecipe = null;
        private static string _labSatelliteRecipe = null;
        private static string _recipe = null;

        private static string _PCMLabRecipe = null;
        private static string _PCMLabSatelliteRecipe = null;

        public static string DefaultRecipe
        {
            get
            {
                return SatelliteHelper._defaultRecipe;
            }
            set
            {
                _defaultRecipe = PathAccessor.Qualify(value);
            }
        }
        public static string LabRecipe
        {
            get
            {
                return SatelliteHelper._labRecipe;
            }
            set
            {
                _labRecipe = PathAccessor.Qualify(value);
            }
        }
        public static string SatelliteRecipe
        {
            get
            {
                return SatelliteHelper._satelliteRecipe;
            }
            set
            {
                _satelliteRecipe = PathAccessor.Qualify(value);
            }
        }
        public static string LabSatelliteRecipe
        {
            get
            {
                return SatelliteHelper._labSatelliteRecipe;
            }
            set
            {
                _labSatelliteRecipe = PathAccessor.Qualify(value);
            }
        }
        public static string DestinationRecipe
        {
            get
            {
                return SatelliteHelper._recipe;
            }
            set
            {
                _recipe = PathAccessor.Qualify(value);
            }
        }

        public static string PCMLabRecipe
        {
            get
            {
                return SatelliteHelper._PCMLabRecipe;
            }
            set
            {
                _PCMLabRecipe = PathAccessor.Qualify(value);
            }
        }

        public static string PCMSatLabRecipe
        {
            get
            {
                return SatelliteHelper._PCMLabSatelliteRecipe;
            }
            set
            {
                _PCMLabSatelliteRecipe = PathAccessor.Qualify(value);
            }
        }

        /// <summary>
        /// Selection, for example: anyLabEnabled=true on a satellite uses the lab-satellite recipe,
        /// true elsewhere uses the lab recipe, false on a satellite uses the satellite recipe, and
        /// false elsewhere keeps the default recipe.
        /// </summary>
        public static void ChangeRecipeForMultiHead(bool anyLabEnabled)
        {
            logger.LogInfo("ChangeRecipeForMultiHead");
            try
            {
                bool isSatellite = MultiheadHelper.IsSatellite;
                logger.LogInfo("configuration say anyLab={0} satellite={1}", anyLabEnabled.ToString(), isSatellite.ToString());
                string recipeSource = _defaultRecipe;
                if (anyLabEnabled)
                {
                    if (isSatellite)
                    {
                        recipeSource = _labSatelliteRecipe;
                    }
                    else
                    {
                        recipeSource = _labRecipe;
                    }
                }
                else if (isSatellite)
                {
                    recipeSource = _satelliteRecipe;
                }
                logger.LogInfo("recipe={0}", recipeSource);

                // When the chosen source is missing, the destination file is left as it was.
                if (File.Exists(recipeSource))
                {
                    // Clearing attributes first lets File.Copy overwrite a read-only destination;
                    // an overwrite of a read-only target throws.
                    if (File.Exists(_recipe))
                    {
                        File.SetAttributes(_recipe, FileAttributes.Normal);
                    }
                    File.Copy(recipeSource, _recipe, true);
                }
                else
                {
                    logger.LogErr("Source recipe file does not exist! {0}", recipeSource);
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, so the stack trace is lost.
                logger.LogErr(e.Message);
            }
        }

        /// <summary>
        /// anyLabEnabled plays no part in the PCM copies; it is only passed on to the recipe
        /// selection at the end.
        /// </summary>
        public static void ChangeRecipeForPCM(bool anyLabEnabled)
        {
            logger.LogInfo("ChangeRecipeForPCM");
            try
            {
                // The two PCM copies are independent: a missing file is logged and the method
                // moves on to the next copy.
                if (File.Exists(_PCMLabRecipe))
                {
                    if (File.Exists(_labRecipe))
                    {
                        File.SetAttributes(_labRecipe, FileAttributes.Normal);
                    }
                    File.Copy(_PCMLabRecipe, _labRecipe, true);
                }
                else
                {
                    logger.LogErr("PCM Lab Recipe file does not exist! {0}", _PCMLabRecipe);
                }

                // Same overwrite step for the satellite variant, clearing attributes on the target
                // before copying.
                if (File.Exists(_PCMLabSatelliteRecipe))
                {
                    if (File.Exists(_labSatelliteRecipe))
                    {
                        File.SetAttributes(_labSatelliteRecipe, FileAttributes.Normal);
                    }
                    File.Copy(_PCMLabSatelliteRecipe, _labSatelliteRecipe, true);
                }
                else
                {
                    logger.LogErr("PCM Sat Lab Recipe file does not exist! {0}", _PCMLabSatelliteRecipe);
                }

                // Runs even when both PCM copies were skipped, so the destination is still
                // refreshed from the current lab or default files.
                ChangeRecipeForMultiHead(anyLabEnabled);
            }
            catch (Exception e)
            {
                // An exception here comes from the PCM copies, since ChangeRecipeForMultiHead
                // catches its own exceptions; any copy not yet made is skipped, along with the
                // recipe selection.
                logger.LogErr(e.Message);
            }
        }
    }
}
