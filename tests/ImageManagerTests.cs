/*
 * Checks that ImageManager writes each image under its path prefix, putting the array's images in
 * a container whose id is the client id plus _Images and the list's images in one with _AuxImages,
 * and that the indexer reads back the array.
 */
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using Infragistics.Web.UI;
using Xunit;

namespace Fensarix.Web.Tests
{
    public class ImageManagerTests
    {
        [Fact]
        public void RendersTheImagesIntoHiddenContainersNamedAfterTheClientId()
        {
            ImageManager images = new ImageManager("img/", new[] { "a.gif", "b.gif" }, new List<string> { "c.gif" });
            StringWriter text = new StringWriter();
            images.RenderImages(new HtmlTextWriter(text), "Tree1");
            string html = text.ToString();

            Assert.Contains("id=\"Tree1_Images\"", html);
            Assert.Contains("src=\"img/a.gif\"", html);
            Assert.Contains("src=\"img/b.gif\"", html);
            Assert.Contains("id=\"Tree1_AuxImages\"", html);
            Assert.Contains("src=\"img/c.gif\"", html);
            // Index 1 is the array's second name, and the indexer returns it without the img/
            // prefix.
            Assert.Equal("b.gif", images[1]);
        }
    }
}
