/*
 * Runs SaveImage end to end on small 8-bit images and checks the .shp, .shx and .dbf bytes it
 * leaves beside the named file. Save describes a 5×4 pixel buffer with CreateImageSetting, lets a
 * test change that description, and calls SaveImage while the pixels stay pinned. BigEndian,
 * Doubles, Rings and SignedArea then read the shapefile's mix of big- and little-endian fields. In
 * Example, the values 1 and 2 become records 1 and 2, and 0 stays background.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class SaveImageTests
{
    /// <summary>
    /// Rows run top to bottom. The 1s form a 3×3 square with a 0 hole in its centre, and the 2s are
    /// three lone pixels, at column 4 of rows 0 and 2 and at column 3 of row 3.
    /// </summary>
    static readonly byte[] Example =
    {
        1, 1, 1, 0, 2,
        1, 0, 1, 0, 0,
        1, 1, 1, 0, 2,
        0, 0, 0, 2, 0,
    };

    static unsafe bool Save(string filename, byte[] pixels, int channelcount, int pixelsize, Action<xml_node> change = null)
    {
        var xn = new xml_node(null, "Image", "", "");
        // The array must stay pinned until SaveImage returns, because CreateImageSetting receives
        // only the raw address.
        fixed (byte* data = pixels)
        {
            FilterSpace.ImageFilterBase.CreateImageSetting(xn, "in", 5, 4, 5, 0, 1, channelcount, pixelsize, data);
            change?.Invoke(xn);
            return ImageSaver.ImageSaver.SaveImage(filename, xn);
        }
    }

    static string TempShp()
    {
        // A fresh directory per test keeps the sibling .shx and .dbf files apart and lets the
        // error test demand an empty directory afterwards.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, "out.shp");
    }

    /// <summary>
    /// Shapefile headers store the file code, lengths and offsets big-endian, while BitConverter
    /// reads the little-endian fields.
    /// </summary>
    static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

    static double[] Doubles(byte[] b, int at, int count)
    {
        var d = new double[count];
        for (int i = 0; i < count; i++) d[i] = BitConverter.ToDouble(b, at + 8 * i);
        return d;
    }

    // A Polygon record's content at 'at': its box, and each ring's points (x, y, x, y, ...)
    static List<double[]> Rings(byte[] shp, int at, out double[] box)
    {
        Assert.Equal(5, BitConverter.ToInt32(shp, at));
        box = Doubles(shp, at + 4, 4);
        // Polygon record layout: shape type at 0, box at 4, part count at 36, point count at 40,
        // part start indices from 44, then 16-byte x/y points. For example, record 1 at 108 with 2
        // parts has its points at 108+44+8=160.
        int parts = BitConverter.ToInt32(shp, at + 36), points = BitConverter.ToInt32(shp, at + 40);
        var rings = new List<double[]>();
        for (int p = 0; p < parts; p++)
        {
            int first = BitConverter.ToInt32(shp, at + 44 + 4 * p);
            // The last part runs to the total point count, because only part starts are stored.
            int end = p + 1 < parts ? BitConverter.ToInt32(shp, at + 48 + 4 * p) : points;
            rings.Add(Doubles(shp, at + 44 + 4 * parts + 16 * first, 2 * (end - first)));
        }
        return rings;
    }

    static double SignedArea(double[] ring)
    {
        int n = ring.Length / 2;
        Assert.Equal(ring[0], ring[2 * n - 2]);
        Assert.Equal(ring[1], ring[2 * n - 1]);
        double a = 0;
        // This is the shoelace sum, halved. A clockwise ring in y-up coordinates comes out
        // negative and a counterclockwise ring positive.
        for (int i = 0; i + 1 < n; i++) a += ring[2 * i] * ring[2 * i + 3] - ring[2 * i + 2] * ring[2 * i + 1];
        return a / 2;
    }

    [Fact]
    public void WritesTheExampleAsAPolygonShapefile()
    {
        string filename = TempShp();
        Assert.True(Save(filename, Example, 1, 8));

        byte[] shp = File.ReadAllBytes(filename);
        // Worked: 100 header bytes, plus 8+212 for record 1 (44+2·4+10·16), plus 8+296 for record
        // 2 (44+3·4+15·16), gives 624 bytes, which is 312 16-bit words.
        Assert.Equal(624, shp.Length);
        Assert.Equal(9994, BigEndian(shp, 0));
        Assert.Equal(312, BigEndian(shp, 24));
        Assert.Equal(1000, BitConverter.ToInt32(shp, 28));
        Assert.Equal(5, BitConverter.ToInt32(shp, 32));
        Assert.Equal(new double[] { 0, 0, 5, 4 }, Doubles(shp, 36, 4));

        Assert.Equal(1, BigEndian(shp, 100));
        // Content lengths are in 16-bit words: 212 bytes is 106.
        Assert.Equal(106, BigEndian(shp, 104));
        List<double[]> rings = Rings(shp, 108, out double[] box);
        Assert.Equal(new double[] { 0, 1, 3, 4 }, box);
        Assert.Equal(2, rings.Count);
        // Image rows are flipped so that row 0 lies at y 3..4. The outer edge of the 1s therefore
        // spans y 1..4, and it runs clockwise.
        Assert.Equal(new double[] { 0, 4, 3, 4, 3, 1, 0, 1, 0, 4 }, rings[0]);
        // Worked: the terms are -12, -9, 3 and 0, a sum of -18, halved to -9.
        Assert.Equal(-9, SignedArea(rings[0]));
        Assert.Equal(5, rings[1].Length / 2);
        // The hole around the centre pixel winds the other way, so its area is positive.
        Assert.Equal(1, SignedArea(rings[1]));

        Assert.Equal(2, BigEndian(shp, 320));
        Assert.Equal(148, BigEndian(shp, 324));
        rings = Rings(shp, 328, out box);
        Assert.Equal(new double[] { 3, 0, 5, 4 }, box);
        Assert.Equal(3, rings.Count);
        foreach (double[] ring in rings)
        {
            Assert.Equal(5, ring.Length / 2);
            Assert.Equal(-1, SignedArea(ring));
        }

        byte[] shx = File.ReadAllBytes(Path.ChangeExtension(filename, ".shx"));
        Assert.Equal(116, shx.Length);
        Assert.Equal(58, BigEndian(shx, 24));
        // The version, shape type and bounding box bytes must be identical in both files.
        Assert.Equal(new ArraySegment<byte>(shp, 28, 72), new ArraySegment<byte>(shx, 28, 72));
        // Each index entry holds an offset and a content length, both in words. Record 1 starts at
        // 100 bytes (50 words), and record 2 at 320 bytes (160 words).
        Assert.Equal(new[] { 50, 106, 160, 148 }, new[] { BigEndian(shx, 100), BigEndian(shx, 104), BigEndian(shx, 108), BigEndian(shx, 112) });

        byte[] dbf = File.ReadAllBytes(Path.ChangeExtension(filename, ".dbf"));
        Assert.Equal(3, dbf[0]);
        Assert.Equal(2, BitConverter.ToInt32(dbf, 4));
        Assert.Equal("VALUE", Encoding.ASCII.GetString(dbf, 32, 5));
        Assert.Equal((byte)'N', dbf[43]);
        Assert.Equal(3, dbf[48]);
        // Records begin after the 32-byte header, the 32-byte field descriptor and a 1-byte
        // terminator. Each record is a space deletion flag plus a 3-wide VALUE, and 0x1A ends the
        // file.
        Assert.Equal("   1   2\x1a", Encoding.ASCII.GetString(dbf, 65, dbf.Length - 65));
    }

    [Fact]
    public void AnImageOfBackgroundOnlyGivesAnEmptyShapefile()
    {
        string filename = TempShp();
        Assert.True(Save(filename, new byte[20], 1, 8));
        byte[] shp = File.ReadAllBytes(filename);
        Assert.Equal(100, shp.Length);
        Assert.Equal(50, BigEndian(shp, 24));
        // All eight bounding doubles (x, y, z and m ranges) stay zero when no record is written.
        Assert.Equal(new double[8], Doubles(shp, 36, 8));
        Assert.Equal(100, new FileInfo(Path.ChangeExtension(filename, ".shx")).Length);
        Assert.Equal(0, BitConverter.ToInt32(File.ReadAllBytes(Path.ChangeExtension(filename, ".dbf")), 4));
    }

    [Fact]
    public void ErrorsReturnFalseAndWriteNothing()
    {
        string filename = TempShp();
        var timer = new Timer { Interval = 200 };
        // On each tick the timer closes the first open form, so a form opened during one of the
        // calls below cannot hold the test up.
        timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms) { f.Close(); break; } };
        timer.Start();

        bool notEightBpp = Save(filename, Example, 3, 24);
        bool missingSetting = Save(filename, Example, 1, 8, xn => xn.XmlRemoveChildByName("Height"));
        bool noNumber = Save(filename, Example, 1, 8, xn => xn.XmlSetChildValueByName("Stride", "five", false));
        bool unwritable = Save(Path.Combine(Path.GetDirectoryName(filename), "missing", "out.shp"), Example, 1, 8);
        timer.Stop();

        Assert.False(notEightBpp);
        Assert.False(missingSetting);
        Assert.False(noNumber);
        Assert.False(unwritable);
        // No partial .shp, .shx or .dbf may remain after any of the four failures.
        Assert.Empty(Directory.GetFileSystemEntries(Path.GetDirectoryName(filename)));
    }
}
