using Gallenia.SimpleLogging;
using Gallenia.SimpleUiKit.Core.Camera;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Installer
{
    /// <summary>
    /// Makes the kit's camera marker component and the notifications injectable as single instances
    /// found in the scene.
    /// </summary>
    public class SimpleUiKitInstaller : MonoInstaller
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
            ?.DeclaringType);

        public override void InstallBindings()
        {
            Log.Debug("Installing Bindings ...");

            Container.Bind<SimpleUiKitCamera>().FromComponentInHierarchy().AsSingle();
            Container.Bind<Notifications.Notifications>().FromComponentInHierarchy().AsSingle();
        }
    }
}
