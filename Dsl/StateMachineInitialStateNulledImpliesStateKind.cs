/*
 * Before a StateMachineHasOneInitialState link is deleted, its state is reset from Initial to
 * Normal, so no state keeps the Initial kind once the link is gone.
 */
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
    /// <summary>
    /// Rule: DeletingRule: InitialLink is nulled.
    /// </summary>
    [RuleOn(typeof(StateMachineHasOneInitialState))] // ElementDeleting.
	public sealed class StateMachineInitialStateNulledImpliesStateKind : DeletingRule
	{
		public StateMachineInitialStateNulledImpliesStateKind()
		{
		}
		
		public override void ElementDeleting(ElementDeletingEventArgs e)
		{
			StateMachineHasOneInitialState link = e.ModelElement as StateMachineHasOneInitialState; // earlier filter.
			// Kinds other than Initial are left as they are.
			if (link.State.Kind == StateKind.Initial)
			{
				link.State.Kind = StateKind.Normal;
			}
		}
	}
}
