namespace Company.LanguageSM
{
	using System;
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
	
	
	/// <summary>
	/// DomainRelationship StateHasEntryAction.
	/// A relationship.
	/// </summary>
	[DslDesign::DisplayNameResource("Company.LanguageSM.StateHasEntryAction.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Company.LanguageSM.StateHasEntryAction.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	[CLSCompliant(true)]
	[DomainRelationship(IsEmbedding=true)]
	[DomainObjectId("e72b5877-27f0-4e26-993f-22608c413fec")]
	public class StateHasEntryAction : ElementLink
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// Domain relationship Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xe72b5877, 0x27f0, 0x4e26, 0x99, 0x3f, 0x22, 0x60, 0x8c, 0x41, 0x3f, 0xec);
		
		/// <summary>
		/// Initializes a StateHasEntryAction instance.
		/// </summary>
		/// <param name="source">First element to relate, must not be null. State playing the role of State.</param>
		/// <param name="target">Second element to relate, must not be null. EntryAction playing the role of EntryAction.</param>
		public StateHasEntryAction(global::Company.LanguageSM.State source, global::Company.LanguageSM.EntryAction target) : 
				base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(StateHasEntryAction.StateDomainRoleId, source), new RoleAssignment(StateHasEntryAction.EntryActionDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of StateHasEntryAction.
		/// Only to be called by factory methods and internal framework code.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of (Role, OppositeRolePlayer) pairs for each role this link is to play. May be empty or null.</param>
		public StateHasEntryAction(Store store, params RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(StateHasEntryAction.DomainClassId) : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of StateHasEntryAction.
		/// Only to be called by factory methods and internal framework code.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of (Role, OppositeRolePlayer) pairs.</param>
		/// <param name="propertyAssignments">List of (Property, NewValue) pairs.</param>
		public StateHasEntryAction(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(StateHasEntryAction.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of StateHasEntryAction.
		/// Only to be called by factory methods and internal framework code.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of (Role, OppositeRolePlayer) pairs for each role this link is to play. May be empty or null.</param>
		public StateHasEntryAction(Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of StateHasEntryAction.
		/// Only to be called by factory methods and internal framework code.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of (Role, OppositeRolePlayer) pairs.</param>
		/// <param name="propertyAssignments">List of (Property, NewValue) pairs.</param>
		public StateHasEntryAction(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		
		#region Type-specific Getters
		
		#region StateDomainRoleId
		
		/// <summary>
		/// Domain role State Id.
		/// </summary>
		public static readonly System.Guid StateDomainRoleId = new System.Guid(0x805050f7, 0x136e, 0x4d90, 0x96, 0xf4, 0x13, 0x71, 0xfa, 0x60, 0xf5, 0x25);
		
		/// <summary>
		/// Gets the State domain role player.
		/// </summary>
		[DomainObjectId("805050f7-136e-4d90-96f4-1371fa60f525")]
		[DomainRole(DomainRoleOrder.Source, PropagatesCopy=PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer, PropertyName="EntryAction", Multiplicity=Multiplicity.ZeroMany, PropertyDisplayNameKey="Company.LanguageSM.StateHasEntryAction/State.PropertyDisplayName")]
		[DisplayNameResource("Company.LanguageSM.StateHasEntryAction/State.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.StateHasEntryAction/State.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public virtual global::Company.LanguageSM.State State
		{
			[DebuggerStepThrough]
			get
			{
				// The State end is the owning (embedding) side; the relationship is marked as
				// embedding, so the EntryAction is a child of the State.
				return ((global::Company.LanguageSM.State)(DomainRoleInfo.GetRolePlayer(this, StateHasEntryAction.StateDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning a different State moves ownership of the EntryAction to that State.
				DomainRoleInfo.SetRolePlayer(this, StateHasEntryAction.StateDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the State that owns the given EntryAction.
		/// </summary>
		[DebuggerStepThrough]
		public static global::Company.LanguageSM.State GetState(global::Company.LanguageSM.EntryAction element)
		{
			// Returns null when the EntryAction has no owning State, since the EntryAction end
			// allows zero or one owner.
			return DomainRoleInfo.GetLinkedElement(element, global::Company.LanguageSM.StateHasEntryAction.EntryActionDomainRoleId) as global::Company.LanguageSM.State;
		}

		/// <summary>
		/// Sets the State that owns the given EntryAction.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetState(global::Company.LanguageSM.EntryAction element, global::Company.LanguageSM.State newState)
		{
			// Reassigns the owner of the EntryAction through its single-valued role.
			DomainRoleInfo.SetLinkedElement(element, global::Company.LanguageSM.StateHasEntryAction.EntryActionDomainRoleId, newState);
		}

		/// <summary>
		/// Gets the EntryAction collection.
		/// </summary>
		/// <param name="element">Element playing opposite role in the relationship, cannot be null.</param>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.EntryAction> GetEntryAction(global::Company.LanguageSM.State element)
		{
			// Although a state is meant to own one entry action, the State end is declared
			// zero-to-many, so this returns a collection that may hold several entries.
			return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.EntryAction>, global::Company.LanguageSM.EntryAction>(element, global::Company.LanguageSM.StateHasEntryAction.StateDomainRoleId);
		}
		#endregion
		
		#region EntryActionDomainRoleId
		
		/// <summary>
		/// Domain role EntryAction Id.
		/// </summary>
		public static readonly System.Guid EntryActionDomainRoleId = new System.Guid(0x1c5ec827, 0x091b, 0x4ace, 0x9b, 0xc8, 0x83, 0xfd, 0xfa, 0x08, 0xaf, 0xb6);
		
		/// <summary>
		/// Gets the EntryAction domain role player.
		/// </summary>
		[DomainObjectId("1c5ec827-091b-4ace-9bc8-83fdfa08afb6")]
		[DomainRole(DomainRoleOrder.Target, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, PropagatesDelete=true, PropertyName="State", Multiplicity=Multiplicity.ZeroOne, PropertyDisplayNameKey="Company.LanguageSM.StateHasEntryAction/EntryAction.PropertyDisplayName")]
		[DisplayNameResource("Company.LanguageSM.StateHasEntryAction/EntryAction.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.StateHasEntryAction/EntryAction.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public virtual global::Company.LanguageSM.EntryAction EntryAction
		{
			[DebuggerStepThrough]
			get
			{
				// Deleting the State propagates the delete to the EntryAction, and copying a State
				// also copies this link and its EntryAction.
				return ((global::Company.LanguageSM.EntryAction)(DomainRoleInfo.GetRolePlayer(this, StateHasEntryAction.EntryActionDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, StateHasEntryAction.EntryActionDomainRoleId, value);
			}
		}
		#endregion
		
		#endregion
		
		#region Standard Link relationship getters
		/// <summary>
		/// Gets the single StateHasEntryAction in the EntryAction domain role.
		/// </summary>
		/// <param name="entryActionInstance">Company.LanguageSM.EntryAction instance that plays the role of the 'EntryAction' domain role.</param>
		[DebuggerStepThrough]
		public static global::Company.LanguageSM.StateHasEntryAction GetLinkToState(global::Company.LanguageSM.EntryAction entryActionInstance)
		{
			global::System.Collections.Generic.IList<global::Company.LanguageSM.StateHasEntryAction> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateHasEntryAction>(entryActionInstance, global::Company.LanguageSM.StateHasEntryAction.EntryActionDomainRoleId);
			// The EntryAction end has multiplicity zero-or-one, so more than one owning link
			// breaks the model. The assertion only checks this in debug builds; in release builds
			// the first link is returned.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of EntryAction not obeyed.");
			// An EntryAction with no owner gives null rather than throwing.
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}
		
		/// <summary>
		/// Gets a read-only collection of \Company.LanguageSM.StateHasEntryAction instances targeting the specified Company.LanguageSM.State instance in the State role.
		/// </summary>
		/// <param name="stateInstance">Company.LanguageSM.State instance that plays the role of the 'State' domain role.</param>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSM.StateHasEntryAction> GetLinksToEntryAction(global::Company.LanguageSM.State stateInstance)
		{
			return DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateHasEntryAction>(stateInstance, global::Company.LanguageSM.StateHasEntryAction.StateDomainRoleId);
		}
		
		/// <summary>
		/// Gets all links from the source role player to the target role player.
		/// Returns an empty list if there are none.
		/// </summary>
		/// <param name="source">source role player</param>
		/// <param name="target">target role player</param>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSM.StateHasEntryAction> GetLinks(global::Company.LanguageSM.State source, global::Company.LanguageSM.EntryAction target)
		{
			
			global::System.Collections.Generic.List<global::Company.LanguageSM.StateHasEntryAction> foundLinks = new global::System.Collections.Generic.List<global::Company.LanguageSM.StateHasEntryAction>();
			global::System.Collections.Generic.IList<global::Company.LanguageSM.StateHasEntryAction> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateHasEntryAction>(source, global::Company.LanguageSM.StateHasEntryAction.StateDomainRoleId);;
			foreach (StateHasEntryAction link in links)
			{
				// Target is dereferenced here, so a null target throws once the source owns at
				// least one entry action.
				if (target.Equals(link.EntryAction))
				{
					foundLinks.Add(link);
				}
			}

			// The result is a read-only view over a new list, so later link changes do not alter a
			// collection already returned.
			return foundLinks.AsReadOnly();
		}
		
		/// <summary>
		/// Gets the first link from the source role player to the target role player,
		/// or null if there is none.
		/// </summary>
		/// <param name="source">source role player</param>
		/// <param name="target">target role player</param>
		[DebuggerStepThrough]
		public static global::Company.LanguageSM.StateHasEntryAction GetLink(global::Company.LanguageSM.State source, global::Company.LanguageSM.EntryAction target)
		{
			
			global::System.Collections.Generic.IList<global::Company.LanguageSM.StateHasEntryAction> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateHasEntryAction>(source, global::Company.LanguageSM.StateHasEntryAction.StateDomainRoleId);
			foreach (StateHasEntryAction link in links)
			{
				if (target.Equals(link.EntryAction))
				{
					return link;
				}
			}
			// Null means the source does not own the target.
			return null;
		}
		#endregion
	}
}
