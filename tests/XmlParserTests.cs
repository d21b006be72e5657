/*
 * Round-trips trees through write_xmltree_into_file and read_xmltree_from_file, and reads
 * hand-written XML from UTF-8 text. AssertSameTree compares names, raw attribute text, values and
 * child order at every depth, and checks that each child points back to its own parent. The other
 * test covers a leading XML declaration, self-closing elements at the root and below it, and input
 * with no element, which reads back as null.
 */
using System.IO;
using System.Text;
using Xunit;

public class XmlParserTests
{
    static xml_node Read(string text)
    {
        using (var sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text))))
            return xml_parser.read_xmltree_from_file(sr);
    }

    static void AssertSameTree(xml_node expected, xml_node actual)
    {
        Assert.Equal(expected.name, actual.name);
        // Attribute text is compared as one raw string, so the reader must keep spacing and
        // quoting exactly as written.
        Assert.Equal(expected.attributes, actual.attributes);
        Assert.Equal(expected.value, actual.value);
        Assert.Equal(expected.children.Count, actual.children.Count);
        for (int i = 0; i < expected.children.Count; i++)
        {
            // Parent links must refer to the rebuilt nodes, not merely to nodes with equal
            // content.
            Assert.Same(actual, actual.children[i].parent);
            AssertSameTree(expected.children[i], actual.children[i]);
        }
    }

    [Fact]
    public unsafe void ReadsBackWhatWriteXmlTreeWrites()
    {
        var root = new xml_node(null, "Image", "version=\"2\" kind=\"raster\"", "top");
        // A null data pointer still yields the setting children, which is all this round trip
        // needs.
        FilterSpace.ImageFilterBase.CreateImageSetting(root, "in", 5, 4, 8, 0, 1, 1, 8, null);
        var nested = new xml_node(root, "Pins", "count=\"2\"", "");
        nested.children.Add(new xml_node(nested, "Pin", "", "first value"));
        nested.children.Add(new xml_node(nested, "Pin", "id=\"b\"", "second"));
        root.children.Add(nested);
        var ms = new MemoryStream();
        using (var sw = new StreamWriter(ms))
            xml_parser.write_xmltree_into_file(sw, root, "");

        xml_node read = Read(Encoding.UTF8.GetString(ms.ToArray()));

        Assert.Null(read.parent);
        AssertSameTree(root, read);
    }

    [Fact]
    public void PassesOverTheDeclarationAndReadsEmptyElements()
    {
        xml_node read = Read("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<root>\n\t<empty/>\n\t<b>x</b>\n</root>\n");
        Assert.Equal("root", read.name);
        Assert.Equal(2, read.children.Count);
        Assert.Equal("empty", read.children[0].name);
        Assert.Empty(read.children[0].children);
        Assert.Same(read, read.children[0].parent);
        Assert.Equal("x", read.children[1].value);

        xml_node lone = Read("<?xml version=\"1.0\"?>\n<Image />\n");
        Assert.NotNull(lone);
        Assert.Equal("Image", lone.name);
        Assert.Empty(lone.children);

        // Empty text, and a declaration with no element after it, both give null rather than an
        // empty node.
        Assert.Null(Read(""));
        Assert.Null(Read("<?xml version=\"1.0\"?>\n"));
    }
}
