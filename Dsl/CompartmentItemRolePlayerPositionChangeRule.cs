using System;
using System.Collections;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;
namespace Company.LanguageSM
{
	/// <summary>
	/// RolePlayerPositionChanged on StateHasEntryAction
	/// This position change rule extends the add rule to keep track
	/// of the positions of entry actions within their state
	/// </summary>
	[RuleOn(typeof(StateHasEntryAction), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(StateHasExitAction), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
	{
		/// <summary>
		/// Called by the rules engine to invoke the action of the change rule on EntryAction.
		/// </summary>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			 // false marks a real reorder, not the repaint-only call used on initial load.
			 RolePlayerPositionChanged(e, false);
		}

		/// <summary>
		/// Called by the rules engine to invoke the action of the change rule on StateHasEntryAction,
		/// using repaintOnly flag to control whether the actual link has to be moved.
		/// This allows the rule to be invoked on init load.
		/// </summary>
		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
		{
			if (e == null) throw new ArgumentNullException("e");

			if (typeof(StateHasEntryAction).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// The state gets repainted only when the counterpart is the action (the target
				// side). When the counterpart is the state, the shown code does nothing.
				if (!e.CounterpartDomainRole.IsSource)
				{
					IEnumerable affectedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActions((EntryAction)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "EntryActions", repaintOnly);
				}
			}
			// Handles exit actions in the same way, against the ExitActions compartment.
			if (typeof(StateHasExitAction).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					IEnumerable affectedElements = CompartmentItemAddRule.GetStateForStateShapeExitActions((ExitAction)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "ExitActions", repaintOnly);
				}
			}
		}
	}
}
