/*
 * Lets the user enable or disable the selectable pickup service levels. EnteringForm maps each row
 * shown to an option index in PickupOptionsHelper, the get and set methods translate through that
 * map, and Save or Cancel either saves or restores the helper's settings before going back.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{
    public class FormSetupServiceLevelsController : SetupKioskFormController, FormSetupServiceLevels.IController
    {
        private LoggingHelper _logger;
        private Velneto.DPS.AppObjects.PickupOptionsHelper m_PickUpHelper;
        /// <summary>
        /// Keys are row positions and values are helper option indexes, both boxed ints; for
        /// options 0 to 4 with 0, 2 and 3 selectable it maps 0 to 0, 1 to 2 and 2 to 3.
        /// </summary>
        private Hashtable m_htServiceLevels = new Hashtable();

        public FormSetupServiceLevelsController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupServiceLevelsController");

            // If construction fails the helper stays null; EnteringForm then catches the resulting
            // exception and leaves the map empty, so the getters return false and "".
            try
            {
                m_PickUpHelper = new Velneto.DPS.AppObjects.PickupOptionsHelper();
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Error: " + ex.ToString());
            }
        }

        public virtual void EnteringForm()
        {
            try
            {
                m_htServiceLevels.Clear();

                int nIndex = 0;
                for (int i = 0; i < m_PickUpHelper.NumberOfOptions; i++)
                {
                    if (m_PickUpHelper.IsSelectable(i))
                    {
                        m_htServiceLevels.Add(nIndex++, i);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Exception occurred while getting a list of available service levels. {0}", ex.ToString());
            }
        }

        public void SaveBtnClicked()
        {
            m_PickUpHelper.SaveAllSettings();

            HandlePrevious();
        }

        public void CancelBtnClicked()
        {
            m_PickUpHelper.RestoreCurrentSettings();

            HandlePrevious();
        }

        public bool GetServiceTypeEnabled(int index)
        {
            if ((null == m_htServiceLevels) || (0 >= m_htServiceLevels.Count)) return false;

            // A row not in the map yields null from the Hashtable, and unboxing that null to int
            // throws a NullReferenceException.
            return m_PickUpHelper.IsEnabled((int)m_htServiceLevels[index]);
        }

        public void SetServiceTypeEnabled(int index, bool check)
        {
            // Has no empty-map guard, so on an empty map any index throws when unboxed.
            m_PickUpHelper.SetEnabled((int)m_htServiceLevels[index], check);
        }

        public string GetServiceTypeName(int index)
        {
            if ((null == m_htServiceLevels) || (0 >= m_htServiceLevels.Count)) return "";

            return m_PickUpHelper.UIDatabaseKey((int)m_htServiceLevels[index]);
        }

        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.Default;
        }
    }
}
