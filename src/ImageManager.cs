/*
 * Writes two lists of images into a page as hidden markup. RenderImages emits a div with id
 * clientID + "_Images" holding one img per entry of the main list. A second hidden div with id
 * clientID + "_AuxImages" follows only when the auxiliary list has entries. Each src is the base
 * directory joined directly to the entry, so base "img/" and entry "a.gif" give "img/a.gif"; the
 * base must carry its own separator. The indexer reads the main list by position.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace Infragistics.Web.UI
{
    public class ImageManager
    {
        private string[] _imageList;
        private string _baseDirectory;
        private IList<string> _auxImages;

        public ImageManager(string baseDirectory, string[] imageList, IList<string> auxImages)
        {
            _baseDirectory = baseDirectory;
            _imageList = imageList;
            _auxImages = auxImages;
        }

        public string this[int index]
        {
            get
            {
                return _imageList[index];
            }
        }


        public void RenderImages(HtmlTextWriter writer, string clientID)
        {
            // Attributes added before RenderBeginTag attach to the tag that call opens, so the id
            // and display:none land on the wrapping div and not on an img.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, clientID + "_Images");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            foreach (string img in _imageList)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, _baseDirectory + img);
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
                writer.Write(writer.NewLine);
            }

            writer.RenderEndTag();

            // A null or empty auxiliary list returns here, so the page then has no _AuxImages
            // element at all.
            if (_auxImages == null || _auxImages.Count == 0)
            {
                return;
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Id, clientID + "_AuxImages");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            foreach (string img in _auxImages)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, _baseDirectory + img);
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
                writer.Write(writer.NewLine);
            }

            writer.RenderEndTag();
        }

    }
}
