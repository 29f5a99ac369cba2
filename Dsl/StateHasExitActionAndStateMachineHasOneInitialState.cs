/*
 * Defines two link types for a state-machine domain model built on the Visual Studio modeling
 * framework: one in which a State embeds its ExitAction elements, and one in which a StateMachine
 * refers to a single initial State. Every constructor ends at the partition-based ElementLink
 * constructor. The source/target form takes the source's partition, and the store forms use the
 * store's default partition for the link's DomainClassId. All reads and writes go through
 * DomainRoleInfo or ModelElement, keyed by the static role Guids, so the store holds the links and
 * these classes keep no state of their own.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using DslDiagrams = Microsoft.VisualStudio.Modeling.Diagrams;
using DslModeling = Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	#region StateHasExitAction domain class

	/// <summary>
	/// DomainRelationship StateHasExitAction.
	/// </summary>
	[DisplayNameResource("Company.LanguageSM.StateHasExitAction.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Company.LanguageSM.StateHasExitAction.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DomainObjectId("204af32f-f8d2-4fb0-937c-1f2f28f67416")]
	[CLSCompliant(true)]
	[DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	[DomainRelationship(IsEmbedding = true)]
	public class StateHasExitAction : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateHasExitAction(global::Company.LanguageSM.State source, global::Company.LanguageSM.ExitAction target)
			: base((source == null ? null : source.Partition), new RoleAssignment[] { new RoleAssignment(global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId, source), new RoleAssignment(global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId, target)}, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateHasExitAction(Store store, params RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(global::Company.LanguageSM.StateHasExitAction.DomainClassId)), roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateHasExitAction(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(global::Company.LanguageSM.StateHasExitAction.DomainClassId)), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateHasExitAction(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateHasExitAction(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		#region GetRoleInstances

		/// <summary>
		/// Returns the collection of StateHasExitAction links
		/// where the specified element is playing the State role.
		/// </summary>
		[DebuggerStepThrough]
		static public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSM.StateHasExitAction> GetLinksToExitAction(global::Company.LanguageSM.State stateInstance)
		{
			// Asks the store for every StateHasExitAction link in which stateInstance plays the
			// State role. That role allows many links, so the result may hold zero, one or several
			// links, one for each exit action of the state.
			return DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateHasExitAction>(stateInstance, global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId);
		}
		/// <summary>
		/// Returns a reference to the StateHasExitAction link
		/// where the specified element is playing the ExitAction role.
		/// </summary>
		[DebuggerStepThrough]
		static public global::Company.LanguageSM.StateHasExitAction GetLinkToState(global::Company.LanguageSM.ExitAction exitActionInstance)
		{
			// Looks up links from the exit action's side, so the ExitAction role Guid is passed
			// here rather than the State role Guid.
			global::System.Collections.Generic.IList<global::Company.LanguageSM.StateHasExitAction> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateHasExitAction>(exitActionInstance, global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId);
			// The ExitAction role is declared with multiplicity One, so an exit action should sit
			// in at most one link. This assertion checks that only in builds where DEBUG is
			// defined.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of ExitAction not obeyed.");
			// When there is no link the result is null, not an exception. If the rule were broken
			// in a release build, the first link found would be returned and any others would be
			// ignored.
			return (links.Count == 0 ) ? null : links[0];
		}
		/// <summary>
		/// Returns a collection of StateHasExitAction links, filtered by source and target player.
		/// </summary>
		[DebuggerStepThrough]
		static public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSM.StateHasExitAction> GetLinks(global::Company.LanguageSM.State source, global::Company.LanguageSM.ExitAction target)
		{
			// Matches are collected into a new local list, so the caller gets its own read-only
			// result rather than the store's link list.
			global::System.Collections.Generic.List<StateHasExitAction> retval = new System.Collections.Generic.List<StateHasExitAction>();
			// Only links owned by source in the State role are scanned, so the cost grows with the
			// number of exit actions on that one state.
			global::System.Collections.Generic.IList<global::Company.LanguageSM.StateHasExitAction> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateHasExitAction>(source, global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId);
			// Target is compared by Equals with each link's ExitAction. A null target throws as
			// soon as one link exists, while a source with no links returns an empty collection
			// without ever touching target.
			foreach (global::Company.LanguageSM.StateHasExitAction link in links)
				if(target.Equals(link.ExitAction)) retval.Add(link);
			
			// The wrapper stops callers from adding or removing items, and because retval is
			// local, the contents stay as they were found at call time.
			return retval.AsReadOnly();
		}
		/// <summary>
		/// Returns a link between a specified source and target element, if it exists.
		/// </summary>
		[DebuggerStepThrough]
		static public global::Company.LanguageSM.StateHasExitAction GetLink(global::Company.LanguageSM.State source, global::Company.LanguageSM.ExitAction target)
		{
			// Performs the same scan as GetLinks, but stops at the first link whose ExitAction
			// equals target.
			global::System.Collections.Generic.IList<StateHasExitAction> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateHasExitAction>(source, global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId);
			foreach (global::Company.LanguageSM.StateHasExitAction link in links)
				if(target.Equals(link.ExitAction)) return link;
			
			// Null means source has no link to target. If there are two links to the same target,
			// only the first one found is returned.
			return null;
		}
		#endregion
		#region DomainMetaInfo
		
		/// <summary>
		/// DomainClass StateHasExitAction.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x204af32f,0xf8d2,0x4fb0,0x93,0x7c,0x1f,0x2f,0x28,0xf6,0x74,0x16);
		
		#endregion
		#region DomainRole properties

		/// <summary>
		/// DomainRole State.
		/// </summary>
		public static readonly global::System.Guid StateDomainRoleId = new global::System.Guid(0x44cbce2d,0x7fe1,0x4b8c,0xa7,0xa8,0x75,0xcb,0xf4,0x8e,0xf8,0x2d);
		/// <summary>
		/// Gets or sets the State for this StateHasExitAction.
		/// </summary>
		[DisplayNameResource("Company.LanguageSM.StateHasExitAction/State.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.StateHasExitAction/State.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropagatesCopy=PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer, PropertyName="ExitAction", PropertyDisplayNameKey="Company.LanguageSM.StateHasExitAction/State.PropertyDisplayName", Multiplicity=Multiplicity.ZeroMany)]
		[DomainObjectId("44cbce2d-7fe1-4b8c-a7a8-75cbf48ef82d")]
		public virtual global::Company.LanguageSM.State State
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the element playing the State role on this link and casts it. A null
				// passes through, while an element of some other type makes the cast throw.
				return (global::Company.LanguageSM.State)DomainRoleInfo.GetRolePlayer(this, global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId);

			}
			[DebuggerStepThrough]
			set
			{
				// Moves this existing link to a different source state instead of creating a new
				// link. The ExitAction end is left unchanged.
				DomainRoleInfo.SetRolePlayer(this, global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId, value);

			}
		}
		[DebuggerStepThrough]
		static public global::Company.LanguageSM.State GetState(global::Company.LanguageSM.ExitAction element)
		{
			// Starts from the exit action, so it passes the ExitAction role Guid and gets back the
			// element at the opposite end. The as-cast turns a missing element, or one that is not
			// a State, into null instead of throwing.
			return DomainRoleInfo.GetLinkedElement(element, global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId) as global::Company.LanguageSM.State;
		}
		[DebuggerStepThrough]
		static public void SetState(global::Company.LanguageSM.ExitAction element, global::Company.LanguageSM.State newState)
		{
			// Sets the state at the far end of the exit action's link, working from the ExitAction
			// role just as GetState does. Callers name the exit action, not the link itself.
			DomainRoleInfo.SetLinkedElement(element, global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId, newState);
		}
		/// <summary>
		/// DomainRole ExitAction.
		/// </summary>
		public static readonly global::System.Guid ExitActionDomainRoleId = new global::System.Guid(0x626d51e0,0x0e39,0x4765,0xa6,0x0f,0x0c,0x91,0x26,0x75,0x51,0x8c);
		/// <summary>
		/// Gets or sets the ExitAction for this StateHasExitAction.
		/// </summary>
		[DisplayNameResource("Company.LanguageSM.StateHasExitAction/ExitAction.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.StateHasExitAction/ExitAction.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="State", PropertyDisplayNameKey="Company.LanguageSM.StateHasExitAction/ExitAction.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.One)]
		[DomainObjectId("626d51e0-0e39-4765-a60f-0c912675518c")]
		public virtual global::Company.LanguageSM.ExitAction ExitAction
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the target end of this link. As with the State getter, a null passes
				// through and an element of the wrong type throws.
				return (global::Company.LanguageSM.ExitAction)DomainRoleInfo.GetRolePlayer(this, global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId);

			}
			[DebuggerStepThrough]
			set
			{
				// Points this link at another exit action while keeping its State, so the same
				// state is now linked to the new exit action.
				DomainRoleInfo.SetRolePlayer(this, global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId, value);

			}
		}
		[DebuggerStepThrough]
		static public DslModeling::LinkedElementCollection<global::Company.LanguageSM.ExitAction> GetExitAction(global::Company.LanguageSM.State element)
		{
			// Returns a state's exit actions as a LinkedElementCollection built from the State
			// role. It is the many-valued counterpart of GetState and is typed on ExitAction
			// rather than on the link class.
			return DslModeling::ModelElement.GetRoleCollection<DslModeling::LinkedElementCollection<ExitAction>, ExitAction>(element, global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId);
		}
		#endregion
	}
	#endregion

}
namespace Company.LanguageSM
{
	#region StateMachineHasOneInitialState domain class

	/// <summary>
	/// DomainRelationship StateMachineHasOneInitialState.
	/// </summary>
	[DescriptionResource("Company.LanguageSM.StateMachineHasOneInitialState.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.LanguageSM.StateMachineHasOneInitialState.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DomainObjectId("2dca18c1-2f1b-481f-95ab-df7e1e6146e9")]
	[CLSCompliant(true)]
	[DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	[DomainRelationship]
	public class StateMachineHasOneInitialState : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateMachineHasOneInitialState(global::Company.LanguageSM.StateMachine source, global::Company.LanguageSM.State target)
			: base((source == null ? null : source.Partition), new RoleAssignment[] { new RoleAssignment(global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId, source), new RoleAssignment(global::Company.LanguageSM.StateMachineHasOneInitialState.StateDomainRoleId, target)}, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateMachineHasOneInitialState(Store store, params RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(global::Company.LanguageSM.StateMachineHasOneInitialState.DomainClassId)), roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateMachineHasOneInitialState(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(global::Company.LanguageSM.StateMachineHasOneInitialState.DomainClassId)), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateMachineHasOneInitialState(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public StateMachineHasOneInitialState(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		#region GetRoleInstances

		/// <summary>
		/// Returns a reference to the StateMachineHasOneInitialState link
		/// where the specified element is playing the StateMachine role.
		/// </summary>
		[DebuggerStepThrough]
		static public global::Company.LanguageSM.StateMachineHasOneInitialState GetLinkToInitialState(global::Company.LanguageSM.StateMachine stateMachineInstance)
		{
			// Starts from the machine's side. The StateMachine role is declared with multiplicity
			// One, which means one initial state per machine, so at most one link is expected.
			global::System.Collections.Generic.IList<global::Company.LanguageSM.StateMachineHasOneInitialState> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateMachineHasOneInitialState>(stateMachineInstance, global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId);
			// This is checked only in DEBUG builds; in other builds an extra link would pass
			// without notice.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of StateMachine not obeyed.");
			// A machine whose initial state has not been set yet gets null here, even though the
			// declared multiplicity is One, because nothing in this lookup enforces that rule.
			return (links.Count == 0 ) ? null : links[0];
		}
		/// <summary>
		/// Returns a reference to the StateMachineHasOneInitialState link
		/// where the specified element is playing the State role.
		/// </summary>
		[DebuggerStepThrough]
		static public global::Company.LanguageSM.StateMachineHasOneInitialState GetLinkToStateMachine(global::Company.LanguageSM.State stateInstance)
		{
			// From the state's side the State role is ZeroOne, so a given state is the initial
			// state of either no machine or exactly one.
			global::System.Collections.Generic.IList<global::Company.LanguageSM.StateMachineHasOneInitialState> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateMachineHasOneInitialState>(stateInstance, global::Company.LanguageSM.StateMachineHasOneInitialState.StateDomainRoleId);
			// As with the machine-side lookup, this check runs only in builds where DEBUG is
			// defined.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of State not obeyed.");
			// Null here means the state is not the initial state of any machine.
			return (links.Count == 0 ) ? null : links[0];
		}
		/// <summary>
		/// Returns a collection of StateMachineHasOneInitialState links, filtered by source and target player.
		/// </summary>
		[DebuggerStepThrough]
		static public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSM.StateMachineHasOneInitialState> GetLinks(global::Company.LanguageSM.StateMachine source, global::Company.LanguageSM.State target)
		{
			global::System.Collections.Generic.List<StateMachineHasOneInitialState> retval = new System.Collections.Generic.List<StateMachineHasOneInitialState>();
			// Only links from source are scanned. Because the StateMachine role has multiplicity
			// One, this list should hold at most one link, so the result is normally empty or
			// holds a single item.
			global::System.Collections.Generic.IList<global::Company.LanguageSM.StateMachineHasOneInitialState> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateMachineHasOneInitialState>(source, global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId);
			// Each link's State is compared with target by Equals, so a null target throws as soon
			// as a link is present.
			foreach (global::Company.LanguageSM.StateMachineHasOneInitialState link in links)
				if(target.Equals(link.State)) retval.Add(link);
			
			return retval.AsReadOnly();
		}
		/// <summary>
		/// Returns a link between a specified source and target element, if it exists.
		/// </summary>
		[DebuggerStepThrough]
		static public global::Company.LanguageSM.StateMachineHasOneInitialState GetLink(global::Company.LanguageSM.StateMachine source, global::Company.LanguageSM.State target)
		{
			global::System.Collections.Generic.IList<StateMachineHasOneInitialState> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.StateMachineHasOneInitialState>(source, global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId);
			// Returns the first link whose State equals target; it is the single-link counterpart
			// of GetLinks.
			foreach (global::Company.LanguageSM.StateMachineHasOneInitialState link in links)
				if(target.Equals(link.State)) return link;
			
			// Returns null when source's initial state is some other state or has not been set.
			return null;
		}
		#endregion
		#region DomainMetaInfo
		
		/// <summary>
		/// DomainClass StateMachineHasOneInitialState.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x2dca18c1,0x2f1b,0x481f,0x95,0xab,0xdf,0x7e,0x1e,0x61,0x46,0xe9);
		#endregion
		#region DomainRole properties

		/// <summary>
		/// DomainRole StateMachine.
		/// </summary>
		public static readonly global::System.Guid StateMachineDomainRoleId = new global::System.Guid(0x2f64b454,0xacb6,0x43cf,0xaf,0x5c,0xac,0xe1,0xda,0xe9,0xa8,0x4d);
		/// <summary>
		/// Gets or sets the StateMachine for this StateMachineHasOneInitialState.
		/// </summary>
		[DisplayNameResource("Company.LanguageSM.StateMachineHasOneInitialState/StateMachine.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.StateMachineHasOneInitialState/StateMachine.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, PropertyName="InitialState", PropertyDisplayNameKey="Company.LanguageSM.StateMachineHasOneInitialState/StateMachine.PropertyDisplayName", Multiplicity=Multiplicity.One)]
		[DomainObjectId("2f64b454-acb6-43cf-af5c-ace1dae9a84d")]
		public virtual global::Company.LanguageSM.StateMachine StateMachine
		{
			[DebuggerStepThrough]
			get
			{
				// Reads this link's source end. This relationship is not declared as embedding, so
				// the state is only referenced by the machine, not owned by it.
				return (global::Company.LanguageSM.StateMachine)DomainRoleInfo.GetRolePlayer(this, global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId);

			}
			[DebuggerStepThrough]
			set
			{
				// Moves the link to another machine. The state stays an initial state, but now of
				// the new machine.
				DomainRoleInfo.SetRolePlayer(this, global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId, value);

			}
		}
		[DebuggerStepThrough]
		static public global::Company.LanguageSM.StateMachine GetStateMachine(global::Company.LanguageSM.State element)
		{
			// Works from the state's end using the State role Guid and returns the machine on the
			// other side. The result is null when the state is no machine's initial state.
			return DomainRoleInfo.GetLinkedElement(element, global::Company.LanguageSM.StateMachineHasOneInitialState.StateDomainRoleId) as global::Company.LanguageSM.StateMachine;
		}
		[DebuggerStepThrough]
		static public void SetStateMachine(global::Company.LanguageSM.State element, global::Company.LanguageSM.StateMachine newStateMachine)
		{
			// Writes from the state's end: element is the state, and newStateMachine becomes the
			// element that plays the StateMachine role.
			DomainRoleInfo.SetLinkedElement(element, global::Company.LanguageSM.StateMachineHasOneInitialState.StateDomainRoleId, newStateMachine);
		}
		/// <summary>
		/// DomainRole State.
		/// </summary>
		public static readonly global::System.Guid StateDomainRoleId = new global::System.Guid(0x3bf4d1e8,0x0c69,0x42d1,0xab,0x35,0xe5,0xe7,0x6d,0x2c,0xc7,0xb5);
		/// <summary>
		/// Gets or sets the State for this StateMachineHasOneInitialState.
		/// </summary>
		[DisplayNameResource("Company.LanguageSM.StateMachineHasOneInitialState/State.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.StateMachineHasOneInitialState/State.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="StateMachine", PropertyDisplayNameKey="Company.LanguageSM.StateMachineHasOneInitialState/State.PropertyDisplayName", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, Multiplicity=Multiplicity.ZeroOne)]
		[DomainObjectId("3bf4d1e8-0c69-42d1-ab35-e5e76d2cc7b5")]
		public virtual global::Company.LanguageSM.State State
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the target end of this link, which is the state serving as the initial
				// state.
				return (global::Company.LanguageSM.State)DomainRoleInfo.GetRolePlayer(this, global::Company.LanguageSM.StateMachineHasOneInitialState.StateDomainRoleId);

			}
			[DebuggerStepThrough]
			set
			{
				// Changes which state is the initial state for this link's machine, while the
				// machine end stays fixed.
				DomainRoleInfo.SetRolePlayer(this, global::Company.LanguageSM.StateMachineHasOneInitialState.StateDomainRoleId, value);

			}
		}
		[DebuggerStepThrough]
		static public global::Company.LanguageSM.State GetInitialState(global::Company.LanguageSM.StateMachine element)
		{
			// The StateMachine role Guid is passed, so element is the machine and the State at the
			// opposite end is returned. The result is null if no initial state is set.
			return DomainRoleInfo.GetLinkedElement(element, global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId) as global::Company.LanguageSM.State;
		}
		[DebuggerStepThrough]
		static public void SetInitialState(global::Company.LanguageSM.StateMachine element, global::Company.LanguageSM.State newState)
		{
			// Sets the initial state by naming the machine and the new state. It is the write path
			// behind GetInitialState and uses the same StateMachine role.
			DomainRoleInfo.SetLinkedElement(element, global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId, newState);
		}
		#endregion
	}
	#endregion

}
