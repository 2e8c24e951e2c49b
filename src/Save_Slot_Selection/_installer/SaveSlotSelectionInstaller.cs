/*
 * Zenject installer that binds the single SaveSlotDeletionDialog and SaveSlotAlphaContainer found
 * in the scene hierarchy, inactive objects included. The [Inject] fields of the save-slot UI
 * resolve to these objects.
 */
namespace Gallenia.SimpleUiKit.Core.Save_Slot_Selection._installer
{
    using System.Reflection;
    using Gallenia.SimpleLogging;
    using Zenject;

    public class SaveSlotSelectionInstaller : MonoInstaller
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public override void InstallBindings()
        {
            Log.Debug("Installing Bindings ...");
            Container.Bind<SaveSlotDeletionDialog>().FromComponentInHierarchy(true).AsSingle();
            Container.Bind<SaveSlotAlphaContainer>().FromComponentInHierarchy(true).AsSingle();
        }
    }
}
