namespace Company.LanguageSM
{
	#region Action
	/// <summary>
	/// DomainClass Company.LanguageSM.Action.
	/// An Action is an operation executed by the
	/// state machine either when entering or exiting a state.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f91b4e53-8de7-4bce-8d50-151cf237513d")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Label = {labelPropertyStorage})")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.Action.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.Action.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	public class Action : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain class Id
		/// <summary>
		/// Action domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xf91b4e53U, 0x8de7, 0x4bce, 0x8d, 0x50, 0x15, 0x1c, 0xf2, 0x37, 0x51, 0x3d);
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set at construction time.</param>
		public Action(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
				
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set at construction time.</param>
		public Action(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}
		
		#endregion
		#region Label domain property handler
		
		/// <summary>
		/// Label domain property's value property handler.
		/// </summary>
		internal sealed class LabelPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSM.Action, string>
		{
			#region Constructor, Instance
			/// <summary>
			/// Singleton instance.
			/// </summary>
			public static readonly global::Company.LanguageSM.Action.LabelPropertyHandler Instance = new global::Company.LanguageSM.Action.LabelPropertyHandler();
			
			/// <summary>
			/// Constructor.
			/// </summary>
			private LabelPropertyHandler()
				: base()
			{
			}
			#endregion
			#region DomainProperty Id
			/// <summary>
			/// Label domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// The id returned here ties this handler to the Label property, so the store
					// routes Label change events and rules through it; it must match
					// LabelDomainPropertyId and the DomainObjectId on the property.
					return LabelDomainPropertyId;
				}
			}
			#endregion
			#region GetValue method
			/// <summary>
			/// Gets the Label value.
			/// Warning: calling this method may cause the value to be converted and stored.
			/// Warning: calling this method may cause constraint validation to run.
			/// </summary>
			/// <param name="element">element for which to fetch the domain property value.</param>
			/// <returns>domain property value.</returns>
			public sealed override string GetValue(global::Company.LanguageSM.Action element)
			{
				// A null element is rejected before any storage is read, so callers get an
				// argument error rather than a null dereference.
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Reads the backing field directly, so no change events fire and the value is
				// whatever was last stored, empty string by default.
				return element.labelPropertyStorage;
			}
			#endregion
			#region SetValue method

			/// <summary>
			/// Sets the Label value.
			/// </summary>
			/// <param name="element">element for which to set the domain property value.</param>
			/// <param name="newValue">The new value.</param>		
			public sealed override void SetValue(global::Company.LanguageSM.Action element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// The old value is read through GetValue so the comparison uses the same storage
				// the property getter returns.
				string oldValue = GetValue(element);
				// String equality here is by value, so assigning an equal string does nothing: no
				// events fire and no undo entry is recorded.
				if (newValue != oldValue)
				{
					// ValueChanging runs before the field is written so listeners see the old
					// value still in place; the write must stay between the two notifications.
					ValueChanging(element, oldValue, newValue);
					element.labelPropertyStorage = newValue;
					// ValueChanged runs after the write so listeners and the store's undo record
					// observe the new value together with the old one.
					ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
		}

		#endregion
		#region Label domain property

		/// <summary>
		/// Label domain property Id.
		/// </summary>
		public static readonly global::System.Guid LabelDomainPropertyId = new global::System.Guid(0xbd89100fU, 0x27df, 0x43a6, 0xbf, 0x57, 0x43, 0x7e, 0xa6, 0x4e, 0x55, 0x2c);
		/// <summary>
		/// Label name property.
		/// DomainPropertyMetadata
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("bd89100f-27df-43a6-bf57-437ea64e552c")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.Action/Label.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.Action/Label.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.ElementName]
		public string Label
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The getter bypasses the handler and reads the field, while the setter goes
				// through the handler so that every change is notified.
				return this.labelPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting through the handler rather than the field is what raises change
				// notifications; writing labelPropertyStorage directly would skip them.
				global::Company.LanguageSM.Action.LabelPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Starts as the empty string, not null, so a new Action has a non-null Label until one is
		/// assigned.
		/// </summary>
		private string labelPropertyStorage = string.Empty;
		#endregion
		#region Code domain property

		/// <summary>
		/// Code domain property Id.
		/// </summary>
		public static readonly global::System.Guid CodeDomainPropertyId = new global::System.Guid(0x0557705bU, 0x973d, 0x4bbf, 0xa1, 0x78, 0x34, 0x05, 0x91, 0x83, 0x9f, 0xf7);
		/// <summary>
		/// Code name property.
		/// DomainPropertyMetadata
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("0557705b-973d-4bbf-a178-340591839ff7")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.Action/Code.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.Action/Code.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
		public string Code
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Like Label, reading Code does not go through the handler and raises no events.
				return this.codePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// All writes go through the shared handler so that Code changes are notified like
				// any other domain property.
				global::Company.LanguageSM.Action.CodePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Starts as the empty string, so a new Action has non-null Code text.
		/// </summary>
		private string codePropertyStorage = string.Empty;
		/// <summary>
		/// Code domain property's value property handler.
		/// </summary>
		internal sealed class CodePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Company.LanguageSM.Action, string>
		{
			#region Constructor, Instance
			/// <summary>
			/// Singleton instance.
			/// </summary>
			public static readonly global::Company.LanguageSM.Action.CodePropertyHandler Instance = new global::Company.LanguageSM.Action.CodePropertyHandler();
			
			/// <summary>
			/// Constructor.
			/// </summary>
			private CodePropertyHandler()
				: base()
			{
			}
			#endregion
			#region DomainProperty Id
			/// <summary>
			/// Code domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Must match CodeDomainPropertyId and the DomainObjectId on Code, or changes
					// would be reported against the wrong property.
					return CodeDomainPropertyId;
				}
			}
			#endregion
			#region GetValue method
			/// <summary>
			/// Gets the Code value.
			/// Warning: calling this method may cause the value to be converted and stored.
			/// Warning: calling this method may cause constraint validation to run.
			/// </summary>
			/// <param name="element">element for which to fetch the domain property value.</param>
			/// <returns>domain property value.</returns>
			public sealed override string GetValue(global::Company.LanguageSM.Action element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.codePropertyStorage;
			}
			#endregion
			#region SetValue method

			/// <summary>
			/// Sets the Code value.
			/// </summary>
			/// <param name="element">element for which to set the domain property value.</param>
			/// <param name="newValue">The new value.</param>		
			public sealed override void SetValue(global::Company.LanguageSM.Action element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// An unchanged value is a no-op, so reassigning the same code text fires no
				// events.
				if (newValue != oldValue)
				{
					// The notify, write, notify order matches the Label handler and must be kept
					// so listeners see the value before and after the change.
					ValueChanging(element, oldValue, newValue);
					element.codePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
		}

		#endregion
	}
	#endregion // Action
}
