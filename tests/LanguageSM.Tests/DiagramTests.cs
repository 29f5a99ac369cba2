/*
 * Tests the state machine diagram, with a store of its own for each test. The constructor creates
 * a machine and a diagram tied to it, then turns the diagram rules on, so states and transitions
 * added later in committed transactions get their shapes from those rules. The helpers wrap each
 * change in a transaction and find an element's shape through its presentation links. The file
 * tests save the model to a temporary path, with the diagram beside it under the same name plus
 * ".diagram", then load both into a second store and compare shapes, ids and bounds; Dispose
 * deletes both files.
 */
using System;
using System.IO;
using System.Linq;
using Company.LanguageSM;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Xunit;

namespace LanguageSM.Tests
{
	/// <summary>
	/// The diagram as the document runs it: a LanguageSMDiagram showing a machine, with the
	/// diagram rules enabled after loading; the diagram file.
	/// </summary>
	public class DiagramTests : IDisposable
	{
		/// <summary>
		/// Built on the domain model type, so the store knows the state machine classes, the
		/// diagram and the shapes.
		/// </summary>
		private readonly Store store = new Store(typeof(LanguageSMDomainModel));
		private StateMachine machine;
		private LanguageSMDiagram diagram;
		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens, so each test instance has its own
		/// model file; the diagram file is this path plus ".diagram".
		/// </summary>
		private readonly string modelFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sm");

		public DiagramTests()
		{
			// The machine and the diagram are created before the rules are enabled, so nothing
			// here depends on the rules. Only changes made after that point go through the fix-up.
			InTransaction(() =>
			{
				machine = new StateMachine(store, new PropertyAssignment(StateMachine.NameDomainPropertyId, "Door"));
				diagram = new LanguageSMDiagram(store);
				diagram.Associate(machine);
			});
			// Every test after this runs with the rules active;
			// NothingIsDrawnUntilTheDiagramRulesAreEnabled turns them off again to show they do
			// the drawing.
			LanguageSMDomainModel.EnableDiagramRules(store);
		}

		public void Dispose()
		{
			// File.Delete does not throw for a missing file, so tests that never save still
			// dispose cleanly.
			File.Delete(modelFile);
			File.Delete(modelFile + ".diagram");
		}

		/// <summary>
		/// Every change to the store here needs a transaction. If change throws, Commit is skipped
		/// and disposing the transaction rolls the change back.
		/// </summary>
		private void InTransaction(System.Action change)
		{
			using (Transaction t = store.TransactionManager.BeginTransaction("test"))
			{
				change();
				t.Commit();
			}
		}

		/// <summary>
		/// Name, membership and Kind are set in one transaction, so the rules handle the new state
		/// once, at commit.
		/// </summary>
		private State AddState(string name, StateKind kind = StateKind.Normal)
		{
			State state = null;
			InTransaction(() =>
			{
				state = new State(store, new PropertyAssignment(State.NameDomainPropertyId, name));
				machine.States.Add(state);
				state.Kind = kind;
			});
			return state;
		}

		private static T ShapeOf<T>(ModelElement element) where T : ShapeElement
		{
			// SingleOrDefault returns null when the element has no presentation of type T, which
			// the rules-disabled test relies on. It throws if there are two.
			return PresentationViewsSubject.GetPresentation(element).OfType<T>().SingleOrDefault();
		}

		#region Fix-up: shapes follow the model

		[Fact]
		public void AStateGetsAStateShapeAndATransitionAConnectorJoiningTheirShapes()
		{
			State closed = AddState("Closed");
			State open = AddState("Open");
			Transition transition = null;
			// The builder's result is cast with as, so transition stays null if it returns
			// anything other than a Transition.
			InTransaction(() => transition = TransitionBuilder.Connect(closed, open) as Transition);

			StateShape closedShape = ShapeOf<StateShape>(closed);
			StateShape openShape = ShapeOf<StateShape>(open);
			TransitionConnector connector = ShapeOf<TransitionConnector>(transition);
			Assert.Same(diagram, closedShape.Diagram);
			// A shape created by the fix-up keeps its default size.
			Assert.Equal(closedShape.DefaultSize, closedShape.Size);
			// Two states added one after the other must not end up at the same place.
			Assert.NotEqual(closedShape.AbsoluteBounds, openShape.AbsoluteBounds);
			Assert.Same(closedShape, connector.FromShape);
			Assert.Same(openShape, connector.ToShape);
		}

		[Fact]
		public void NothingIsDrawnUntilTheDiagramRulesAreEnabled()
		{
			LanguageSMDomainModel.DisableDiagramRules(store);
			State state = AddState("Hidden");
			Assert.Null(ShapeOf<StateShape>(state));
		}

		[Fact]
		public void DeletingAStateDeletesItsShapeAndTheConnectorsOfItsTransitions()
		{
			State closed = AddState("Closed");
			State open = AddState("Open");
			InTransaction(() => TransitionBuilder.Connect(closed, open));
			StateShape openShape = ShapeOf<StateShape>(open);

			InTransaction(() => open.Delete());

			Assert.True(openShape.IsDeleted);
			// Only Closed's shape is left among the diagram's top-level shapes, so the connector
			// went with the deleted state.
			Assert.Equal(new ShapeElement[] { ShapeOf<StateShape>(closed) }, diagram.NestedChildShapes.ToArray());
		}

		[Fact]
		public void ChangingATransitionsSuccessorMovesItsConnector()
		{
			State a = AddState("A");
			State b = AddState("B");
			State c = AddState("C");
			Transition transition = null;
			InTransaction(() => transition = TransitionBuilder.Connect(a, b) as Transition);

			// Reassigning the successor in the store must move the connector's target end without
			// recreating the transition.
			InTransaction(() => transition.Successor = c);

			Assert.Same(ShapeOf<StateShape>(c), ShapeOf<TransitionConnector>(transition).ToShape);
		}

		#endregion

		#region Compartments and decorators

		[Fact]
		public void EntryAndExitActionsAreListedInTheirCompartmentsOfTheStateShape()
		{
			State state = AddState("Open");
			EntryAction entry = null;
			InTransaction(() =>
			{
				entry = new EntryAction(store);
				state.EntryAction.Add(entry);
			});
			StateShape shape = ShapeOf<StateShape>(state);

			// Compartments are found by name, and their Items follow the state's EntryAction and
			// ExitAction collections; deleting the action empties the list again.
			Assert.Equal(new object[] { entry }, ((ElementListCompartment)shape.FindCompartment("EntryActions")).Items.Cast<object>().ToArray());
			Assert.Empty(((ElementListCompartment)shape.FindCompartment("ExitActions")).Items);

			InTransaction(() => entry.Delete());
			Assert.Empty(((ElementListCompartment)shape.FindCompartment("EntryActions")).Items);
		}

		[Fact]
		public void TheConnectorsLabelShowsTheTransitionsLabel()
		{
			State closed = AddState("Closed");
			State open = AddState("Open");
			Transition transition = null;
			InTransaction(() => transition = TransitionBuilder.Connect(closed, open) as Transition);
			InTransaction(() => transition.Event = "push");

			TransitionConnector connector = ShapeOf<TransitionConnector>(transition);
			// The decorator and its field belong to the connector class as a whole, so the text is
			// read for one connector by passing it to GetDisplayText.
			TextField label = (TextField)TransitionConnector.FindTransitionConnectorDecorator("LabelTextDecorator").Field;
			// The label text is the transition's Label property, which includes the event once it
			// is set.
			Assert.Equal(transition.Label, label.GetDisplayText(connector));
			Assert.Contains("push", label.GetDisplayText(connector));
		}

		[Fact]
		public void TheStateShapeShowsItsNameAndTheIconOfItsKind()
		{
			State start = AddState("Start", StateKind.Initial);
			StateShape shape = ShapeOf<StateShape>(start);

			Assert.Equal("Start", ((TextField)StateShape.FindStateShapeDecorator("NameDecorator").Field).GetDisplayText(shape));
			// The start and stop icons are both decorators on every state shape; the state's kind
			// decides which one is visible, here Initial.
			Assert.True(StateShape.FindStateShapeDecorator("StartIconDecorator").Field.GetVisible(shape));
			Assert.False(StateShape.FindStateShapeDecorator("StopIconDecorator").Field.GetVisible(shape));
		}

		#endregion

		#region The diagram file

		[Fact]
		public void AModelAndItsDiagramSaveAndLoadBackWithTheSameShapesAndBounds()
		{
			State closed = AddState("Closed");
			State open = AddState("Open");
			InTransaction(() => TransitionBuilder.Connect(closed, open));
			// Moving a shape changes the store, so it also needs a transaction; these bounds must
			// come back unchanged after loading.
			InTransaction(() => ShapeOf<StateShape>(open).AbsoluteBounds = new RectangleD(4.25, 1.5, 2, 1.25));
			SerializationResult saved = new SerializationResult();
			LanguageSMSerializationHelper.Instance.SaveModelAndDiagram(saved, machine, modelFile, diagram, modelFile + ".diagram");
			Assert.False(saved.Failed);

			Store loadedStore = new Store(typeof(LanguageSMDomainModel));
			SerializationResult loaded = new SerializationResult();
			// Loaded into a fresh store so nothing is shared with the saved objects; only ids and
			// values can match.
			StateMachine loadedMachine = LanguageSMSerializationHelper.Instance.LoadModelAndDiagram(loaded, loadedStore, modelFile, modelFile + ".diagram");

			Assert.False(loaded.Failed);
			// A SerializationResult lists its messages, so empty means no warnings as well as no
			// errors.
			Assert.Empty(loaded);
			LanguageSMDiagram loadedDiagram = ShapeOf<LanguageSMDiagram>(loadedMachine);
			Assert.Equal(diagram.Id, loadedDiagram.Id);
			// Each state shape becomes one string of shape id, element id and bounds, so shapes,
			// elements and positions are compared together and in the same order.
			Assert.Equal(
				diagram.NestedChildShapes.OfType<StateShape>().Select(s => s.Id + " " + s.ModelElement.Id + " " + s.AbsoluteBounds),
				loadedDiagram.NestedChildShapes.OfType<StateShape>().Select(s => s.Id + " " + s.ModelElement.Id + " " + s.AbsoluteBounds));
			TransitionConnector connector = loadedDiagram.NestedChildShapes.OfType<TransitionConnector>().Single();
			Assert.Equal(ShapeOf<TransitionConnector>(Transition.GetLinksToSuccessors(closed).Single()).Id, connector.Id);
			Assert.Equal("Open", ((State)connector.ToShape.ModelElement).Name);
		}

		[Fact]
		public void WithoutADiagramFileTheModelGetsAFreshDiagramShowingAllOfIt()
		{
			State closed = AddState("Closed");
			State open = AddState("Open");
			InTransaction(() => TransitionBuilder.Connect(closed, open));
			SerializationResult saved = new SerializationResult();
			// Only the model is written, so no diagram file exists at load time and the loader has
			// to build a diagram from the model.
			LanguageSMSerializationHelper.Instance.SaveModel(saved, machine, modelFile);

			Store loadedStore = new Store(typeof(LanguageSMDomainModel));
			StateMachine loadedMachine = LanguageSMSerializationHelper.Instance.LoadModelAndDiagram(new SerializationResult(), loadedStore, modelFile, modelFile + ".diagram");

			LanguageSMDiagram loadedDiagram = ShapeOf<LanguageSMDiagram>(loadedMachine);
			Assert.Equal(2, loadedDiagram.NestedChildShapes.OfType<StateShape>().Count());
			Assert.Single(loadedDiagram.NestedChildShapes.OfType<TransitionConnector>());
		}

		[Fact]
		public void AShapeOfAnElementTheModelNoLongerHoldsIsDroppedWithAWarning()
		{
			State closed = AddState("Closed");
			State open = AddState("Open");
			SerializationResult saved = new SerializationResult();
			// The diagram file is written while Open still exists; after Open is deleted only the
			// model is saved again, so the diagram file still holds Open's shape.
			LanguageSMSerializationHelper.Instance.SaveModelAndDiagram(saved, machine, modelFile, diagram, modelFile + ".diagram");
			InTransaction(() => open.Delete());
			LanguageSMSerializationHelper.Instance.SaveModel(saved, machine, modelFile);

			Store loadedStore = new Store(typeof(LanguageSMDomainModel));
			SerializationResult loaded = new SerializationResult();
			StateMachine loadedMachine = LanguageSMSerializationHelper.Instance.LoadModelAndDiagram(loaded, loadedStore, modelFile, modelFile + ".diagram");

			Assert.False(loaded.Failed);
			// That orphaned shape gives exactly one message, a warning, and the load does not
			// fail.
			Assert.Equal(SerializationMessageKind.Warning, loaded.Single().Kind);
			Assert.Equal(new[] { closed.Id }, ShapeOf<LanguageSMDiagram>(loadedMachine).NestedChildShapes.Select(s => s.ModelElement.Id).ToArray());
		}

		#endregion
	}
}
