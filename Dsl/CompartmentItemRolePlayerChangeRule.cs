using System;
using System.Collections;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;
namespace Company.LanguageSM
{
	/// <summary>
	/// RolePlayerChanged on StateHasEntryAction and StateHasExitAction
	/// Repaints the according compartments of the affected state shapes
	/// </summary>
	[RuleOn(typeof(StateHasEntryAction), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(StateHasExitAction), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemRolePlayerChangeRule : RolePlayerChangeRule
	{
		/// <summary>
		/// Called by the rules engine to invoke the action of the change rule on StateHasEntryAction.
		/// </summary>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			  // Passing false makes this a live role-player change, as opposed to the repaint-only
			  // path used at initial load.
			  RolePlayerChanged(e, false);
		}

		/// <summary>
		/// Called by the rules engine to invoke the action of the change rule on StateHasEntryAction,
		/// using repaintOnly flag to control whether the actual link has to be moved.
		/// This allows the rule to be invoked on init load.
		/// </summary>
		internal static void RolePlayerChanged(RolePlayerChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) throw new ArgumentNullException("e");

			if (typeof(StateHasEntryAction).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// The action is the link's target role. When the source role (the state) changes,
				// the affected state is found from the link itself. When the target role changes,
				// the state is found from the new action.
				if (e.DomainRole.IsSource)
				{
					// note: on Target change (instead of source change), new StateHasEntryAction has been created for old state
					IEnumerable affectedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActionsFromLastLink((StateHasEntryAction)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "EntryActions", repaintOnly);
				}
				else
				{
					// The new role player is cast to EntryAction because only the target side of
					// StateHasEntryAction reaches this branch.
					IEnumerable affectedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActions((EntryAction)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "EntryActions", repaintOnly);
				}
			}
			// This check is independent of the entry branch and handles exit-action links the same
			// way, against the ExitActions compartment.
			if (typeof(StateHasExitAction).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					// note: on Target change (instead of source change), new StateHasExitAction has been created for old state
					IEnumerable affectedElements = CompartmentItemAddRule.GetStateForStateShapeExitActionsFromLastLink((StateHasExitAction)e.ElementLink);
					CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "ExitActions", repaintOnly);
				}
				else
				{
					IEnumerable affectedElements = CompartmentItemAddRule.GetStateForStateShapeExitActions((ExitAction)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "ExitActions", repaintOnly);
				}
			}
		}
	}
}
