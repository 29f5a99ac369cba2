namespace Company.LanguageSm
{
	#region Domain-specific code

	#region LanguageSmDomainModel domain model class
	/// <summary>
	/// A class that captures structural information on the LanguageSmDomainModel domain model.
	/// </summary>
	// Attributes
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Company.LanguageSm.LanguageSmDomainModel.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.LanguageSm.LanguageSmDomainModel.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	// This attribute assigns a unique ID to this domain model.
	// This is used to distinguish this domain model from other domain models.
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("bd729494-18ca-4623-bfab-beb2b52835fa")]
	[global::System.CLSCompliant(true)]
	public class LanguageSmDomainModel : global::Microsoft.VisualStudio.Modeling.DomainModel
	{
		#region Constructor, domain model Id


		/// <summary>
		/// LanguageSmDomainModel domain model Id.
		/// </summary>
		public static readonly global::System.Guid DomainModelId = new global::System.Guid(0xbd729494, 0x18ca, 0x4623, 0xbf, 0xab, 0xbe, 0xb2, 0xb5, 0x28, 0x35, 0xfa);


		/// <summary>
		/// LanguageSmDomainModel domain model constructor.
		/// </summary>
		/// <param name="store">Store where this domain model is to be used.</param>
		public LanguageSmDomainModel(global::Microsoft.VisualStudio.Modeling.Store store)
			: base(store, DomainModelId)
		{
		}
		#endregion // Constructor, domain model Id

		#region Domain Model reflection

		/// <summary>
		/// Returns an array of all the domain types in this domain model.
		/// </summary>
		/// <returns>An array of all the domain types in this domain model.</returns>
		protected sealed override global::System.Type[] GetGeneratedDomainModelTypes()
		{
			// Every domain class, relationship, shape, connector and diagram rule defined by this
			// model must be listed here, or the store will not register it. The rule types listed
			// here are the same ones switched by EnableDiagramRules and DisableDiagramRules.
			return new global::System.Type[] {
				typeof(global::Company.LanguageSm.StateMachine),
				typeof(global::Company.LanguageSm.State),
				typeof(global::Company.LanguageSm.Action),
				typeof(global::Company.LanguageSm.EntryAction),
				typeof(global::Company.LanguageSm.ExitAction),
				typeof(global::Company.LanguageSm.StateMachineHasStates),
				typeof(global::Company.LanguageSm.Transition),
				typeof(global::Company.LanguageSm.StateHasEntryActions),
				typeof(global::Company.LanguageSm.StateHasExitActions),
				typeof(global::Company.LanguageSm.LanguageSmDiagram),
				typeof(global::Company.LanguageSm.TransitionConnector),
				typeof(global::Company.LanguageSm.StateShape),
				typeof(global::Company.LanguageSm.FixUpDiagram),
				typeof(global::Company.LanguageSm.DecoratorPropertyChanged),
				typeof(global::Company.LanguageSm.ConnectorRolePlayerChanged),
				typeof(global::Company.LanguageSm.CompartmentItemAddRule),
				typeof(global::Company.LanguageSm.CompartmentItemDeleteRule),
				typeof(global::Company.LanguageSm.CompartmentItemRolePlayerChangeRule),
				typeof(global::Company.LanguageSm.CompartmentItemRolePlayerPositionChangeRule),
				typeof(global::Company.LanguageSm.CompartmentItemChangeRule),
			};
		}

		/// <summary>
		/// Returns an array of all the domain properties defined in this domain model.
		/// </summary>
		/// <returns>An array of all the domain properties defined in this domain model.</returns>
		// Type descriptors for domain properties defined on domain classes in this domain model.
		protected sealed override global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			// Each property handler is paired with its owning class and its property Id. Action's
			// Label and Code are inherited by EntryAction and ExitAction, so they are registered
			// only once, on Action.
			return new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[] {
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::Company.LanguageSm.State), "Name", global::Company.LanguageSm.State.NameDomainPropertyId, typeof(global::Company.LanguageSm.State.NamePropertyHandler)),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::Company.LanguageSm.State), "Kind", global::Company.LanguageSm.State.KindDomainPropertyId, typeof(global::Company.LanguageSm.State.KindPropertyHandler)),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::Company.LanguageSm.Action), "Label", global::Company.LanguageSm.Action.LabelDomainPropertyId, typeof(global::Company.LanguageSm.Action.LabelPropertyHandler)),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::Company.LanguageSm.Action), "Code", global::Company.LanguageSm.Action.CodeDomainPropertyId, typeof(global::Company.LanguageSm.Action.CodePropertyHandler)),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::Company.LanguageSm.Transition), "Event", global::Company.LanguageSm.Transition.EventDomainPropertyId, typeof(global::Company.LanguageSm.Transition.EventPropertyHandler)),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::Company.LanguageSm.Transition), "Condition", global::Company.LanguageSm.Transition.ConditionDomainPropertyId, typeof(global::Company.LanguageSm.Transition.ConditionPropertyHandler)),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::Company.LanguageSm.Transition), "Action", global::Company.LanguageSm.Transition.ActionDomainPropertyId, typeof(global::Company.LanguageSm.Transition.ActionPropertyHandler)),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::Company.LanguageSm.Transition), "Label", global::Company.LanguageSm.Transition.LabelDomainPropertyId, typeof(global::Company.LanguageSm.Transition.LabelPropertyHandler)),
			};
		}

		/// <summary>
		/// Returns an array of all the domain roles defined in this domain model.
		/// </summary>
		/// <returns>An array of all the domain roles defined in this domain model.</returns>
		// Type descriptors for domain roles defined on domain relationships in this domain model.
		protected sealed override global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			// Each relationship registers both of its ends. The delete and copy closures refer to
			// these role Ids.
			return new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[] {
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::Company.LanguageSm.StateMachineHasStates), "StateMachine", global::Company.LanguageSm.StateMachineHasStates.StateMachineDomainRoleId),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::Company.LanguageSm.StateMachineHasStates), "State", global::Company.LanguageSm.StateMachineHasStates.StateDomainRoleId),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::Company.LanguageSm.Transition), "Predecessor", global::Company.LanguageSm.Transition.PredecessorDomainRoleId),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::Company.LanguageSm.Transition), "Successor", global::Company.LanguageSm.Transition.SuccessorDomainRoleId),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::Company.LanguageSm.StateHasEntryActions), "State", global::Company.LanguageSm.StateHasEntryActions.StateDomainRoleId),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::Company.LanguageSm.StateHasEntryActions), "EntryAction", global::Company.LanguageSm.StateHasEntryActions.EntryActionDomainRoleId),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::Company.LanguageSm.StateHasExitActions), "State", global::Company.LanguageSm.StateHasExitActions.StateDomainRoleId),
				new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::Company.LanguageSm.StateHasExitActions), "ExitAction", global::Company.LanguageSm.StateHasExitActions.ExitActionDomainRoleId),
			};
		}

		// Maps domain element types to their creation codes.
		private static global::System.Collections.Generic.Dictionary<global::System.Type, int> createElementMap;

		/// <summary>
		/// Creates an element of specified type. The newly created element represents a domain instance of specified domain type.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="elementType">Type of element to create.</param>
		/// <param name="propertyAssignments">An array of PropertyAssignment objects containing the ElementPropertyIds and their values.</param>
		/// <returns>The newly created element.</returns>
		public sealed override global::Microsoft.VisualStudio.Modeling.ModelElement CreateElement(global::Microsoft.VisualStudio.Modeling.Partition partition, global::System.Type elementType, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			#region CreateElement
			// Checking the type first keeps the map lookup from failing on a null key.
			if (elementType == null)
			{
				throw new global::System.ArgumentNullException("elementType");
			}
			if (createElementMap == null)
			{
				// The map is filled on the first call and kept in a static field. The capacity of
				// 8 matches the number of entries.
				createElementMap = new global::System.Collections.Generic.Dictionary<global::System.Type,int>(8);
				// Each code here must match its case in the switch below. A type added to the map
				// without a matching case falls through to default and returns null instead of
				// throwing. Only element classes belong here. Link types such as Transition are
				// created by CreateElementLink instead.
				createElementMap.Add(typeof(global::Company.LanguageSm.StateMachine), 0);
				createElementMap.Add(typeof(global::Company.LanguageSm.State), 1);
				createElementMap.Add(typeof(global::Company.LanguageSm.Action), 2);
				createElementMap.Add(typeof(global::Company.LanguageSm.EntryAction), 3);
				createElementMap.Add(typeof(global::Company.LanguageSm.ExitAction), 4);
				createElementMap.Add(typeof(global::Company.LanguageSm.LanguageSmDiagram), 5);
				createElementMap.Add(typeof(global::Company.LanguageSm.TransitionConnector), 6);
				createElementMap.Add(typeof(global::Company.LanguageSm.StateShape), 7);
			}
			int createElementCode;
			// A type that is not in the map, including a subclass of a listed type, is rejected
			// with a localized message rather than returning null.
			if (!createElementMap.TryGetValue(elementType, out createElementCode))
			{
				string unrecognizedElementTypeMessage = global::System.String.Format(
					global::System.Globalization.CultureInfo.CurrentCulture,
					SingletonResourceManager.GetString("UnrecognizedElementType"), elementType.Name);
				throw new global::System.ArgumentException(unrecognizedElementTypeMessage, "elementType");
			}
			switch (createElementCode)
			{
				case 0:
					return new global::Company.LanguageSm.StateMachine(partition, propertyAssignments);
				case 1:
					return new global::Company.LanguageSm.State(partition, propertyAssignments);
				case 2:
					return new global::Company.LanguageSm.Action(partition, propertyAssignments);
				case 3:
					return new global::Company.LanguageSm.EntryAction(partition, propertyAssignments);
				case 4:
					return new global::Company.LanguageSm.ExitAction(partition, propertyAssignments);
				case 5:
					return new global::Company.LanguageSm.LanguageSmDiagram(partition, propertyAssignments);
				case 6:
					return new global::Company.LanguageSm.TransitionConnector(partition, propertyAssignments);
				case 7:
					return new global::Company.LanguageSm.StateShape(partition, propertyAssignments);
				default:
					// This case is reached only when a code in the map has no matching case above.
					return null;
			}
			#endregion // CreateElement
		}

		// Maps domain relationship types to their creation codes.
		private static global::System.Collections.Generic.Dictionary<global::System.Type, int> createElementLinkMap;

		/// <summary>
		/// Creates an element link of specified type. The newly created element link represents a domain relationship instance of specified domain relationship type.
		/// </summary>
		/// <param name="partition">Partition where the link is to be created.</param>
		/// <param name="elementLinkType">Type of element link to create. This is the element type to be create.</param>
		/// <param name="roleAssignments">Role assignments for the role players of the link to be created.</param>
		/// <param name="propertyAssignments">An array of PropertyAssignment objects containing the ElementPropertyIds and their values.</param>
		/// <returns>The newly created element link.</returns>
		public sealed override global::Microsoft.VisualStudio.Modeling.ElementLink CreateElementLink(global::Microsoft.VisualStudio.Modeling.Partition partition, global::System.Type elementLinkType, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			#region CreateElementLink
			// The type is checked first so the map lookup never receives a null key.
			if (elementLinkType == null)
			{
				throw new global::System.ArgumentNullException("elementLinkType");
			}
			// Role assignments are required because a link cannot exist without both of its role
			// players, while property assignments may be null.
			if (roleAssignments == null)
			{
				throw new global::System.ArgumentNullException("roleAssignments");
			}
			if (createElementLinkMap == null)
			{
				// This plays the same role as the element map, with one code per relationship type
				// and a capacity of 4 to match.
				createElementLinkMap = new global::System.Collections.Generic.Dictionary<global::System.Type,int>(4);
				createElementLinkMap.Add(typeof(global::Company.LanguageSm.StateMachineHasStates), 0);
				createElementLinkMap.Add(typeof(global::Company.LanguageSm.Transition), 1);
				createElementLinkMap.Add(typeof(global::Company.LanguageSm.StateHasEntryActions), 2);
				createElementLinkMap.Add(typeof(global::Company.LanguageSm.StateHasExitActions), 3);
			}
			int createElementCode;
			// An element type passed here, rather than a relationship type, is not in this map and
			// ends in the ArgumentException.
			if (!createElementLinkMap.TryGetValue(elementLinkType, out createElementCode))
			{
				string unrecognizedElementTypeMessage = global::System.String.Format(
					global::System.Globalization.CultureInfo.CurrentCulture,
					SingletonResourceManager.GetString("UnrecognizedElementLinkType"), elementLinkType.Name);
				throw new global::System.ArgumentException(unrecognizedElementTypeMessage, "elementLinkType");
			}
			switch (createElementCode)
			{
				case 0:
					return new global::Company.LanguageSm.StateMachineHasStates(partition, roleAssignments, propertyAssignments);
				case 1:
					return new global::Company.LanguageSm.Transition(partition, roleAssignments, propertyAssignments);
				case 2:
					return new global::Company.LanguageSm.StateHasEntryActions(partition, roleAssignments, propertyAssignments);
				case 3:
					return new global::Company.LanguageSm.StateHasExitActions(partition, roleAssignments, propertyAssignments);
				default:
					// This case is reached only if a code in the link map has no matching case
					// above.
					return null;
			}
			#endregion // CreateElementLink
		}
		#endregion // Domain Model reflection

		#region Resource manager

		// Field storing ResourceManager for this domain model.
		private static global::System.Resources.ResourceManager resourceManager;

		/// <summary>
		/// The name of the ResourceManager base name for ResourceManager for this domain model.
		/// </summary>
		public const string ResourceBaseName = "Company.LanguageSm.GeneratedCode.DomainModelResx";

		/// <summary>
		/// Gets ResourceManager for this domain model.
		/// </summary>
		public override global::System.Resources.ResourceManager ResourceManager
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return LanguageSmDomainModel.SingletonResourceManager;
			}
		}
		/// <summary>
		/// Gets a singleton ResourceManager for this domain model.
		/// </summary>
		public static global::System.Resources.ResourceManager SingletonResourceManager
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The manager is created on first use and shared by every instance of the model.
				// ResourceManager and the "UnrecognizedElementType" messages both read from it.
				if ((LanguageSmDomainModel.resourceManager == null))
				{
					// The base name must match the embedded resource named in the DisplayName and
					// Description attributes, or lookups will find no strings.
					LanguageSmDomainModel.resourceManager = new global::System.Resources.ResourceManager(LanguageSmDomainModel.ResourceBaseName, typeof(LanguageSmDomainModel).Assembly);
				}
				return LanguageSmDomainModel.resourceManager;
			}
		}
		#endregion // Resource manager

		#region Serialization Helpers

		/// <summary>
		/// Gets the element visitor filter used during copy.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter GetClosureFilter(global::Microsoft.VisualStudio.Modeling.ClosureType type, global::System.Collections.Generic.ICollection<global::Microsoft.VisualStudio.Modeling.ModelElement> rootElements)
		{
			switch (type)
			{
				case global::Microsoft.VisualStudio.Modeling.ClosureType.CopyClosure:
					return LanguageSmDomainModel.CopyClosure;
				case global::Microsoft.VisualStudio.Modeling.ClosureType.DeleteClosure:
					return LanguageSmDomainModel.DeleteClosure;
			}
			// Closure types other than copy and delete fall back to the base filter.
			return base.GetClosureFilter(type, rootElements);
		}

		/// <summary>
		/// Stores element visitor filter used during copy.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter copyClosure;

		/// <summary>
		/// Gets the element visitor filter used during copy.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter CopyClosure
		{
			get
			{
				if ((LanguageSmDomainModel.copyClosure == null))
				{
					// The domain filter is added before the design-surface filter. Domain roles
					// are answered first, and the shape and connector closure comes from the
					// diagram filter.
					global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter filter = new global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter();
					// The filter is built once and cached in a static field, so every store in the
					// process shares the same instance.
					filter.AddFilter(new LanguageSmCopyClosure());
					filter.AddFilter(new global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceCopyClosure());
					LanguageSmDomainModel.copyClosure = filter;
				}
				return LanguageSmDomainModel.copyClosure;
			}
		}

		/// <summary>
		/// Stores element visitor filter used during delete.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter removeClosure;

		/// <summary>
		/// Gets the element visitor filter used during delete.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter DeleteClosure
		{
			get
			{
				if ((LanguageSmDomainModel.removeClosure == null))
				{
					// This has the same layout as the copy chain: the domain delete roles come
					// first, then the design-surface delete closure.
					global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter filter = new global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter();
					filter.AddFilter(new LanguageSmDeleteClosure());
					filter.AddFilter(new global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDeleteClosure());
					LanguageSmDomainModel.removeClosure = filter;
				}
				return LanguageSmDomainModel.removeClosure;
			}
		}
		#endregion // Serialization Helpers

		#region Diagram Rule Helpers
		/// <summary>
		/// Enable diagram rules.
		/// </summary>
		public static void EnableDiagramRules(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// Diagram rules are switched per store, so turning them off in one store leaves every
			// other store's rules running. This list must match DisableDiagramRules one for one,
			// or a rule could be left off after a disable and enable pair. The rule types must
			// also appear in GetGeneratedDomainModelTypes so the store knows about them.
			if((store == null)) throw new global::System.ArgumentNullException("store");
			// Rules are switched through the store's own RuleManager, so only this store is
			// affected.
			global::Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			ruleManager.EnableRule(typeof(global::Company.LanguageSm.FixUpDiagram));
			ruleManager.EnableRule(typeof(global::Company.LanguageSm.DecoratorPropertyChanged));
			ruleManager.EnableRule(typeof(global::Company.LanguageSm.ConnectorRolePlayerChanged));
			ruleManager.EnableRule(typeof(global::Company.LanguageSm.CompartmentItemAddRule));
			ruleManager.EnableRule(typeof(global::Company.LanguageSm.CompartmentItemDeleteRule));
			ruleManager.EnableRule(typeof(global::Company.LanguageSm.CompartmentItemRolePlayerChangeRule));
			ruleManager.EnableRule(typeof(global::Company.LanguageSm.CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.EnableRule(typeof(global::Company.LanguageSm.CompartmentItemChangeRule));
		}
		/// <summary>
		/// Disable diagram rules.
		/// </summary>
		public static void DisableDiagramRules(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// This turns off exactly the rules that EnableDiagramRules turns on. A rule added to
			// one method and not the other stays in whatever state it was last left in.
			if((store == null)) throw new global::System.ArgumentNullException("store");
			global::Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			ruleManager.DisableRule(typeof(global::Company.LanguageSm.FixUpDiagram));
			ruleManager.DisableRule(typeof(global::Company.LanguageSm.DecoratorPropertyChanged));
			ruleManager.DisableRule(typeof(global::Company.LanguageSm.ConnectorRolePlayerChanged));
			ruleManager.DisableRule(typeof(global::Company.LanguageSm.CompartmentItemAddRule));
			ruleManager.DisableRule(typeof(global::Company.LanguageSm.CompartmentItemDeleteRule));
			ruleManager.DisableRule(typeof(global::Company.LanguageSm.CompartmentItemRolePlayerChangeRule));
			ruleManager.DisableRule(typeof(global::Company.LanguageSm.CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.DisableRule(typeof(global::Company.LanguageSm.CompartmentItemChangeRule));
		}
		#endregion
		#region CustomDomainModelDescriptor Hooks
		/// <summary>
		/// Returns an array of business logic entry point descriptors on this domain model. Called once only.
		/// </summary>
		/// <returns>An array of business logic entry point descriptors.</returns>
		protected override global::System.Type[] GetCustomDomainModelTypes()
		{
			// TransitionLabelRule is registered here, apart from the generated types, so the store
			// picks up the rule that maintains transition labels.
			return new global::System.Type[] {
				typeof(global::Company.LanguageSm.TransitionLabelRule),
			};
		}
		#endregion
	}
	#endregion // LanguageSmDomainModel domain model class
	#region LanguageSmDeleteClosureBase helper class
	/// <summary>
	/// Visit all elements within the closure of LanguageSmDeleteClosure that propagate DeleteRule, and call ElementVisited for each one.
	/// </summary>
	public class LanguageSmDeleteClosureBase : global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		#region Helper methods
		/// <summary>
		/// Returns a bool determining whether to visit the given relationship during the deletion traversal.
		/// </summary>
		/// <param name="walker">ElementWalker with which the potential visit is made.</param>
		/// <param name="sourceElement">The element from which the visit is made.</param>
		/// <param name="sourceRoleInfo">The role being played by the sourceElement.</param>
		/// <param name="domainRelationshipInfo">The relationship.</param>
		/// <param name="targetRelationship">The relationship being visited.</param>
		/// <returns>Should visit relationship or not.</returns>
		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRelationship(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo sourceRoleInfo, global::Microsoft.VisualStudio.Modeling.DomainRelationshipInfo domainRelationshipInfo, global::Microsoft.VisualStudio.Modeling.ElementLink targetRelationship)
		{
			// Every relationship is walked during a delete, so which elements go with it is
			// decided only by the role check in ShouldVisitRolePlayer.
			return global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes;
		}

		private global::System.Collections.Specialized.HybridDictionary domainRoles;
		private global::System.Collections.Specialized.HybridDictionary DomainRoles
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The dictionary is created on first access, and the constructor fills it, so it
				// is never empty once construction has finished.
				if (this.domainRoles == null)
				{
					this.domainRoles = new global::System.Collections.Specialized.HybridDictionary();
				}
				return this.domainRoles;
			}
		}
		
		/// <summary>
		/// Returns a bool determining whether to visit the given rolePlayer during the deletion propagation.
		/// </summary>
		/// <param name="walker">ElementWalker with which the potential visit is made.</param>
		/// <param name="sourceElement">The element from which the visit is made.</param>
		/// <param name="elementLink">The element link.</param>
		/// <param name="targetDomainRole">The role to be visited.</param>
		/// <param name="targetRolePlayer">The element to visit.</param>
		/// <returns>Should visit element or not.</returns>
		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRolePlayer(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementLink elementLink, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo targetDomainRole, global::Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer)
		{
			// A missing role cannot be looked up, so a null role throws here instead of answering
			// DoNotCare.
			if (targetDomainRole == null)
			{
				throw new global::System.ArgumentNullException("targetDomainRole");
			}
			// Only role players reached through a listed role answer Yes. Everything else gets
			// DoNotCare rather than No, which leaves the decision to the other filters in the
			// chain.
			return this.DomainRoles.Contains(targetDomainRole.Id) ? global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes : global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.DoNotCare;
		}

		/// <summary>
		/// Initialize the list of roles in the closure.
		/// </summary>
		public LanguageSmDeleteClosureBase()
		{
			// Deleting a state machine carries the delete on to its states through this role.
			// Deleting a state does the same for its entry and exit actions through the next two
			// roles. Transition roles are not listed, so they get DoNotCare here and the other
			// filter in the chain decides for them.
			this.DomainRoles.Add(global::Company.LanguageSm.StateMachineHasStates.StateDomainRoleId, true);
			this.DomainRoles.Add(global::Company.LanguageSm.StateHasEntryActions.EntryActionDomainRoleId, true);
			this.DomainRoles.Add(global::Company.LanguageSm.StateHasExitActions.ExitActionDomainRoleId, true);
		}
		#endregion
	}
	#endregion // LanguageSmDeleteClosureBase helper class

	#region LanguageSmDeleteClosure domain class
	/// <summary>
	/// Visit all elements within the closure of LanguageSmDeleteClosure that propagate DeleteRule, and call ElementVisited for each one.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class LanguageSmDeleteClosure : LanguageSmDeleteClosureBase, global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{

		#region LanguageSmDeleteClosure
		#region Constructor
		/// <summary>
		/// Constructor for LanguageSmDeleteClosure
		/// </summary>
		public LanguageSmDeleteClosure() :
			base()
		{
		}
		#endregion
		#endregion // LanguageSmDeleteClosure
	}
	#endregion // LanguageSmDeleteClosure domain class

	#region LanguageSmCopyClosureBase helper class
	/// <summary>
	/// Visit all element within the closure of LanguageSmCopyClosure that propagates CopyRule, and call ElementVisited for each one.
	/// </summary>
	public class LanguageSmCopyClosureBase : global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		#region Helper methods
		private global::System.Collections.Specialized.HybridDictionary domainRoles;
		private global::System.Collections.Specialized.HybridDictionary DomainRoles
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// This is the same lazy dictionary as in the delete closure, but it holds the copy
				// roles.
				if (this.domainRoles == null)
				{
					this.domainRoles = new global::System.Collections.Specialized.HybridDictionary();
				}
				return this.domainRoles;
			}
		}
		
		/// <summary>
		/// Returns a bool determining whether to visit the given relationship during the copy propagation.
		/// </summary>
		/// <param name="walker">ElementWalker with which the potential visit is made.</param>
		/// <param name="sourceElement">The element from which the visit is made.</param>
		/// <param name="sourceRoleInfo">The role being played by the sourceElement.</param>
		/// <param name="domainRelationshipInfo">The relationship.</param>
		/// <param name="targetRelationship">The relationship being visited.</param>
		/// <returns>Should visit relationship or not.</returns>
		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRelationship(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo sourceRoleInfo, global::Microsoft.VisualStudio.Modeling.DomainRelationshipInfo domainRelationshipInfo, global::Microsoft.VisualStudio.Modeling.ElementLink targetRelationship)
		{
			// The copy test keys on the source role, so a null source role is rejected before the
			// lookup.
			if (sourceRoleInfo == null)
			{
				throw new global::System.ArgumentNullException("sourceRoleInfo");
			}
			// A relationship is walked during a copy only when the role opposite the element being
			// copied is a listed role. Relationships from any other role get DoNotCare.
			return this.DomainRoles.Contains(sourceRoleInfo.OppositeDomainRole.Id) ? global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes : global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.DoNotCare;
		}
		
		/// <summary>
		/// Returns a bool determining whether to visit the given rolePlayer during the copy propagation.
		/// </summary>
		/// <param name="walker">ElementWalker with which the potential visit is made.</param>
		/// <param name="sourceElement">The element from which the visit is made.</param>
		/// <param name="elementLink">The element link.</param>
		/// <param name="targetDomainRole">The role to be visited.</param>
		/// <param name="targetRolePlayer">The element to visit.</param>
		/// <returns>Should visit element or not.</returns>
		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRolePlayer(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementLink elementLink, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo targetDomainRole, global::Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer)
		{
			// The target role is needed for the lookup below, so a null value throws.
			if (targetDomainRole == null)
			{
				throw new global::System.ArgumentNullException("targetDomainRole");
			}
			// Here the test is on the target role, so a link that was walked only adds its far end
			// when that end is a listed role.
			return this.DomainRoles.Contains(targetDomainRole.Id) ? global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes : global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.DoNotCare;
		}

		/// <summary>
		/// Initialize the list of roles in the closure.
		/// </summary>
		public LanguageSmCopyClosureBase()
		{
			// A copied state brings its entry and exit actions with it. Neither states nor
			// transitions are in this list, so copying a state machine does not copy its states
			// through this filter.
			this.DomainRoles.Add(global::Company.LanguageSm.StateHasEntryActions.EntryActionDomainRoleId, true);
			this.DomainRoles.Add(global::Company.LanguageSm.StateHasExitActions.ExitActionDomainRoleId, true);
		}
		#endregion
	}
	#endregion // LanguageSmCopyClosureBase helper class

	#region LanguageSmCopyClosure domain class
	/// <summary>
	/// Visit all element within the closure of LanguageSmCopyClosure that propagates CopyRule, and call ElementVisited for each one.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class LanguageSmCopyClosure : LanguageSmCopyClosureBase, global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{

		#region LanguageSmCopyClosure
		#region Constructor
		/// <summary>
		/// Constructor for LanguageSmCopyClosure
		/// </summary>
		public LanguageSmCopyClosure() :
			base()
		{
		}
		#endregion
		#endregion // LanguageSmCopyClosure
	}
	#endregion // LanguageSmCopyClosure domain class
	#endregion // Domain-specific code

	#region LanguageSmDomainModel enumerations

	/// <summary>
	/// StateKind enumeratation.
	/// </summary>
	/// <summary>Describes kind of the state.</summary>
	[global::System.CLSCompliant(true)]
	public enum StateKind
	{
		/// <summary>StateKind.Normal.</summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.LanguageSm.StateKind/Normal.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		Normal = 2,
		/// <summary>StateKind.Initial.</summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.LanguageSm.StateKind/Initial.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		Initial = 0,
		/// <summary>StateKind.Final.</summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Company.LanguageSm.StateKind/Final.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		Final = 1,
	}
	#endregion // LanguageSmDomainModel enumerations
}
