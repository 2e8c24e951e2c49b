/*
 * A single-method contract for an action that a menu entry triggers through Execute.
 */
namespace Gallenia.SimpleUiKit.Core.Menu
{
    public interface IMenuAction
    {
        void Execute();
    }
}
