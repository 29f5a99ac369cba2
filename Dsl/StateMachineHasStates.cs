using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	#region StateMachineHasStates
	/// <summary>
	/// ElementLink StateMachineHasStates.
	/// </summary>
	[DescriptionResource("Company.LanguageSM.StateMachineHasStates.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DomainRelationship(IsEmbedding = true)]
	[DomainObjectId("7c06dc0e-c897-4e5c-b9af-59f9f5360c39")]
	[DomainModelOwner(typeof(LanguageSMDomainModel))]
	[global::System.CLSCompliant(true)]
	[DisplayNameResource("Company.LanguageSM.StateMachineHasStates.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	public class StateMachineHasStates : ElementLink
	{
		#region Constructors, domain class and domain relationship Id

		/// <summary>
		/// StateMachineHasStates domain relationship id.
		/// </summary>
		public readonly static Guid DomainClassId = new Guid(0x7c06dc0eU, 0xc897, 0x4e5c, 0xb9, 0xaf, 0x59, 0xf9, 0xf5, 0x36, 0x0c, 0x39);

		/// <summary>
		/// sourceDomainRole Id
		/// </summary>
		public readonly static Guid StateMachineDomainRoleId = new Guid(0xcdb63847, 0xebe6, 0x4c9d, 0x85, 0x1a, 0x8b, 0x16, 0x85, 0xb6, 0x68, 0xb3);
		/// <summary>
		/// targetDomainRole Id
		/// </summary>
		public readonly static Guid ElementDomainRoleId = new Guid(0x57bdc59f, 0xfd, 0x48ef, 0xb5, 0x55, 0x6b, 0x56, 0x18, 0xc7, 0x95, 0x67);


		/// <summary>
		/// Constructor to be used by the framework.
		/// </summary>
		public StateMachineHasStates(StateMachine source, State target) :
			base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(StateMachineDomainRoleId, source), new RoleAssignment(ElementDomainRoleId, target) }, null) { }
		
		/// <summary>
		/// Creates an instance of StateMachineHasStates
		/// </summary>
		/// <param name="store">The Store in which to create the element.</param>
		/// <param name="roleAssignments">Optional list of initial role player assignments to be set upon creation.</param>
		public StateMachineHasStates(Store store, params RoleAssignment[] roleAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null) {}

		/// <summary>
		/// Creates an instance of StateMachineHasStates
		/// </summary>
		/// <param name="store">The Store in which to create the element.</param>
		/// <param name="roleAssignments">List of initial role player assignments to be set when the instance is loaded.</param>
		/// <param name="propertyAssignments">List of initial property assignments to be set when the instance is loaded.</param>
		public StateMachineHasStates(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments) {}

		/// <summary>
		/// Creates an instance of StateMachineHasStates
		/// </summary>
		/// <param name="partition">The partition in which to create the element.</param>
		/// <param name="roleAssignments">Optional list of initial role player assignments to be set upon creation.</param>
		public StateMachineHasStates(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null) {}

		/// <summary>
		/// Creates an instance of StateMachineHasStates
		/// </summary>
		/// <param name="partition">The partition in which to create the element.</param>
		/// <param name="roleAssignments">List of initial role player assignments to be set when the instance is loaded.</param>
		/// <param name="propertyAssignments">List of initial property assignments to be set when the instance is loaded.</param>
		public StateMachineHasStates(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments) {}
		#endregion
		#region StateMachine domain role

		/// <summary>
		/// DomainRole StateMachine
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName=@"States", PropertyDisplayNameKey=@"Company.LanguageSM.StateMachineHasStates/StateMachine.PropertyDisplayName", PropagatesCopy = PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer, Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("cdb63847-ebe6-4c9d-851a-8b1685b668b3")]
		[DisplayNameResource("Company.LanguageSM.StateMachineHasStates/StateMachine.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.StateMachineHasStates/StateMachine.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public virtual StateMachine StateMachine
		{
			// Source role with ZeroMany multiplicity: one StateMachine may embed any number of
			// States. Copying a StateMachine also copies these links and the States they point to.
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return ((StateMachine)(DomainRoleInfo.GetRolePlayer(this, StateMachineDomainRoleId)));
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, StateMachineDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the StateMachine that owns the given State
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static StateMachine GetStateMachine(State element)
		{
			// Reads through the State's single embedding link. This returns null when the State
			// has no owner yet or when the role player is not a StateMachine.
			return DomainRoleInfo.GetLinkedElement(element, StateMachineHasStates.ElementDomainRoleId) as StateMachine;
		}

		/// <summary>
		/// Sets the StateMachine that owns the given State
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static void SetStateMachine(State element, StateMachine newStateMachine)
		{
			DomainRoleInfo.SetLinkedElement(element, StateMachineHasStates.ElementDomainRoleId, newStateMachine);
		}

		#endregion
		#region Element domain role

		/// <summary>
		/// DomainRole Element
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName=@"StateMachine", PropertyDisplayNameKey=@"Company.LanguageSM.StateMachineHasStates/Element.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = Multiplicity.One)]
		[DomainObjectId("57bdc59f-00fd-48ef-b555-6b5618c79567")]
		[DisplayNameResource("Company.LanguageSM.StateMachineHasStates/Element.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.StateMachineHasStates/Element.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public virtual State Element
		{
			// Target role with multiplicity One: every State has exactly one owning StateMachine.
			// PropagatesDelete removes a State together with its embedding link, and copying a
			// State never copies its owner.
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return ((State)(DomainRoleInfo.GetRolePlayer(this, ElementDomainRoleId)));
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, ElementDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the States owned by the given StateMachine
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<State> GetStates(StateMachine element)
		{
			// The result is the role collection of the StateMachine and lists its States through
			// their embedding links.
			return ModelElement.GetRoleCollection<LinkedElementCollection<State>, State>(element, StateMachineDomainRoleId);
		}

		#endregion

		#region Static fint methods
		/// <summary>
		/// Gets the links from the given StateMachine to its States
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<StateMachineHasStates> GetLinksToStates(StateMachine stateMachineInstance)
		{
			return DomainRoleInfo.GetElementLinks<StateMachineHasStates>(stateMachineInstance, StateMachineDomainRoleId);
		}

		/// <summary>
		/// Gets the link from the given State to its StateMachine
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static StateMachineHasStates GetLinkToStateMachine(State elementInstance)
		{
			// At most one link is expected because the Element role has multiplicity One. The
			// assert checks this only in debug builds; otherwise the first link is returned.
			IList<StateMachineHasStates> relationshipCollection = DomainRoleInfo.GetElementLinks<StateMachineHasStates>(elementInstance, ElementDomainRoleId);
			global::System.Diagnostics.Debug.Assert(relationshipCollection.Count <= 1, "Multiplicity of Element not obeyed.");
			if (relationshipCollection.Count == 0)
			{
				return null;
			}
			else
			{
				return relationshipCollection[0];
			}
		}
		/// <summary>
		/// Accessor to find ElementLink instances where both roles are played by specific ModelElement instances.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<StateMachineHasStates> GetLinks(StateMachine source, State target)
		{
			List<StateMachineHasStates> list = new List<StateMachineHasStates>();
			IList<StateMachineHasStates> relatedLinks = DomainRoleInfo.GetElementLinks<StateMachineHasStates>(source, StateMachineDomainRoleId);
			foreach (StateMachineHasStates currentLink in relatedLinks)
			{
				// target must not be null: once any link exists, target.Equals is called and a
				// null target throws. With no links, an empty list is returned even for null.
				if (target.Equals(currentLink.Element))
				{
					list.Add(currentLink);
				}
			}
			// The list is empty when no link matches. Since each State has one owner, it normally
			// holds at most one link.
			return list.AsReadOnly();
		}
		/// <summary>
		/// Accessor to find an ElementLink instance where both roles are played by specific ModelElement instances.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static StateMachineHasStates GetLink(StateMachine source, State target)
		{
			IList<StateMachineHasStates> relatedLinks = DomainRoleInfo.GetElementLinks<StateMachineHasStates>(source, StateMachineDomainRoleId);
			foreach (StateMachineHasStates currentLink in relatedLinks)
			{
				// Returns the first matching link, or null if source embeds no link to target.
				if (target.Equals(currentLink.Element))
				{
					return currentLink;
				}
			}
			return null;
		}
		#endregion
	}

	#endregion

}
