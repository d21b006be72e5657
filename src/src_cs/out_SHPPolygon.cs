using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

public class xml_node : IDisposable
{
    public xml_node parent;
    public string name;
    public string attributes;
    public string value;
    public readonly List<xml_node> children = new List<xml_node>();
    public xml_node(xml_node _parent, string _name, string _attrs, string _value)
    {
        parent = _parent;
        name = _name;
        attributes = _attrs;
        value = _value;
    }
    private void destructor_xml_node()
    {
        for( int i =0; i < children.Count;  i++ ) if (children[i] != null) children[i].Dispose();
        children.Clear();
    }
    public bool XmlIsChildExist(string tag)
    {
        // Names match case-insensitively, and here and in the other by-name methods only the first
        // match counts.
        for (int i = 0; i < children.Count; i++ ) if (children[i].name.ToUpper() == tag.ToUpper()) return true;
        return false;
    }
    public unsafe bool XmlGetIntValue(int* ivalue)
    {
        // On a parse failure *ivalue is left untouched and false is returned.
        try
        {
            *ivalue = Convert.ToInt32(value) ;
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public unsafe void XmlSetIntValue(int* ivalue)
    {
        value = (*ivalue).ToString();
    }
    public unsafe bool XmlGetIntPtrValue(IntPtr* ip)
    {
        try
        {
            *ip = (IntPtr)Convert.ToInt64(value);
        }
        catch (Exception)
        {
            return false;
        }
        return true;

    }
    public unsafe void XmlSetIntPtrValue(IntPtr ip)
    {
        value = ((Int64)ip).ToString();
    }
    public void XmlAddTag(string tag)
    {
        children.Add(new xml_node(this, tag, "", ""));
    }

    public unsafe bool XmlGetChildByName(xml_node* node, string tag)
    {
        for (int i = 0; i < children.Count; i++ )
            if (children[i].name.ToUpper() == tag.ToUpper())
            {
                *node = children[i];
                return true;
            }
        return false;
    }
    public void XmlRemoveChildByName(string tag)
    {
        for( int i = 0; i < children.Count; i++ )
            if (children[i].name.ToUpper() == tag.ToUpper())
            {
                children[i].Dispose();
                children.RemoveAt(i);
                return;
            }
    }
    /// <summary>
    /// With keepprevious true an existing value is kept; a missing child is added with the value
    /// either way.
    /// </summary>
    public void XmlSetChildValueByName(string tag, string value, bool keepprevious)
    {
        for( int i =0; i < children.Count; i++ )
            if (children[i].name.ToUpper() == tag.ToUpper())
            {
                if (!keepprevious) children[i].value = value;
                return;
            }
        children.Add(new xml_node(this, tag, "", value));
    }
    public void XmlSetChildValueByName(string tag, int value, bool keepprevious)
    {
        for (int i = 0; i < children.Count; i++)
            if (children[i].name.ToUpper() == tag.ToUpper())
            {
                if (!keepprevious) children[i].value = value.ToString();
                return;
            }
        children.Add(new xml_node(this, tag, "", value.ToString()));
    }
    public void XmlSetChildValueByName(string tag, int value)
    {
        for (int i = 0; i < children.Count; i++)
            if (children[i].name.ToUpper() == tag.ToUpper())
            {
                children[i].value = value.ToString();
                return;
            }
        children.Add(new xml_node(this, tag, "", value.ToString()));
    }
    public int DangerousGetSize()
    {
        // Estimate of 2 bytes per character plus 16 per node over the subtree: "Width" with value
        // "640" and no attributes gives 10 + 6 + 16 = 32.
        int s = name.Length * 2 + (attributes.Length + value.Length) * 2 + 16;
        for (int i = 0; i < children.Count; i++ ) s += children[i].DangerousGetSize();
        return s;
    }
    protected virtual void Dispose(bool disposing)
    {
        if (disposing) destructor_xml_node();
    }
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
};

public class xml_parser
{
    public static void write_xmltree_into_file(StreamWriter sw, xml_node node, string tabs)
    {
        if (sw == null || node == null) return;
        sw.Write(tabs + "<" + node.name);
        if (node.attributes != "") sw.Write(" " + node.attributes);
        sw.Write(">" + node.value);
        // Children go on their own lines, one tab deeper; a leaf keeps its value and closing tag
        // on one line.
        if (node.children.Count != 0) sw.WriteLine("");
        for (int i = 0; i < node.children.Count; i++) write_xmltree_into_file(sw, node.children[i], tabs + "\t");
        if (node.children.Count != 0) sw.Write(tabs);
        sw.WriteLine("</" + node.name + ">");
    }
    private static unsafe int interpret_tag(string* xml_tag, string* name, string* attributes)
    {
        // Returns 1 for a start tag, 2 for an end tag, 0 for a self-closing tag or a declaration
        // ending in '?'.
        int res = 1;
        if ((*xml_tag)[0] == '<') (*xml_tag) = (*xml_tag).Substring(1);
        if ((*xml_tag)[0] == '?') (*xml_tag) = (*xml_tag).Substring(1);
        if ((*xml_tag)[0] == '/')
        {
            (*xml_tag) = (*xml_tag).Substring(1);
            res = 2;
        }
        if ((*xml_tag)[(*xml_tag).Length - 1] == '>') (*xml_tag) = (*xml_tag).Substring(0, (*xml_tag).Length - 1);
        if ((*xml_tag)[(*xml_tag).Length - 1] == '?' || (*xml_tag)[(*xml_tag).Length - 1] == '/')
        {
            (*xml_tag) = (*xml_tag).Substring(0, (*xml_tag).Length - 1);
            res = 0;
        }
        string str = (*xml_tag);
        (*name) = str;
        string newname = "";
        int i = 0;
        for( ; i < str.Length; i++ )
        {
            if((*name)[i] != ' ') newname += (*name)[i];
            // The name ends at the first space after a non-blank character and the rest is the
            // attributes; with no such space the whole text is the name and attributes keeps the
            // caller's value.
            if ((*name)[i] == ' ' && newname.Length > 0)
            {
                (*attributes) = (*name).Substring(i + 1);
                (*name) = newname;
                break;
            }
        }
        return res;
    }
    private static unsafe void read_value(StreamReader xml, string* value)
    {
        (*value) = "";
        while (xml.Peek() >= 0)
        {
            char c = (char)xml.Read();
            switch (c)
            {
                case '<': // end of value - start or end tag
                    return;
                // Dropping tabs and line breaks strips the indentation the writer adds; spaces
                // stay part of the value.
                case '\t':
                case '\n':
                case '\r':  break; // skip
                default: // part of value
                    (*value) += c;
                    break;
            }
        }
    }
    public static unsafe xml_node read_xmltree_from_file(StreamReader sr)
    {
        if (sr == null) return null;
        xml_node root = null, current = null;
        string value = "";
        read_value(sr, &value); // skip to the first tag
        while (sr.Peek() >= 0)
        {
            string xml_tag = "", name = "", attributes = "";
            while (sr.Peek() >= 0)
            {
                char c = (char)sr.Read();
                // read_value has already consumed the '<', so xml_tag starts after it and ends
                // with '>' or at the end of the stream.
                xml_tag += c;
                if (c == '>') break;
            }
            // Checked before interpret_tag strips the '?', so a declaration is told apart from a
            // self-closing tag and skipped when no element is open.
            bool declaration = xml_tag.StartsWith("?");
            int res = interpret_tag(&xml_tag, &name, &attributes);
            // The text after a tag becomes the value only of a start tag; after an end tag or an
            // empty element it is dropped.
            read_value(sr, &value);
            if (res == 1) // start tag
            {
                xml_node node = new xml_node(current, name, attributes, value);
                if (current == null) root = node;
                else current.children.Add(node);
                current = node;
            }
            else if (res == 0 && current != null) current.children.Add(new xml_node(current, name, attributes, "")); // empty element
            else if (res == 0 && !declaration) return new xml_node(null, name, attributes, ""); // an empty root element
            else if (res == 2 && current != null) // end tag
            {
                current = current.parent;
                // Closing the root returns at once; anything after it is not read.
                if (current == null) return root;
            }
        }
        // At the end of the stream the root is returned even with tags left open, and null if no
        // start tag was found.
        return root;
    }
};
namespace FilterSpace
{
    public class nCoreProcessor : IDisposable
    {
        unsafe filtersettings* fset = null;
        int x = 0, y = 0, w = 0, h = 0;
        Semaphore sync;
        Semaphore upd;
        Thread thread;
        private void destructor_nCoreProcessor()
        {

        }
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    };
    public class ImageFilterBase
    {
        public static unsafe void CreateImageSetting(xml_node fs, string pin_name, int Width, int Height, int Stride, int Packed, int Interleaved, int ChannelCount, int PixelSize, byte* Data)
        {
            if (fs == null) return;
            fs.children.Clear();
            fs.children.Add(new xml_node(fs, "PinName", "", pin_name));
            fs.children.Add(new xml_node(fs, "Width", "", Width.ToString()));
            fs.children.Add(new xml_node(fs, "Height", "", Height.ToString()));
            fs.children.Add(new xml_node(fs, "Stride", "", Stride.ToString()));
            fs.children.Add(new xml_node(fs, "Packed", "", Packed.ToString()));
            fs.children.Add(new xml_node(fs, "Interleaved", "", Interleaved.ToString()));
            fs.children.Add(new xml_node(fs, "ChannelCount", "", ChannelCount.ToString()));
            fs.children.Add(new xml_node(fs, "PixelSize", "", PixelSize.ToString()));
            // The buffer address is stored as a decimal number, which SaveImage reads back through
            // XmlGetIntPtrValue.
            fs.children.Add(new xml_node(fs, "Data", "", ((Int64)Data).ToString()));
            fs.children.Add(new xml_node(fs, "ChannelsBitAllocation", "", ""));
        }
    };
}
namespace ImageSaver
{
    public class ImageSaver
    {
        private static bool DumpErrorMessage(string msg, xml_node xn)
        {
            // Returns false so a caller can return the result directly.
            MessageBox.Show("SHP Polygon modul: " + msg + " fail");
            if (xn != null) xn.Dispose();
            return false;
        }
        public static string GetExportModuleName()
        {
            return "SHP Polygon (from 8bpp image)";
        }
        public static string GetExportFormatType()
        {
            return "RASTER";
        }
        public static int GetAPIVersion()
        {
            return 1020000;
        }
        public static unsafe bool SaveImage(string filename, xml_node xn)
        {
            string[] names = { "Width", "Height", "Stride", "ChannelCount", "PixelSize" };
            int* values = stackalloc int[names.Length];
            xml_node node = null;
            for (int i = 0; i < names.Length; i++)
                if (!xn.XmlGetChildByName(&node, names[i]) || !node.XmlGetIntValue(values + i)) return DumpErrorMessage(names[i], xn);
            IntPtr data;
            if (!xn.XmlGetChildByName(&node, "Data") || !node.XmlGetIntPtrValue(&data)) return DumpErrorMessage("Data", xn);
            // Only single-channel 8-bit images are accepted, since each byte is read as one pixel
            // value.
            if (values[3] != 1 || values[4] != 8) return DumpErrorMessage("8bpp image", xn);
            int width = values[0], height = values[1], stride = values[2];
            byte* pixels = (byte*)data;
            bool[] occurs = new bool[256];
            // Rows are stride bytes apart, and only the first width bytes of each row are pixels.
            for (int r = 0; r < height; r++)
                for (int c = 0; c < width; c++) occurs[pixels[r * stride + c]] = true;
            // one Polygon record for each pixel value that occurs, 0 being background
            List<int> recordvalues = new List<int>();
            List<List<List<int[]>>> records = new List<List<List<int[]>>>();
            // Value 0 gets no record. recordvalues and records stay parallel, so row i of the .dbf
            // describes record i + 1 of the .shp.
            for (int v = 1; v < 256; v++)
                if (occurs[v])
                {
                    recordvalues.Add(v);
                    records.Add(TracePolygonRings(pixels, width, height, stride, (byte)v));
                }
            // With no non-zero pixel the box is all zeros, the .shp and .shx hold only headers and
            // the .dbf holds no rows. Coordinates are in pixel units.
            int[] box = records.Count == 0 ? new int[4] : BoundingBox(records.SelectMany(rings => rings).ToList());
            shp_polygon_fileheader header;
            Module1.InitializePolygonFileHeader(&header, box[0], box[1], box[2], box[3]);
            string[] extensions = { ".shp", ".shx", ".dbf" };
            // A failure returns at once, leaving files already written in place.
            foreach (string extension in extensions)
            {
                string path = Path.ChangeExtension(filename, extension);
                try
                {
                    using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
                    {
                        if (extension == ".dbf") WriteValueTable(bw, recordvalues);
                        else WritePolygonFile(bw, header, records, extension == ".shx");
                    }
                }
                catch (Exception)
                {
                    return DumpErrorMessage(path, xn);
                }
            }
            xn.Dispose();
            return true;
        }
        // The boundaries of the pixels that hold value: closed rings of the corners where they turn, the region to the right of
        // each walk (outer rings clockwise, holes counter-clockwise); pixel (c, r) is the square [c, c+1] x [height-r-1, height-r]
        private static unsafe List<List<int[]>> TracePolygonRings(byte* pixels, int width, int height, int stride, byte value)
        {
            int w1 = width + 1;
            // The grid has one more point than pixels each way; point (x, y) sits at index y * w1
            // + x.
            byte[] edges = new byte[w1 * (height + 1)]; // bit d: a boundary edge leaves the point in direction d (0 E, 1 S, 2 W, 3 N)
            for (int r = 0; r < height; r++)
                for (int c = 0; c < width; c++)
                {
                    if (pixels[r * stride + c] != value) continue;
                    int top = height - r;
                    // Each edge is set at the point it leaves, in the direction that keeps the
                    // pixel on the walk's right: top edge east, right edge south, bottom edge
                    // west, left edge north. Row 0 is the top row, so its top edge lies at y =
                    // height.
                    if (r == 0 || pixels[(r - 1) * stride + c] != value) edges[top * w1 + c] |= 1;
                    if (c == width - 1 || pixels[r * stride + c + 1] != value) edges[top * w1 + c + 1] |= 2;
                    if (r == height - 1 || pixels[(r + 1) * stride + c] != value) edges[(top - 1) * w1 + c + 1] |= 4;
                    if (c == 0 || pixels[r * stride + c - 1] != value) edges[(top - 1) * w1 + c] |= 8;
                }
            int[] dx = { 1, 0, -1, 0 }, dy = { 0, -1, 0, 1 };
            // edges stays whole for the turn choice at each point, while unused loses each edge as
            // it is walked, so no edge is walked by a second ring.
            byte[] unused = (byte[])edges.Clone();
            List<List<int[]>> rings = new List<List<int[]>>();
            for (int y = height; y >= 0; y--)
                for (int x = 0; x <= width; x++)
                    for (int d0 = 0; d0 < 4; d0++)
                    {
                        if ((unused[y * w1 + x] & (1 << d0)) == 0) continue;
                        List<int[]> ring = new List<int[]>();
                        int px = x, py = y, d = d0;
                        do
                        {
                            unused[py * w1 + px] &= (byte)~(1 << d);
                            px += dx[d];
                            py += dy[d];
                            // where two edges leave a point, the right turn keeps pixels that touch at a corner on separate rings
                            int e = edges[py * w1 + px], nd = (e & (1 << (d + 1) % 4)) != 0 ? (d + 1) % 4 : (e & (1 << d)) != 0 ? d : (d + 3) % 4;
                            if (nd != d) ring.Add(new int[] { px, py });
                            d = nd;
                        }
                        while (px != x || py != y || d != d0);
                        // A closed walk turns at least four times, so ring is never empty here.
                        // For a lone pixel at (0, 0) in a 1x1 image the walk east from (0, 1)
                        // gives the corners (1, 1), (1, 0), (0, 0), (0, 1); the last equals the
                        // start, so it is also put first, closing the ring with 5 points.
                        int[] last = ring[ring.Count - 1];
                        if (last[0] == x && last[1] == y) ring.Insert(0, last); // start at the walk's first point where it is a corner
                        else ring.Add(ring[0]);
                        rings.Add(ring);
                    }
            return rings;
        }
        private static int[] BoundingBox(List<List<int[]>> rings)
        {
            int[] box = { int.MaxValue, int.MaxValue, int.MinValue, int.MinValue };
            foreach (List<int[]> ring in rings)
                foreach (int[] p in ring)
                {
                    box[0] = Math.Min(box[0], p[0]);
                    box[1] = Math.Min(box[1], p[1]);
                    box[2] = Math.Max(box[2], p[0]);
                    box[3] = Math.Max(box[3], p[1]);
                }
            return box;
        }
        // .shp (records) or .shx (index): the header with the file's length, then per record its number and content
        // length, or its offset and content length, in 16-bit words and big-endian; the .shp record's content little-endian
        private static unsafe void WritePolygonFile(BinaryWriter bw, shp_polygon_fileheader header, List<List<List<int[]>>> records, bool index)
        {
            int[] lengths = new int[records.Count];
            // The 100-byte file header is 50 words; each record adds its 4-word header, and in the
            // .shp also its content.
            int words = 50;
            for (int i = 0; i < records.Count; i++)
            {
                // Content length in 16-bit words: shape type 2, box 16, part and point counts 4,
                // then 2 per part index and 8 per point (two doubles). A lone pixel gives one ring
                // of 5 points: 22 + 2 + 40 = 64 words.
                lengths[i] = 22 + 2 * records[i].Count + 8 * records[i].Sum(ring => ring.Count);
                words += index ? 4 : 4 + lengths[i];
            }
            header.file_length = IPAddress.HostToNetworkOrder(words);
            // The struct is copied byte by byte, so its layout and field byte order must already
            // match the file header.
            for (int i = 0; i < sizeof(shp_polygon_fileheader); i++) bw.Write(((byte*)&header)[i]);
            // The .shx offsets are positions in the .shp, so the first record sits right after its
            // 50-word header.
            int offset = 50;
            for (int i = 0; i < records.Count; i++)
            {
                bw.Write(IPAddress.HostToNetworkOrder(index ? offset : i + 1));
                bw.Write(IPAddress.HostToNetworkOrder(lengths[i]));
                offset += 4 + lengths[i];
                if (index) continue;
                List<List<int[]>> rings = records[i];
                bw.Write(5); // Polygon
                // The box order is Xmin, Ymin, Xmax, Ymax, the order BoundingBox returns.
                foreach (int b in BoundingBox(rings)) bw.Write((double)b);
                bw.Write(rings.Count);
                bw.Write(rings.Sum(ring => ring.Count));
                int first = 0;
                foreach (List<int[]> ring in rings)
                {
                    // Each part entry is the index of its ring's first point in the point array
                    // that follows.
                    bw.Write(first);
                    first += ring.Count;
                }
                foreach (List<int[]> ring in rings)
                    foreach (int[] p in ring)
                    {
                        bw.Write((double)p[0]);
                        bw.Write((double)p[1]);
                    }
            }
        }
        // .dbf: a dBase III table with one numeric field VALUE (width 3, no decimals), a row per record
        private static void WriteValueTable(BinaryWriter bw, List<int> values)
        {
            DateTime now = DateTime.Now;
            // Version byte 3, then the date of last update as years since 1900, month and day.
            bw.Write(new byte[] { 3, (byte)(now.Year - 1900), (byte)now.Month, (byte)now.Day });
            bw.Write(values.Count);
            bw.Write((short)65); // header: 32 bytes, one field descriptor of 32, the terminator
            bw.Write((short)4); // record: the deletion flag and the field
            // Zero bytes bring the header's fixed part to 32 bytes.
            bw.Write(new byte[20]);
            // The name fills 11 bytes with zero padding, then type 'N' and 4 zero bytes; the
            // length 3 and 15 zero bytes (decimal count and reserved) complete the 32-byte
            // descriptor.
            bw.Write(Encoding.ASCII.GetBytes("VALUE\0\0\0\0\0\0N\0\0\0\0"));
            bw.Write((byte)3);
            bw.Write(new byte[15]);
            bw.Write((byte)0x0D);
            // Each row is a blank, not-deleted flag and the value right-aligned in 3 characters;
            // values 1 to 255 always fit.
            foreach (int v in values) bw.Write(Encoding.ASCII.GetBytes(" " + v.ToString().PadLeft(3)));
            // 0x1A marks the end of the file.
            bw.Write((byte)0x1A);
        }
    };
}
