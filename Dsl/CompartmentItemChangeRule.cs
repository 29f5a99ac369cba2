using System;
using System.Collections;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;
namespace Company.LanguageSM
{
	/// <summary>
	/// ElementPropertyChanged on EntryAction.Label and ExitAction.Label
	/// Changing an entry action label should repaint the according compartments of its state shape if it has one
	///
	/// </summary>
	[RuleOn(typeof(EntryAction), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[RuleOn(typeof(ExitAction), FireTime=TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemChangeRule : ChangeRule
	{
		/// <summary>
		/// Called by the rules engine to invoke the action of the change rule on StateHasEntryAction.
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			// Passing false means this is a real model change rather than an initial-load repaint,
			// so the compartments are updated as for a live edit.
			ElementPropertyChanged(e, false);
		}

		/// <summary>
		/// Called by the rules engine to invoke the action of the change rule on StateHasEntryAction,
		/// using repaintOnly flag to control whether the actual property has to be set.
		/// This allows the rule to be invoked on init load.
		/// </summary>
		internal static void ElementPropertyChanged(ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			// The rules engine supplies the arguments, and the static overload can also be called
			// directly, which is why the null check sits here.
			if (e == null) throw new ArgumentNullException("e");

		// Both action types go through the same rule, so each branch checks the element type and
		// the Label property id. A change to any other property of an action causes no repaint.
		if (e.ModelElement is EntryAction && e.DomainProperty.Id == EntryAction.LabelDomainPropertyId)
		{
			// Repaints the entry-action compartment of the shape for the owning state. If the
			// action has no state shape, the enumeration yields nothing to update.
			IEnumerable affectedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActions((EntryAction)e.ModelElement);
			CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "EntryActions", repaintOnly);
		}
		// This is a separate if, not an else. The two type checks cannot both be true for one
		// element.
		if (e.ModelElement is ExitAction && e.DomainProperty.Id == ExitAction.LabelDomainPropertyId)
		{
			IEnumerable affectedElements = CompartmentItemAddRule.GetStateForStateShapeExitActions((ExitAction)e.ModelElement);
			CompartmentItemAddRule.UpdateCompartments(affectedElements, typeof(StateShape), "ExitActions", repaintOnly);
		}
		}
	}
}
