/*
 * Names which axis is inverted for which input: mouse, controller or touch. None is the first
 * member, so it is the enum's default value.
 */
namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Axis_Inversion
{
    public enum AxisInversionType
    {
        None,
        XAxisMouseInversion,
        YAxisMouseInversion,
        XAxisControllerInversion,
        YAxisControllerInversion,
        XAxisTouchInversion,
        YAxisTouchInversion
    }
}
