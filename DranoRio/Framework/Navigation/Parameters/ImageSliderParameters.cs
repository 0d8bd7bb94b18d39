/*
 * Passes an image slider its images and a starting position; both are stored unchanged and are
 * read-only afterwards.
 */
using DranoRio.Models.Entities.Stations;

namespace DranoRio.Framework.Navigation.Parameters
{
    public class ImageSliderParameters
    {
        public ImageSliderParameters(Image[] images, int position)
        {
            Images = images;
            Position = position;
        }
        public Image[] Images { get; }
        public int Position { get; }
    }
}
