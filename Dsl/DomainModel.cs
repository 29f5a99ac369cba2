namespace Company.LanguageSM
{
	#region StateMachine domain class

	/// <summary>
	/// DomainClass StateMachine.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("907c602b-3007-4439-ae49-88578d0d10c2")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.StateMachine.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.StateMachine.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::System.CLSCompliant(true)]
	public class StateMachine : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructors and domain class Id

		/// <summary>
		/// Domain Class StateMachine: Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x907c602b, 0x3007, 0x4439, 0xae, 0x49, 0x88, 0x57, 0x8d, 0xd, 0x10, 0xc2);

		/// <summary>
		/// StateMachine ( Custom Constructor )
		/// </summary>
		public StateMachine(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(global::Company.LanguageSM.StateMachine.DomainClassId)), propertyAssignments)
		{
		}

		/// <summary>
		/// StateMachine ( Custom Constructor )
		/// </summary>
		public StateMachine(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion // Constructors and domain class Id

		#region Domain Properties

		#region Name

		/// <summary>
		/// Name domain property Id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x8e112e3b, 0x58f6, 0x4124, 0xaf, 0x7d, 0x49, 0xb4, 0x61, 0x5b, 0x90, 0x34);

		/// <summary>
		/// Domain Property StateMachine.Name
		/// DomainProperty Id: 8E112E3B-58F6-4124-AF7D-49B4615B9034
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("8e112e3b-58f6-4124-af7d-49b4615b9034")]		
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.StateMachine/Name.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.StateMachine/Name.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Starts as an empty string, never null, unless null is assigned later.
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Storage handler for Name domain property.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSM.StateMachine, string>
		{
			private NamePropertyHandler()
				: base()
			{
			}
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			/// <summary>
			/// DomainProperty Id for Name.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return NameDomainPropertyId;
				}
			}
			/// <summary>
			/// Gets the StateMachine.Name value from the underlying field.
			/// </summary>
			public sealed override string GetValue(global::Company.LanguageSM.StateMachine element)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.namePropertyStorage;
			}

			/// <summary>
			/// Sets the StateMachine.Name value from the underlying field.
			/// </summary>
			public sealed override void SetValue(global::Company.LanguageSM.StateMachine element, string newValue)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// If it's a no-op, don't do anything
				string oldValue = GetValue(element);
				// Setting the same value is a no-op, so no change events fire and no undo entry is
				// recorded.
				if (newValue != oldValue)
				{
					// ValueChanging must run before the field is written and ValueChanged after,
					// so the store sees the old and new values in order. Writing the field
					// directly would bypass rules and undo.
					ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion // Name

		#region Comment

		/// <summary>
		/// Comment domain property Id.
		/// </summary>
		public static readonly global::System.Guid CommentDomainPropertyId = new global::System.Guid(0xdba2f75f, 0xac67, 0x44e4, 0x8b, 0x58, 0x47, 0xe7, 0x98, 0x15, 0x36, 0x86);

		/// <summary>
		/// Domain Property StateMachine.Comment
		/// DomainProperty Id: DBA2F75F-AC67-44E4-8B58-47E798153686
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("dba2f75f-ac67-44e4-8b58-47e798153686")]		
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.StateMachine/Comment.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.StateMachine/Comment.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public string Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return commentPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				CommentPropertyHandler.Instance.SetValue(this, value);
			}
		}
		private string commentPropertyStorage = string.Empty;

		/// <summary>
		/// Storage handler for Comment domain property.
		/// </summary>
		internal sealed class CommentPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSM.StateMachine, string>
		{
			private CommentPropertyHandler()
				: base()
			{
			}
			public static readonly CommentPropertyHandler Instance = new CommentPropertyHandler();

			/// <summary>
			/// DomainProperty Id for Comment.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return CommentDomainPropertyId;
				}
			}
			/// <summary>
			/// Gets the StateMachine.Comment value from the underlying field.
			/// </summary>
			public sealed override string GetValue(global::Company.LanguageSM.StateMachine element)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.commentPropertyStorage;
			}

			/// <summary>
			/// Sets the StateMachine.Comment value from the underlying field.
			/// </summary>
			public sealed override void SetValue(global::Company.LanguageSM.StateMachine element, string newValue)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// If it's a no-op, don't do anything
				string oldValue = GetValue(element);
				// Same no-op rule as Name: an unchanged comment fires no events.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.commentPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion // Comment

		#endregion

		#region Domain Role relationship StateMachine.StateMachineHasStates.States
		
		/// <summary>
		/// Role: StateMachine.States
		/// Relationship: StateMachineHasStates
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State> States
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The collection is live: adding or removing items creates or deletes
				// StateMachineHasStates links, which must happen inside a store transaction.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State>, global::Company.LanguageSM.State>(global::Company.LanguageSM.StateMachineHasStates.StateMachineDomainRoleId);
			}
		}
		#endregion

		#region Domain Role relationship StateMachine.StateMachineHasOneInitialState.InitialState
		
		/// <summary>
		/// Role: StateMachine.InitialState
		/// Relationship: StateMachineHasOneInitialState
		/// </summary>
		public virtual global::Company.LanguageSM.State InitialState
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns null when no StateMachineHasOneInitialState link exists. Callers,
				// including the multiplicity check, must handle that.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId) as global::Company.LanguageSM.State;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces any existing initial-state link rather than adding a second one.
				// Assigning null removes the link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Company.LanguageSM.StateMachineHasOneInitialState.StateMachineDomainRoleId, value);
			}
		}
		#endregion

		#region Merge

		/// <summary>
		/// Determines whether the given element can be merged with the current element.
		/// </summary>
		/// <param name="rootElement">The meta model root element. This may be null if a meta model is not used.</param>
		/// <param name="elementGroupPrototype">The element to test.</param>
		/// <returns>true if the elementGroupPrototype can be merged; otherwise, false.</returns>
		protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null)
			{
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			}

			// A null rootElement skips the type checks and leaves the decision to the base class.
			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootElementDomainInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

				// Any class derived from State may be dropped onto a machine. Subclasses are
				// accepted through IsDerivedFrom, not only the exact class.
				if (rootElementDomainInfo.IsDerivedFrom(global::Company.LanguageSM.State.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Connects the target element to the current element.
		/// </summary>
		/// <param name="sourceElement">The element to relate to the current element.</param>
		/// <param name="elementGroup">A group containing the merged shape.</param>
		protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}

			// Derived state classes also match here, so they are contained through
			// StateMachineHasStates like plain states.
			global::Company.LanguageSM.State sourceState = sourceElement as global::Company.LanguageSM.State;
			if (sourceState != null)
			{
				this.States.Add(sourceState);
				return;
			}

			// An extension element is left unrelated when the top-level transaction's context
			// carries this key. Without this check it would reach base.MergeRelate, which applies
			// the default merge handling instead.
			if (sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement
				&& sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}

			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Disconnects the target element from the current element.
		/// </summary>
		/// <param name="sourceElement">The element to disconnect.</param>
		protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}

			global::Company.LanguageSM.State sourceState = sourceElement as global::Company.LanguageSM.State;
			if (sourceState != null)
			{
				// Deletes every StateMachineHasStates link between this machine and the state, in
				// case more than one exists. The two role ids passed to Delete limit what the
				// deletion propagates to.
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link in global::Company.LanguageSM.StateMachineHasStates.GetLinks(this, sourceState))
				{
					link.Delete(global::Company.LanguageSM.StateMachineHasStates.StateMachineDomainRoleId, global::Company.LanguageSM.StateMachineHasStates.ElementDomainRoleId);
				}
				return;
			}

			base.MergeDisconnect(sourceElement);
		}

		#endregion

		#region Validation

		#region StateMachine Moniker Ambiguity Check

		/// <summary>
		/// Validates the uniqueness of monikers on a given store
		/// The following information describes the behavior of this validator:
		///     1. When a moniker is applied to an element, it must stay unique per DomainModel. 
		///     2. If serialization is currently in progress these calls are skipped because it is not
		///        until after serialization the populatiion will be complete.
		///     3. Go through all the elements in the model store corresponding to this DomainModel 
		///        and get the ambiguous monikers. If any are found, log errors in the error list.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Load | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateMonikerAmbiguity(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// skip while serialization is in progress
			if (this.Store.InSerializationTransaction)
			{
				// During load or save the store is only partly populated, so monikers cannot yet
				// be judged. Skipping here avoids reporting clashes against a half-built model.
				return;
			}

			//1. get the monikerResolver for the current DomainModel
			System.Collections.Generic.IDictionary<global::System.Guid, global::Microsoft.VisualStudio.Modeling.IMonikerResolver> resolvers = LanguageSMSerializationHelper.Instance.GetMonikerResolvers(this.Store);
			//2. go through all the elements in the model store corresponding to this DomainModel
			global::Microsoft.VisualStudio.Modeling.IMonikerResolver monikerResolver;
			// Visits every element in the store, not just the states of this machine, so the cost
			// grows with the whole model.
			foreach (global::Microsoft.VisualStudio.Modeling.ModelElement modelElement in this.Store.ElementDirectory.AllElements)
			{
				global::System.Guid domainModelId = modelElement.GetDomainClass().DomainModel.Id;

				monikerResolver = null;
				// Only elements whose domain model has a registered, non-null resolver are
				// checked. Elements from other domain models in the same store are skipped
				// silently.
				if (resolvers.TryGetValue(domainModelId, out monikerResolver) && monikerResolver != null)
				{
					global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver simpleMonikerResolver = monikerResolver as global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver;

					if (simpleMonikerResolver != null)
					{
						try
						{
							// Feeding each element to the resolver one at a time makes the
							// resolver raise AmbiguousMonikerException when a second element
							// claims a moniker already held by an earlier one. The error names
							// both elements.
							simpleMonikerResolver.ProcessAddedElement(modelElement);
						}
						catch (Microsoft.VisualStudio.Modeling.AmbiguousMonikerException e)
						{
							// The error is attached to this machine and to the element that
							// already held the moniker, so the error list can navigate to both.
							// Checking goes on, so every clash is reported in one pass.
							context.LogError(string.Format(System.Globalization.CultureInfo.CurrentCulture, LanguageSMDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"), e.Moniker, Microsoft.VisualStudio.Modeling.SerializationUtilities.GetElementName(modelElement), Microsoft.VisualStudio.Modeling.SerializationUtilities.GetElementName(e.Element)), "AmbiguousMoniker", this, e.Element);
						}
					}
				}
			}
			// Resetting each simple resolver drops the monikers registered by the loop above.
			// Without this, the next validation run would report every element as clashing with
			// itself from the previous run.
			foreach (global::Microsoft.VisualStudio.Modeling.IMonikerResolver resolver in resolvers.Values)
			{
				global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver simpleMonikerResolver = resolver as global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver;
				if (simpleMonikerResolver != null)
					simpleMonikerResolver.Reset();
			}
			//3. since done with resolvers, clear the monikerResolver's reference store
			resolvers.Clear();
		}

		#endregion

		#region StateMachine Multiplicity Constraint Check

		/// <summary>
		/// Validates this element and each nested element with a specified validation category.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateStateMachineMultiplicity(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			#region Multiplicity Constraint Checks – StateMachine
			// An initial state is required on open, save and menu validation. A machine with
			// states but no InitialState link is reported as error DSL0001. Nothing here checks
			// that the initial state is also one of this machine's States.
			if (this.InitialState == null)
			{
				context.LogViolation(global::Microsoft.VisualStudio.Modeling.Validation.ViolationType.Error, string.Format(System.Globalization.CultureInfo.CurrentCulture, LanguageSMDomainModel.SingletonResourceManager.GetString("MinimumMultiplicityMissingLink"), "StateMachine", "", "InitialState"), "DSL0001", this);
			}
			#endregion
		}

		#endregion

		#endregion
	}

	#endregion // StateMachine domain class

	#region State domain class

	/// <summary>
	/// DomainClass State.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("e8b94761-7eeb-471d-bf87-d27fdfecb995")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.State.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.State.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::System.CLSCompliant(true)]
	public class State : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructors and domain class Id

		/// <summary>
		/// Domain Class State: Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe8b94761, 0x7eeb, 0x471d, 0xbf, 0x87, 0xd2, 0x7f, 0xdf, 0xec, 0xb9, 0x95);

		/// <summary>
		/// State ( Custom Constructor )
		/// </summary>
		public State(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(global::Company.LanguageSM.State.DomainClassId)), propertyAssignments)
		{
		}

		/// <summary>
		/// State ( Custom Constructor )
		/// </summary>
		public State(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion // Constructors and domain class Id

		#region Domain Properties

		#region Name

		/// <summary>
		/// Name domain property Id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x6f4f0e4d, 0x9ee6, 0x4231, 0x8b, 0x87, 0x17, 0x59, 0xd0, 0x15, 0x12, 0xb7);

		/// <summary>
		/// Domain Property State.Name
		/// DomainProperty Id: 6F4F0E4D-9EE6-4231-8B87-1759D01512B7
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.State/Name.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.State/Name.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("")]
		[Microsoft.VisualStudio.Modeling.ElementName]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("6f4f0e4d-9ee6-4231-8b87-1759d01512b7")]		
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Starts empty, so a newly created state fails the empty-name check until it is named.
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Storage handler for Name domain property.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSM.State, string>
		{
			private NamePropertyHandler()
				: base()
			{
			}
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			/// <summary>
			/// DomainProperty Id for Name.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return NameDomainPropertyId;
				}
			}
			/// <summary>
			/// Gets the State.Name value from the underlying field.
			/// </summary>
			public sealed override string GetValue(global::Company.LanguageSM.State element)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.namePropertyStorage;
			}

			/// <summary>
			/// Sets the State.Name value from the underlying field.
			/// </summary>
			public sealed override void SetValue(global::Company.LanguageSM.State element, string newValue)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// If it's a no-op, don't do anything
				string oldValue = GetValue(element);
				// Unchanged names fire no events. Since Name is the element name, a change here
				// can change the element's moniker.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion // Name

		#region Kind

		/// <summary>
		/// Kind domain property Id.
		/// </summary>
		public static readonly global::System.Guid KindDomainPropertyId = new global::System.Guid(0xc4a0b0d3, 0x482f, 0x42bb, 0xa4, 0xc5, 0x02, 0xde, 0x19, 0x2c, 0x86, 0x5c);

		/// <summary>
		/// Domain Property State.Kind
		/// DomainProperty Id: C4A0B0D3-482F-42BB-A4C5-02DE192C865C
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.State/Kind.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.State/Kind.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c4a0b0d3-482f-42bb-a4c5-02de192c865c")]		
		public global::Company.LanguageSM.StateKind Kind
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return kindPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				KindPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Not initialised, so a new state takes the enum's zero value as its kind.
		/// </summary>
		private global::Company.LanguageSM.StateKind kindPropertyStorage;

		/// <summary>
		/// Storage handler for Kind domain property.
		/// </summary>
		internal sealed class KindPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSM.State, global::Company.LanguageSM.StateKind>
		{
			private KindPropertyHandler()
				: base()
			{
			}
			public static readonly KindPropertyHandler Instance = new KindPropertyHandler();

			/// <summary>
			/// DomainProperty Id for Kind.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return KindDomainPropertyId;
				}
			}
			/// <summary>
			/// Gets the State.Kind value from the underlying field.
			/// </summary>
			public sealed override global::Company.LanguageSM.StateKind GetValue(global::Company.LanguageSM.State element)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.kindPropertyStorage;
			}

			/// <summary>
			/// Sets the State.Kind value from the underlying field.
			/// </summary>
			public sealed override void SetValue(global::Company.LanguageSM.State element, global::Company.LanguageSM.StateKind newValue)
			{
				if(element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				// If it's a no-op, don't do anything
				global::Company.LanguageSM.StateKind oldValue = GetValue(element);
				// Enum values are compared by value. Reassigning the same kind is a no-op.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.kindPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion // Kind

		#endregion
		#region Domain Role relationship State.StateMachineHasStates.StateMachine
		
		/// <summary>
		/// Role: State.StateMachine
		/// Relationship: StateMachineHasStates
		/// </summary>
		public virtual global::Company.LanguageSM.StateMachine StateMachine
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Null when the state is not contained in any machine.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Company.LanguageSM.StateMachineHasStates.ElementDomainRoleId) as global::Company.LanguageSM.StateMachine;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting this moves the state to another machine's States. Assigning null removes
				// the containment link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Company.LanguageSM.StateMachineHasStates.ElementDomainRoleId, value);
			}
		}
		#endregion

		#region Domain Role relationship State.Successors.Predecessors
		
		/// <summary>
		/// Role: State.Successors
		/// Relationship: Transition
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State> Successors
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Successors are the states this one is the predecessor of, which is why the
				// Predecessor role id is passed. Swapping the two ids would reverse the direction.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State>, global::Company.LanguageSM.State>(global::Company.LanguageSM.Transition.PredecessorDomainRoleId);
			}
		}

		/// <summary>
		/// Role: State.Predecessors
		/// Relationship: Transition
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State> Predecessors
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Mirror of Successors: the states that have this one as their successor.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State>, global::Company.LanguageSM.State>(global::Company.LanguageSM.Transition.SuccessorDomainRoleId);
			}
		}
		#endregion

		#region Domain Role relationship State.StateHasEntryAction.EntryAction
		
		/// <summary>
		/// Role: State.EntryAction
		/// Relationship: StateHasEntryAction
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.EntryAction> EntryAction
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.EntryAction>, global::Company.LanguageSM.EntryAction>(global::Company.LanguageSM.StateHasEntryAction.StateDomainRoleId);
			}
		}
		#endregion

		#region Domain Role relationship State.StateHasExitAction.ExitAction
		
		/// <summary>
		/// Role: State.ExitAction
		/// Relationship: StateHasExitAction
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.ExitAction> ExitAction
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.ExitAction>, global::Company.LanguageSM.ExitAction>(global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId);
			}
		}
		#endregion

		#region Merge

		/// <summary>
		/// Determines whether the given element can be merged with the current element.
		/// </summary>
		/// <param name="rootElement">The meta model root element. This may be null if a meta model is not used.</param>
		/// <param name="elementGroupPrototype">The element to test.</param>
		/// <returns>true if the elementGroupPrototype can be merged; otherwise, false.</returns>
		protected override bool CanMerge(Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null)
			{
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			}

			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootElementDomainInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

				// Only exit and entry actions may be dropped onto a state. Other prototypes fall
				// to base.CanMerge, so a new kind of child needs both a check here and a branch in
				// MergeRelate.
				if (rootElementDomainInfo.IsDerivedFrom(global::Company.LanguageSM.ExitAction.DomainClassId))
				{
					return true;
				}

				if (rootElementDomainInfo.IsDerivedFrom(global::Company.LanguageSM.EntryAction.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Connects the target element to the current element.
		/// </summary>
		/// <param name="sourceElement">The element to relate to the current element.</param>
		/// <param name="elementGroup">A group containing the merged shape.</param>
		protected override void MergeRelate(Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}

			// Exit actions are tested before entry actions. If one class ever derived from both,
			// it would be attached as an exit action only.
			global::Company.LanguageSM.ExitAction sourceExitAction = sourceElement as global::Company.LanguageSM.ExitAction;
			if (sourceExitAction != null)
			{
				this.ExitAction.Add(sourceExitAction);
				return;
			}

			global::Company.LanguageSM.EntryAction sourceEntryAction = sourceElement as global::Company.LanguageSM.EntryAction;
			if (sourceEntryAction != null)
			{
				this.EntryAction.Add(sourceEntryAction);
				return;
			}

			// Same rule as in StateMachine.MergeRelate: an extension element is left unrelated
			// when the top-level transaction's context carries this key. Otherwise it would fall
			// through to base.MergeRelate.
			if (sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement
				&& sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}

			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Disconnects the target element from the current element.
		/// </summary>
		/// <param name="sourceElement">The element to disconnect.</param>
		protected override void MergeDisconnect(Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}

			global::Company.LanguageSM.ExitAction sourceExitAction = sourceElement as global::Company.LanguageSM.ExitAction;
			if (sourceExitAction != null)
			{
				// Removes every StateHasExitAction link between this state and the action. The two
				// role ids passed to Delete limit what the deletion propagates to.
				foreach (global::Company.LanguageSM.StateHasExitAction link in global::Company.LanguageSM.StateHasExitAction.GetLinks(this, sourceExitAction))
				{
					link.Delete(global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId, global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId);
				}
				return;
			}

			global::Company.LanguageSM.EntryAction sourceEntryAction = sourceElement as global::Company.LanguageSM.EntryAction;
			if (sourceEntryAction != null)
			{
				// Same as the exit-action case, for StateHasEntryAction links.
				foreach (global::Company.LanguageSM.StateHasEntryAction link in global::Company.LanguageSM.StateHasEntryAction.GetLinks(this, sourceEntryAction))
				{
					link.Delete(global::Company.LanguageSM.StateHasEntryAction.StateDomainRoleId, global::Company.LanguageSM.StateHasEntryAction.EntryActionDomainRoleId);
				}
				return;
			}

			base.MergeDisconnect(sourceElement);
		}

		#endregion

		#region Validation

		#region Attribute name must be valid identifier


        /// <summary>
        /// One shared provider serves every State instance. It is used only for its identifier
        /// check, so state names must be legal C# identifiers.
        /// </summary>
        private static readonly global::Microsoft.CSharp.CSharpCodeProvider csharp = new global::Microsoft.CSharp.CSharpCodeProvider();

		/// <summary>
		/// Validates this element and each nested element with a specified validation category.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateAttributeNameAsValidIdentifier(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
            // A name made only of whitespace counts as empty. This branch reports the empty-name
            // error, so the identifier check never sees a blank name.
            if (string.IsNullOrEmpty(Name.Trim()))
            {
                context.LogError(Company.LanguageSM.CustomCode.Validation.ValidationResources.EmptyStateNameError, "StateMachine – State - 01", this);
            }
            else if (!csharp.IsValidIdentifier(Name))
            {
                // CurrentUICulture is used here, while the generated checks use CurrentCulture.
                // This can affect message formatting under mixed locale settings.
                string errorMessage = string.Format(System.Globalization.CultureInfo.CurrentUICulture, Company.LanguageSM.CustomCode.Validation.ValidationResources.InvalidStateIdentifierError, Name);
                context.LogError(errorMessage, "StateMachines – State - 02", this);
            }
		}

		#endregion

		#region State with Kind = final should not have any outgoing transition


		/// <summary>
		/// Validates this element and each nested element with a specified validation category.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateFinalStateHasNoOutgoingTransitions(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
        {
            // Successors holds the targets of outgoing Transition links, so any outgoing
            // transition from a Final state is an error. A self-transition counts too. Incoming
            // transitions are allowed.
            if (this.Kind == StateKind.Final && this.Successors.Count > 0)
            {
                string errorMessage = string.Format(System.Globalization.CultureInfo.CurrentUICulture, Company.LanguageSM.CustomCode.Validation.ValidationResources.FinalStateShouldNotHaveOutgoingTransitions, this.Name);
                context.LogError(errorMessage, "StateMachines – State - 03", this);
            }
        }

		#endregion

		#endregion
	}

	#endregion // State domain class
}
