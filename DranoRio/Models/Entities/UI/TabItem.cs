/*
 * Describes one tab by tag, normal and selected image names, and an optional title and
 * accessibility hint, all fixed at construction.
 */
namespace DranoRio.Models.Entities.UI
{
    public class TabItem
    {
        public int Tag { get; }
        public string Image { get; }
        public string SelectedImage { get; }
        public string Title { get; }
        public string AccessibilityHint { get; }

        public TabItem(int tag, string image, string selectedImage, string title = null, string accessibilityHint = null)
        {
            Tag = tag;
            Image = image;
            SelectedImage = selectedImage;
            Title = title;
            AccessibilityHint = accessibilityHint;
        }
    }
}
