/*
 * Implemented by components that change layout depending on whether the screen aspect ratio is
 * narrower than 16:9.
 */
namespace Gallenia.SimpleUiKit.Responsive_Design.Scripts
{
    public interface IResponsive
    {
        void SwitchToResolutionNarrowerThan16To9();
        void SwitchToResolutionEqualOrWiderThan16To9();
    }
}
