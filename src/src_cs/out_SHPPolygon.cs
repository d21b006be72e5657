using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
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
        for (int i = 0; i < children.Count; i++ ) if (children[i].name.ToUpper() == tag.ToUpper()) return true;
        return false;
    }
    public unsafe bool XmlGetIntValue(int* ivalue)
    {
        try
        {
            *ivalue = Convert.ToInt32(value) ;
        }
        catch (Exception e)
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
            IntPtr xip = (IntPtr)Convert.ToInt32(this.value);
            *ip = xip;
        }
        catch (Exception e)
        {
            return false;
        }
        return true;

    }
    public unsafe void XmlSetIntPtrValue(IntPtr ip)
    {
        value = ((Int32)ip).ToString();
    }
    public void XmlAddTag(string tag)
    {
        string s = "";
        children.Add(new xml_node(this, tag, s, s));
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
                if (!keepprevious) children[i].value = ((Int32)value).ToString();
                return;
            }
        children.Add(new xml_node(this, tag, "", ((Int32)value).ToString()));
    }
    public void XmlSetChildValueByName(string tag, int value)
    {
        for (int i = 0; i < children.Count; i++)
            if (children[i].name.ToUpper() == tag.ToUpper())
            {
                children[i].value = ((Int32)value).ToString();
                return;
            }
        children.Add(new xml_node(this, tag, "", ((Int32)value).ToString()));
    }
    public int DangerousGetSize()
    {
        int s = 0;
        s = name.Length * 2 + (attributes.Length + value.Length) * 2 + 16;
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
        if (node.children.Count != 0) sw.WriteLine("");
        for (int i = 0; i < node.children.Count; i++) write_xmltree_into_file(sw, node.children[i], tabs + "\t");
        if (node.children.Count != 0) sw.Write(tabs);
        sw.WriteLine("</" + node.name + ">");
    }
    private static unsafe int interpret_tag(string* xml_tag, string* name, string* attributes)
    {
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
                xml_tag += c;
                if (c == '>') break;
            }
            int res = interpret_tag(&xml_tag, &name, &attributes);
            read_value(sr, &value);
            if (res == 1) // start tag
            {
                xml_node node = new xml_node(current, name, attributes, value);
                if (current == null) root = node;
                else current.children.Add(node);
                current = node;
            }
            else if (res == 0 && current != null) current.children.Add(new xml_node(current, name, attributes, "")); // empty element
            else if (res == 2 && current != null) // end tag
            {
                current = current.parent;
                if (current == null) return root;
            }
        }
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
            fs.children.Add(new xml_node(fs, "Width", "", ((Int32)Width).ToString()));
            fs.children.Add(new xml_node(fs, "Height", "", ((Int32)Height).ToString()));
            fs.children.Add(new xml_node(fs, "Stride", "", ((Int32)Stride).ToString()));
            fs.children.Add(new xml_node(fs, "Packed", "", ((Int32)Packed).ToString()));
            fs.children.Add(new xml_node(fs, "Interleaved", "", ((Int32)Interleaved).ToString()));
            fs.children.Add(new xml_node(fs, "ChannelCount", "", ((Int32)ChannelCount).ToString()));
            fs.children.Add(new xml_node(fs, "PixelSize", "", ((Int32)PixelSize).ToString()));
            fs.children.Add(new xml_node(fs, "Data", "", ((Int32)Data).ToString()));
            string str2 = "";
            fs.children.Add(new xml_node(fs, "ChannelsBitAllocation", str2, str2));
        }
    };
}
namespace ImageSaver
{
    public class ImageSaver
    {
        private static bool DumpErrorMessage(string msg, xml_node xn)
        {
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
    };
}
