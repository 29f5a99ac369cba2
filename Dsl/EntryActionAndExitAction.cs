namespace Company.LanguageSM
{
	#region EntryAction
	/// <summary>
	/// DomainClass Company.LanguageSM.EntryAction.
	/// EntryAction. Derives from Action.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("c692d93b-86e4-4b55-bb63-0122f48ccfc9")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.EntryAction.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.EntryAction.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	public class EntryAction : global::Company.LanguageSM.Action
	{
		#region Constructor, domain class Id
		/// <summary>
		/// EntryAction domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xc692d93bU, 0x86e4, 0x4b55, 0xbb, 0x63, 0x01, 0x22, 0xf4, 0x8c, 0xcf, 0xc9);
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set at construction time.</param>
		public EntryAction(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
				
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set at construction time.</param>
		public EntryAction(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}
		
		#endregion
		#region StateHasEntryAction opposite domain property accessor
		/// <summary>
		/// Opposite StateHasEntryAction domain property State.Entry Action (opposite of EntryAction.State).
		/// </summary>
		public virtual global::Company.LanguageSM.State State
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
#pragma warning disable 0612, 0618
				// Follows the StateHasEntryAction link from the EntryAction role to the State on
				// the other end; returns null when no link exists or the linked element is not a
				// State.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Company.LanguageSM.StateHasEntryAction.EntryActionDomainRoleId) as global::Company.LanguageSM.State;
#pragma warning restore 0612, 0618
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
#pragma warning disable 0612, 0618
				// Setting the State replaces the StateHasEntryAction link for this action, so an
				// EntryAction is linked to at most one State through this role; assigning null
				// removes the link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Company.LanguageSM.StateHasEntryAction.EntryActionDomainRoleId, value);
#pragma warning restore 0612, 0618
			}
		}
		#endregion
	}
	#endregion // EntryAction
	#region ExitAction
	/// <summary>
	/// DomainClass Company.LanguageSM.ExitAction.
	/// ExitAction. Derives from Action.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("be0418e4-c09b-4268-b08f-084d09938e36")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Company.LanguageSM.ExitAction.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Company.LanguageSM.ExitAction.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	public class ExitAction : global::Company.LanguageSM.Action
	{
		#region Constructor, domain class Id
		/// <summary>
		/// ExitAction domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xbe0418e4U, 0xc09b, 0x4268, 0xb0, 0x8f, 0x08, 0x4d, 0x09, 0x93, 0x8e, 0x36);
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set at construction time.</param>
		public ExitAction(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
				
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set at construction time.</param>
		public ExitAction(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}
		
		#endregion
		#region StateHasExitAction opposite domain property accessor
		/// <summary>
		/// Opposite StateHasExitAction domain property State.Exit Action (opposite of ExitAction.State).
		/// </summary>
		public virtual global::Company.LanguageSM.State State
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
#pragma warning disable 0612, 0618
				// Follows the StateHasExitAction link from the ExitAction role; null is returned
				// when the action is not linked to a State.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId) as global::Company.LanguageSM.State;
#pragma warning restore 0612, 0618
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
#pragma warning disable 0612, 0618
				// Assigning a State relinks this ExitAction through StateHasExitAction, replacing
				// any earlier owner; null detaches it.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId, value);
#pragma warning restore 0612, 0618
			}
		}
		#endregion
	}
	#endregion // ExitAction
}
