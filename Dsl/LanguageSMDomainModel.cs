using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	#region LanguageSMDomainModel domain model
	/// <summary>
	/// LanguageSMDomainModel domain model.<br/>
	/// A domain model which uses values from various languages and checks their validity using constraints</summary>
	[CLSCompliant(true)]
	[DslDesign::DisplayNameResource("Company.LanguageSM.LanguageSMDomainModel.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Company.LanguageSM.LanguageSMDomainModel.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DslModeling::DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel))]
	[DslModeling::DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.CoreDomainModel))]
	[DslModeling::DomainObjectId("d3ef604b-5432-4bd6-b74c-80cc0479ebf4")]
	public class LanguageSMDomainModel : DslModeling::DomainModel
	{
		private static Dictionary<Type, int> createElementMap;
		private static Dictionary<Type, int> createElementLinkMap;
		private static System.Resources.ResourceManager resourceManager;
		private static DslModeling::IElementVisitorFilter copyClosure;
		private static DslModeling::IElementVisitorFilter removeClosure;

		#region Constructor

		/// <summary>
		/// LanguageSMDomainModel domain model.<br/>
		/// A domain model which uses values from various languages and checks their validity using constraints
		/// </summary>
		/// <param name="store">Store where domain model is to live.</param>
		public LanguageSMDomainModel(DslModeling::Store store)
			: 
				base(store, DomainModelId)
		{
			// Serialization setup for this store runs in the constructor, so it is done before any
			// element of this model is loaded or created through the store.
			this.InitializeSerialization(store);
		}
		#endregion //Constructor

		#region Domain model reflection

			/// <summary>
			/// Base name of the domain model resources.
			/// </summary>
			public const string ResourceBaseName = "Company.LanguageSM.GeneratedCode.DomainModelResx";
			/// <summary>
			/// Domain Model GUID constant.
			/// </summary>
			public static readonly System.Guid DomainModelId = new System.Guid(0xd3ef604b, 0x5432, 0x4bd6, 0xb7, 0x4c, 0x80, 0xcc, 0x04, 0x79, 0xeb, 0xf4);

			private void InitializeSerialization(DslModeling::Store store)
			{
				LanguageSMSerializationHelper.Instance.InitializeSerialization(store);
			}

			/// <summary>
			/// Gets the list of custom domain model types (not generated or used by other domain models this domain model is dependent on).
			/// </summary>
			/// <returns>Array of domain model types.</returns>
			protected override Type[] GetCustomDomainModelTypes()
			{
				// These are the hand-written rule types. Each one must appear here so the store
				// registers it alongside the generated types below; a rule left out of this list
				// never fires.
				return new Type[]
					{
						typeof(TransitionLabelRule),
						typeof(StateMachineInitialStateChangeImpliesStateKind),
						typeof(StateKindImpliesInitial),
						typeof(StateMachineInitialStateAddImpliesStateKind),
						typeof(StateMachineInitialStateNulledImpliesStateKind),
					};
			}

			/// <summary>
			/// Gets the list of domain model types (generated or from other domain models that this domain model is dependent on).
			/// </summary>
			/// <returns>Array of domain model types.</returns>
			protected sealed override System.Type[] GetGeneratedDomainModelTypes()
			{
				// Every generated element, link, shape and rule type must be listed here. Types
				// that are absent cannot be created by the store even when CreateElement maps
				// them.
				return new Type[]
					{
						typeof(StateMachine),
						typeof(State),
						typeof(Action),
						typeof(EntryAction),
						typeof(ExitAction),
						typeof(StateMachineHasStates),
						typeof(Transition),
						typeof(StateHasEntryAction),
						typeof(StateHasExitAction),
						typeof(StateMachineHasOneInitialState),
						typeof(LanguageSMDiagram),
						typeof(TransitionConnector),
						typeof(StateShape),
						typeof(FixUpDiagram),
						typeof(DecoratorPropertyChanged),
						typeof(ConnectorRolePlayerChanged),
						typeof(CompartmentItemAddRule),
						typeof(CompartmentItemDeleteRule),
						typeof(CompartmentItemRolePlayerChangeRule),
						typeof(CompartmentItemRolePlayerPositionChangeRule),
						typeof(CompartmentItemChangeRule),
					};
			}

			/// <summary>
			/// Gets the list of domain properties defined in this domain model.
			/// </summary>
			/// <returns>Array of DomainPropertyInfo instances.</returns>
			protected sealed override DomainMemberInfo[] GetGeneratedDomainProperties()
			{
				return new DomainMemberInfo[]
					{
						new DomainMemberInfo(typeof(StateMachine), "Name", StateMachine.NameDomainPropertyId, typeof(StateMachine.NamePropertyHandler)),
						new DomainMemberInfo(typeof(StateMachine), "Comment", StateMachine.CommentDomainPropertyId, typeof(StateMachine.CommentPropertyHandler)),
						new DomainMemberInfo(typeof(State), "Name", State.NameDomainPropertyId, typeof(State.NamePropertyHandler)),
						new DomainMemberInfo(typeof(State), "Kind", State.KindDomainPropertyId, typeof(State.KindPropertyHandler)),
						new DomainMemberInfo(typeof(Action), "Label", Action.LabelDomainPropertyId, typeof(Action.LabelPropertyHandler)),
						new DomainMemberInfo(typeof(Action), "Code", Action.CodeDomainPropertyId, typeof(Action.CodePropertyHandler)),
						new DomainMemberInfo(typeof(Transition), "Event", Transition.EventDomainPropertyId, typeof(Transition.EventPropertyHandler)),
						new DomainMemberInfo(typeof(Transition), "Condition", Transition.ConditionDomainPropertyId, typeof(Transition.ConditionPropertyHandler)),
						new DomainMemberInfo(typeof(Transition), "Action", Transition.ActionDomainPropertyId, typeof(Transition.ActionPropertyHandler)),
						new DomainMemberInfo(typeof(Transition), "Label", Transition.LabelDomainPropertyId, typeof(Transition.LabelPropertyHandler)),
					};
			}

			/// <summary>
			/// Gets the list of domain roles defined in this domain model.
			/// </summary>
			/// <returns>Array of DomainRoleInfo instances.</returns>
			protected sealed override DomainRolePlayerInfo[] GetGeneratedDomainRoles()
			{
				return new DomainRolePlayerInfo[]
					{
						new DomainRolePlayerInfo(typeof(StateMachineHasStates), "StateMachine", StateMachineHasStates.StateMachineDomainRoleId),
						new DomainRolePlayerInfo(typeof(StateMachineHasStates), "Element", StateMachineHasStates.ElementDomainRoleId),
						new DomainRolePlayerInfo(typeof(Transition), "Predecessor", Transition.PredecessorDomainRoleId),
						new DomainRolePlayerInfo(typeof(Transition), "Successor", Transition.SuccessorDomainRoleId),
						new DomainRolePlayerInfo(typeof(StateHasEntryAction), "State", StateHasEntryAction.StateDomainRoleId),
						new DomainRolePlayerInfo(typeof(StateHasEntryAction), "EntryAction", StateHasEntryAction.EntryActionDomainRoleId),
						new DomainRolePlayerInfo(typeof(StateHasExitAction), "State", StateHasExitAction.StateDomainRoleId),
						new DomainRolePlayerInfo(typeof(StateHasExitAction), "ExitAction", StateHasExitAction.ExitActionDomainRoleId),
						new DomainRolePlayerInfo(typeof(StateMachineHasOneInitialState), "StateMachine", StateMachineHasOneInitialState.StateMachineDomainRoleId),
						new DomainRolePlayerInfo(typeof(StateMachineHasOneInitialState), "State", StateMachineHasOneInitialState.StateDomainRoleId),
					};
			}

			/// <summary>
			/// Creates an element of specified type.
			/// </summary>
			/// <param name="partition">Element partition.</param>
			/// <param name="elementType">Element Type.</param>
			/// <param name="propertyAssignments">Array of the initial property assignments.</param>
			/// <returns>Created element.</returns>
			public sealed override ModelElement CreateElement(DslModeling::Partition partition, Type elementType, DslModeling::PropertyAssignment[] propertyAssignments)
			{
				if (elementType == null) throw new ArgumentNullException("elementType");
				// The type-to-index map is built lazily on first use and then shared by all
				// stores. The check and the fill are not locked, so two threads arriving together
				// may each build a map; one of them wins the assignment.
				if (createElementMap == null)
				{
					// depending on the number of costum types this dictionary might need to get adjusted.
					createElementMap = new Dictionary<Type, int>(8);
					// The indexes added here must match the case labels of the switch below. A
					// type mapped to an index with no case falls through to default and yields
					// null instead of an exception.
					createElementMap.Add(typeof(StateMachine), 0);
					createElementMap.Add(typeof(State), 1);
					createElementMap.Add(typeof(Action), 2);
					createElementMap.Add(typeof(EntryAction), 3);
					createElementMap.Add(typeof(ExitAction), 4);
					createElementMap.Add(typeof(LanguageSMDiagram), 5);
					createElementMap.Add(typeof(TransitionConnector), 6);
					createElementMap.Add(typeof(StateShape), 7);
				}
				int index;
				// Types that are not in the map throw ArgumentException, and this includes
				// subclasses of the listed types, because the lookup matches the exact Type only.
				if (!createElementMap.TryGetValue(elementType, out index))
				{
					string message = String.Format(CultureInfo.CurrentCulture, global::Company.LanguageSM.LanguageSMDomainModel.SingletonResourceManager.GetString("UnrecognizedElementType"), elementType.Name);
					throw new ArgumentException(message, "elementType");
				}
				// Each case calls the partition-and-assignments constructor of the matching class.
				// A null propertyAssignments array is passed through unchanged, since only
				// elementType is checked.
				switch(index)
				{
					case 0: return new StateMachine(partition, propertyAssignments);
					case 1: return new State(partition, propertyAssignments);
					case 2: return new Action(partition, propertyAssignments);
					case 3: return new EntryAction(partition, propertyAssignments);
					case 4: return new ExitAction(partition, propertyAssignments);
					case 5: return new LanguageSMDiagram(partition, propertyAssignments);
					case 6: return new TransitionConnector(partition, propertyAssignments);
					case 7: return new StateShape(partition, propertyAssignments);
					default: return null;
				}
			}

			/// <summary>
			/// Creates an element link of specified type.
			/// </summary>
			/// <param name="partition">Element partition.</param>
			/// <param name="elementLinkType">Element Type.</param>
			/// <param name="roleAssignments">Array of explicit role assignments.</param>
			/// <param name="propertyAssignments">Array of the initial property assignments.</param>
			/// <returns>Created element.</returns>
			public sealed override ElementLink CreateElementLink(DslModeling::Partition partition, Type elementLinkType, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments)
			{
				if (elementLinkType == null) throw new ArgumentNullException("elementLinkType");
				// Links, unlike elements, reject a null roleAssignments array up front, because
				// every link constructor needs its role players.
				if (roleAssignments == null) throw new ArgumentNullException("roleAssignments");
				// This is the same lazy, unlocked fill as createElementMap. Here the five link
				// types take indexes 0 to 4, and each index must match a case of the switch below.
				if (createElementLinkMap == null)
				{
					// depending on the number of costum types this dictionary might need to get adjusted.
					createElementLinkMap = new Dictionary<Type, int>(5);
					createElementLinkMap.Add(typeof(StateMachineHasStates), 0);
					createElementLinkMap.Add(typeof(Transition), 1);
					createElementLinkMap.Add(typeof(StateHasEntryAction), 2);
					createElementLinkMap.Add(typeof(StateHasExitAction), 3);
					createElementLinkMap.Add(typeof(StateMachineHasOneInitialState), 4);
				}
				int index;
				// Lookup is by exact type, as with elements, so an unregistered link type raises
				// ArgumentException with the localized "UnrecognizedElementLinkType" message.
				if (!createElementLinkMap.TryGetValue(elementLinkType, out index))
				{
					string message = String.Format(CultureInfo.CurrentCulture, global::Company.LanguageSM.LanguageSMDomainModel.SingletonResourceManager.GetString("UnrecognizedElementLinkType"), elementLinkType.Name);
					throw new ArgumentException(message, "elementLinkType");
				}
				switch(index)
				{
					case 0: return new StateMachineHasStates(partition, roleAssignments, propertyAssignments);
					case 1: return new Transition(partition, roleAssignments, propertyAssignments);
					case 2: return new StateHasEntryAction(partition, roleAssignments, propertyAssignments);
					case 3: return new StateHasExitAction(partition, roleAssignments, propertyAssignments);
					case 4: return new StateMachineHasOneInitialState(partition, roleAssignments, propertyAssignments);
					default: return null;
				}
			}

			/// <summary>
			/// The singleton ResourceManager for this domain model.
			/// </summary>
			public static System.Resources.ResourceManager SingletonResourceManager
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					// The ResourceManager is created once, on first access, and is then reused by
					// every domain model instance and by the error messages in CreateElement and
					// CreateElementLink.
					if (LanguageSMDomainModel.resourceManager == null)
					{
						LanguageSMDomainModel.resourceManager = new global::System.Resources.ResourceManager(LanguageSMDomainModel.ResourceBaseName, typeof(global::Company.LanguageSM.LanguageSMDomainModel).Assembly);
					}
					return LanguageSMDomainModel.resourceManager;
				}
			}

			/// <summary>
			/// Resource manager for the model (contains naming, localization, etc.)
			/// </summary>
			public override System.Resources.ResourceManager ResourceManager
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					// The instance property returns the shared static manager, so the domain model
					// and the static callers always resolve strings from the same resource base
					// name and assembly.
					return LanguageSMDomainModel.SingletonResourceManager;
				}
			}
		#endregion // Domain model reflection

		#region Copy/Remove Closures
		/// <summary>
		/// Gets a cached closure set for the supplied closure type.
		/// </summary>
		/// <param name="type">Closure type to get.</param>
		/// <param name="rootElements">A collection of elements from which to find reachable elements. Elements in this collection may be ignored if the IElementVisitorFilter used in the closure caches
		/// the determination of whether an element should be visited.</param>
		/// <returns>IElementVisitorFilter to use in the walking of the closure.</returns>
		public override DslModeling::IElementVisitorFilter GetClosureFilter(DslModeling::ClosureType type, ICollection<ModelElement> rootElements)
		{
			// Only the copy and delete closures are replaced. Every other closure type falls back
			// to the base implementation with the original root elements.
			switch(type)
			{
				case DslModeling::ClosureType.CopyClosure:
					return CopyClosure;
				case DslModeling::ClosureType.DeleteClosure:
					return DeleteClosure;
			}
			return base.GetClosureFilter(type, rootElements);
		}

		private static DslModeling::IElementVisitorFilter CopyClosure
		{
			get
			{
				// The combined filter is read into a local first, so this getter always returns a
				// non-null filter even if another thread assigns the field at the same time.
				DslModeling::IElementVisitorFilter filter = copyClosure;
				if (filter == null)
				{
					DslModeling::ChainingElementVisitorFilter combinedFilter = new DslModeling::ChainingElementVisitorFilter();
					// Filters are chained in the order model-specific, core modeling, then design
					// surface. This lets the language's own copy rules sit alongside the core and
					// diagram rules; changing the order changes which filter is consulted first.
					combinedFilter.AddFilter(new LanguageSMCopyClosure());
					combinedFilter.AddFilter(new DslModeling::CoreCopyClosure());
					combinedFilter.AddFilter(new DslDiagrams::CoreDesignSurfaceCopyClosure());
					filter = combinedFilter;
					// The chain is cached in a static field and shared by all stores. The filters
					// added here must therefore hold no per-store state.
					copyClosure = filter;
				}
				return filter;
			}
		}
		private static DslModeling::IElementVisitorFilter DeleteClosure
		{
			get
			{
				// This mirrors CopyClosure: the chain is built lazily, cached in removeClosure,
				// and returned through a local so the result is never null.
				DslModeling::IElementVisitorFilter filter = removeClosure;
				if (filter == null)
				{
					DslModeling::ChainingElementVisitorFilter combinedFilter = new DslModeling::ChainingElementVisitorFilter();
					// Model-specific delete propagation comes first, followed by core and
					// design-surface deletion, so that shapes and links tied to deleted elements
					// are included in the same delete.
					combinedFilter.AddFilter(new LanguageSMDeleteClosure());
					combinedFilter.AddFilter(new DslModeling::CoreDeleteClosure());
					combinedFilter.AddFilter(new DslDiagrams::CoreDesignSurfaceDeleteClosure());
					filter = combinedFilter;
					removeClosure = filter;
				}
				return filter;
			}
		}
		#endregion // Copy/Remove Closures

		#region Diagram rule helpers
		/// <summary>
		/// Enables all rules in this domain model involved in diagram fixup.
		/// </summary>
		/// <param name="store">The store containing rules to be enabled</param>
		public static void EnableDiagramRules(DslModeling::Store store)
		{
			// A null store throws here, before any rule is touched. A partial enable is possible
			// only if an EnableRule call itself fails partway through the list.
			if (store == null) throw new ArgumentNullException("store");
			DslModeling::RuleManager ruleManager = store.RuleManager;
				// The eight rules listed must be the same set that DisableDiagramRules turns off,
				// and all of them are registered in GetGeneratedDomainModelTypes. If a rule is
				// added to one list but not the others, it stays active during bulk operations or
				// is never re-enabled.
				ruleManager.EnableRule(typeof(Company.LanguageSM.FixUpDiagram));
				ruleManager.EnableRule(typeof(Company.LanguageSM.DecoratorPropertyChanged));
				ruleManager.EnableRule(typeof(Company.LanguageSM.ConnectorRolePlayerChanged));
				ruleManager.EnableRule(typeof(Company.LanguageSM.CompartmentItemAddRule));
				ruleManager.EnableRule(typeof(Company.LanguageSM.CompartmentItemDeleteRule));
				ruleManager.EnableRule(typeof(Company.LanguageSM.CompartmentItemRolePlayerChangeRule));
				ruleManager.EnableRule(typeof(Company.LanguageSM.CompartmentItemRolePlayerPositionChangeRule));
				ruleManager.EnableRule(typeof(Company.LanguageSM.CompartmentItemChangeRule));
		}

		/// <summary>
		/// Disables all rules in this domain model involved in diagram fixup.
		/// </summary>
		/// <param name="store">The store containing rules to be disabled</param>
		public static void DisableDiagramRules(DslModeling::Store store)
		{
			// Callers usually disable these rules around bulk model changes and re-enable them
			// afterwards; the two calls are expected to be paired.
			if (store == null) throw new ArgumentNullException("store");
			DslModeling::RuleManager ruleManager = store.RuleManager;
				ruleManager.DisableRule(typeof(Company.LanguageSM.FixUpDiagram));
				ruleManager.DisableRule(typeof(Company.LanguageSM.DecoratorPropertyChanged));
				ruleManager.DisableRule(typeof(Company.LanguageSM.ConnectorRolePlayerChanged));
				ruleManager.DisableRule(typeof(Company.LanguageSM.CompartmentItemAddRule));
				ruleManager.DisableRule(typeof(Company.LanguageSM.CompartmentItemDeleteRule));
				ruleManager.DisableRule(typeof(Company.LanguageSM.CompartmentItemRolePlayerChangeRule));
				ruleManager.DisableRule(typeof(Company.LanguageSM.CompartmentItemRolePlayerPositionChangeRule));
				ruleManager.DisableRule(typeof(Company.LanguageSM.CompartmentItemChangeRule));
		}
		#endregion //Diagram rule helpers
	}
	#endregion // LanguageSMDomainModel domain model
}
