// Stand-in for Microsoft.VisualStudio.Modeling.Design (Visual Studio's modeling SDK, served by no
// registry): the attributes that give domain classes, properties and roles their display names,
// descriptions and categories from the domain model's resources.
using System;
using System.ComponentModel;
using System.Resources;

namespace Microsoft.VisualStudio.Modeling.Design
{
	#region Resource attributes

	/// <summary>
	/// Looks a string up in the resources of the assembly that holds the owner type.
	/// </summary>
	internal static class ResourceText
	{
		internal static string Get(string key, Type owner, string baseName)
		{
			string text = null;
			try
			{
				text = new ResourceManager(baseName, owner.Assembly).GetString(key);
			}
			catch (MissingManifestResourceException)
			{
			}
			return text ?? key;
		}
	}

	/// <summary>
	/// A display name read from the resources named.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class DisplayNameResourceAttribute : DisplayNameAttribute
	{
		private readonly string key;
		private readonly Type owner;
		private readonly string baseName;

		/// <summary>
		/// Names the resource key, the type whose assembly holds the resources, and their base name.
		/// </summary>
		public DisplayNameResourceAttribute(string resourceKey, Type resourceOwner, string resourceBaseName)
		{
			this.key = resourceKey;
			this.owner = resourceOwner;
			this.baseName = resourceBaseName;
		}

		/// <summary>
		/// The display name.
		/// </summary>
		public override string DisplayName
		{
			get { return ResourceText.Get(key, owner, baseName); }
		}
	}

	/// <summary>
	/// A description read from the resources named.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class DescriptionResourceAttribute : DescriptionAttribute
	{
		private readonly string key;
		private readonly Type owner;
		private readonly string baseName;

		/// <summary>
		/// Names the resource key, the type whose assembly holds the resources, and their base name.
		/// </summary>
		public DescriptionResourceAttribute(string resourceKey, Type resourceOwner, string resourceBaseName)
		{
			this.key = resourceKey;
			this.owner = resourceOwner;
			this.baseName = resourceBaseName;
		}

		/// <summary>
		/// The description.
		/// </summary>
		public override string Description
		{
			get { return ResourceText.Get(key, owner, baseName); }
		}
	}

	/// <summary>
	/// A property-grid category read from the resources named.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class CategoryResourceAttribute : CategoryAttribute
	{
		private readonly Type owner;
		private readonly string baseName;

		/// <summary>
		/// Names the resource key, the type whose assembly holds the resources, and their base name.
		/// </summary>
		public CategoryResourceAttribute(string resourceKey, Type resourceOwner, string resourceBaseName)
			: base(resourceKey)
		{
			this.owner = resourceOwner;
			this.baseName = resourceBaseName;
		}

		/// <summary>
		/// The category's text for the key.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			return ResourceText.Get(value, owner, baseName);
		}
	}

	#endregion
}
