/*
 * Tests run the ValidationController over every element of a small model, the way the designer's
 * validation does. The constructor builds a valid machine, Start (Initial) to End (Final), and
 * each test breaks one rule, then checks the single message's code, text and elements. The last
 * theory breaks three rules at once to show which validation categories report which codes.
 */
using System;
using System.Linq;
using Company.LanguageSM;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Xunit;

namespace LanguageSM.Tests
{
	/// <summary>
	/// The validation methods of StateMachine and State as the ValidationController calls them on a
	/// whole model, the way Validate Model and the document's Open and Save validation do.
	/// </summary>
	public class ValidationTests
	{
		/// <summary>
		/// The codes must match the messages character for character, including the dash characters
		/// and the differing prefixes.
		/// </summary>
		private const string EmptyNameCode = "StateMachine – State - 01";
		private const string InvalidIdentifierCode = "StateMachines – State - 02";
		private const string FinalWithTransitionCode = "StateMachines – State - 03";
		private const string NoInitialStateCode = "DSL0001";
		private const string AmbiguousMonikerCode = "AmbiguousMoniker";

		private readonly Store store = new Store(typeof(LanguageSMDomainModel));
		/// <summary>
		/// One controller per test; its ValidationMessages hold the results of the latest Validate
		/// call.
		/// </summary>
		private readonly ValidationController controller = new ValidationController();
		private StateMachine machine;
		private State start;
		private State end;

		/// <summary>A valid model: Start (Initial) -> End (Final).</summary>
		public ValidationTests()
		{
			InTransaction(() =>
			{
				machine = new StateMachine(store);
				start = AddState("Start");
				end = AddState("End");
				start.Kind = StateKind.Initial;
				end.Kind = StateKind.Final;
				new Transition(start, end);
			});
		}

		private State AddState(string name)
		{
			State state = new State(store, new PropertyAssignment(State.NameDomainPropertyId, name));
			machine.States.Add(state);
			return state;
		}

		private void InTransaction(System.Action change)
		{
			using (Transaction t = store.TransactionManager.BeginTransaction("test"))
			{
				change();
				t.Commit();
			}
		}

		private bool Validate(ValidationCategories categories)
		{
			// Passing AllElements checks the machine, states and transitions together; the result
			// is false as soon as an error is reported.
			return controller.Validate(store.ElementDirectory.AllElements, categories);
		}

		/// <summary>
		/// Expects Menu validation to fail with exactly one message, of type Error.
		/// </summary>
		private ValidationMessage SingleMessage()
		{
			Assert.False(Validate(ValidationCategories.Menu));
			ValidationMessage message = Assert.Single(controller.ValidationMessages);
			Assert.Equal(ViolationType.Error, message.Type);
			return message;
		}

		[Fact]
		public void AValidModelGivesNoMessage()
		{
			Assert.True(Validate(ValidationCategories.Menu));
			Assert.Empty(controller.ValidationMessages);
		}

		[Theory]
		[InlineData("")]
		[InlineData("   ")]
		public void AnEmptyOrBlankStateNameIsAnError(string name)
		{
			State nameless = null;
			InTransaction(() => nameless = AddState(name));

			ValidationMessage message = SingleMessage();
			Assert.Equal(EmptyNameCode, message.Code);
			Assert.Equal("A state must have a name.", message.Description);
			Assert.Equal(new ModelElement[] { nameless }, message.Elements);
		}

		[Fact]
		public void ANameThatIsNoCSharpIdentifierIsAnError()
		{
			State second = null;
			// Starting with a digit and containing a space, this name fails the identifier rule
			// but not the empty-name rule.
			InTransaction(() => second = AddState("2nd state"));

			ValidationMessage message = SingleMessage();
			Assert.Equal(InvalidIdentifierCode, message.Code);
			Assert.Equal("The state name '2nd state' is not a valid C# identifier.", message.Description);
			Assert.Equal(new ModelElement[] { second }, message.Elements);
		}

		[Fact]
		public void AFinalStateWithAnOutgoingTransitionIsAnError()
		{
			// A transition back out of End gives the Final state an outgoing transition.
			InTransaction(() => new Transition(end, start));

			ValidationMessage message = SingleMessage();
			Assert.Equal(FinalWithTransitionCode, message.Code);
			Assert.Equal("The final state 'End' must not have outgoing transitions.", message.Description);
			Assert.Equal(new ModelElement[] { end }, message.Elements);
		}

		[Fact]
		public void AMachineWithoutInitialStateIsAnError()
		{
			// Clearing the link also returns Start to Normal, so no state is Initial.
			InTransaction(() => machine.InitialState = null);

			ValidationMessage message = SingleMessage();
			Assert.Equal(NoInitialStateCode, message.Code);
			Assert.Contains("InitialState", message.Description);
			Assert.Equal(new ModelElement[] { machine }, message.Elements);
		}

		[Fact]
		public void StatesWhoseMonikersClashAreAnErrorUntilOneIsRenamed()
		{
			State twin = null;
			// A second state named "Start" gives both the same moniker, "/Start" as the
			// description shows.
			InTransaction(() => twin = AddState("Start"));

			ValidationMessage message = SingleMessage();
			Assert.Equal(AmbiguousMonikerCode, message.Code);
			Assert.Contains("/Start", message.Description);
			// The machine comes first; either twin can be the second element, so the test accepts
			// both.
			Assert.Equal(machine, message.Elements[0]);
			Assert.Contains(message.Elements[1], new[] { start, twin });

			InTransaction(() => twin.Name = "Twin");
			Assert.True(Validate(ValidationCategories.Menu));
			Assert.Empty(controller.ValidationMessages);
		}

		[Fact]
		public void MonikersAreNotJudgedWhileAModelIsBeingSerialized()
		{
			InTransaction(() => AddState("Start"));

			// The second argument opens a serializing transaction; Load validation inside it
			// reports no clash for the duplicate name.
			using (Transaction t = store.TransactionManager.BeginTransaction("load", true))
			{
				Assert.True(Validate(ValidationCategories.Load));
				t.Commit();
			}
			Assert.Empty(controller.ValidationMessages);
		}

		[Theory]
		[InlineData(ValidationCategories.Menu, new[] { AmbiguousMonikerCode, NoInitialStateCode, FinalWithTransitionCode })]
		[InlineData(ValidationCategories.Open, new[] { AmbiguousMonikerCode, NoInitialStateCode, FinalWithTransitionCode })]
		[InlineData(ValidationCategories.Save, new[] { NoInitialStateCode, FinalWithTransitionCode })]
		[InlineData(ValidationCategories.Load, new[] { AmbiguousMonikerCode })]
		public void EachCategoryRunsTheMethodsThatNameIt(ValidationCategories categories, string[] codes)
		{
			InTransaction(() =>
			{
				AddState("End");
				new Transition(end, start);
				machine.InitialState = null;
			});

			Assert.False(Validate(categories));
			// Both sides are sorted ordinally, so the order in which messages arrive does not
			// matter.
			Assert.Equal(codes.OrderBy(c => c, StringComparer.Ordinal), controller.ValidationMessages.Select(m => m.Code).OrderBy(c => c, StringComparer.Ordinal));
		}
	}
}
