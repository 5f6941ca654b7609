/*
 * Assembly-level marker with no data; only its presence carries meaning.
 */
using System;
using System.Reflection;

namespace System.Drawing
{
	[AttributeUsage( AttributeTargets.Assembly )]
    internal class BitmapSuffixInSameAssemblyAttribute : Attribute
	{
        public BitmapSuffixInSameAssemblyAttribute()
        {
        }
	}
}
