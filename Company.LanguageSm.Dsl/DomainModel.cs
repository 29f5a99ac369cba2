using System;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace Company.LanguageSm
{
	#region State
	/// <summary>
	/// ClassDescription for State
	/// </summary>
	[CLSCompliant(true)]
	[DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[DisplayNameResource("Company.LanguageSm.State.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Company.LanguageSm.State.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DomainObjectId("c32d31bf-faad-4474-bb4a-265527f0d964")]
	public class State : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain class Id
		/// <summary>
		/// State domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xc32d31bf, 0xfaad, 0x4474, 0xbb, 0x4a, 0x26, 0x55, 0x27, 0xf0, 0xd9, 0x64);
		/// <summary>
		/// Standard domain class constructor
		/// </summary>
		/// <param name="store">Context <see cref="Store"/> for this element.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once store and id are set, but before any other initialization has occurred.</param>
		public State(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartition, propertyAssignments)
		{
		}
		/// <summary>
		/// Standard domain class constructor
		/// </summary>
		/// <param name="partition">Context <see cref="Partition"/> for this element.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once store and id are set, but before any other initialization has occurred.</param>
		public State(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain properties
		/// <summary>
		/// Name domain property id.
		/// </summary>
		public static readonly Guid NameDomainPropertyId = new Guid(0x497b1d83, 0x7ca6, 0x484c, 0x9c, 0x81, 0x9b, 0xdc, 0xd7, 0x0c, 0x20, 0x77);
		/// <summary>
		/// Storage for Name.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		/// <summary>
		/// DomainProperty Name value handler.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<State, string>
		{
			/// <summary>
			/// The constructor is private, so Instance is the only handler object. All Name writes
			/// go through that one instance.
			/// </summary>
			private NamePropertyHandler()
			{
			}
			/// <summary>
			/// Id of the domain property handled here.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return NameDomainPropertyId; }
			}
			/// <summary>
			/// Returns the property value.
			/// </summary>
			public sealed override string GetValue(State element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.namePropertyStorage;
			}
			/// <summary>
			/// Sets the property value and raises the change notifications.
			/// </summary>
			public sealed override void SetValue(State element, string newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				string oldValue = GetValue(element);
				// Returning early when the value is unchanged means no change events are raised
				// for a no-op assignment. String != compares by value, so setting an equal but
				// separate string instance is also a no-op.
				if (newValue != oldValue)
				{
					// The order matters: ValueChanging runs while the field still holds the old
					// value, and ValueChanged runs after the new value is stored. Moving the
					// assignment would make listeners see the wrong state.
					ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// The singleton handler instance.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
		}
		/// <summary>
		/// DomainProperty Name
		/// Description for Company.LanguageSm.State/Name.Description
		/// </summary>
		[DescriptionResource("Company.LanguageSm.State/Name.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Company.LanguageSm.State/Name.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[DomainObjectId("497b1d83-7ca6-484c-9c81-9bdcd70c2077")]
		[DefaultValue("")]
		[ElementName]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The getter reads the field directly, which gives the same result as
				// NamePropertyHandler.GetValue without its null check.
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter goes through the handler so the change checks and notifications
				// apply. Writing namePropertyStorage directly would skip them.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Kind domain property id.
		/// </summary>
		public static readonly Guid KindDomainPropertyId = new Guid(0xb943860a, 0xacb4, 0x4c68, 0x8e, 0x52, 0xe2, 0xa1, 0x19, 0xae, 0xf6, 0x61);
		/// <summary>
		/// Storage for Kind.
		/// </summary>
		private StateKind kindPropertyStorage;
		/// <summary>
		/// DomainProperty Kind value handler.
		/// </summary>
		internal sealed class KindPropertyHandler : DomainPropertyValueHandler<State, StateKind>
		{
			private KindPropertyHandler()
			{
			}
			/// <summary>
			/// Id of the domain property handled here.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return KindDomainPropertyId; }
			}
			/// <summary>
			/// Returns the property value.
			/// </summary>
			public sealed override StateKind GetValue(State element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.kindPropertyStorage;
			}
			/// <summary>
			/// Sets the property value and raises the change notifications.
			/// </summary>
			public sealed override void SetValue(State element, StateKind newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				StateKind oldValue = GetValue(element);
				// Kind values are compared with !=, so assigning the current value raises no
				// change events.
				if (newValue != oldValue)
				{
					// Listeners see the old Kind in ValueChanging and the new one in ValueChanged.
					// The field write must stay between the two calls.
					ValueChanging(element, oldValue, newValue);
					element.kindPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// The singleton handler instance.
			/// </summary>
			public static readonly KindPropertyHandler Instance = new KindPropertyHandler();
		}
		/// <summary>
		/// DomainProperty Kind
		/// Description for Company.LanguageSm.State/Kind.Description
		/// </summary>
		[DescriptionResource("Company.LanguageSm.State/Kind.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Company.LanguageSm.State/Kind.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[DomainObjectId("b943860a-acb4-4c68-8e52-e2a119aef661")]
		public StateKind Kind
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.kindPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routing through the handler keeps the unchanged-value check and the change
				// notifications. A direct write to kindPropertyStorage would skip both.
				KindPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Association StateMachineHasStates - one-to-many link to StateMachine
		/// <summary>
		/// DomainRole StateMachineHasStates-State
		/// </summary>
		public virtual StateMachine StateMachine
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This yields null when no StateMachineHasStates link exists for this state's
				// role, or when the linked element is not a StateMachine.
				return DomainRoleInfo.GetLinkedElement(this, StateMachineHasStates.StateDomainRoleId) as StateMachine;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The link is set through the State role of StateMachineHasStates, so assigning
				// here changes the same link that StateMachine's side of the association sees.
				DomainRoleInfo.SetLinkedElement(this, StateMachineHasStates.StateDomainRoleId, value);
			}
		}
		#endregion
		#region Association Transition between State and State
		/// <summary>
		/// DomainRole Transition-Successors
		/// </summary>
		public virtual LinkedElementCollection<State> Successors
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Successors is built from the Predecessor role id: the collection holds the
				// states at the other end of Transition links where this state plays Predecessor.
				// Swapping the role id with Predecessors would reverse every transition's
				// direction.
				return new LinkedElementCollection<State>(this, Transition.PredecessorDomainRoleId);
			}
		}
		/// <summary>
		/// DomainRole Transition-Predecessors
		/// </summary>
		public virtual LinkedElementCollection<State> Predecessors
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is the mirror of Successors. These are the states at the other end of links
				// where this state plays Successor, meaning the states that transition into this
				// one.
				return new LinkedElementCollection<State>(this, Transition.SuccessorDomainRoleId);
			}
		}
		#endregion
		#region Association StateHasEntryActions - EntryAction
		/// <summary>
		/// DomainRole StateHasEntryActions-EntryAction
		/// </summary>
		public virtual LinkedElementCollection<EntryAction> EntryActions
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A new collection wrapper is created on each access. It reflects the current
				// StateHasEntryActions links rather than a stored list.
				return new LinkedElementCollection<EntryAction>(this, StateHasEntryActions.StateDomainRoleId);
			}
		}
		#endregion
		#region Association StateHasExitActions between ExitAction and State
		/// <summary>
		/// DomainRole StateHasExitActions-ExitAction
		/// </summary>
		public virtual LinkedElementCollection<ExitAction> ExitActions
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A new collection wrapper is created on each access. It reflects the current
				// StateHasExitActions links rather than a stored list.
				return new LinkedElementCollection<ExitAction>(this, StateHasExitActions.StateDomainRoleId);
			}
		}
		#endregion
		#region Merge methods
		/// <summary>
		/// Decides whether an element can serve as the target in a merge operation.
		/// </summary>
		/// <param name="rootElement">The root of the elements to be merged or null if the element belongs to the target store.</param>
		/// <param name="elementGroupPrototype">Prototype for elements being merged, if <paramref name="rootElement"/> is not null; otherwise, null.</param>
		/// <returns>True if this element can serve as the merge target; otherwise, false.</returns>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			// The prototype is required even when rootElement is null. Both cases throw here
			// before any type check.
			if (elementGroupPrototype == null)
				throw new ArgumentNullException("elementGroupPrototype");
			// With a null root, no action-type check applies and the decision is left entirely to
			// the base class.
			if (rootElement != null)
			{
				DomainClassInfo rootClass = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// A root whose class derives from ExitAction, or from EntryAction below, is always
				// accepted. Any other root class, including plain Action, falls through to the
				// base decision.
				if (rootClass.IsDerivedFrom(ExitAction.DomainClassId))
				{
					return true;
				}
				if (rootClass.IsDerivedFrom(EntryAction.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		/// <summary>
		/// Establishes links between merge target and merge-relate-elements.
		/// </summary>
		/// <param name="sourceElement">Element (from a different partition or store) that <paramref name="elementGroup"/> 
		/// is merging with this one.</param>
		/// <param name="elementGroup">The group of elements being merged.</param>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			// A null source throws before any type test, so the base class is never asked to
			// handle null.
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			// ExitAction and EntryAction both derive from Action but not from each other, so at
			// most one of these casts succeeds. Their order therefore does not change the result.
			ExitAction exitAction = sourceElement as ExitAction;
			if (exitAction != null)
			{
				// Adding to ExitActions creates a StateHasExitActions link with this state as
				// owner. The return keeps the base merge from also relating the same element.
				ExitActions.Add(exitAction);
				return;
			}
			EntryAction entryAction = sourceElement as EntryAction;
			if (entryAction != null)
			{
				// Adding to EntryActions creates a StateHasEntryActions link with this state as
				// owner. The return keeps the base merge from also relating the element.
				EntryActions.Add(entryAction);
				return;
			}
			// Only sources that are neither ExitAction nor EntryAction reach the base
			// implementation.
			base.MergeRelate(sourceElement, elementGroup);
		}
		/// <summary>
		/// Removes links between disconnected element and its counterpart in the target store.
		/// </summary>
		/// <param name="sourceElement">Disconnected element.</param>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			ExitAction exitAction = sourceElement as ExitAction;
			if (exitAction != null)
			{
				// Every StateHasExitActions link between this state and the action is deleted, so
				// duplicate links are removed too. If no link exists, the loop does nothing and
				// the method still returns without calling the base.
				foreach (StateHasExitActions link in StateHasExitActions.GetLinks(this, exitAction))
				{
					// The two role ids passed here are the ones the delete is applied along: this
					// state's role and the exit action's role of the same link.
					link.Delete(StateHasExitActions.StateDomainRoleId, StateHasExitActions.ExitActionDomainRoleId);
				}
				return;
			}
			EntryAction entryAction = sourceElement as EntryAction;
			if (entryAction != null)
			{
				// Every StateHasEntryActions link between this state and the action is deleted,
				// duplicates included. With no links, nothing happens and the base is not called.
				foreach (StateHasEntryActions link in StateHasEntryActions.GetLinks(this, entryAction))
				{
					link.Delete(StateHasEntryActions.StateDomainRoleId, StateHasEntryActions.EntryActionDomainRoleId);
				}
				return;
			}
			// Only sources that are not an ExitAction or EntryAction are passed to the base
			// disconnect.
			base.MergeDisconnect(sourceElement);
		}
		#endregion
	}
	#endregion
	#region Action
	/// <summary>
	/// ClassDescription for Action
	/// </summary>
	[CLSCompliant(true)]
	[DebuggerDisplay("{GetType().Name,nq} (Label = {labelPropertyStorage})")]
	[DisplayNameResource("Company.LanguageSm.Action.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Company.LanguageSm.Action.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DomainObjectId("e5e6fd37-9249-4c5e-ab32-ddfa5e2141e7")]
	public class Action : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain class Id
		/// <summary>
		/// Action domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xe5e6fd37, 0x9249, 0x4c5e, 0xab, 0x32, 0xdd, 0xfa, 0x5e, 0x21, 0x41, 0xe7);
		/// <summary>
		/// Standard domain class constructor
		/// </summary>
		/// <param name="store">Context <see cref="Store"/> for this element.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once store and id are set, but before any other initialization has occurred.</param>
		public Action(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartition, propertyAssignments)
		{
		}
		/// <summary>
		/// Standard domain class constructor
		/// </summary>
		/// <param name="partition">Context <see cref="Partition"/> for this element.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once store and id are set, but before any other initialization has occurred.</param>
		public Action(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Domain properties
		/// <summary>
		/// Label domain property id.
		/// </summary>
		public static readonly Guid LabelDomainPropertyId = new Guid(0x461c8f75, 0x39e1, 0x4919, 0x95, 0x42, 0x7d, 0xdd, 0x12, 0x4a, 0xde, 0x50);
		/// <summary>
		/// Storage for Label.
		/// </summary>
		private string labelPropertyStorage = string.Empty;
		/// <summary>
		/// DomainProperty Label value handler.
		/// </summary>
		internal sealed class LabelPropertyHandler : DomainPropertyValueHandler<Action, string>
		{
			private LabelPropertyHandler()
			{
			}
			/// <summary>
			/// Id of the domain property handled here.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return LabelDomainPropertyId; }
			}
			/// <summary>
			/// Returns the property value.
			/// </summary>
			public sealed override string GetValue(Action element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.labelPropertyStorage;
			}
			/// <summary>
			/// Sets the property value and raises the change notifications.
			/// </summary>
			public sealed override void SetValue(Action element, string newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				string oldValue = GetValue(element);
				// An equal label raises no change events, because string != compares content.
				if (newValue != oldValue)
				{
					// The label field must be written between ValueChanging and ValueChanged so
					// that each side sees the old and new values in order.
					ValueChanging(element, oldValue, newValue);
					element.labelPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// The singleton handler instance.
			/// </summary>
			public static readonly LabelPropertyHandler Instance = new LabelPropertyHandler();
		}
		/// <summary>
		/// DomainProperty Label
		/// Description for Company.LanguageSm.Action/Label.Description
		/// </summary>
		[DescriptionResource("Company.LanguageSm.Action/Label.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Company.LanguageSm.Action/Label.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[DomainObjectId("461c8f75-39e1-4919-9542-7ddd124ade50")]
		[ElementName]
		public string Label
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.labelPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writing labelPropertyStorage directly would bypass the handler's change check
				// and its notifications.
				LabelPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Code domain property id.
		/// </summary>
		public static readonly Guid CodeDomainPropertyId = new Guid(0x4b245ba8, 0x51c1, 0x4574, 0xa2, 0x81, 0xcf, 0x4b, 0x30, 0xb2, 0x7d, 0xe7);
		/// <summary>
		/// Storage for Code.
		/// </summary>
		private string codePropertyStorage = string.Empty;
		/// <summary>
		/// DomainProperty Code value handler.
		/// </summary>
		internal sealed class CodePropertyHandler : DomainPropertyValueHandler<Action, string>
		{
			private CodePropertyHandler()
			{
			}
			/// <summary>
			/// Id of the domain property handled here.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return CodeDomainPropertyId; }
			}
			/// <summary>
			/// Returns the property value.
			/// </summary>
			public sealed override string GetValue(Action element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.codePropertyStorage;
			}
			/// <summary>
			/// Sets the property value and raises the change notifications.
			/// </summary>
			public sealed override void SetValue(Action element, string newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				string oldValue = GetValue(element);
				// An equal code string raises no change events.
				if (newValue != oldValue)
				{
					// The code field is written only between the changing and changed
					// notifications. Keep this order if the method is edited.
					ValueChanging(element, oldValue, newValue);
					element.codePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// The singleton handler instance.
			/// </summary>
			public static readonly CodePropertyHandler Instance = new CodePropertyHandler();
		}
		/// <summary>
		/// DomainProperty Code
		/// Description for Company.LanguageSm.Action/Code.Description
		/// </summary>
		[DescriptionResource("Company.LanguageSm.Action/Code.Description", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Company.LanguageSm.Action/Code.DisplayName", typeof(LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
		[DomainObjectId("4b245ba8-51c1-4574-a281-cf4b30b27de7")]
		public string Code
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.codePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// All writes to Code go through the singleton handler so that its change check and
				// notifications apply.
				CodePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
	}
	#endregion
	#region EntryAction
	/// <summary>
	/// ClassDescription for EntryAction
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("Company.LanguageSm.EntryAction.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Company.LanguageSm.EntryAction.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DomainObjectId("a21a4431-be3a-4336-b835-05844b82ddd1")]
	public class EntryAction : global::Company.LanguageSm.Action
	{
		#region Constructor, domain class Id
		/// <summary>
		/// EntryAction domain class id.
		/// </summary>
		public new static readonly Guid DomainClassId = new Guid(0xa21a4431, 0xbe3a, 0x4336, 0xb8, 0x35, 0x5, 0x84, 0x4b, 0x82, 0xdd, 0xd1);
		/// <summary>
		/// Standard domain class constructor
		/// </summary>
		/// <param name="store">Context <see cref="Store"/> for this element.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once store and id are set, but before any other initialization has occurred.</param>
		public EntryAction(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartition, propertyAssignments)
		{
		}
		/// <summary>
		/// Standard domain class constructor
		/// </summary>
		/// <param name="partition">Context <see cref="Partition"/> for this element.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once store and id are set, but before any other initialization has occurred.</param>
		public EntryAction(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Association StateHasEntryActions - one-to-many link to State
		/// <summary>
		/// DomainRole StateHasEntryActions-State
		/// </summary>
		public virtual State State
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The lookup uses the EntryAction role of StateHasEntryActions. It yields null
				// when the action has no owning state, or when the linked element is not a State.
				return DomainRoleInfo.GetLinkedElement(this, StateHasEntryActions.EntryActionDomainRoleId) as State;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This uses the same role id as the getter, so the link that is set here is the
				// one the getter reads back, and it appears in that state's EntryActions.
				DomainRoleInfo.SetLinkedElement(this, StateHasEntryActions.EntryActionDomainRoleId, value);
			}
		}
		#endregion
	}
	#endregion
	#region ExitAction
	/// <summary>
	/// ClassDescription for ExitAction
	/// </summary>
	[CLSCompliant(true)]
	[DescriptionResource("Company.LanguageSm.ExitAction.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Company.LanguageSm.ExitAction.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DomainObjectId("13b655d7-d45a-4e33-8782-a31578724402")]
	public class ExitAction : global::Company.LanguageSm.Action
	{
		#region Constructor, domain class Id
		/// <summary>
		/// ExitAction domain class id.
		/// </summary>
		public new static readonly Guid DomainClassId = new Guid(0x13b655d7, 0xd45a, 0x4e33, 0x87, 0x82, 0xa3, 0x15, 0x78, 0x72, 0x44, 0x2);
		/// <summary>
		/// Standard domain class constructor
		/// </summary>
		/// <param name="store">Context <see cref="Store"/> for this element.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once store and id are set, but before any other initialization has occurred.</param>
		public ExitAction(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartition, propertyAssignments)
		{
		}
		/// <summary>
		/// Standard domain class constructor
		/// </summary>
		/// <param name="partition">Context <see cref="Partition"/> for this element.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once store and id are set, but before any other initialization has occurred.</param>
		public ExitAction(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Association StateHasExitActions - one-to-many link to State
		/// <summary>
		/// DomainRole StateHasExitActions-State
		/// </summary>
		public virtual State State
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The lookup uses the ExitAction role of StateHasExitActions. It yields null when
				// no state is linked.
				return DomainRoleInfo.GetLinkedElement(this, StateHasExitActions.ExitActionDomainRoleId) as State;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// This uses the same role id as the getter, so the link that is set here is the
				// one read back and listed in that state's ExitActions.
				DomainRoleInfo.SetLinkedElement(this, StateHasExitActions.ExitActionDomainRoleId, value);
			}
		}
		#endregion
	}
	#endregion
}
