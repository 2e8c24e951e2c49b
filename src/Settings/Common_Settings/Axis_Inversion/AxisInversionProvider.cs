/*
 * Binds a settings toggle to the inversion flag of one axis chosen in the inspector. It reads and
 * saves the flag through AxisInversion, and its id is the lower-cased axis name, the same suffix
 * AxisInversion uses in its key.
 */
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Axis_Inversion
{
    public class AxisInversionProvider : MonoBehaviour, ISettingsToggleProvider
    {
        [SerializeField]
        private AxisInversionType axisInversionType;
        
        [Inject]
        private AxisInversion _axisInversion;
        
        public void OnSelectionChanged(bool value)
        {
            _axisInversion.SaveSetting(axisInversionType, value);
        }

        public bool GetInitialState()
        {
            return _axisInversion.GetCurrentSetting(axisInversionType);
        }

        public string GetId()
        {
            return axisInversionType.ToString().ToLower();
        }
    }
}
