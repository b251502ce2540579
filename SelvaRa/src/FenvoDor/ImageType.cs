using System.Windows.Forms;

namespace FenvoDor
{
    /// <summary>
    /// Explicit values keep each kind stable if it is stored or cast as an int.
    /// </summary>
    public enum ImageType : int
    {
        Source     = 0,
        Background = 1,
        Button     = 2,
        Pip        = 3,
        ImageList  = 4,
        // The names the GUI files use for the kinds above; IR images come from no viewer here.
        Image = ImageList,
        IR = 5,
        internalSourceImage = Source,
        ImageTypeSinglePage = Background,
        ImageTypeButton = Button,
        ImageTypeSourceKey = Source,
        ImageTypeImageList = ImageList,
        eImageBackground = Background,
        eImageSingleState = Button,
        eImagesMultiState = Source
    };
}
