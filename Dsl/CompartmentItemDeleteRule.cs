using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// DeleteRule on StateHasEntryAction for StateShape
	/// </summary>
	[RuleOn(typeof(StateHasEntryAction), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // CompartmentItemDeleteRule
	[RuleOn(typeof(StateHasExitAction), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // CompartmentItemDeleteRule
	internal sealed class CompartmentItemDeleteRule : DeleteRule
	{
		#region IElementDeleted Implementation
		/// <summary>
		/// Called when an element is being deleted.
		/// </summary>
		/// <param name="e">ElementDeleted event arguments.</param>
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			// The rule path recalculates; the store event path below passes true to repaint only.
			ElementDeleted(e, false);
		}
		
		/// <summary>
		/// Called when an element is being deleted.
		/// </summary>
		/// <param name="e">ElementDeleted event arguments.</param>
		/// <param name="repaintOnly">Only repaint and don't recalculate on this update</param>
		internal static void ElementDeleted(ElementDeletedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			// The deleted link still reports its State role player, so the owning state can be
			// found for the refresh.
			ICollection affectedElements;

			if (e.ModelElement is StateHasEntryAction)
			{
				// Reuses the add rule's lookup and update helpers, so add and delete refresh the
				// same compartment the same way.
				affectedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActionsFromLastLink((StateHasEntryAction)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "EntryActions", repaintOnly);
			}
			if (e.ModelElement is StateHasExitAction)
			{
				affectedElements = CompartmentItemAddRule.GetStateForStateShapeExitActionsFromLastLink((StateHasExitAction)e.ModelElement);
				CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "ExitActions", repaintOnly);
			}
		}
		#endregion
	}
}
