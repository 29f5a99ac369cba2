/*
 * Defines two embedding relationships in the Visual Studio modeling SDK that tie a State to its
 * entry actions and its exit actions, plus the helpers that create Transition links between states
 * from a diagram gesture. Each relationship class reads and writes its two ends through
 * DomainRoleInfo calls keyed by role Guids, and offers static queries that walk the store's links
 * from either end. A diagram connect action hands out one connection type, which maps the shapes
 * under the pointer to model elements and asks TransitionBuilder whether a transition may start
 * there or join the two. Creation runs through TransitionBuilder.Connect, which repeats the same
 * check and throws when it fails.
 */
namespace Company.LanguageSm
{
	/// <summary>
	/// Has EntryActions
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("e584c100-5512-42f2-86ee-b02262704e6e")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.StateHasEntryActions.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.StateHasEntryActions.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	public class StateHasEntryActions : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
		/// <summary>
		/// PropertyAssignment constructor.
		/// </summary>
		public StateHasEntryActions(global::Company.LanguageSm.State source, global::Company.LanguageSm.EntryAction target) :
				base(source != null ? source.Partition : null, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(StateHasEntryActions.StateDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(StateHasEntryActions.EntryActionDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// RoleAssignment constructor
		/// </summary>
		public StateHasEntryActions(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// RoleAssignment and PropertyAssignment constructor
		/// </summary>
		public StateHasEntryActions(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// RoleAssignment constructor
		/// </summary>
		public StateHasEntryActions(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// RoleAssignment and PropertyAssignment constructor
		/// </summary>
		public StateHasEntryActions(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain Class Id and Domain Role Ids
		/// <summary>
		/// Domain Class StateHasEntryActions.  
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xe584c100, 0x5512, 0x42f2, 0x86, 0xee, 0xb0, 0x22, 0x62, 0x70, 0x4e, 0x6e);

		/// <summary>
		/// Domain Role StateHasEntryActions.State
		/// </summary>
		public static readonly System.Guid StateDomainRoleId = new System.Guid(0x9599400a, 0x2e3d, 0x4b64, 0xbd, 0x44, 0x30, 0x2b, 0x5c, 0x37, 0x46, 0x2d);

		/// <summary>
		/// Domain Role StateHasEntryActions.EntryAction
		/// </summary>
		public static readonly System.Guid EntryActionDomainRoleId = new System.Guid(0x6882eb27, 0x2348, 0x495e, 0x93, 0x37, 0x25, 0xc2, 0x5b, 0xb5, 0xb2, 0xaf);

		#endregion
		#region Domain Roles
		/// <summary>
		/// This is the source role for the StateHasEntryActions relationship
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("9599400a-2e3d-4b64-bd44-302b5c37462d")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "EntryActions", PropertyDisplayNameKey = "Company.LanguageSm.StateHasEntryActions/State.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.StateHasEntryActions/State.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.StateHasEntryActions/State.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		public virtual global::Company.LanguageSm.State State
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element at the State end of this link by its role Guid; the direct
				// cast means a player of any other type throws InvalidCastException instead of
				// yielding null.
				return (global::Company.LanguageSm.State)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, StateHasEntryActions.StateDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Changes which State owns this link, so the action at the other end now hangs
				// under the new State.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, StateHasEntryActions.StateDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the state for EntryActions.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::Company.LanguageSm.State GetState(global::Company.LanguageSm.EntryAction element)
		{
			// Works from the action's side: the action's role has multiplicity One, so at most one
			// State is reached. The result is null when the action has no owning link, and the
			// `as` also turns a non-State player into null instead of throwing.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, StateHasEntryActions.EntryActionDomainRoleId) as global::Company.LanguageSm.State;
		}

		/// <summary>
		/// Sets the state for EntryActions.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static void SetState(global::Company.LanguageSm.EntryAction element, global::Company.LanguageSm.State newState)
		{
			// Uses the action's own role Guid, so this sets the State at the far end, i.e. changes
			// the action's owner, rather than adding a second owner.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, StateHasEntryActions.EntryActionDomainRoleId, newState);
		}
		/// <summary>
		/// This is the target role for the StateHasEntryActions relationship
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("6882eb27-2348-495e-9337-25c25bb5b2af")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "State", PropertyDisplayNameKey = "Company.LanguageSm.StateHasEntryActions/EntryAction.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.StateHasEntryActions/EntryAction.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.StateHasEntryActions/EntryAction.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		public virtual global::Company.LanguageSm.EntryAction EntryAction
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::Company.LanguageSm.EntryAction)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, StateHasEntryActions.EntryActionDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, StateHasEntryActions.EntryActionDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of EntryActions for State.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.EntryAction> GetEntryActions(global::Company.LanguageSm.State element)
		{
			// A new collection object is made on each call, but it reads the store's links live.
			// Adding or removing through it creates or deletes StateHasEntryActions links, so it
			// reflects later changes made elsewhere.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.EntryAction>(element, StateHasEntryActions.StateDomainRoleId);
		}

		#endregion
		#region Factory methods
		/// <summary>
		/// Gets a read-only collection of links of type 'StateHasEntryActions' for which the 'stateInstance' is playing the 'State' role.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<StateHasEntryActions> GetLinksToEntryActions(global::Company.LanguageSm.State stateInstance)
		{
			// Returns the link objects, not the actions, in the store's order; the collection is
			// empty when the state has no entry actions.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<StateHasEntryActions>(stateInstance, StateDomainRoleId);
		}

		/// <summary>
		/// Gets the 'StateHasEntryActions' link for which the 'entryActionInstance' is playing the 'EntryAction' role.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static StateHasEntryActions GetLinkToState(global::Company.LanguageSm.EntryAction entryActionInstance)
		{
			// Queries from the action's end, where the multiplicity One rule allows zero or one
			// link.
			System.Collections.Generic.IList<StateHasEntryActions> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<StateHasEntryActions>(entryActionInstance, EntryActionDomainRoleId);
			// The assert only runs in debug builds; in release builds a second link would go
			// unreported and the first would be returned.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of EntryAction not obeyed.");
			// Null means the action is not embedded in any state.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Gets a read-only collection of 'StateHasEntryActions' relationships given the 'source' and 'target'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<StateHasEntryActions> GetLinks(global::Company.LanguageSm.State source, global::Company.LanguageSm.EntryAction target)
		{
			// Collects every matching link instead of stopping at the first, so all links for the
			// pair are returned if the store holds more than one.
			System.Collections.Generic.List<StateHasEntryActions> matches = new System.Collections.Generic.List<StateHasEntryActions>();
			System.Collections.Generic.IList<StateHasEntryActions> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<StateHasEntryActions>(source, StateDomainRoleId);
			foreach (StateHasEntryActions link in links)
			{
				// Equals is called on target, so a null target throws NullReferenceException as
				// soon as the state has at least one link; with no links the result is simply
				// empty.
				if (target.Equals(link.EntryAction))
				{
					matches.Add(link);
				}
			}
			// Wrapping the list as read-only stops callers from altering the returned results.
			return matches.AsReadOnly();
		}

		/// <summary>
		/// Gets a 'StateHasEntryActions' relationships given the 'source' and 'target'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static StateHasEntryActions GetLink(global::Company.LanguageSm.State source, global::Company.LanguageSm.EntryAction target)
		{
			// Same walk as GetLinks, but it returns the first link whose EntryAction equals
			// target.
			System.Collections.Generic.IList<StateHasEntryActions> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<StateHasEntryActions>(source, StateDomainRoleId);
			foreach (StateHasEntryActions link in links)
			{
				if (target.Equals(link.EntryAction))
				{
					return link;
				}
			}

			// Null when the state has no link to this action, including when it has no links at
			// all.
			return null;
		}

		#endregion
	}
	/// <summary>
	/// container for ExitAction
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.StateHasExitActions.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("7690dee3-de7f-4da0-a7ce-8e9e43dbc92a")]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.StateHasExitActions.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	public class StateHasExitActions : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
		/// <summary>
		/// PropertyAssignment constructor.
		/// </summary>
		public StateHasExitActions(global::Company.LanguageSm.State source, global::Company.LanguageSm.ExitAction target) :
				base(source != null ? source.Partition : null, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(StateHasExitActions.StateDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(StateHasExitActions.ExitActionDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// RoleAssignment constructor
		/// </summary>
		public StateHasExitActions(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// RoleAssignment and PropertyAssignment constructor
		/// </summary>
		public StateHasExitActions(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// RoleAssignment constructor
		/// </summary>
		public StateHasExitActions(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// RoleAssignment and PropertyAssignment constructor
		/// </summary>
		public StateHasExitActions(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain Class Id and Domain Role Ids
		/// <summary>
		/// Domain Class StateHasExitActions.  
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x7690dee3, 0xde7f, 0x4da0, 0xa7, 0xce, 0x8e, 0x9e, 0x43, 0xdb, 0xc9, 0x2a);

		/// <summary>
		/// Domain Role StateHasExitActions.State
		/// </summary>
		public static readonly System.Guid StateDomainRoleId = new System.Guid(0xa41c85e4, 0x7a88, 0x4c1a, 0x87, 0x15, 0x1a, 0x25, 0x1c, 0x6b, 0x5c, 0x39);

		/// <summary>
		/// Domain Role StateHasExitActions.ExitAction
		/// </summary>
		public static readonly System.Guid ExitActionDomainRoleId = new System.Guid(0xc056e52b, 0x2df2, 0x44ec, 0x91, 0x4c, 0x27, 0xb1, 0x18, 0x92, 0x3b, 0x0b);

		#endregion
		#region Domain Roles
		/// <summary>
		/// This is the source role for the StateHasExitActions relationship
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a41c85e4-7a88-4c1a-8715-1a251c6b5c39")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "ExitActions", PropertyDisplayNameKey = "Company.LanguageSm.StateHasExitActions/State.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.StateHasExitActions/State.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.StateHasExitActions/State.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		public virtual global::Company.LanguageSm.State State
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Same lookup as the entry-action version: the State end of this exit-action link,
				// with a cast that throws on a player of another type.
				return (global::Company.LanguageSm.State)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, StateHasExitActions.StateDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this link, and the exit action it embeds, under the given State.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, StateHasExitActions.StateDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the state for ExitActions.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static global::Company.LanguageSm.State GetState(global::Company.LanguageSm.ExitAction element)
		{
			// Null when the exit action has no owning state or its owner is not a State.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, StateHasExitActions.ExitActionDomainRoleId) as global::Company.LanguageSm.State;
		}

		/// <summary>
		/// Sets the state for ExitActions.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static void SetState(global::Company.LanguageSm.ExitAction element, global::Company.LanguageSm.State newState)
		{
			// Sets the owning State of the exit action through the action's own role, replacing
			// its owner rather than adding one.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, StateHasExitActions.ExitActionDomainRoleId, newState);
		}
		/// <summary>
		/// This is the target role for the StateHasExitActions relationship
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c056e52b-2df2-44ec-914c-27b118923b0b")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "State", PropertyDisplayNameKey = "Company.LanguageSm.StateHasExitActions/ExitAction.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSm.StateHasExitActions/ExitAction.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSm.StateHasExitActions/ExitAction.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		public virtual global::Company.LanguageSm.ExitAction ExitAction
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::Company.LanguageSm.ExitAction)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, StateHasExitActions.ExitActionDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, StateHasExitActions.ExitActionDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of ExitActions for State.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.ExitAction> GetExitActions(global::Company.LanguageSm.State element)
		{
			// Live view over the state's exit-action links; changes made through it create or
			// delete StateHasExitActions links.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSm.ExitAction>(element, StateHasExitActions.StateDomainRoleId);
		}

		#endregion
		#region Factory methods
		/// <summary>
		/// Gets a read-only collection of links of type 'StateHasExitActions' for which the 'stateInstance' is playing the 'State' role.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<StateHasExitActions> GetLinksToExitActions(global::Company.LanguageSm.State stateInstance)
		{
			// Empty when the state has no exit actions.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<StateHasExitActions>(stateInstance, StateDomainRoleId);
		}

		/// <summary>
		/// Gets the 'StateHasExitActions' link for which the 'exitActionInstance' is playing the 'ExitAction' role.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static StateHasExitActions GetLinkToState(global::Company.LanguageSm.ExitAction exitActionInstance)
		{
			// From the exit action's end, where multiplicity One allows at most one link.
			System.Collections.Generic.IList<StateHasExitActions> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<StateHasExitActions>(exitActionInstance, ExitActionDomainRoleId);
			// Checked in debug builds only; release builds return the first link without
			// complaint.
			System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of ExitAction not obeyed.");
			// Null means the exit action is not embedded in any state.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Gets a read-only collection of 'StateHasExitActions' relationships given the 'source' and 'target'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<StateHasExitActions> GetLinks(global::Company.LanguageSm.State source, global::Company.LanguageSm.ExitAction target)
		{
			// Keeps every link from source whose ExitAction equals target, not just the first.
			System.Collections.Generic.List<StateHasExitActions> matches = new System.Collections.Generic.List<StateHasExitActions>();
			System.Collections.Generic.IList<StateHasExitActions> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<StateHasExitActions>(source, StateDomainRoleId);
			foreach (StateHasExitActions link in links)
			{
				// A null target throws here once source has any exit-action link.
				if (target.Equals(link.ExitAction))
				{
					matches.Add(link);
				}
			}
			// The caller gets a read-only wrapper around the list that was just built.
			return matches.AsReadOnly();
		}

		/// <summary>
		/// Gets a 'StateHasExitActions' relationships given the 'source' and 'target'.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static StateHasExitActions GetLink(global::Company.LanguageSm.State source, global::Company.LanguageSm.ExitAction target)
		{
			// Linear search over the state's exit-action links; cost grows with how many exit
			// actions the state has.
			System.Collections.Generic.IList<StateHasExitActions> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<StateHasExitActions>(source, StateDomainRoleId);
			foreach (StateHasExitActions link in links)
			{
				if (target.Equals(link.ExitAction))
				{
					return link;
				}
			}

			// Null when no link joins this state to this exit action.
			return null;
		}

		#endregion
	}
	/// <summary>
	/// Transition builder class.
	/// </summary>
	public static class TransitionBuilder
	{
		/// <summary>
		/// Returns true if candidate can accept a source.
		/// </summary>
		public static bool CanAcceptSource(Microsoft.VisualStudio.Modeling.ModelElement candidate)
		{
			// A null candidate is refused quietly instead of throwing, so callers probing under
			// the pointer need no null check.
			if (candidate == null)
			{
				return false;
			}
			// Only States may start a Transition; `is` also admits any class derived from State.
			if (candidate is global::Company.LanguageSm.State)
			{
				// Return true for targeted property: Transition.From
				return true;
			}
			// Any other element kind cannot be a transition source.
			return false;
		}
		/// <summary>
		/// Returns true if candidate can accept a target.
		/// </summary>
		public static bool CanAcceptTarget(Microsoft.VisualStudio.Modeling.ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			// The same State-only rule applies to the target end.
			if (candidate is global::Company.LanguageSm.State)
			{
				// Return true for targeted property: Transition.To
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true if candidateSource can connect to candidateTarget.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(Microsoft.VisualStudio.Modeling.ModelElement candidateSource, Microsoft.VisualStudio.Modeling.ModelElement candidateTarget)
		{
			// A null source with a non-null target counts as a caller error and throws, while both
			// being null just means nothing to connect and returns false.
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new System.ArgumentNullException("candidateSource");
				}
				return false;
			}

			// The source is checked first. With no target yet, as when a drag is only starting,
			// the answer rests on the source alone.
			bool retval = TransitionBuilder.CanAcceptSource(candidateSource);
			if (!retval || candidateTarget == null)
			{
				return retval;
			}

			// Both ends must be States; mixed or other element kinds fall through to false below.
			if (candidateSource is global::Company.LanguageSm.State)
			{
				if (candidateTarget is global::Company.LanguageSm.State)
				{
					global::Company.LanguageSm.State sourceFrom = (global::Company.LanguageSm.State)candidateSource;
					global::Company.LanguageSm.State sourceTo = (global::Company.LanguageSm.State)candidateTarget;
					// Refuses a second transition for the same pair. If Transition.GetLinks
					// already finds a link for source A and target B, dragging A to B again
					// returns false, while a pair with no such link returns true.
					if ((null != sourceTo && null != sourceFrom) && (global::Company.LanguageSm.Transition.GetLinks(sourceFrom, sourceTo).Count > 0))
						return false;
					return true;
				}
			}

			// Reached when the target is not a State.
			return false;
		}

		/// <summary>
		/// Connect the source element to the target element.
		/// </summary>
		public static Microsoft.VisualStudio.Modeling.ElementLink Connect(Microsoft.VisualStudio.Modeling.ModelElement source, Microsoft.VisualStudio.Modeling.ModelElement target)
		{
			// Unlike CanAcceptSourceAndTarget, Connect rejects a null at either end.
			if (source == null)
			{
				throw new System.ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new System.ArgumentNullException("target");
			}

			// Repeats the acceptance check so a direct call can still neither make a duplicate nor
			// join elements that are not States.
			if (CanAcceptSourceAndTarget(source, target))
			{
				if (source is global::Company.LanguageSm.State)
				{
					if (target is global::Company.LanguageSm.State)
					{
						global::Company.LanguageSm.State sourceFrom = (global::Company.LanguageSm.State)source;
						global::Company.LanguageSm.State sourceTo = (global::Company.LanguageSm.State)target;
						// Creating the link changes the store, so Connect must run inside an open
						// store transaction.
						global::Company.LanguageSm.Transition retVal = new global::Company.LanguageSm.Transition(sourceFrom, sourceTo);
						// Only link classes that declare a name property get one.
						if (Microsoft.VisualStudio.Modeling.DomainClassInfo.HasNameProperty(retVal))
						{
							// Gives the new Transition a generated name so it does not share its
							// name with existing elements.
							Microsoft.VisualStudio.Modeling.DomainClassInfo.SetUniqueName(retVal);
						}
						return retVal;
					}
				}
			}
			// Also reached when the check above refuses, so a refused Connect always ends in
			// InvalidOperationException; debug builds first report the failure.
			System.Diagnostics.Debug.Fail("Having agreed that the connection can be accepted we should never fail to make one.");
			throw new System.InvalidOperationException();
		}
	}
}
#region TransitionConnectAction classes
namespace Company.LanguageSm
{
	/// <summary>
	/// Diagram action behind the drag gesture that draws a Transition between two shapes, working
	/// through one connection type that defers to TransitionBuilder.
	/// </summary>
	internal class TransitionConnectAction : Microsoft.VisualStudio.Modeling.Diagrams.ConnectAction
	{
		#region Construction and Initialization
		/// <summary>
		/// ConnectActionAttribute constructor
		/// </summary>
		public TransitionConnectAction(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
			: base(diagram, true)
		{
		}

		/// <summary>
		/// Filled lazily by GetConnectionTypes and then reused for the life of this action.
		/// </summary>
		private Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] connectionTypes;
		#endregion
		#region Methods

		/// <summary>
		/// Before the mouse is pressed on a shape, the cursor switches to No over any shape that
		/// cannot start a transition; in all other cases the base class picks the cursor.
		/// </summary>
		public override System.Windows.Forms.Cursor GetCursor(System.Windows.Forms.Cursor currentCursor, Microsoft.VisualStudio.Modeling.Diagrams.DiagramClientView diagramClientView, Microsoft.VisualStudio.Modeling.Diagrams.PointD mousePosition)
		{
			// If the cursor already shows No, the hit test is skipped and the base class decides.
			if (this.MouseDownHitShape == null && currentCursor != System.Windows.Forms.Cursors.No)
			{
				Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo hitTestInfo = new Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo(diagramClientView);
				this.Diagram.DoHitTest(mousePosition, hitTestInfo);
				// The shape under the pointer is tried as a possible transition source.
				Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShape = hitTestInfo.HitDiagramItem.Shape;
				// Index 0 always exists because GetConnectionTypes returns a one-element array.
				Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType connectionType = this.GetConnectionTypes(targetShape, null)[0];

				string message = string.Empty;
				// A null target asks only whether this shape may be a source; the warning text is
				// not used.
				if (!connectionType.CanCreateConnection(targetShape, null, ref message))
				{
					return System.Windows.Forms.Cursors.No;
				}
			}
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}
		#region GetConnectionTypes
		protected override Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] GetConnectionTypes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement)
		{
			// Built on first use; the same single-type array is returned on every later call,
			// whatever shapes are passed.
			if (this.connectionTypes == null)
			{
				this.connectionTypes = new Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] { 
					new TransitionConnectionType() 
				};
			}
			return this.connectionTypes;
		}

		/// <summary>
		/// Holds the shape-to-element mapping and the checks; the concrete type below adds nothing
		/// to it.
		/// </summary>
		private class TransitionConnectionTypeBase : Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType
		{
			#region Overrides

			/// <summary>
			/// Protected, so only derived connection types can be created.
			/// </summary>
			protected TransitionConnectionTypeBase()
			{
			}

			#region Utility
			/// <summary>
			/// A compartment, or a swimlane set to forward drag and drop, is swapped for its parent
			/// shape so the gesture acts on the owning shape's element. Only one level is removed
			/// per call.
			/// </summary>
			private static Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement RemovePassThroughShapes(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape)
			{
				if (shape is Microsoft.VisualStudio.Modeling.Diagrams.Compartment)
				{
					return shape.ParentShape;
				}
				Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape swimlaneShape = shape as Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape;
				if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent)
				{
					return shape.ParentShape;
				}
				return shape;
			}
			#endregion
			/// <summary>
			/// Maps shapes to model elements, then asks TransitionBuilder either for a source-only
			/// check or for a check on the full pair.
			/// </summary>
			public override bool CanCreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, ref string connectionWarning)
			{
				if (sourceShapeElement == null) throw new System.ArgumentNullException("sourceShapeElement");
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				Microsoft.VisualStudio.Modeling.ModelElement source = sourceShapeElement.ModelElement;
				// A shape with no model element stands in for itself, and TransitionBuilder then
				// rejects it because it is not a State.
				if (source == null) source = sourceShapeElement;
				if (targetShapeElement == null)
				{
					// No target yet: only the source is judged, matching the hover check in
					// GetCursor.
					return  TransitionBuilder.CanAcceptSource(source);
				}
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				Microsoft.VisualStudio.Modeling.ModelElement target = targetShapeElement.ModelElement;
				if (target == null) target = targetShapeElement;
				// The pair check also refuses a second transition between the same two states.
				return  TransitionBuilder.CanAcceptSourceAndTarget(source, target);
			}

			public override bool IsValidSourceAndTarget(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement)
			{
				// Always true, so all gating rests on CanCreateConnection.
				return true;
			}

			/// <summary>
			/// Resolves both shapes the same way as CanCreateConnection, then lets
			/// TransitionBuilder create the link.
			/// </summary>
			public override void CreateConnection(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, Microsoft.VisualStudio.Modeling.Diagrams.PaintFeedbackArgs paintFeedbackArgs)
			{
				if (sourceShapeElement == null) throw new System.ArgumentNullException("sourceShapeElement");
				if (targetShapeElement == null) throw new System.ArgumentNullException("targetShapeElement");
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				Microsoft.VisualStudio.Modeling.ModelElement source = sourceShapeElement.ModelElement;
				if (source == null) source = sourceShapeElement;
				Microsoft.VisualStudio.Modeling.ModelElement target = targetShapeElement.ModelElement;
				if (target == null) target = targetShapeElement;
				// The returned link is discarded. Connect throws InvalidOperationException if the
				// pair is refused.
				TransitionBuilder.Connect(source, target);
			}
			#endregion
		}

		/// <summary>
		/// The one connection type GetConnectionTypes hands out.
		/// </summary>
		private class TransitionConnectionType : TransitionConnectionTypeBase
		{
			public TransitionConnectionType()
			{
			}
		}
		#endregion
		#endregion
	}
}
#endregion
