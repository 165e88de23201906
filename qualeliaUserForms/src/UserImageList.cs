/*
 * Builds the user-management image list. A strip resource is split into 16-pixel images, and then
 * each index named by a constant is replaced by an icon from the icon library drawn at that size.
 * UserImageList owns the ImageList and disposes it, while UserIcon returns a separate group icon.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using qualelia.User.Forms.Properties;

namespace qualelia.User.Forms
{
    public class UserImageList : IDisposable
    {
        /// <summary>
        /// Owned here and released by Dispose, so the ImageList property must not be used after
        /// that call.
        /// </summary>
        ImageList imgList;

        /// <summary>
        /// Indexes into the image list; the constructor refills each one with a library icon.
        /// </summary>
        public const int ImageLocalUser = 0;
        public const int ImageAddLocalUser = 1;
        public const int ImageDeleteLocalUser = 2;
        public const int ImageAdminUser = 3;
        public const int ImageADUser = 4;
        public const int ImageAddADUser = 5;
        public const int ImageDeleteADUser = 6;
        public const int ImageADGroup = 7;
        public const int ImagePda = 8;
        public const int ImageHd = 9;
        public const int ImageDisconnected = 10;
        public const int ImageAD = 11;
        public const int ImageLocal = 12;
        public const int ImageLoad = 13;
        public const int ImageSave = 14;
        public const int ImageDomain = 15;
        public const int ImageUsers = 16;
        public const int ImageBlackUser = 17;

        public UserImageList()
        {
            imgList = new ImageList();
            // ImageUsers is 16, so this makes 16 by 16 images. The same constant also serves as
            // the size argument for every icon below.
            imgList.ImageSize = new Size(ImageUsers, ImageUsers);
            imgList.ColorDepth = ColorDepth.Depth32Bit;
            // AddStrip cuts the strip into images of that width. The index assignments below
            // replace existing entries, so the strip must supply at least 18 images.
            imgList.Images.AddStrip(Resources.UsersFlatImagelist);

            // Each assignment overwrites the strip image at that index, so the final list shows
            // the library icons rather than the strip.
            imgList.Images[ImageLocalUser] = qualelia.Icons.Gui.All.Images.UserPersonSingle(ImageUsers);
            imgList.Images[ImageAddLocalUser] = qualelia.Icons.Gui.All.Images.UserPersonSingleAdd(ImageUsers);
            imgList.Images[ImageDeleteLocalUser] = qualelia.Icons.Gui.All.Images.UserPersonSingleDelete(ImageUsers);
            imgList.Images[ImageAdminUser] = qualelia.Icons.Gui.All.Images.StarOrange(ImageUsers);
            imgList.Images[ImageADUser] = qualelia.Icons.Gui.All.Images.UserPersonSingleBlue(ImageUsers);
            imgList.Images[ImageAddADUser] = qualelia.Icons.Gui.All.Images.UserPersonSingleBlueAdd(ImageUsers);
            imgList.Images[ImageDeleteADUser] = qualelia.Icons.Gui.All.Images.UserPersonSingleBlueDelete(ImageUsers);
            imgList.Images[ImageADGroup] = qualelia.Icons.Gui.All.Images.UserPersonGroupBlue(ImageUsers);
            imgList.Images[ImagePda] = qualelia.Icons.SystemTray.Images.QualeliaPdaBorder1px(ImageUsers);
            imgList.Images[ImageHd] = qualelia.Icons.SystemTray.Images.QualeliaHdserverBorder1px(ImageUsers);
            imgList.Images[ImageDisconnected] = qualelia.Icons.Gui.Standard.Images.Error(ImageUsers);
            imgList.Images[ImageAD] = qualelia.Icons.Gui.All.Images.UserPersonSingleBoxedFilledBlue(ImageUsers);
            imgList.Images[ImageLoad] = qualelia.Icons.Gui.All.Images.FolderOpen(ImageUsers);
            imgList.Images[ImageSave] = qualelia.Icons.Gui.Standard.Images.Save(ImageUsers);
            imgList.Images[ImageUsers] = qualelia.Icons.Gui.All.Images.UserPersonGroup(ImageUsers);
            imgList.Images[ImageBlackUser] = qualelia.Icons.Gui.All.Images.UserPersonSingleGray(ImageUsers);
        }

        public ImageList ImageList
        {
            get
            {
                return imgList;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            imgList.Dispose();
        }

        #endregion
    }

    public static class UserIcon
    {
        public static Icon Icon
        {
            get
            {
                // Fetches the icon from the library on each read.
                return qualelia.Icons.Gui.All.Ico.UserPersonGroup() ;
            }
        }
    }
}
