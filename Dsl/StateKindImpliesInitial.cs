/*
 * Keeps a state machine's InitialState in step with a State's Kind. After a Kind change, a state
 * set to Initial becomes its machine's InitialState, and a state that stops being Initial is
 * cleared from that slot.
 */
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{	
    /// <summary>
    /// Rule: Changing the State property Kind.
    /// </summary>
    [RuleOn(typeof(State))]
	public sealed class StateKindImpliesInitial : ChangeRule
	{
		public StateKindImpliesInitial()
		{
		}
		
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e.DomainProperty.Id == State.KindDomainPropertyId)
			{
				State state = e.ModelElement as State; // earlier filter.
				if (state.Kind == StateKind.Initial)
				{
					state.StateMachine.InitialState = state;
				}
				else if (state.StateMachine.InitialState == state)
				{
					state.StateMachine.InitialState = null;
				}
			}
		}
	}
}
