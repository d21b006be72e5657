// A stand-in for the host application, which is not part of this project: it loads the export module,
// asks for its identity, describes an image as the host does (CreateImageSetting) and hands it to SaveImage.
using System;
using System.Drawing;
using System.Drawing.Imaging;

static class Program
{
    static unsafe int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: example.exe IMAGE OUTPUT.shp");
            return 2;
        }
        Console.WriteLine("module: " + ImageSaver.ImageSaver.GetExportModuleName());
        Console.WriteLine("format type: " + ImageSaver.ImageSaver.GetExportFormatType());
        Console.WriteLine("API version: " + ImageSaver.ImageSaver.GetAPIVersion());
        using (Bitmap bitmap = new Bitmap(args[0]))
        {
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            int pixelsize = Image.GetPixelFormatSize(bitmap.PixelFormat);
            xml_node xn = new xml_node(null, "Image", "", "");
            FilterSpace.ImageFilterBase.CreateImageSetting(xn, "Input", bitmap.Width, bitmap.Height, bits.Stride, 0, 1, Math.Max(1, pixelsize / 8), pixelsize, (byte*)bits.Scan0);
            bool saved = ImageSaver.ImageSaver.SaveImage(args[1], xn);
            bitmap.UnlockBits(bits);
            Console.WriteLine("SaveImage returned " + saved);
            return saved ? 0 : 1;
        }
    }
}
