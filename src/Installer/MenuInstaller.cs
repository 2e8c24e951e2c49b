/*
 * Registers the menu, its canvas and the menu actions with the Zenject container.
 */
using Gallenia.SimpleLogging;
using Gallenia.SimpleUiKit.Core.Menu;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Installer
{
    public class MenuInstaller : MonoInstaller
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
            ?.DeclaringType);

        public override void InstallBindings()
        {
            Log.Debug("Installing Bindings ...");

            // The full name is required because, inside this namespace, a bare Menu resolves to
            // the Gallenia.SimpleUiKit.Core.Menu namespace before the using directive is
            // considered.
            Container.Bind<Gallenia.SimpleUiKit.Core.Menu.Menu>().FromComponentInHierarchy().AsSingle();
            Container.Bind<MenuCanvas>().FromComponentInHierarchy().AsSingle();
            // The plural form collects every matching component, so MenuButton's injected list
            // holds each action.
            Container.Bind<IMenuAction>().FromComponentsInChildren();
        }
    }
}
