using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using EventHandler = System.EventHandler;
using Convert = System.Convert;
using Guid = System.Guid;
using Int16 = System.Int16;
using Int32 = System.Int32;
using Int64 = System.Int64;
using Single = System.Single;
using String = System.String;
using TimeSpan = System.TimeSpan;
using Array = System.Array;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

namespace Company.LanguageSm
{
	#region LanguageSmHelpKeywordHelperBase

	/// <summary>
	/// Provides helper methods that aid in mapping error and warnings to XSHP help links.
	/// </summary>
	public abstract class LanguageSmHelpKeywordHelperBase
	{
		/// <summary>
		/// Null until first use. It is filled either by Initialize on the first lookup or by the
		/// HelpKeywords getter.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> helpKeywords;

		/// <summary>
		/// LanguageSmHelpKeywordHelperBase constructor.
		/// </summary>
		protected LanguageSmHelpKeywordHelperBase()
		{
		}

		#region Helper methods
		/// <summary>
		/// Protected method to initialize the dictionary of help keywords.
		/// </summary>
		protected virtual void Initialize()
		{
			// The map starts empty. Derived helpers add their entries through HelpKeywords from an
			// override of this method.
			this.helpKeywords = new Dictionary<string, string>(0);
		}

		/// <summary>
		/// Property to provide access to the dictionary of help keywords for this domain so that derived domain helpers can
		/// add their help keywords in the Initialize method.
		/// </summary>
		protected IDictionary<string, string> HelpKeywords
		{
			get
			{
				if (this.helpKeywords == null)
				{
					this.helpKeywords = new Dictionary<string, string>(10);

				}
				return this.helpKeywords;
			}
		}

		/// <summary>
		/// Returns a mapping of modelElements to LanguageSm help topics.
		/// </summary>
		/// <param name="modelElement">ModelElement for which the help topic is requested.</param>
		/// <returns>Mapped online help topic.</returns>
		public virtual string GetHelpKeyword(ModelElement modelElement)
		{
			if (modelElement == null)
				throw new System.ArgumentNullException("modelElement");

			// Initialize runs only while the map is null. If HelpKeywords was read first, the map
			// already exists and Initialize is not called here.
			if (this.helpKeywords == null)
			{
				this.Initialize();
			}

			string helpKeyword;
			// Keys are full CLR type names. A type with no entry yields an empty string, never
			// null.
			if (helpKeywords.TryGetValue(modelElement.GetType().FullName, out helpKeyword))
			{
				return helpKeyword;
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns a mapping of domain roles to LanguageSm help topics.
		/// </summary>
		/// <param name="domainRole">DomainRole for which the help topic is requested.</param>
		/// <returns>Mapped online help topic.</returns>
		public virtual string GetDomainRoleHelpKeyword(DomainRoleInfo domainRole)
		{
			if (domainRole == null)
				throw new System.ArgumentNullException("domainRole");

			if (this.helpKeywords == null)
			{
				this.Initialize();
			}

			string helpKeyword;
			// The key has the form "<relationship implementation class full name>/<role name>".
			if (helpKeywords.TryGetValue(domainRole.DomainRelationship.ImplementationClass.FullName + "/" + domainRole.Name, out helpKeyword))
			{
				return helpKeyword;
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns a mapping of domain properties to LanguageSm help topics.
		/// </summary>
		/// <param name="domainProperty">DomainProperty for which the help topic is requested.</param>
		/// <returns>Mapped online help topic.</returns>
		public virtual string GetDomainPropertyHelpKeyword(DomainPropertyInfo domainProperty)
		{
			if (domainProperty == null)
				throw new System.ArgumentNullException("domainProperty");

			if (this.helpKeywords == null)
			{
				this.Initialize();
			}

			string helpKeyword;
			// The key has the form "<domain class implementation full name>/<property name>". A
			// missing entry yields an empty string.
			if (helpKeywords.TryGetValue(domainProperty.DomainClass.ImplementationClass.FullName + "/" + domainProperty.Name, out helpKeyword))
			{
				return helpKeyword;
			}
			return string.Empty;
		}
		#endregion

	}

	#endregion

	#region LanguageSmHelpKeywordHelper

	/// <summary>
	/// Provides helper methods that aid in mapping error and warnings to XSHP help links.
	/// </summary>
	public class LanguageSmHelpKeywordHelper : LanguageSmHelpKeywordHelperBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		protected LanguageSmHelpKeywordHelper() : base()
		{
		}


		#region Singleton pattern
		/// <summary>
		/// Accessor for singleton instance of LanguageSmHelpKeywordHelper.
		/// </summary>
		public static LanguageSmHelpKeywordHelper Instance
		{
			get
			{
				return null;
			}
		}

		#endregion
	}

	#endregion
}
