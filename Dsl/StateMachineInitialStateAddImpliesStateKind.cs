using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
    /// <summary>
    /// Rule: Adding the initial state link marks the state as Initial.
    /// </summary>
    [RuleOn(typeof(StateMachineHasOneInitialState))] // ElementAdded.
	public sealed class StateMachineInitialStateAddImpliesStateKind : AddRule
	{
		public StateMachineInitialStateAddImpliesStateKind()
		{
		}
		
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			StateMachineHasOneInitialState link = e.ModelElement as StateMachineHasOneInitialState;
			// A state newly linked as initial becomes Initial, which in turn fires
			// StateKindImpliesInitial for that state.
			if (link.State != null) link.State.Kind = StateKind.Initial;
		}
	}
}
