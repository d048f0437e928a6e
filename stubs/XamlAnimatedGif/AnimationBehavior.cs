// Stand-in for the XamlAnimatedGif library, which no registry serves: it shows the GIF's first
// frame as a still image instead of animating it.
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace XamlAnimatedGif
{
    public static class AnimationBehavior
    {
        public static void SetSourceUri(Image image, Uri sourceUri)
        {
            image.Source = new BitmapImage(sourceUri);
        }
    }
}
