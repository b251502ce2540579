/*
 * Graphic built on GraphicImage whose image set AddImages replaces.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MinoVel
{
    public class GraphicButton:GraphicImage
    {
        public GraphicButton()
        {
            m_images = null;
        }

        public bool AddImages(List<Image> bmpList)
        {
            bool added = false;
            // A null or empty list leaves m_images null and returns false.
            m_images = null;
            if(bmpList != null && bmpList.Count > 0)
            {
                m_images = bmpList.ToArray();
                // Keeps the inherited current index within the new set; for example, index 4 with
                // 3 images becomes 2.
                if(m_currentImage >= m_images.GetLength(0))
                {
                    m_currentImage = m_images.GetLength(0) - 1;
                }
                added = true;
            }
            return added;
        }


    }
}
