/*
 * Wraps one image file and up to two companion files of the same name, found in sibling
 * directories whose names start with "Down" and "Tier2". The constructors set the main path first
 * and then resolve the three candidate paths once into m_filenames. InitializeFileNames reads
 * FullImageName, so that order is required. Bitmaps are read through GetBitmap(string), which
 * copies the file into memory so no file handle stays open. ThumbNailImage instead scales the main
 * file to fit Dimensions. Missing or unreadable files give null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace FenvoDor
{
    public class CImageThumb
    {
        #region member_variables
        private int m_ImgWidth;
        private int m_ImgHeight;
        private ImageType m_eImageType;
        /// <summary>
        /// Index 0 is the main image, 1 the Down companion and 2 the Tier2 companion. A companion
        /// entry is an empty string when GetImagePath finds no single matching directory.
        /// </summary>
        private string[] m_filenames;
        private string m_FullImageName;
        #endregion

        #region properties
        public ImageType ImageType
        {
            get{ return m_eImageType;}
            set{ m_eImageType = value;}
        }

        /// <summary>
        /// Gets the size of the master image.
        /// </summary>
        /// <value>The size of the image.</value>
        public Size ImageSize
        {
            // Decodes the main image on every read and returns 0x0 when it cannot be loaded.
            get
            {
                Size size = new Size(0,0);
                Bitmap bmp = GetBitmap(0);
                if(bmp != null)
                {
                    size = bmp.Size;
                }
                return size;
            }
        }
        #endregion
        #region constructors_and_destructors
        public CImageThumb(string imageFileName, System.Drawing.Size thumbNailSize,ImageType imgType)
        {
            this.FullImageName = imageFileName;
            this.Dimensions = thumbNailSize;
            this.ImageType = imgType;
            m_filenames = this.InitializeFileNames();

        }

        /// <summary>
        /// Leaves Dimensions at 0x0. ThumbNailImage then always scales into an empty container,
        /// gets an empty size and returns null.
        /// </summary>
        public CImageThumb(string imageFileName)
        {
            this.FullImageName = imageFileName;
            m_filenames = this.InitializeFileNames();
        }

        /// <summary>
        /// GetBitmap(int) and GetImageList depend on this index order.
        /// </summary>
        private string[] InitializeFileNames()
        {
            string[] names = new string[3];
            names[0] = this.FullImageName;
            names[1] = GetImagePath("Down");
            names[2] = GetImagePath("Tier2");
            return names;
        }


        #endregion
        #region properties

        public Size Dimensions
        {
            get{ return new Size(m_ImgWidth,m_ImgHeight);}
            set{ m_ImgWidth = value.Width; m_ImgHeight = value.Height;}
        }

        private bool ImageExists(string name)
        {
            bool exists = false;
            if(name != null && name.Length > 0)
            {
                exists = File.Exists(name);
            }
            return exists;
        }
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                string iName = this.ImageFileName;
                if(iName != null && iName.Length > 0)
                {
                    // Cuts at the first period rather than the last, so "a.b.png" gives "a".
                    int indexOfPeriod = iName.IndexOf('.');
                    if(indexOfPeriod >= 0)
                    {
                        iName = iName.Substring(0,indexOfPeriod);
                    }
                }
                return iName;
            }
        }

        /// <summary>
        /// Gets the name of the image file.
        /// </summary>
        /// <value>The name of the image file.</value>
        public string ImageFileName
        {
            get
            {
                // FileInfo.Name is the file name with its extension and without the directory.
                FileInfo fileInfo = new FileInfo(m_FullImageName);			
                return fileInfo.Name;
            }
        }

        public string ParentDirectory
        {
            get
            {
                FileInfo fileInfo = new FileInfo(m_FullImageName);			
                return fileInfo.Directory.ToString();
            }
        }

        /// <summary>
        /// Gets the thumb nail image.
        /// </summary>
        /// <value>The thumb nail image.</value>
        public Bitmap ThumbNailImage
        {
            get
            {
                Bitmap bmp = null;
                try
                {
                    Bitmap img = new Bitmap(m_FullImageName);
                    if(img != null)
                    {
                        // The thumbnail is a separate bitmap, so the full-size source is disposed
                        // when this block ends, which releases the file.
                        using(Bitmap imgThumb = img)
                        {
                            Size size = img.Size;
                            // Scales only when the image reaches the box in either direction. With
                            // Dimensions 87x85 and a 174x100 image, the scale is min(87/174,
                            // 85/100) = 0.5, giving 87x50. An image smaller than the box in both
                            // directions keeps its own size.
                            if(size.Width >= m_ImgWidth || size.Height >= m_ImgHeight)
                            {
                                size = CalveRio.ControlUtilities.GetSizeFromContainer(new Size(m_ImgWidth,m_ImgHeight),img.Size);
                            }
                            if(!size.IsEmpty)
                            {
                                bmp = imgThumb.GetThumbnailImage(size.Width,size.Height,null,IntPtr.Zero) as Bitmap; 
                            }                        
                        }
                    }
                }
                catch(Exception)
                {
                }
                return bmp;
            }
        }
        public string FullImageName
        {
            get{return m_FullImageName;}
            set{m_FullImageName = value;}
        }
        #endregion

        private Bitmap GetBitmap(string filename)
        {
            Bitmap bmp = null;
            try
            {
                // Empty companion paths fail this check, so they give null without throwing.
                if(File.Exists(filename))
                {
                    Bitmap img = new Bitmap(filename);
                    if(img != null)
                    {
                        // Saving into a MemoryStream in the file's own format and rebuilding from
                        // that stream lets the file-backed bitmap be disposed. The returned bitmap
                        // reads from this stream, so the stream is not disposed here.
                        Stream imgStream = new MemoryStream();
                        img.Save(imgStream,img.RawFormat);
                        // need to close our file handle
                        img.Dispose();
                        bmp = new Bitmap(imgStream);
                    }
                }
            }
            catch(Exception)
            {
                bmp = null;
            }
            return bmp;
        }
        /// <summary>
        /// Gets the bitmap from the Image directory, first tries the full image path,
        /// then tries the Down image, and lastly tries the Tier Two image 
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public Bitmap GetBitmap(int index)
        {
            Bitmap bmp = null;

            // Out-of-range indexes give null instead of throwing.
            if(m_filenames != null && index >= 0 && index < m_filenames.Length)
            {
                bmp = GetBitmap(m_filenames[index]);
            }
            return bmp;
        }

        /// <summary>
        /// Gets the path of this image in the sibling directory whose name starts with the given prefix.
        /// </summary>
        /// <returns></returns>
        private string GetImagePath(string ImagePath)
        {
            // Searches the directories beside the image's own directory (the children of its
            // grandparent) for names matching the prefix followed by anything. Only exactly one
            // match gives a path: that directory combined with this image's file name, whether or
            // not the file exists there. Zero or several matches give an empty string.
            string path = string.Empty;
            // Look for a single matching sibling directory
            DirectoryInfo DinfoOriginal = new DirectoryInfo(this.ParentDirectory);	
            if(DinfoOriginal.Exists)
            {
                DirectoryInfo[] dirs = DinfoOriginal.Parent.GetDirectories(ImagePath + "*");

                if(dirs != null && dirs.GetLength(0) == 1)
                {
                    path = Path.Combine(dirs[0].FullName, ImageFileName);
                }
            }
            return path;
        }

        public List<Bitmap> GetImageList()
        {
            List<Bitmap> bitmapList = new List<Bitmap>();
            
            // Entries that fail to load are skipped, so the list holds zero to three bitmaps, in
            // main, Down, Tier2 order.
            for(int i = 0; i < m_filenames.GetLength(0); ++i)
            {
                Bitmap tmpBmp = GetBitmap(i);
                if(tmpBmp != null)
                {
                    bitmapList.Add(tmpBmp);
                }
            }
            return bitmapList;
        }

        /// <summary>
        /// Returns the Down in the normal image directory, if there is one
        /// </summary>
        /// <returns></returns>
        public CImageThumb DownImage
        {
            get
            {
                CImageThumb imgThumb = null;
                // The thumb is built only when the Down file exists. It shares this one's box size
                // and type, and it resolves its own companions relative to the Down directory.
                string path = GetImagePath("Down");
                if(System.IO.File.Exists(path))
                {			
                    imgThumb = new CImageThumb(path,
                        new Size(m_ImgWidth,m_ImgHeight),
                        this.ImageType);
                }
                return imgThumb;
            }
        }

        /// <summary>
        /// Returns the image data of this thumb, which is a bitmap.
        /// </summary>
        /// <returns></returns>
        public Bitmap GetImageData()
        {
            // Same result as GetBitmap(0), except that it reads FullImageName at call time rather
            // than the path cached by the constructor.
            return GetBitmap(FullImageName);
        }
    }
}
