/*
 * When the State end of a StateMachineHasOneInitialState link is moved to another state, the old
 * state drops from Initial to Normal and the new state is marked Initial, so Kind follows the
 * link.
 */
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
    /// <summary>
    /// Rule: RolePlayerChange.
    /// </summary>
    [RuleOn(typeof(StateMachineHasOneInitialState))] // RolePlayerChanged.
	public sealed class StateMachineInitialStateChangeImpliesStateKind : RolePlayerChangeRule
	{
		public StateMachineInitialStateChangeImpliesStateKind()
		{
		}
		
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			// Changes to the StateMachine end of the link are ignored.
			if (e.DomainRole.Id == StateMachineHasOneInitialState.StateDomainRoleId)
			{
				State oldState = e.OldRolePlayer as State;
				if (oldState != null && oldState.Kind == StateKind.Initial)
				{
					oldState.Kind = StateKind.Normal;
				}
				State newState = e.NewRolePlayer as State;
				if (newState != null)
				{
					newState.Kind = StateKind.Initial;
				}
			}
		}
	}
}
