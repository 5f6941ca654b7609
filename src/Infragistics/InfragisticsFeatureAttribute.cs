/*
 * Tags code elements, or the assembly, with a feature name, sub-feature name, version and exclude
 * flag, all plain settable properties. Because of the Conditional attribute, uses of it are kept
 * in compiled metadata only when DEBUG is defined where it is applied. Inherited = false keeps it
 * off derived types and overrides.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Infragistics
{
	[Serializable]
	[AttributeUsage( AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor |
		AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate,
		Inherited = false )]
	[Conditional( "DEBUG" )]
	public class InfragisticsFeatureAttribute : Attribute
	{
        public InfragisticsFeatureAttribute()
		{
		}

		#region Private Vars

		/// <summary>
		/// False unless set; what an exclusion means is left to whatever reads the attribute.
		/// </summary>
		private bool exclude;

		/// <summary>
		/// All three strings are null until set and are stored without checks.
		/// </summary>
		private string featureName;
		private string subfeatureName;
		private string version;

		#endregion //Private Vars

		#region Properties

		#region Exclude
		
		public bool Exclude
		{
			get
			{
				return this.exclude;
			}
			set
			{
				this.exclude = value;
			}
		}

		#endregion //Exclude
		
		#region FeatureName

		/// <summary>
		/// Gets/sets the name of the feature.
		/// </summary>
		public string FeatureName
		{
			get
			{
				return this.featureName;
			}
			set
			{
				this.featureName = value;
			}
		}

		#endregion // FeatureName

		#region SubFeatureName

		/// <summary>
		/// Gets/sets the name of the sub-feature.
		/// </summary>
		public string SubFeatureName
		{
			get
			{
				return this.subfeatureName;
			}
			set
			{
				this.subfeatureName = value;
			}
		}

		#endregion // SubFeatureName

		#region Version

		/// <summary>
		/// Gets/sets the version
		/// </summary>
		public string Version
		{
			get
			{
				return this.version;
			}
			set
			{
				this.version = value;
			}
		}

		#endregion // Version

		#endregion // Properties
	}
}
