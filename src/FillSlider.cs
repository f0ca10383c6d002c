/*
 * A Slider that looks up its default style by the FillSlider type key instead of Slider's.
 */
using System.Windows;
using System.Windows.Controls;

namespace hpUIFramework
{
    public class FillSlider : Slider
    {
        static FillSlider()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FillSlider), new FrameworkPropertyMetadata(typeof(FillSlider)));
        }
    }
}
