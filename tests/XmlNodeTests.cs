/*
 * Checks the identity strings that a host reads, and the xml_node helpers that look up, set,
 * remove and parse children by name. Lookups match names case-insensitively.
 * XmlSetChildValueByName adds or overwrites a child, but keeps an existing value when its last
 * argument is true. XmlRemoveChildByName drops only the first match, and XmlGetIntValue reports
 * whether the text was a number. The last test pins down the exact text that
 * write_xmltree_into_file produces.
 */
using System.IO;
using Xunit;

public class XmlNodeTests
{
    [Fact]
    public void HostIdentityCalls()
    {
        Assert.Equal("SHP Polygon (from 8bpp image)", ImageSaver.ImageSaver.GetExportModuleName());
        Assert.Equal("RASTER", ImageSaver.ImageSaver.GetExportFormatType());
        Assert.Equal(1020000, ImageSaver.ImageSaver.GetAPIVersion());
    }

    [Fact]
    public void SetChildValueByNameAddsOverwritesAndKeeps()
    {
        var node = new xml_node(null, "Image", "", "");
        // There is no Width child yet, so one is added and linked back to its parent.
        node.XmlSetChildValueByName("Width", "5", false);
        Assert.Single(node.children);
        Assert.Same(node, node.children[0].parent);
        Assert.Equal("5", node.children[0].value);

        // A name differing only in case finds the same child, so no second child appears.
        node.XmlSetChildValueByName("WIDTH", "7", false);
        Assert.Single(node.children);
        Assert.Equal("7", node.children[0].value);

        // Passing true leaves the existing value of 7 untouched.
        node.XmlSetChildValueByName("width", "9", true);
        Assert.Single(node.children);
        Assert.Equal("7", node.children[0].value);
    }

    [Fact]
    public unsafe void LookupsByNameIgnoreCase()
    {
        var node = new xml_node(null, "Image", "", "");
        node.XmlAddTag("PixelSize");
        Assert.True(node.XmlIsChildExist("pixelsize"));
        Assert.False(node.XmlIsChildExist("Pixel"));
        xml_node found = null;
        Assert.True(node.XmlGetChildByName(&found, "PIXELSIZE"));
        Assert.Same(node.children[0], found);
        Assert.False(node.XmlGetChildByName(&found, "Data"));
    }

    [Fact]
    public void RemoveChildByNameRemovesTheFirstMatchOnly()
    {
        var node = new xml_node(null, "Image", "", "");
        // Children are appended directly here, which allows two names that differ only in case.
        node.children.Add(new xml_node(node, "Pin", "", "first"));
        node.children.Add(new xml_node(node, "Other", "", ""));
        node.children.Add(new xml_node(node, "pin", "", "second"));
        node.XmlRemoveChildByName("PIN");
        Assert.Equal(2, node.children.Count);
        Assert.Equal("Other", node.children[0].name);
        Assert.Equal("second", node.children[1].value);
    }

    [Fact]
    public unsafe void GetIntValueAnswersFalseOnNoNumber()
    {
        int v = 3;
        // The result is false for text that is not a number, so callers must check it before
        // trusting v.
        Assert.False(new xml_node(null, "Width", "", "five").XmlGetIntValue(&v));
        Assert.True(new xml_node(null, "Width", "", "-12").XmlGetIntValue(&v));
        Assert.Equal(-12, v);
    }

    [Fact]
    public void WriteXmlTreeIntoFileExactText()
    {
        var root = new xml_node(null, "root", "a=\"1\" b=\"x\"", "v");
        var child = new xml_node(root, "child", "", "text");
        root.children.Add(child);
        child.children.Add(new xml_node(child, "leaf", "", ""));
        var ms = new MemoryStream();
        string nl;
        using (var sw = new StreamWriter(ms))
        {
            // StreamWriter.NewLine is Environment.NewLine, so the expected text follows the
            // platform's line ending.
            nl = sw.NewLine;
            xml_parser.write_xmltree_into_file(sw, root, "");
        }
        // Each depth adds a tab, and attributes follow the name after one space. A value sits
        // straight after its open tag, and a childless element is written as an open/close pair on
        // one line.
        string expected = "<root a=\"1\" b=\"x\">v" + nl +
                          "\t<child>text" + nl +
                          "\t\t<leaf></leaf>" + nl +
                          "\t</child>" + nl +
                          "</root>" + nl;
        // StreamWriter(Stream) writes UTF-8 without a byte-order mark, so the decoded text has no
        // leading marker.
        Assert.Equal(expected, System.Text.Encoding.UTF8.GetString(ms.ToArray()));
    }
}
