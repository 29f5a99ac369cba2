/*
 * Tests drive the LanguageSM domain model through a Store and make every change inside a committed
 * transaction, so the store's rules have run before the assertions read the model. xUnit builds a
 * new instance of the class for each test, so each test gets its own Store and an empty
 * StateMachine from the constructor. AddState and new elements must be used inside InTransaction,
 * which needs the machine to exist first. The last test uses a transaction directly so it can roll
 * back instead of committing.
 */
using System;
using System.Linq;
using Company.LanguageSM;
using Microsoft.VisualStudio.Modeling;
using Xunit;

// Visual Studio runs the designer on one thread, and the domain model builds its element maps
// unlocked on first use: the test classes run one after another, as the program does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanguageSM.Tests
{
	/// <summary>
	/// The domain model's rules as the store fires them, in transactions.
	/// </summary>
	public class StoreRulesTests
	{
		/// <summary>
		/// One Store per test instance, loaded with the LanguageSM domain model, so no test sees
		/// another's elements.
		/// </summary>
		private readonly Store store = new Store(typeof(LanguageSMDomainModel));
		private StateMachine machine;

		/// <summary>
		/// Creates the State with its name already assigned and adds it to the machine's States;
		/// only callable inside a transaction, after the constructor has set machine.
		/// </summary>
		private State AddState(string name)
		{
			State state = new State(store, new PropertyAssignment(State.NameDomainPropertyId, name));
			machine.States.Add(state);
			return state;
		}

		/// <summary>
		/// Runs the change and commits it; if change throws, Commit is skipped and the using block
		/// disposes the open transaction.
		/// </summary>
		private void InTransaction(System.Action change)
		{
			using (Transaction t = store.TransactionManager.BeginTransaction("test"))
			{
				change();
				t.Commit();
			}
		}

		public StoreRulesTests()
		{
			// The machine gets its own committed transaction so every test starts from an empty,
			// committed StateMachine.
			InTransaction(() => machine = new StateMachine(store));
		}

		[Fact]
		public void KindInitialAndTheInitialStateLinkFollowEachOther()
		{
			// Set to null because the lambdas below assign them and C# needs captured locals
			// definitely assigned.
			State a = null, b = null;
			InTransaction(() => { a = AddState("A"); b = AddState("B"); });

			InTransaction(() => a.Kind = StateKind.Initial);
			Assert.Same(a, machine.InitialState);

			// A second Initial state is expected to take the link and push the first back to
			// Normal, so at most one state stays Initial.
			InTransaction(() => b.Kind = StateKind.Initial);
			Assert.Same(b, machine.InitialState);
			Assert.Equal(StateKind.Normal, a.Kind);

			// Setting the link directly is expected to flip both kinds the other way.
			InTransaction(() => machine.InitialState = a);
			Assert.Equal(StateKind.Initial, a.Kind);
			Assert.Equal(StateKind.Normal, b.Kind);
		}

		[Fact]
		public void RemovingTheInitialLinkOrChangingTheKindLeavesNoStateInitial()
		{
			State a = null;
			InTransaction(() => { a = AddState("A"); a.Kind = StateKind.Initial; });

			InTransaction(() => machine.InitialState = null);
			Assert.Equal(StateKind.Normal, a.Kind);

			// Separate transactions, so the change to Final starts from an Initial state that is
			// already committed and linked.
			InTransaction(() => a.Kind = StateKind.Initial);
			InTransaction(() => a.Kind = StateKind.Final);
			Assert.Null(machine.InitialState);
			Assert.DoesNotContain(machine.States, s => s.Kind == StateKind.Initial);
		}

		[Fact]
		public void TransitionBuilderRefusesAFinalSourceAndConnectsOthers()
		{
			State a = null, end = null;
			InTransaction(() => { a = AddState("A"); end = AddState("End"); end.Kind = StateKind.Final; });

			Assert.False(TransitionBuilder.CanAcceptSourceAndTarget(end, a));
			Assert.True(TransitionBuilder.CanAcceptSourceAndTarget(a, end));
			InTransaction(() => TransitionBuilder.Connect(a, end));
			Assert.Equal(new[] { end }, a.Successors.ToArray());
			// With the transition from a to End in place, the same pair is refused again, so
			// duplicates are not built.
			Assert.False(TransitionBuilder.CanAcceptSourceAndTarget(a, end));
		}

		[Fact]
		public void TransitionLabelFollowsEventConditionAndAction()
		{
			Transition transition = null;
			InTransaction(() => transition = new Transition(AddState("A"), AddState("B")));

			// Label is expected as event, then the condition in brackets, then "/ " and the
			// action, joined by spaces.
			InTransaction(() => { transition.Event = "coin"; transition.Condition = "paid"; transition.Action = "unlock()"; });
			Assert.Equal("coin [paid] / unlock()", transition.Label);

			// An empty part drops out with its brackets or slash: no condition gives "coin /
			// unlock()".
			InTransaction(() => transition.Condition = "");
			Assert.Equal("coin / unlock()", transition.Label);

			InTransaction(() => { transition.Event = ""; transition.Action = ""; transition.Condition = "ready"; });
			Assert.Equal("[ready]", transition.Label);
		}

		[Fact]
		public void DeletingAStateDeletesItsTransitionsAndActions()
		{
			State a = null, b = null;
			InTransaction(() =>
			{
				a = AddState("A");
				b = AddState("B");
				a.EntryAction.Add(new EntryAction(store));
				a.ExitAction.Add(new ExitAction(store));
				new Transition(a, b);
				new Transition(b, a);
			});

			// Deleting a is expected to take its entry and exit actions and the transitions in
			// both directions with it.
			InTransaction(() => a.Delete());

			Assert.True(a.IsDeleted);
			Assert.Equal(new[] { b }, machine.States.ToArray());
			Assert.Empty(b.Successors);
			Assert.Empty(b.Predecessors);
			Assert.Empty(store.ElementDirectory.FindElements<Transition>());
			// Qualified because System.Action, used by InTransaction, has the same short name.
			Assert.Empty(store.ElementDirectory.FindElements<Company.LanguageSM.Action>());
		}

		[Fact]
		public void ARolledBackTransactionUndoesItsChanges()
		{
			State a = null;
			InTransaction(() => a = AddState("A"));

			// Opened by hand rather than through InTransaction, which always commits.
			using (Transaction t = store.TransactionManager.BeginTransaction("undone"))
			{
				a.Name = "Renamed";
				a.Kind = StateKind.Initial;
				AddState("B");
				t.Rollback();
			}

			Assert.Equal("A", a.Name);
			Assert.Equal(StateKind.Normal, a.Kind);
			Assert.Equal(new[] { a }, machine.States.ToArray());
			Assert.Null(machine.InitialState);
			// Once the rolled-back changes are gone, a property set outside any transaction
			// throws.
			Assert.Throws<InvalidOperationException>(() => a.Name = "outside a transaction");
		}
	}
}
