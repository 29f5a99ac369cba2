using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Company.LanguageSM
{
	/// <summary>
	/// Base class for providing help context to Visual Studio help subsystem.
	/// </summary>
	public abstract class LanguageSMHelpKeywordHelperBase 
	{
		/// <summary>
		/// This stays null until Initialize or the HelpKeywords getter runs. The Get methods call
		/// Initialize only while it is still null.
		/// </summary>
		private Dictionary<string, string> helpKeywords;

		/// <summary>
		/// constructor
		/// </summary>
		protected LanguageSMHelpKeywordHelperBase()
		{
			// do not call initialize on constructor as
			// HelpKeywords in derived classes have to be initialized there
		}
		
		/// <summary>
		/// initializes HelpKeywords dictionary. Override in
		/// derived classes to add your entries.
		/// </summary>
		protected virtual void Initialize() 
		{
			// This replaces any existing dictionary, so entries added before it runs are lost. An
			// override should call the base method before adding entries.
			helpKeywords = new Dictionary<string, string>(0);
		}
		
		/// <summary>
		/// gets the dictionary with help keywords
		/// </summary>
		protected IDictionary<string, string> HelpKeywords
		{
			get 
			{
				if(helpKeywords == null) 
				{
					// If created here first, the Get methods later find it non-null and never call
					// Initialize.
					helpKeywords = new Dictionary<string, string>(10);
				}
				return helpKeywords;
			}
		}

		/// <summary>
		/// Gets the help keyword of the model element.
		/// </summary>
		/// <param name="modelElement">
		/// Model element which is asking for help content.
		/// </param>
		public virtual string GetHelpKeyword(ModelElement modelElement)
		{
			if(modelElement == null) {
				throw new ArgumentNullException("modelElement");
			}
			
			if(helpKeywords == null) 
			{
				Initialize();
			}
			
			string helpKeyword;
			// The key is the element's full CLR type name. A missing entry yields an empty string,
			// not null.
			if(helpKeywords.TryGetValue(modelElement.GetType().FullName, out helpKeyword)) 
			{
				return helpKeyword;
			}
			
			return string.Empty;
		}
		
		/// <summary>
		/// Gets the help keyword associated with a domain role.
		/// </summary>
		/// <param name="domainRole">
		/// Domain role which is asking for help content.
		/// </param>
		public virtual string GetDomainRoleHelpKeyword(DomainRoleInfo domainRole)
		{
			if(domainRole == null) {
				throw new ArgumentNullException("domainRole");
			}
			
			if(helpKeywords == null) 
			{
				Initialize();
			}
			
			string helpKeyword;
			// The key is "relationship class full name/role name", for example
			// "Company.LanguageSM.StateMachineHasStates/Element".
			if(helpKeywords.TryGetValue(domainRole.DomainRelationship.ImplementationClass.FullName + "/" + domainRole.Name, out helpKeyword)) 
			{
				return helpKeyword;
			}
			
			return string.Empty;
		}
		
		/// <summary>
		/// Gets the help keyword associated with a domain property
		/// </summary>
		/// <param name="domainProperty">Domain property instance</param>
		public virtual string GetDomainPropertyHelpKeyword(DomainPropertyInfo domainProperty)
		{
			if(domainProperty == null) {
				throw new ArgumentNullException("domainProperty");
			}
			
			if(helpKeywords == null) 
			{
				Initialize();
			}
			
			string helpKeyword;
			// The key is "class full name/property name", built the same way as role keys.
			if(helpKeywords.TryGetValue(domainProperty.DomainClass.ImplementationClass.FullName + "/" + domainProperty.Name, out helpKeyword)) 
			{
				return helpKeyword;
			}
			
			return string.Empty;
			
		}



	}

	/// <summary>
	/// Help context provider for DSL designer.
	/// </summary>
	public class LanguageSMHelpKeywordHelper : LanguageSMHelpKeywordHelperBase
	{
		/// <summary>
		/// protected constructor for derived classes
		/// </summary>
		protected LanguageSMHelpKeywordHelper()
			: base()
		{
		}

		/// <summary>
		/// Instance accessor. Always returns null.
		/// </summary>
		public static LanguageSMHelpKeywordHelper Instance
		{
			get 
			{
				return null;
			}
		}
	}

}
