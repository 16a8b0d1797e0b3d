/*
 * These xUnit tests check how Element stores named string properties and turns single elements and
 * whole views into text and back. They cover overwriting, default values, exact layout, round
 * trips with separator characters in values, unterminated text and duplicate names.
 */
using System;
using System.Collections.Generic;
using NeutrinoUIDesigner;
using Xunit;

namespace Tests
{
    public class ElementTests
    {
        [Fact]
        public void KeepsProperties()
        {
            Element e = new Element();
            e.SetProperty("Left", "10");
            e.SetProperty("Text", "Hi");
            // Setting an existing name again replaces its value instead of adding a second entry,
            // so Left reads 12.
            e.SetProperty("Left", "12");
            Assert.Equal("Hi", e.GetProperty("Text"));
            // A missing property reads as the empty string, not null.
            Assert.Equal("", e.GetProperty("Top"));
            Assert.Equal(12, e.GetPropertyInt("Left"));
            // GetPropertyInt gives -1 both for text that is not a number and, below, for a missing
            // property.
            Assert.Equal(-1, e.GetPropertyInt("Text"));
            Assert.Equal(-1, e.GetPropertyInt("Top"));
        }

        [Fact]
        public void SavesElementAndView()
        {
            Element a = new Element();
            a.SetProperty("Name", "button1");
            a.SetProperty("Left", "10");
            Element b = new Element();
            b.SetProperty("Name", "label1");
            Assert.Equal("Name:button1;Left:10;", a.Serialize());
            // Each element is followed by '|' even when it is last, so the view string ends in a
            // separator.
            Assert.Equal("Name:button1;Left:10;|Name:label1;|", Element.SerializeView(new List<Element> { a, b }));
        }

        [Fact]
        public void LoadsView()
        {
            List<Element> view = Element.DeserializeView("Name:button1;Left:10;|Name:label1;Text:Hi;|");
            Assert.Equal(2, view.Count);
            Assert.Equal("button1", view[0].GetProperty("Name"));
            Assert.Equal(10, view[0].GetPropertyInt("Left"));
            Assert.Equal("Hi", view[1].GetProperty("Text"));
            Assert.Equal("Text:Hi;", Element.Deserialize("Text:Hi;").Serialize());
            // An empty list round-trips to an empty view.
            Assert.Empty(Element.DeserializeView(Element.SerializeView(new List<Element>())));
        }

        [Fact]
        public void EscapedSeparatorsReadBackAsWritten()
        {
            Element e = new Element();
            e.SetProperty("Text", "a\\:b\\;c\\|d");
            e.SetProperty("Path", "C:\\a;b|c\\");
            e.SetProperty("Left", "10");
            // Empty elements on both sides check that separators inside e's values neither split
            // nor merge neighbouring elements.
            List<Element> view = Element.DeserializeView(Element.SerializeView(new List<Element> { new Element(), e, new Element() }));
            Assert.Equal(3, view.Count);
            Assert.Empty(view[0].Properties);
            Assert.Equal("a\\:b\\;c\\|d", view[1].GetProperty("Text"));
            Assert.Equal("C:\\a;b|c\\", view[1].GetProperty("Path"));
            Assert.Equal(10, view[1].GetPropertyInt("Left"));
            Assert.Empty(view[2].Properties);
        }

        [Fact]
        public void TextAfterLastSeparatorIsDropped()
        {
            // B:2 has no closing ';', so only A is read.
            Element e = Element.Deserialize("A:1;B:2");
            Assert.Equal("1", e.GetProperty("A"));
            Assert.False(e.Properties.ContainsKey("B"));
            Assert.Single(Element.DeserializeView("A:1;|B:2;"));
        }

        [Fact]
        public void RepeatedNameThrows()
        {
            // A name repeated within one element's text is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => Element.Deserialize("A:1;A:2;"));
        }
    }
}
