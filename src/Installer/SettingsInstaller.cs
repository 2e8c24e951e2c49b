/*
 * Makes the settings components injectable. Each individual setting and the audio mixer group map
 * resolve to one component found in the scene hierarchy. The three provider interfaces are grouped
 * by control kind: slider, toggle and single select. The settings dialog is bound last in the same
 * single-instance way, so the menu and transition scripts that inject it all receive the same
 * object.
 */
using Gallenia.SimpleLogging;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Active_Monitor;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Active_Resolution;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Audio;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Axis_Inversion;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Controller_Speed;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Max_Fps;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Mouse_Speed;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Screen_Mode;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Touch_Speed;
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Visual_Elements;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Installer
{
    public class SettingsInstaller : MonoInstaller
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
            ?.DeclaringType);

        public override void InstallBindings()
        {
            Log.Debug("Installing Bindings ...");

            // Single-instance bindings: each type resolves to the first matching component found
            // in the hierarchy, and that one instance is shared by every consumer.
            Container.Bind<AudioMixerGroupsById>().FromComponentInHierarchy().AsSingle();
            Container.Bind<ActiveMonitor>().FromComponentInHierarchy().AsSingle();
            Container.Bind<ActiveResolution>().FromComponentInHierarchy().AsSingle();
            Container.Bind<AxisInversion>().FromComponentInHierarchy().AsSingle();
            Container.Bind<ScreenMode>().FromComponentInHierarchy().AsSingle();
            Container.Bind<MouseSpeed>().FromComponentInHierarchy().AsSingle();
            Container.Bind<ControllerSpeed>().FromComponentInHierarchy().AsSingle();
            Container.Bind<TouchSpeed>().FromComponentInHierarchy().AsSingle();
            Container.Bind<MaxFps>().FromComponentInHierarchy().AsSingle();
            // FromComponentsInHierarchy collects every implementing component rather than only the
            // first. A consumer that injects a list of providers therefore receives each of them.
            Container.Bind<ISettingsSliderProvider>().FromComponentsInHierarchy().AsSingle();
            Container.Bind<ISettingsToggleProvider>().FromComponentsInHierarchy().AsSingle();
            Container.Bind<ISettingsSingleSelectProvider>().FromComponentsInHierarchy().AsSingle();

            // MenuCanvas, SettingsMenuAction and CloseSettingsDialog inject this dialog, so they
            // rely on this binding.
            Container.Bind<SettingsDialog>().FromComponentInHierarchy().AsSingle();
        }
    }
}
