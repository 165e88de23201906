using System;
using System.Drawing;
using System.Windows.Forms;
using qualelia.User.Forms.Properties;

namespace qualelia.User.Forms
{
    /// <summary> The usermanagement imagelist. </summary>
    public class UserImageList : IDisposable
    {
        /// <summary> ImageList with all the images. </summary>
        ImageList imgList;
        /// <summary> Index for the locale user. </summary>
        public const int ImageLocalUser = 0;
        /// <summary> Index for the add locale user. </summary>
        public const int ImageAddLocalUser = 1;
        /// <summary> Index for the delete locale user. </summary>
        public const int ImageDeleteLocalUser = 2;
        /// <summary> Index for the admin user. </summary>
        public const int ImageAdminUser = 3;
        /// <summary> Index for the AD user. </summary>
        public const int ImageADUser = 4;
        /// <summary> Index for the add AD user. </summary>
        public const int ImageAddADUser = 5;
        /// <summary> Index for the delete AD user. </summary>
        public const int ImageDeleteADUser = 6;
        /// <summary> Index for the AD group. </summary>
        public const int ImageADGroup = 7;
        /// <summary> Index for the PDA icon. </summary>
        public const int ImagePda = 8;
        /// <summary> Index for the HD Server icon. </summary>
        public const int ImageHd = 9;
        /// <summary> Index for the disabled user icon. </summary>
        public const int ImageDisconnected = 10;
        /// <summary> Index for the AD icon. </summary>
        public const int ImageAD = 11;
        /// <summary> Index for the Local icon. </summary>
        public const int ImageLocal = 12;
        /// <summary> Index for the load icon. </summary>
        public const int ImageLoad = 13;
        /// <summary> Index for the save icon. </summary>
        public const int ImageSave = 14;
        /// <summary> Index for the domain icon. </summary>
        public const int ImageDomain = 15;

        /// <summary> Index for the users icon. </summary>
        public const int ImageUsers = 16;
        /// <summary> Index for the black user icon. </summary>
        public const int ImageBlackUser = 17;
        /// <summary> Constructor. </summary>
        public UserImageList()
        {
            imgList = new ImageList();
            // The images are square with edge length 16, taken from the value of ImageUsers;
            // AddStrip slices the resource bitmap into tiles of this size, so the index constants
            // above follow the tile order in that strip.
            imgList.ImageSize = new Size( ImageUsers, ImageUsers );
            imgList.ColorDepth = ColorDepth.Depth32Bit;
            // AddStrip needs the bitmap width to be a multiple of the image width and its height
            // equal to the image height, otherwise it throws.
            imgList.Images.AddStrip( Resources.UsersFlatImagelist );
        }

        /// <summary> Gets the image list. </summary>
        public ImageList ImageList { get { return imgList; } }

        /// <summary> Frees resources used. </summary>
        public void Dispose()
        {
            // The image list is created in the constructor, so this class owns it; callers must
            // not dispose the returned ImageList themselves while this object is in use.
            imgList.Dispose();
        }
    }
}
