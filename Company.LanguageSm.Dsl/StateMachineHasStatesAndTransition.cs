/*
 * Defines two kinds of links in the modeling store. The first is an embedding link from a state
 * machine to each of its states. The second is a link between two states that carries event,
 * condition, action and label text. Each link is built from role assignments keyed by the static
 * role ids, and the static helpers navigate from an element to its linked elements or to the link
 * objects by passing DomainRoleInfo the id of the role that the given element plays. The
 * state-to-state link keeps its four strings in private fields, which its getters read directly;
 * its setters route through one singleton handler per property so that every change passes through
 * the handler base class's change hooks. GetLinks and GetLink on each type scan the links of the
 * source element and filter them by comparing the target.
 */
namespace Company.LanguageSm
{
	#region Relationships

	#region StateMachineHasStates

	/// <summary>
	/// DomainRelationship StateMachineHasStates.
	/// Implements StateMachineHasStates.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("61849fb5-5a5c-45b6-a8a4-40a2dc823794")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.StateMachineHasStates.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.StateMachineHasStates.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[global::System.CLSCompliant(true)]
	public class StateMachineHasStates : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties
	
		/// <summary>
		/// DomainClass Id for StateMachineHasStates.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x61849fb5, 0x5a5c, 0x45b6, 0xa8, 0xa4, 0x40, 0xa2, 0xdc, 0x82, 0x37, 0x94);
	
		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public StateMachineHasStates(global::Company.LanguageSm.StateMachine source, global::Company.LanguageSm.State target)
			: base(source != null ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.LanguageSm.StateMachineHasStates.StateMachineDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.LanguageSm.StateMachineHasStates.StateDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial relationship role assignments.</param>
		public StateMachineHasStates(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
			this(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// Relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial relationship role assignments.</param>
		/// <param name="propertyAssignments">Initial relationship property assignments.</param>
		public StateMachineHasStates(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
			this(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial relationship role assignments.</param>
		public StateMachineHasStates(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Relationship constructor
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial relationship role assignments.</param>
		/// <param name="propertyAssignments">Initial relationship property assignments.</param>
		public StateMachineHasStates(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Accessor Methods

		/// <summary>
		/// DomainRole StateMachine.
		/// Implements StateMachineHasStates.StateMachineDomainRoleId.
		/// </summary>

		[Microsoft.VisualStudio.Modeling.DomainObjectId("b0a8e601-e54b-468e-a1f4-e8bfb43a1cb2")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.StateMachineHasStates/StateMachine.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.StateMachineHasStates/StateMachine.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="States", PropertyDisplayNameKey="Company.LanguageSm.StateMachineHasStates/StateMachine.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::Company.LanguageSm.StateMachine StateMachine
		{
			// The StateMachine role property holds no field of its own. It reads and writes the
			// element at the source end of this link through DomainRoleInfo, keyed by
			// StateMachineDomainRoleId, so it reflects whatever the store currently holds.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a direct cast, unlike the 'as' in GetStateMachine. A player of another
				// type throws an InvalidCastException, while a null player passes through as null.
				return (global::Company.LanguageSm.StateMachine)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.LanguageSm.StateMachineHasStates.StateMachineDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning re-points the source end of this existing link to another
				// StateMachine. No new link is created, and the State at the target end stays the
				// same.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.LanguageSm.StateMachineHasStates.StateMachineDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Getter for the StateMachine role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.LanguageSm.StateMachine GetStateMachine(global::Company.LanguageSm.State element)
		{
			// Navigation starts from the State, so the id passed is the role the State plays, and
			// DomainRoleInfo returns the element on the opposite end. The 'as' cast yields null
			// both when the state has no parent link and when the linked element is not a
			// StateMachine.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::Company.LanguageSm.StateMachineHasStates.StateDomainRoleId) as global::Company.LanguageSm.StateMachine;
		}

		/// <summary>
		/// Setter for the StateMachine role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetStateMachine(global::Company.LanguageSm.State element, global::Company.LanguageSm.StateMachine newStateMachine)
		{
			// Uses the same role id as GetStateMachine, so this setter and that getter read and
			// write the same end of the same relationship.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::Company.LanguageSm.StateMachineHasStates.StateDomainRoleId, newStateMachine);
		}
		#region Collection Get Methods

		/// <summary>
		/// Getter for the DomainRole States.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.State> GetStates(global::Company.LanguageSm.StateMachine element)
		{
			// A new collection object is built on each call. It is a view bound to the element and
			// a role, not a copied list. The id is the role the StateMachine plays (the source
			// end), so the collection holds the States at the target end.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.State>(
				element,
				global::Company.LanguageSm.StateMachineHasStates.StateMachineDomainRoleId
			);
		}

		/// <summary>
		/// Returns an inbound navigation collection for the StateMachine role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSm.StateMachineHasStates> GetLinksToStates(global::Company.LanguageSm.StateMachine stateMachineInstance)
		{
			// Returns the link objects rather than the states, which is useful when the link
			// itself must be inspected or deleted. Because the query is keyed by the source role,
			// a machine with three states yields three StateMachineHasStates links.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.LanguageSm.StateMachineHasStates>(stateMachineInstance, global::Company.LanguageSm.StateMachineHasStates.StateMachineDomainRoleId);
		}
		#endregion
		#endregion
		#region Accessor Methods

		/// <summary>
		/// DomainRole State.
		/// Implements StateMachineHasStates.StateDomainRoleId.
		/// </summary>

		[Microsoft.VisualStudio.Modeling.DomainObjectId("548aab03-2120-422e-8ec9-35b8a43eaf17")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.StateMachineHasStates/State.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.StateMachineHasStates/State.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="StateMachine", PropertyDisplayNameKey="Company.LanguageSm.StateMachineHasStates/State.PropertyDisplayName", PropagatesDelete=true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual global::Company.LanguageSm.State State
		{
			// The State role property mirrors the StateMachine role property for the target end.
			// It stores nothing itself and goes through DomainRoleInfo with StateDomainRoleId.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Direct cast: a player of another type throws, and a null player gives null.
				return (global::Company.LanguageSm.State)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.LanguageSm.StateMachineHasStates.StateDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning swaps which State this link embeds, keeping the same StateMachine at
				// the source end.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.LanguageSm.StateMachineHasStates.StateDomainRoleId, value);
			}
		}
		
		#region Navigation properties

		/// <summary>
		/// Returns the link that connects a State to its StateMachine.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.LanguageSm.StateMachineHasStates GetLinkToStateMachine(global::Company.LanguageSm.State stateInstance)
		{
			// Fetches every StateMachineHasStates link in which stateInstance plays the State
			// role. That role is declared with multiplicity One, so at most one link is expected.
			global::System.Collections.Generic.IList<global::Company.LanguageSm.StateMachineHasStates> results = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.LanguageSm.StateMachineHasStates>(stateInstance, global::Company.LanguageSm.StateMachineHasStates.StateDomainRoleId);
			// Debug.Assert is compiled only into debug builds. In a release build a second link
			// goes unreported and the first one is returned.
			global::System.Diagnostics.Debug.Assert(results.Count <= 1, "Multiplicity of State not obeyed.");
			// A State that has no parent link yields an empty list. Returning null here lets
			// callers test for that case instead of meeting an out-of-range index.
			if (results.Count == 0)
			{
				return null;
			}
			// With the single link the multiplicity allows, index 0 is that link.
			return results[0];
		}
		#endregion
		#endregion
		#region GetLinks/GetLink methods

		/// <summary>
		/// Retrieves the set of links that match the given role players.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSm.StateMachineHasStates> GetLinks(global::Company.LanguageSm.StateMachine source, global::Company.LanguageSm.State target)
		{
			// A fresh list collects the matches, so the read-only wrapper returned below is
			// independent of the store's own link list.
			global::System.Collections.Generic.List<global::Company.LanguageSm.StateMachineHasStates> result = new global::System.Collections.Generic.List<global::Company.LanguageSm.StateMachineHasStates>();
			// Only links where source plays the StateMachine role are scanned, so the cost grows
			// with the number of states in that one machine, not with the size of the store.
			global::System.Collections.Generic.IList<global::Company.LanguageSm.StateMachineHasStates> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.LanguageSm.StateMachineHasStates>(source, global::Company.LanguageSm.StateMachineHasStates.StateMachineDomainRoleId);
			foreach (global::Company.LanguageSm.StateMachineHasStates link in links)
			{
		// Equals is called on target, so target must be non-null whenever source has any links.
		// Matching uses whatever State.Equals defines, which is reference identity unless State
		// overrides it.
		if (target.Equals(link.State))
				{
					// Every match is kept. Since a State's role allows a single parent link, the
					// result normally has zero or one entry.
					result.Add(link);
				}
			}
			// AsReadOnly wraps the list so callers cannot add to or remove from the result.
			return result.AsReadOnly();
		}
		
		/// <summary>
		/// Retrieves the link that match the given role players.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.LanguageSm.StateMachineHasStates GetLink(global::Company.LanguageSm.StateMachine source, global::Company.LanguageSm.State target)
		{
			// Uses the same scan as GetLinks, but returns as soon as the first match is found.
			global::System.Collections.Generic.IList<global::Company.LanguageSm.StateMachineHasStates> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.LanguageSm.StateMachineHasStates>(source, global::Company.LanguageSm.StateMachineHasStates.StateMachineDomainRoleId);
			foreach (global::Company.LanguageSm.StateMachineHasStates link in links)
			{
		// Target must be non-null here for the same reason as in GetLinks: Equals is called on it
		// for each link.
		if (target.Equals(link.State))
				{
					// The first match, in the order the store returns the links, wins.
					return link;
				}
			}
			// Null means no link joins this pair, which includes the case where source has no
			// states at all.
			return null;
		}
		#endregion

	/// <summary>
	/// DomainRole StateMachine domain role Id.
	/// </summary>
	public static readonly global::System.Guid StateMachineDomainRoleId = new global::System.Guid(0xb0a8e601, 0xe54b, 0x468e, 0xa1, 0xf4, 0xe8, 0xbf, 0xb4, 0x3a, 0x1c, 0xb2);
	/// <summary>
	/// DomainRole State domain role Id.
	/// </summary>
	public static readonly global::System.Guid StateDomainRoleId = new global::System.Guid(0x548aab03, 0x2120, 0x422e, 0x8e, 0xc9, 0x35, 0xb8, 0xa4, 0x3e, 0xaf, 0x17);

	}
	#endregion
	#region Transition

	/// <summary>
	/// DomainRelationship Transition.
	/// Implements Transition.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("0f6da8ac-dfe9-44aa-b2b9-4d7fbb74b8fb")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.Transition.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.Transition.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[global::System.CLSCompliant(true)]
	public class Transition : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties
	
		/// <summary>
		/// DomainClass Id for Transition.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x0f6da8ac, 0xdfe9, 0x44aa, 0xb2, 0xb9, 0x4d, 0x7f, 0xbb, 0x74, 0xb8, 0xfb);
	
		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public Transition(global::Company.LanguageSm.State source, global::Company.LanguageSm.State target)
			: base(source != null ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.LanguageSm.Transition.PredecessorDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Company.LanguageSm.Transition.SuccessorDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial relationship role assignments.</param>
		public Transition(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
			this(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// Relationship constructor
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial relationship role assignments.</param>
		/// <param name="propertyAssignments">Initial relationship property assignments.</param>
		public Transition(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
			this(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial relationship role assignments.</param>
		public Transition(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Relationship constructor
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial relationship role assignments.</param>
		/// <param name="propertyAssignments">Initial relationship property assignments.</param>
		public Transition(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Accessor Methods

		/// <summary>
		/// DomainRole Predecessor.
		/// Implements Transition.PredecessorDomainRoleId.
		/// </summary>

		[Microsoft.VisualStudio.Modeling.DomainObjectId("f41514ca-9ef6-490a-a7a6-8b1ff5757aba")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.Transition/Predecessor.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.Transition/Predecessor.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Successors", PropertyDisplayNameKey="Company.LanguageSm.Transition/Predecessor.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::Company.LanguageSm.State Predecessor
		{
			// Predecessor is the source end of a transition, the state that the transition leaves.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Direct cast to State: a player of another type throws, and a null player gives
				// null.
				return (global::Company.LanguageSm.State)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.LanguageSm.Transition.PredecessorDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning makes this same transition leave a different state. Its Successor and
				// its Event, Condition, Action and Label values are kept.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.LanguageSm.Transition.PredecessorDomainRoleId, value);
			}
		}
		
		#region Collection Get Methods

		/// <summary>
		/// Getter for the DomainRole Predecessors.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.State> GetPredecessors(global::Company.LanguageSm.State element)
		{
			// The element is taken to play the Successor role, so the collection lists the states
			// at the Predecessor end, meaning the states with a transition into element. For
			// example, with transitions A→C and B→C, GetPredecessors(C) gives A and B.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.State>(
				element,
				global::Company.LanguageSm.Transition.SuccessorDomainRoleId
			);
		}

		/// <summary>
		/// Returns an inbound navigation collection for the Predecessor role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSm.Transition> GetLinksToSuccessors(global::Company.LanguageSm.State predecessorInstance)
		{
			// Keyed by the Predecessor role, so this returns the outgoing transitions of
			// predecessorInstance. For example, with A→B and A→C, passing A gives two Transition
			// links whose Successor ends are B and C.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.LanguageSm.Transition>(predecessorInstance, global::Company.LanguageSm.Transition.PredecessorDomainRoleId);
		}
		#endregion
		#endregion
		#region Accessor Methods

		/// <summary>
		/// DomainRole Successor.
		/// Implements Transition.SuccessorDomainRoleId.
		/// </summary>

		[Microsoft.VisualStudio.Modeling.DomainObjectId("6d0120ff-c073-4e68-9eed-e328e87563f8")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.Transition/Successor.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.Transition/Successor.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Predecessors", PropertyDisplayNameKey="Company.LanguageSm.Transition/Successor.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::Company.LanguageSm.State Successor
		{
			// Successor is the target end of a transition, the state that the transition enters.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Direct cast, as in Predecessor: a null player gives null, and a player of
				// another type throws.
				return (global::Company.LanguageSm.State)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::Company.LanguageSm.Transition.SuccessorDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning retargets this transition to enter another state without changing
				// where it leaves from.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::Company.LanguageSm.Transition.SuccessorDomainRoleId, value);
			}
		}
		
		#region Collection Get Methods

		/// <summary>
		/// Getter for the DomainRole Successors.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.State> GetSuccessors(global::Company.LanguageSm.State element)
		{
			// This mirrors GetPredecessors. The element plays the Predecessor role, so the
			// collection lists the states it has transitions to: with A→B and A→C,
			// GetSuccessors(A) gives B and C.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.State>(
				element,
				global::Company.LanguageSm.Transition.PredecessorDomainRoleId
			);
		}

		/// <summary>
		/// Returns an inbound navigation collection for the Successor role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSm.Transition> GetLinksToPredecessors(global::Company.LanguageSm.State successorInstance)
		{
			// Keyed by the Successor role, so this returns the incoming transitions of
			// successorInstance, each link's Predecessor being one of its predecessors.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.LanguageSm.Transition>(successorInstance, global::Company.LanguageSm.Transition.SuccessorDomainRoleId);
		}
		#endregion
		#endregion
		#region Domain properties

		/// <summary>
		/// Gets or sets the value of the Event domain property.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("0a4b03fc-6f99-41f0-8da8-7cb8b73caffd")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.Transition/Event.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.Transition/Event.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		public string Event
		{
			// The getter reads the private field directly, without going through the handler.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Starts as String.Empty from the field initializer, so a transition whose Event
				// was never set reads as empty, not null.
				return this.eventPropertyStorage;
			}
			// Writes go through the singleton handler rather than to the field, so ValueChanging
			// and ValueChanged run around the change. Assigning eventPropertyStorage directly
			// would skip both hooks.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The handler receives the element explicitly because one instance serves every
				// Transition.
				EventPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the Condition domain property.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("b109ffa9-a860-4e91-ace5-6e7c9eb5dfa3")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.Transition/Condition.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.Transition/Condition.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		public string Condition
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Direct field read, initially String.Empty.
				return this.conditionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through ConditionPropertyHandler so the change hooks run; see its
				// SetValue for when they fire.
				ConditionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the Action domain property.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("78e05b93-802b-4a2c-81eb-574128d2a13f")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.Transition/Action.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.Transition/Action.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		public string Action
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Direct field read, initially String.Empty.
				return this.actionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through ActionPropertyHandler for the same reason as the other setters:
				// the change hooks run only on that path.
				ActionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Gets or sets the value of the Label domain property.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("ecf7581e-7c6d-43ae-a3d6-3e534b7349b3")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.Transition/Label.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.Transition/Label.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		public string Label
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Direct field read, initially String.Empty.
				return this.labelPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routed through LabelPropertyHandler so a changed label passes through the change
				// hooks.
				LabelPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Property handlers

		#region EventDomainProperty

		/// <summary>
		/// Optimized property storage access.
		/// </summary>
		internal sealed class EventPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSm.Transition, string>
		{
			/// <summary>
			/// The private constructor leaves Instance below as the only object of this class. It
			/// holds no per-element state, so sharing it across all transitions is sound.
			/// </summary>
			private EventPropertyHandler() {}
			
			/// <summary>
			/// Singleton Value Handler for EventDomainPropertyId
			/// </summary>
			public static readonly EventPropertyHandler Instance = new EventPropertyHandler();
			
			/// <summary>
			/// Gets the id of the underlying domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Ties this handler to the Event property id declared further down in Transition.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// The id must match the one the Event property is registered under, or the
					// change hooks would be reported against a different property.
					return global::Company.LanguageSm.Transition.EventDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value for the Event property.
			/// </summary>
			public sealed override string GetValue(global::Company.LanguageSm.Transition element)
			{
				// Rejects null explicitly with ArgumentNullException, before any field access
				// could fail.
				if (element == null) throw new global::System.ArgumentNullException("element");
				// The nested class may read Transition's private field, so this bypasses the
				// public Event getter and returns the same value.
				return element.eventPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value for the Event property.
			/// </summary>
			public sealed override void SetValue(global::Company.LanguageSm.Transition element, string newValue)
			{
				// Null check before anything else; GetValue below repeats it.
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Captures the current value so the hooks below receive both the old and the new
				// value.
				string oldValue = this.GetValue(element);
				// String != compares contents, so assigning an equal string does nothing and fires
				// no hooks. Null differs from the initial String.Empty, so setting null counts as
				// a change. For example, "Go" to "Go" is skipped, while "" to null runs both
				// hooks.
				if (newValue != oldValue)
				{

					// ValueChanging runs while the old value is still stored, so anything it
					// triggers sees the element unchanged.
					this.ValueChanging(element, oldValue, newValue);
					// The field is written only between the two hooks; moving this line would make
					// ValueChanging see the new value or ValueChanged see the old one.
					element.eventPropertyStorage = newValue;
					// ValueChanged runs after the write, with the same old and new values passed
					// to ValueChanging.
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region ConditionDomainProperty

		/// <summary>
		/// Optimized property storage access.
		/// </summary>
		internal sealed class ConditionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSm.Transition, string>
		{
			/// <summary>
			/// Same singleton arrangement as EventPropertyHandler, serving the Condition property.
			/// </summary>
			private ConditionPropertyHandler() {}
			
			/// <summary>
			/// Singleton Value Handler for ConditionDomainPropertyId
			/// </summary>
			public static readonly ConditionPropertyHandler Instance = new ConditionPropertyHandler();
			
			/// <summary>
			/// Gets the id of the underlying domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Must stay the Condition id, so that changes are attributed to the right
					// property.
					return global::Company.LanguageSm.Transition.ConditionDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value for the Condition property.
			/// </summary>
			public sealed override string GetValue(global::Company.LanguageSm.Transition element)
			{
				// Throws ArgumentNullException for a null element instead of failing on the field
				// read.
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.conditionPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value for the Condition property.
			/// </summary>
			public sealed override void SetValue(global::Company.LanguageSm.Transition element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// Equal strings skip both hooks; null and "" count as different values.
				if (newValue != oldValue)
				{

					// Hook before the write, so the old condition is still stored.
					this.ValueChanging(element, oldValue, newValue);
					element.conditionPropertyStorage = newValue;
					// Hook after the write, carrying both the old and the new condition.
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region ActionDomainProperty

		/// <summary>
		/// Optimized property storage access.
		/// </summary>
		internal sealed class ActionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSm.Transition, string>
		{
			/// <summary>
			/// Same singleton arrangement, serving the Action property.
			/// </summary>
			private ActionPropertyHandler() {}
			
			/// <summary>
			/// Singleton Value Handler for ActionDomainPropertyId
			/// </summary>
			public static readonly ActionPropertyHandler Instance = new ActionPropertyHandler();
			
			/// <summary>
			/// Gets the id of the underlying domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Must stay the Action id, so that changes are attributed to the right
					// property.
					return global::Company.LanguageSm.Transition.ActionDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value for the Action property.
			/// </summary>
			public sealed override string GetValue(global::Company.LanguageSm.Transition element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Returns the raw field, matching the public Action getter.
				return element.actionPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value for the Action property.
			/// </summary>
			public sealed override void SetValue(global::Company.LanguageSm.Transition element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// No-op when the value is unchanged; for example, setting "Stop" over "Stop" fires
				// nothing.
				if (newValue != oldValue)
				{

					this.ValueChanging(element, oldValue, newValue);
					// Write sits between ValueChanging and ValueChanged, like every handler in
					// this class.
					element.actionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region LabelDomainProperty

		/// <summary>
		/// Optimized property storage access.
		/// </summary>
		internal sealed class LabelPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSm.Transition, string>
		{
			/// <summary>
			/// Same singleton arrangement, serving the Label property.
			/// </summary>
			private LabelPropertyHandler() {}
			
			/// <summary>
			/// Singleton Value Handler for LabelDomainPropertyId
			/// </summary>
			public static readonly LabelPropertyHandler Instance = new LabelPropertyHandler();
			
			/// <summary>
			/// Gets the id of the underlying domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Must stay the Label id, so that changes are attributed to the right
					// property.
					return global::Company.LanguageSm.Transition.LabelDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Gets the value for the Label property.
			/// </summary>
			public sealed override string GetValue(global::Company.LanguageSm.Transition element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Returns the raw field, matching the public Label getter.
				return element.labelPropertyStorage;
			}
			
			/// <summary>
			/// Sets the value for the Label property.
			/// </summary>
			public sealed override void SetValue(global::Company.LanguageSm.Transition element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// Equal labels skip both hooks; only a differing string, including null against
				// "", proceeds.
				if (newValue != oldValue)
				{

					this.ValueChanging(element, oldValue, newValue);
					element.labelPropertyStorage = newValue;
					// Runs after labelPropertyStorage holds newValue.
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#endregion
		#region GetLinks/GetLink methods

		/// <summary>
		/// Retrieves the set of links that match the given role players.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSm.Transition> GetLinks(global::Company.LanguageSm.State source, global::Company.LanguageSm.State target)
		{
			// A fresh list, so the returned read-only view is independent of the store's link
			// list.
			global::System.Collections.Generic.List<global::Company.LanguageSm.Transition> result = new global::System.Collections.Generic.List<global::Company.LanguageSm.Transition>();
			// Scans only the outgoing transitions of source, since source plays the Predecessor
			// role.
			global::System.Collections.Generic.IList<global::Company.LanguageSm.Transition> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.LanguageSm.Transition>(source, global::Company.LanguageSm.Transition.PredecessorDomainRoleId);
			foreach (global::Company.LanguageSm.Transition link in links)
			{
		// Target must be non-null whenever source has outgoing transitions, since Equals is called
		// on it. A self-loop is found by passing the same state as both source and target.
		if (target.Equals(link.Successor))
				{
					// Every matching transition is kept, so a pair joined by several transitions
					// yields all of them.
					result.Add(link);
				}
			}
			// Read-only wrapper over the collected matches; empty when source has no transition to
			// target.
			return result.AsReadOnly();
		}
		
		/// <summary>
		/// Retrieves the link that match the given role players.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Company.LanguageSm.Transition GetLink(global::Company.LanguageSm.State source, global::Company.LanguageSm.State target)
		{
			// Same outgoing scan as GetLinks, but it stops at the first match.
			global::System.Collections.Generic.IList<global::Company.LanguageSm.Transition> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Company.LanguageSm.Transition>(source, global::Company.LanguageSm.Transition.PredecessorDomainRoleId);
			foreach (global::Company.LanguageSm.Transition link in links)
			{
		// Same non-null requirement on target as in GetLinks.
		if (target.Equals(link.Successor))
				{
					// When several transitions join the pair, only the first one in store order is
					// returned; use GetLinks to see all of them.
					return link;
				}
			}
			// Null when source has no transition to target.
			return null;
		}
		#endregion

	/// <summary>
	/// DomainRole Predecessor domain role Id.
	/// </summary>
	public static readonly global::System.Guid PredecessorDomainRoleId = new global::System.Guid(0xf41514ca, 0x9ef6, 0x490a, 0xa7, 0xa6, 0x8b, 0x1f, 0xf5, 0x75, 0x7a, 0xba);
	/// <summary>
	/// DomainRole Successor domain role Id.
	/// </summary>
	public static readonly global::System.Guid SuccessorDomainRoleId = new global::System.Guid(0x6d0120ff, 0xc073, 0x4e68, 0x9e, 0xed, 0xe3, 0x28, 0xe8, 0x75, 0x63, 0xf8);
	/// <summary>
	/// DomainProperty Event Id.
	/// </summary>
	public static readonly global::System.Guid EventDomainPropertyId = new global::System.Guid(0xa4b03fc, 0x6f99, 0x41f0, 0x8d, 0xa8, 0x7c, 0xb8, 0xb7, 0x3c, 0xaf, 0xfd);	
	/// <summary>
	/// DomainProperty Condition Id.
	/// </summary>
	public static readonly global::System.Guid ConditionDomainPropertyId = new global::System.Guid(0xb109ffa9, 0xa860, 0x4e91, 0xac, 0xe5, 0x6e, 0x7c, 0x9e, 0xb5, 0xdf, 0xa3);	
	/// <summary>
	/// DomainProperty Action Id.
	/// </summary>
	public static readonly global::System.Guid ActionDomainPropertyId = new global::System.Guid(0x78e05b93, 0x802b, 0x4a2c, 0x81, 0xeb, 0x57, 0x41, 0x28, 0xd2, 0xa1, 0x3f);	
	/// <summary>
	/// DomainProperty Label Id.
	/// </summary>
	public static readonly global::System.Guid LabelDomainPropertyId = new global::System.Guid(0xecf7581e, 0x7c6d, 0x43ae, 0xa3, 0xd6, 0x3e, 0x53, 0x4b, 0x73, 0x49, 0xb3);	

		#region EventDomainProperty

		/// <summary>
		/// Optimized property storage access.
		/// </summary>
		private string eventPropertyStorage = global::System.String.Empty;
		#endregion
		#region ConditionDomainProperty

		/// <summary>
		/// Optimized property storage access.
		/// </summary>
		private string conditionPropertyStorage = global::System.String.Empty;
		#endregion
		#region ActionDomainProperty

		/// <summary>
		/// Optimized property storage access.
		/// </summary>
		private string actionPropertyStorage = global::System.String.Empty;
		#endregion
		#region LabelDomainProperty

		/// <summary>
		/// Optimized property storage access.
		/// </summary>
		private string labelPropertyStorage = global::System.String.Empty;
		#endregion
	}
	#endregion
	#endregion

}
