using System;
using System.Collections.Specialized;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	/// <summary>
	/// LanguageSM delete closure Visitor filter.  This is a generated feature.
	/// </summary>
	[CLSCompliant(true)]
	public class LanguageSMDeleteClosureBase : IElementVisitorFilter
	{
		/// <summary>
		/// Keys are domain role ids. Only key presence is read, so the stored true values carry no
		/// meaning.
		/// </summary>
		private HybridDictionary domainRoles;
		
		/// <summary>
		/// Initializes a new <see cref="LanguageSMDeleteClosureBase"/> instance.
		/// </summary>
		public LanguageSMDeleteClosureBase()
		{
			// Role players reached in these roles are pulled into a deletion: entry and exit
			// actions go with their state, and the Element role player of StateMachineHasStates
			// goes with the machine. Roles left out of this list are not pulled in by this filter.
			DomainRoles.Add(StateMachineHasStates.ElementDomainRoleId, true);
			DomainRoles.Add(StateHasEntryAction.EntryActionDomainRoleId, true);
			DomainRoles.Add(StateHasExitAction.ExitActionDomainRoleId, true);
		}
		
		/// <summary>
		/// This method checks to see if the relationship met the filter criteria.
		/// </summary>
		/// <param name="walker">The ElementWalker that is performing the visitation</param>
		/// <param name="sourceElement">The source end of the relationship.</param>
		/// <param name="sourceRoleInfo">The role played by the source end of the relationship.</param>
		/// <param name="domainRelationshipInfo">The relationship being traversed.</param>
		/// <param name="targetRelationship">The relationship being traversed.</param>
		/// <returns>VisitorFilterResult</returns>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			// Every link is walked. Whether the element at the far end is deleted as well is
			// decided in ShouldVisitRolePlayer.
			return VisitorFilterResult.Yes;
		}
		
		/// <summary>
		/// This method checks to see if the rolePlayer met the filter criteria.
		/// </summary>
		/// <param name="walker">The ElementWalker that is performing the visitation</param>
		/// <param name="sourceElement">The source end of the relationship.</param>
		/// <param name="elementLink">The relationship being traversed.</param>
		/// <param name="targetDomainRole">The role played by the target end of the relationship.</param>
		/// <param name="targetRolePlayer">The model element playing the target role.</param>
		/// <returns>VisitorFilterResult</returns>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			if (targetDomainRole == null)
			{
				throw new ArgumentNullException("targetDomainRole");
			}
			// Yes only for registered roles. DoNotCare means this filter does not force any other
			// role player into the deletion.
			return DomainRoles.Contains(targetDomainRole.Id) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
		
		/// <summary>
		/// Provides access to the registered filter type dictionary.
		/// </summary>
		private HybridDictionary DomainRoles  
		{
			get 
			{
				// Built on first use, which is the constructor's first Add.
				if (domainRoles == null)
				{
					domainRoles = new HybridDictionary();
				}
				return domainRoles; 
			}
		}
	}
}
