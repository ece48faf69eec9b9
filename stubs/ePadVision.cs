// Stand-in for Interlink's ePad-vision signature pad library (Interlink.ePad.ePadVision): the pad is a
// device and is not rebuilt here. One pad is always present; what GIMS-client loads onto it lands as files
// in the folder ePadVision.Folder under the temp folder: ScreenSaver/<index>.img for each screen saver image,
// Background.img for the background and Background.txt with its pixel range "X,Y,Width,Height".
using System.IO;

namespace Interlink.ePad.ePadVision
{
    public struct LCDPixelRange
    {
        public short X;
        public short Y;
        public short Width;
        public short Height;
    }

    public class ePadVision
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "ePadVision");

        public int DeviceCount
        {
            get { return 1; }
        }

        public ScreenSaver ScreenSaver { get; } = new ScreenSaver();

        public SignaturePad SignaturePad { get; } = new SignaturePad();

        public void Open(int device)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "ScreenSaver"));
        }

        public void Close()
        {
        }
    }

    public class ScreenSaver
    {
        private static string ImagePath(int index)
        {
            return Path.Combine(ePadVision.Folder, "ScreenSaver", index + ".img");
        }

        public int DefaultRepository
        {
            get { return 0; }
        }

        public int ImageCount
        {
            get { return Directory.GetFiles(Path.Combine(ePadVision.Folder, "ScreenSaver")).Length; }
        }

        public void Stop()
        {
        }

        public void DeleteImage(int index)
        {
            File.Delete(ImagePath(index));
        }

        public void AddImage(int index, byte[] image)
        {
            File.WriteAllBytes(ImagePath(index), image);
        }

        public void StoreSettings(int repository)
        {
        }
    }

    public class SignaturePad
    {
        public void SetBackgroundImage(LCDPixelRange range, byte[] image)
        {
            File.WriteAllBytes(Path.Combine(ePadVision.Folder, "Background.img"), image);
            File.WriteAllText(Path.Combine(ePadVision.Folder, "Background.txt"),
                string.Format("{0},{1},{2},{3}", range.X, range.Y, range.Width, range.Height));
        }
    }
}
