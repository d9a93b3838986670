/*
 * Saves a captured image as a JPEG file on drive D, overwriting any existing file of the same
 * name. One overload first asks the user through a save dialog and on OK writes to
 * D:\LabourPic.jpg. The other names the file after the scheme application key and returns the path
 * it wrote.
 */
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.IO.Compression;

using System.Windows.Forms;
using WFC_CardPrint.Entity;

namespace WFC_CardPrint
{
    class Helper
    {
        public static void SaveImageCapture(System.Drawing.Image image)
        {
            SaveFileDialog savedialog = new SaveFileDialog();
            savedialog.FileName = "Image";
            savedialog.DefaultExt = ".Jpg";
            savedialog.Filter = "Image (.jpg)|*.jpg";
            // Cancelling the dialog writes nothing.
            if (savedialog.ShowDialog() == DialogResult.OK)
            {
                string ImagePath = "D:\\LabourPic.jpg";
                using (FileStream fstream = new FileStream(ImagePath, FileMode.Create))
                {
                    image.Save(fstream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    fstream.Close();
                }
            }
        }
        public static string SaveImageCapture(Image image, string SchemeAppKey)
        {
            string ImagePath = "";
            // An empty key skips the save and returns "", so callers can test the result's length.
            // A null key throws here.
            if (SchemeAppKey.Length > 0)
            {

                ImagePath = "D:\\"+ SchemeAppKey + ".jpg";
                using (FileStream fstream = new FileStream(ImagePath, FileMode.Create))
                {
                    image.Save(fstream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    fstream.Close();
                }
            }
            return ImagePath;
        }
    }
}
