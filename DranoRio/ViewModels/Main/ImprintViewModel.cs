/*
 * Empty view model; its attribute tracks the page as "Imprint" at "/imprint".
 */
using FenbeFen.Plugin.Matomo.Utilities.Attributes;

namespace DranoRio.ViewModels.Main
{
    [Tracking("Imprint", "/imprint")]
    public class ImprintViewModel : BaseViewModel
    {
    }
}
