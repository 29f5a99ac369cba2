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
	/// DomainRelationship Transition.
	/// A relationship.
	/// </summary>
	[DslDesign::DisplayNameResource("Company.LanguageSM.Transition.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("Company.LanguageSM.Transition.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	[CLSCompliant(true)]
	[DomainRelationship]
	[DomainObjectId("d0a449cb-da69-47b5-9595-298034c12182")]
	public class Transition : ElementLink
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// Domain relationship Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xd0a449cb, 0xda69, 0x47b5, 0x95, 0x95, 0x29, 0x80, 0x34, 0xc1, 0x21, 0x82);
		
		/// <summary>
		/// Initializes a Transition instance.
		/// </summary>
		/// <param name="source">First element to relate, must not be null. State playing the role of Predecessor.</param>
		/// <param name="target">Second element to relate, must not be null. State playing the role of Successor.</param>
		public Transition(global::Company.LanguageSM.State source, global::Company.LanguageSM.State target) : 
				base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(Transition.PredecessorDomainRoleId, source), new RoleAssignment(Transition.SuccessorDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of Transition.
		/// Only to be called by factory methods and internal framework code.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of (Role, OppositeRolePlayer) pairs for each role this link is to play. May be empty or null.</param>
		public Transition(Store store, params RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(Transition.DomainClassId) : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of Transition.
		/// Only to be called by factory methods and internal framework code.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of (Role, OppositeRolePlayer) pairs.</param>
		/// <param name="propertyAssignments">List of (Property, NewValue) pairs.</param>
		public Transition(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartitionForClass(Transition.DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of Transition.
		/// Only to be called by factory methods and internal framework code.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of (Role, OppositeRolePlayer) pairs for each role this link is to play. May be empty or null.</param>
		public Transition(Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of Transition.
		/// Only to be called by factory methods and internal framework code.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of (Role, OppositeRolePlayer) pairs.</param>
		/// <param name="propertyAssignments">List of (Property, NewValue) pairs.</param>
		public Transition(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		
		#region Type-specific Getters
		
		#region PredecessorDomainRoleId
		
		/// <summary>
		/// Domain role Predecessor Id.
		/// </summary>
		public static readonly System.Guid PredecessorDomainRoleId = new System.Guid(0x0501d13e, 0x0c28, 0x431a, 0x95, 0x38, 0xe7, 0x30, 0xc5, 0x65, 0xe8, 0x33);
		
		/// <summary>
		/// Gets the Predecessor domain role player.
		/// </summary>
		[DomainObjectId("0501d13e-0c28-431a-9538-e730c565e833")]
		[DomainRole(DomainRoleOrder.Source, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, PropertyName="Successors", Multiplicity=Multiplicity.ZeroMany, PropertyDisplayNameKey="Company.LanguageSM.Transition/Predecessor.PropertyDisplayName")]
		[DisplayNameResource("Company.LanguageSM.Transition/Predecessor.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.Transition/Predecessor.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public virtual global::Company.LanguageSM.State Predecessor
		{
			[DebuggerStepThrough]
			get
			{
				// The Predecessor end is the source role, so a Transition always points from its
				// Predecessor to its Successor.
				return ((global::Company.LanguageSM.State)(DomainRoleInfo.GetRolePlayer(this, Transition.PredecessorDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning a new State moves this link to that State rather than creating another
				// link.
				DomainRoleInfo.SetRolePlayer(this, Transition.PredecessorDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the Predecessor collection.
		/// </summary>
		/// <param name="element">Element playing opposite role in the relationship, cannot be null.</param>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State> GetPredecessors(global::Company.LanguageSM.State element)
		{
			// The lookup uses the Successor role id: the given element is the Successor, and the
			// collection holds the States on the opposite end, which are its Predecessors.
			return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State>, global::Company.LanguageSM.State>(element, Transition.SuccessorDomainRoleId);
		}
		#endregion
		
		#region SuccessorDomainRoleId
		
		/// <summary>
		/// Domain role Successor Id.
		/// </summary>
		public static readonly System.Guid SuccessorDomainRoleId = new System.Guid(0x8a9214d9, 0x79b1, 0x459d, 0xa3, 0x3f, 0x35, 0x1b, 0xc1, 0xdb, 0x7f, 0xba);
		
		/// <summary>
		/// Gets the Successor domain role player.
		/// </summary>
		[DomainObjectId("8a9214d9-79b1-459d-a33f-351bc1db7fba")]
		[DomainRole(DomainRoleOrder.Target, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, PropertyName="Predecessors", Multiplicity=Multiplicity.ZeroMany, PropertyDisplayNameKey="Company.LanguageSM.Transition/Successor.PropertyDisplayName")]
		[DisplayNameResource("Company.LanguageSM.Transition/Successor.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Company.LanguageSM.Transition/Successor.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public virtual global::Company.LanguageSM.State Successor
		{
			[DebuggerStepThrough]
			get
			{
				// The Successor end is the target role; multiplicity on both ends is zero-to-many,
				// so a State may have any number of incoming and outgoing transitions.
				return ((global::Company.LanguageSM.State)(DomainRoleInfo.GetRolePlayer(this, Transition.SuccessorDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, Transition.SuccessorDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the Successor collection.
		/// </summary>
		/// <param name="element">Element playing opposite role in the relationship, cannot be null.</param>
		[DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State> GetSuccessors(global::Company.LanguageSM.State element)
		{
			// The lookup uses the Predecessor role id: the given element is the Predecessor, so
			// the collection holds the States it leads to.
			return ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Company.LanguageSM.State>, global::Company.LanguageSM.State>(element, Transition.PredecessorDomainRoleId);
		}
		#endregion
		
		#endregion
		
		#region Property Handling
		
		#region EventDomainPropertyId
		
		/// <summary>
		/// Domain property Event Id.
		/// </summary>
		public static readonly System.Guid EventDomainPropertyId = new System.Guid(0xbccfd791, 0x642d, 0x40b7, 0xad, 0x5d, 0xb5, 0xbc, 0xc3, 0xf4, 0xe5, 0x64);
		
		/// <summary>
		/// Starts as an empty string rather than null, so a new Transition reads an empty Event
		/// until one is set.
		/// </summary>
		private System.String eventPropertyStorage = string.Empty;
		
		/// <summary>
		/// Property Event.
		/// </summary>
		[DescriptionResource("Company.LanguageSM.Transition/Event.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DomainObjectId("bccfd791-642d-40b7-ad5d-b5bcc3f4e564")]
		[DisplayNameResource("Company.LanguageSM.Transition/Event.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[CategoryResource("Company.LanguageSM.Transition/Event.Category", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public System.String Event
		{
			[DebuggerStepThrough]
			get
			{
				// The getter reads the field directly; only the setter goes through the handler,
				// so reads raise no change events.
				return this.eventPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Setting through the handler, not the field, lets the store see the change and
				// raise ValueChanging and ValueChanged around it.
				EventPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// One shared handler instance serves every Transition; it holds no per-element state,
		/// which is why a single static instance is enough.
		/// </summary>
		internal sealed class EventPropertyHandler : DomainPropertyValueHandler<global::Company.LanguageSM.Transition, System.String>
		{
			private EventPropertyHandler()
			{
			}
			
			public static readonly global::Company.LanguageSM.Transition.EventPropertyHandler Instance = new global::Company.LanguageSM.Transition.EventPropertyHandler();
			
			public sealed override System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return global::Company.LanguageSM.Transition.EventDomainPropertyId;
				}
			}
			
			public sealed override global::System.String GetValue(global::Company.LanguageSM.Transition element)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.eventPropertyStorage;
			}
			
			public sealed override void SetValue(global::Company.LanguageSM.Transition element, global::System.String newValue)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::System.String oldValue = this.GetValue(element);
				// An assignment that leaves the value the same is a no-op: no events are raised
				// and nothing is recorded. This uses string value equality, so two equal strings
				// built separately also count as unchanged.
				if ((newValue != oldValue))
				{
					// ValueChanging runs before the field is written and ValueChanged after it;
					// swapping the order would let listeners see the wrong value at each stage.
					this.ValueChanging(element, oldValue, newValue);
					element.eventPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		
		#region ConditionDomainPropertyId
		
		/// <summary>
		/// Domain property Condition Id.
		/// </summary>
		public static readonly System.Guid ConditionDomainPropertyId = new System.Guid(0x5ed4d22a, 0x629f, 0x4318, 0x90, 0xd1, 0x68, 0x35, 0x33, 0x6b, 0xd5, 0x31);
		
		/// <summary>
		/// Starts as an empty string rather than null, so a new Transition has an empty guard
		/// Condition until one is set.
		/// </summary>
		private System.String conditionPropertyStorage = string.Empty;
		
		/// <summary>
		/// Property Condition.
		/// </summary>
		[DescriptionResource("Company.LanguageSM.Transition/Condition.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DomainObjectId("5ed4d22a-629f-4318-90d1-6835336bd531")]
		[DisplayNameResource("Company.LanguageSM.Transition/Condition.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[CategoryResource("Company.LanguageSM.Transition/Condition.Category", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public System.String Condition
		{
			[DebuggerStepThrough]
			get
			{
				return this.conditionPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Routed through the handler so the change is raised as a store event; writing the
				// field directly would bypass that.
				ConditionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		internal sealed class ConditionPropertyHandler : DomainPropertyValueHandler<global::Company.LanguageSM.Transition, System.String>
		{
			private ConditionPropertyHandler()
			{
			}
			
			public static readonly global::Company.LanguageSM.Transition.ConditionPropertyHandler Instance = new global::Company.LanguageSM.Transition.ConditionPropertyHandler();
			
			public sealed override System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return global::Company.LanguageSM.Transition.ConditionDomainPropertyId;
				}
			}
			
			public sealed override global::System.String GetValue(global::Company.LanguageSM.Transition element)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.conditionPropertyStorage;
			}
			
			public sealed override void SetValue(global::Company.LanguageSM.Transition element, global::System.String newValue)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::System.String oldValue = this.GetValue(element);
				// Assigning an equal string raises no events and makes no change.
				if ((newValue != oldValue))
				{
					// The changing notice comes before the write and the changed notice after it,
					// so listeners see the old value first and the new value afterwards.
					this.ValueChanging(element, oldValue, newValue);
					element.conditionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		
		#region ActionDomainPropertyId
		
		/// <summary>
		/// Domain property Action Id.
		/// </summary>
		public static readonly System.Guid ActionDomainPropertyId = new System.Guid(0x2933daa2, 0xcbbe, 0x4587, 0xa9, 0x7d, 0xed, 0xca, 0xf4, 0x75, 0xfc, 0x76);
		
		/// <summary>
		/// Starts as an empty string rather than null, so a new Transition has an empty Action.
		/// </summary>
		private System.String actionPropertyStorage = string.Empty;
		
		/// <summary>
		/// Property Action.
		/// </summary>
		[DescriptionResource("Company.LanguageSM.Transition/Action.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DomainObjectId("2933daa2-cbbe-4587-a97d-edcaf475fc76")]
		[DisplayNameResource("Company.LanguageSM.Transition/Action.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[CategoryResource("Company.LanguageSM.Transition/Action.Category", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public System.String Action
		{
			[DebuggerStepThrough]
			get
			{
				return this.actionPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Routed through the handler so the change is raised as a store event; writing the
				// field directly would bypass that.
				ActionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		internal sealed class ActionPropertyHandler : DomainPropertyValueHandler<global::Company.LanguageSM.Transition, System.String>
		{
			private ActionPropertyHandler()
			{
			}
			
			public static readonly global::Company.LanguageSM.Transition.ActionPropertyHandler Instance = new global::Company.LanguageSM.Transition.ActionPropertyHandler();
			
			public sealed override System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return global::Company.LanguageSM.Transition.ActionDomainPropertyId;
				}
			}
			
			public sealed override global::System.String GetValue(global::Company.LanguageSM.Transition element)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.actionPropertyStorage;
			}
			
			public sealed override void SetValue(global::Company.LanguageSM.Transition element, global::System.String newValue)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::System.String oldValue = this.GetValue(element);
				// Assigning an equal string raises no events and makes no change.
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.actionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		
		#region LabelDomainPropertyId
		
		/// <summary>
		/// Domain property Label Id.
		/// </summary>
		public static readonly System.Guid LabelDomainPropertyId = new System.Guid(0x4cb31e95, 0x2a36, 0x48a4, 0xa7, 0x7c, 0x90, 0x03, 0x53, 0xcc, 0x0d, 0x4a);
		
		/// <summary>
		/// Starts as an empty string rather than null, so a new Transition has an empty Label.
		/// </summary>
		private System.String labelPropertyStorage = string.Empty;
		
		/// <summary>
		/// Property Label.
		/// </summary>
		[DescriptionResource("Company.LanguageSM.Transition/Label.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[DomainObjectId("4cb31e95-2a36-48a4-a77c-900353cc0d4a")]
		[DisplayNameResource("Company.LanguageSM.Transition/Label.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[CategoryResource("Company.LanguageSM.Transition/Label.Category", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public System.String Label
		{
			[DebuggerStepThrough]
			get
			{
				return this.labelPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Routed through the handler so the change is raised as a store event; writing the
				// field directly would bypass that.
				LabelPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		internal sealed class LabelPropertyHandler : DomainPropertyValueHandler<global::Company.LanguageSM.Transition, System.String>
		{
			private LabelPropertyHandler()
			{
			}
			
			public static readonly global::Company.LanguageSM.Transition.LabelPropertyHandler Instance = new global::Company.LanguageSM.Transition.LabelPropertyHandler();
			
			public sealed override System.Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return global::Company.LanguageSM.Transition.LabelDomainPropertyId;
				}
			}
			
			public sealed override global::System.String GetValue(global::Company.LanguageSM.Transition element)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.labelPropertyStorage;
			}
			
			public sealed override void SetValue(global::Company.LanguageSM.Transition element, global::System.String newValue)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::System.String oldValue = this.GetValue(element);
				// Assigning an equal string raises no events and makes no change.
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.labelPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#endregion
		#region Standard Link relationship getters
		/// <summary>
		/// Gets a read-only collection of \Company.LanguageSM.Transition instances targeting the specified Company.LanguageSM.State instance in the Predecessor role.
		/// </summary>
		/// <param name="predecessorInstance">Company.LanguageSM.State instance that plays the role of the 'Predecessor' domain role.</param>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSM.Transition> GetLinksToSuccessors(global::Company.LanguageSM.State predecessorInstance)
		{
			// Returns the links in which the given State is the Predecessor, that is, its outgoing
			// transitions.
			return DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.Transition>(predecessorInstance, global::Company.LanguageSM.Transition.PredecessorDomainRoleId);
		}
		
		/// <summary>
		/// Gets a read-only collection of \Company.LanguageSM.Transition instances targeting the specified Company.LanguageSM.State instance in the Successor role.
		/// </summary>
		/// <param name="successorInstance">Company.LanguageSM.State instance that plays the role of the 'Successor' domain role.</param>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSM.Transition> GetLinksToPredecessors(global::Company.LanguageSM.State successorInstance)
		{
			// Returns the links in which the given State is the Successor, that is, its incoming
			// transitions.
			return DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.Transition>(successorInstance, global::Company.LanguageSM.Transition.SuccessorDomainRoleId);
		}
		
		/// <summary>
		/// Gets all links from the source role player to the target role player.
		/// Returns an empty list if there are none.
		/// </summary>
		/// <param name="source">source role player</param>
		/// <param name="target">target role player</param>
		[DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::Company.LanguageSM.Transition> GetLinks(global::Company.LanguageSM.State source, global::Company.LanguageSM.State target)
		{
			
			global::System.Collections.Generic.List<global::Company.LanguageSM.Transition> foundLinks = new global::System.Collections.Generic.List<global::Company.LanguageSM.Transition>();
			// Only the source's outgoing links are scanned, so the cost grows with the source's
			// out-degree, not with the number of transitions in the model.
			global::System.Collections.Generic.IList<global::Company.LanguageSM.Transition> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.Transition>(source, global::Company.LanguageSM.Transition.PredecessorDomainRoleId);;
			foreach (Transition link in links)
			{
				// Target is dereferenced here, so a null target throws once the source has at
				// least one outgoing link. Because multiplicity allows duplicates, two parallel
				// transitions from A to B both appear in the result.
				if (target.Equals(link.Successor))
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
		public static global::Company.LanguageSM.Transition GetLink(global::Company.LanguageSM.State source, global::Company.LanguageSM.State target)
		{
			
			global::System.Collections.Generic.IList<global::Company.LanguageSM.Transition> links = DomainRoleInfo.GetElementLinks<global::Company.LanguageSM.Transition>(source, global::Company.LanguageSM.Transition.PredecessorDomainRoleId);
			foreach (Transition link in links)
			{
				// Returns the first match in the order the store lists the source's outgoing
				// links; other parallel transitions to the same target are ignored.
				if (target.Equals(link.Successor))
				{
					return link;
				}
			}
			// Null means no transition runs from the source to the target.
			return null;
		}
		#endregion
	}
}
