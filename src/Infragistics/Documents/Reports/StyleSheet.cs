/*
 * Resolves CSS selectors to computed CssStyle objects by layering three class collections: linked
 * stylesheets, page classes and inline styles. Each resolved style is cached by the selector's
 * key. The collections and the GraphicsCache are created lazily on first access. The GraphicsCache
 * reads its image search folders back from this stylesheet's linked classes, and disposing the
 * stylesheet disposes that cache.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Reports
{
    internal class StyleSheet : IDisposable
    {
        #region Instance Fields

        private GraphicsCache graphicsCache;

        private LinkedStyleCollection linkedClasses;
        private CssClassCollection pageClasses;
        private InlineStyleCollection inlineClasses;

        /// <summary>
        /// Entries are only ever added, never removed or replaced, so each selector key is resolved
        /// at most once per stylesheet.
        /// </summary>
        private Dictionary<string, CssStyle> styles = new Dictionary<string, CssStyle>();

        #endregion Instance Fields
    
        #region Constructor

        public StyleSheet()
        {
        }

        #endregion Constructor
    
        #region Instance Methods

            #region Public

        /// <summary>
        /// A selector with a null or empty key gets null and nothing is cached. Otherwise the first
        /// request builds the style, and later requests with the same key return that same
        /// instance, even if the collections have changed since.
        /// </summary>
        public CssStyle GetStyleObject(CssSelector selector)
        {
            string cacheKey = selector.Key;

            if (string.IsNullOrEmpty(cacheKey))
                return null;

            if (this.styles.ContainsKey(cacheKey))
                return this.styles[cacheKey];

            CssStyle styleObject = this.CreateStyleObject(selector);

            this.styles.Add(cacheKey, styleObject);

            return styleObject;
        }

            #endregion Public

            #region Private

        /// <summary>
        /// Inherited class names are applied before the selector's own names. Within each pass the
        /// linked classes come first, then page classes, then inline styles. The last ApplyStyles
        /// argument is false for inherited names and true for direct ones.
        /// </summary>
        private CssStyle CreateStyleObject(CssSelector selector)
        {
            CssStyle result = new CssStyle();

            if (selector.InheritedClassNames.Count > 0)
            {
                this.LinkedClasses.ApplyStyles(result, selector.InheritedClassNames, false);
                this.PageClasses.ApplyStyles(result, selector.InheritedClassNames, false);
                this.InlineClasses.ApplyStyles(result, selector.InheritedClassNames, false);
            }

            if (selector.ClassNames.Count > 0)
            {
                this.LinkedClasses.ApplyStyles(result, selector.ClassNames, true);
                this.PageClasses.ApplyStyles(result, selector.ClassNames, true);
                this.InlineClasses.ApplyStyles(result, selector.ClassNames, true);
            }

            return result;
        }

            #endregion Private

        #endregion Instance Methods

        #region Instance Properties

            #region Public
        /// <summary>
        /// Created on first access, with this stylesheet passed in so that ResolvePath can reach
        /// the linked folders.
        /// </summary>
        public GraphicsCache GraphicsCache
        {
            get
            {
                if (this.graphicsCache == null)
                {
                    this.graphicsCache = new GraphicsCache(this);
                }

                return this.graphicsCache;
            }
        }

        public LinkedStyleCollection LinkedClasses
        {
            get
            {
                if (this.linkedClasses == null)
                    this.linkedClasses = new LinkedStyleCollection();

                return this.linkedClasses;
            }
        }

        public CssClassCollection PageClasses
        {
            get
            {
                if (this.pageClasses == null)
                    this.pageClasses = new CssClassCollection();

                return this.pageClasses;
            }
        }

        public InlineStyleCollection InlineClasses
        {
            get
            {
                if (this.inlineClasses == null)
                    this.inlineClasses = new InlineStyleCollection();

                return this.inlineClasses;
            }
        }

            #endregion Public

        #endregion Instance Properties

        #region Overrides

        /// <summary>
        /// Concatenates the three collections' text in the same layering order, each followed by a
        /// line break.
        /// </summary>
        public override string ToString()
        {
            StringBuilder allClasses = new StringBuilder();
            allClasses.AppendLine(this.LinkedClasses.ToString());
            allClasses.AppendLine(this.PageClasses.ToString());
            allClasses.AppendLine(this.InlineClasses.ToString());

            return allClasses.ToString();
        }

        #endregion Overrides

        #region IDispose Members

        void IDisposable.Dispose()
        {
            ((IDisposable)this.GraphicsCache).Dispose();
            // Reading GraphicsCache during Dispose creates a cache if none existed yet. Clearing
            // the field afterwards means any later access builds a fresh cache.
            this.graphicsCache = null;
        }
        #endregion IDispose Members
    }
}
