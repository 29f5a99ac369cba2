/*
 * Loads and saves .sm models through the serialization helper, using the copied sample and
 * temporary variants of its text. Each load gets a new store and SerializationResult, so the tests
 * can check both the loaded elements and the exact messages. Round trips compare a text dump of
 * everything a model holds, including element ids. Some variants damage the sample in ways the
 * loader can repair, and these must load the rest with one warning at the expected line. Others
 * make the file unreadable, and these must fail with an error and leave the store empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Company.LanguageSM;
using Microsoft.VisualStudio.Modeling;
using Xunit;

namespace LanguageSM.Tests
{
	/// <summary>
	/// Opening and saving .sm models through LanguageSMSerializationHelper, as the document and
	/// the directive processor do.
	/// </summary>
	public class SerializationTests : IDisposable
	{
		private static readonly string SamplePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Turnstile.sm");
		/// <summary>
		/// The prefix that state monikers in the sample carry before the state name; tests replace
		/// the name that follows it.
		/// </summary>
		private const string MachinePath = "/6a1c2e3f-0b4d-4c5e-8f60-7182a3b4c5d6/";

		private readonly List<string> tempFiles = new List<string>();

		public void Dispose()
		{
			foreach (string file in tempFiles)
			{
				// File.Delete does not throw for a missing file, so every recorded path can be
				// deleted whatever the test did.
				File.Delete(file);
			}
		}

		private string TempFile(string content)
		{
			// GetTempFileName creates an empty file, which is recorded for deletion before
			// anything is written to it.
			string file = Path.GetTempFileName();
			tempFiles.Add(file);
			File.WriteAllText(file, content);
			return file;
		}

		/// <summary>The sample with one piece of text replaced.</summary>
		private string SampleWith(string oldText, string newText)
		{
			string sample = File.ReadAllText(SamplePath);
			Assert.Contains(oldText, sample);
			// Replace changes every occurrence of oldText; the assert makes a missing text fail
			// the test instead of loading the unchanged sample.
			return TempFile(sample.Replace(oldText, newText));
		}

		private static StateMachine Load(string fileName, out Store store, out SerializationResult result)
		{
			// A fresh store for each load, so elements from earlier loads never show up in the
			// result.
			store = new Store(typeof(LanguageSMDomainModel));
			result = new SerializationResult();
			return LanguageSMSerializationHelper.Instance.LoadModel(result, store, fileName);
		}

		private static StateMachine Load(string fileName, out SerializationResult result)
		{
			Store store;
			return Load(fileName, out store, out result);
		}

		/// <summary>Everything a model holds, one line per element, in a fixed order.</summary>
		private static string Describe(StateMachine machine)
		{
			List<string> lines = new List<string>();
			// Includes element ids, so a round trip must keep them. The initial state is shown by
			// name, or "-" when there is none.
			lines.Add(string.Format("machine {0} '{1}' '{2}' initial={3}", machine.Id, machine.Name, machine.Comment, machine.InitialState == null ? "-" : machine.InitialState.Name));
			// States and each state's transitions are ordered by name, so the dump does not depend
			// on the order of the links. Actions stay in their stored order.
			foreach (State state in machine.States.OrderBy(s => s.Name))
			{
				lines.Add(string.Format("state {0} {1} {2}", state.Id, state.Name, state.Kind));
				foreach (Transition transition in Transition.GetLinksToSuccessors(state).OrderBy(t => t.Successor.Name))
				{
					lines.Add(string.Format("  -> {0} {1} '{2}' '{3}' '{4}' '{5}'", transition.Successor.Name, transition.Id, transition.Event, transition.Condition, transition.Action, transition.Label));
				}
				foreach (EntryAction action in state.EntryAction)
				{
					lines.Add(string.Format("  entry '{0}' '{1}'", action.Label, action.Code));
				}
				foreach (ExitAction action in state.ExitAction)
				{
					lines.Add(string.Format("  exit '{0}' '{1}'", action.Label, action.Code));
				}
			}
			return string.Join(Environment.NewLine, lines);
		}

		[Fact]
		public void TheSampleLoadsWithItsStatesTransitionsActionsAndInitialState()
		{
			SerializationResult result;
			StateMachine machine = Load(SamplePath, out result);

			Assert.Empty(result);
			Assert.Equal("Turnstile", machine.Name);
			Assert.Equal("A coin-operated turnstile", machine.Comment);
			State locked = machine.States.Single(s => s.Name == "Locked");
			State unlocked = machine.States.Single(s => s.Name == "Unlocked");
			State broken = machine.States.Single(s => s.Name == "Broken");
			Assert.Equal(3, machine.States.Count);
			Assert.Same(locked, machine.InitialState);
			Assert.Equal(StateKind.Initial, locked.Kind);
			Assert.Equal(StateKind.Normal, unlocked.Kind);
			Assert.Equal(StateKind.Final, broken.Kind);

			Transition coin = Transition.GetLinksToSuccessors(locked).Single(t => t.Successor == unlocked);
			Assert.Equal(new Guid("11111111-2222-4333-8444-000000000101"), coin.Id);
			Assert.Equal("coin", coin.Event);
			Assert.Equal("paid", coin.Condition);
			Assert.Equal("unlock()", coin.Action);
			// The label combines event, condition and action: coin, paid and unlock() give "coin
			// [paid] / unlock()".
			Assert.Equal("coin [paid] / unlock()", coin.Label);
			Assert.Same(broken, Transition.GetLinksToSuccessors(locked).Single(t => t.Event == "kick").Successor);
			Assert.Same(locked, Transition.GetLinksToSuccessors(unlocked).Single().Successor);

			Assert.Equal("gate.Open();", unlocked.EntryAction.Single().Code);
			Assert.Equal("Open gate", unlocked.EntryAction.Single().Label);
			Assert.Equal("gate.Close();", unlocked.ExitAction.Single().Code);
			Assert.Empty(locked.EntryAction);
		}

		[Fact]
		public void ASavedModelLoadsBackTheSame()
		{
			SerializationResult result;
			StateMachine machine = Load(SamplePath, out result);
			string saved = TempFile(string.Empty);

			SerializationResult saveResult = new SerializationResult();
			// Saving must report nothing, and the saved file must load back without messages to
			// the same dump.
			LanguageSMSerializationHelper.Instance.SaveModel(saveResult, machine, saved);

			Assert.Empty(saveResult);
			SerializationResult reloadResult;
			StateMachine reloaded = Load(saved, out reloadResult);
			Assert.Empty(reloadResult);
			Assert.Equal(Describe(machine), Describe(reloaded));
		}

		[Fact]
		public void AChangeMadeInTheStoreIsSaved()
		{
			Store store;
			SerializationResult result;
			StateMachine machine = Load(SamplePath, out store, out result);
			using (Transaction transaction = store.TransactionManager.BeginTransaction("edit"))
			{
				State broken = machine.States.Single(s => s.Name == "Broken");
				broken.Name = "Repaired";
				// Making Broken Initial moves the initial state. After the reload Locked is
				// Normal, and the kick transition still leads to the renamed state.
				broken.Kind = StateKind.Initial;
				transaction.Commit();
			}
			string saved = TempFile(string.Empty);

			LanguageSMSerializationHelper.Instance.SaveModel(new SerializationResult(), machine, saved);

			SerializationResult reloadResult;
			StateMachine reloaded = Load(saved, out reloadResult);
			Assert.Equal("Repaired", reloaded.InitialState.Name);
			Assert.Equal(StateKind.Normal, reloaded.States.Single(s => s.Name == "Locked").Kind);
			Assert.Equal("Repaired", Transition.GetLinksToSuccessors(reloaded.States.Single(s => s.Name == "Locked")).Single(t => t.Event == "kick").Successor.Name);
		}

		[Theory]
		[InlineData("name=\"Unlocked\" kind=\"Normal\"", "name=\"Unlocked\" kind=\"Sideways\"", 14)]
		[InlineData("<entryAction>", "<gadget size=\"2\"><part /></gadget><entryAction>", 20)]
		[InlineData("<state Id=\"11111111-2222-4333-8444-000000000003\" name=\"Broken\"", "<state name=\"Broken\"", 31)]
		public void ARepairableProblemLoadsTheRestWithAWarningAtItsLine(string oldText, string newText, int line)
		{
			SerializationResult result;
			StateMachine machine = Load(SampleWith(oldText, newText), out result);

			SerializationMessage warning = Assert.Single(result);
			Assert.Equal(SerializationMessageKind.Warning, warning.Kind);
			Assert.Equal(line, warning.Line);
			Assert.False(result.Failed);
			Assert.Equal(3, machine.States.Count);
			State unlocked = machine.States.Single(s => s.Name == "Unlocked");
			Assert.Equal(StateKind.Normal, unlocked.Kind);
			Assert.Equal("gate.Open();", unlocked.EntryAction.Single().Code);
			Assert.Equal(3, machine.Store.ElementDirectory.FindElements<Transition>().Count);
		}

		[Fact]
		public void AStateWrittenInFullFormLoadsWithAWarning()
		{
			SerializationResult result;
			// The state is wrapped in its explicit link element. That loads with a warning, keeps
			// the link's own Id, and still resolves the transition that points at the state.
			StateMachine machine = Load(SampleWith(
				"<state Id=\"11111111-2222-4333-8444-000000000003\" name=\"Broken\" kind=\"Final\" />",
				"<stateMachineHasStates Id=\"11111111-2222-4333-8444-000000000501\"><state Id=\"11111111-2222-4333-8444-000000000003\" name=\"Broken\" kind=\"Final\" /></stateMachineHasStates>"), out result);

			Assert.Equal(SerializationMessageKind.Warning, Assert.Single(result).Kind);
			State broken = machine.States.Single(s => s.Name == "Broken");
			Assert.Equal(new Guid("11111111-2222-4333-8444-000000000501"), StateMachineHasStates.GetLinkToStateMachine(broken).Id);
			Assert.Same(broken, Transition.GetLinksToSuccessors(machine.States.Single(s => s.Name == "Locked")).Single(t => t.Event == "kick").Successor);
		}

		[Fact]
		public void ATransitionToAStateThatDoesNotExistIsReportedAndDropped()
		{
			SerializationResult result;
			StateMachine machine = Load(SampleWith(MachinePath + "Broken\"", MachinePath + "Nowhere\""), out result);

			SerializationMessage warning = Assert.Single(result);
			Assert.Equal(SerializationMessageKind.Warning, warning.Kind);
			Assert.Contains(MachinePath + "Nowhere", warning.Message);
			Assert.Equal(10, warning.Line);
			State locked = machine.States.Single(s => s.Name == "Locked");
			Assert.Equal("coin", Transition.GetLinksToSuccessors(locked).Single().Event);
			Assert.Equal(2, machine.Store.ElementDirectory.FindElements<Transition>().Count);
		}

		[Fact]
		public void AnInitialStateThatDoesNotExistIsReportedAndDroppedAndTheKindDecides()
		{
			SerializationResult result;
			// Only the initial-state moniker is replaced; the search text includes a newline and
			// six spaces of indentation. The initial state is then still Locked, since its kind is
			// Initial, and exactly one initial-state link exists.
			StateMachine machine = Load(SampleWith("000000000401\">\n      <stateMoniker name=\"" + MachinePath + "Locked\"", "000000000401\">\n      <stateMoniker name=\"" + MachinePath + "Nowhere\""), out result);

			Assert.Equal(SerializationMessageKind.Warning, Assert.Single(result).Kind);
			Assert.Equal("Locked", machine.InitialState.Name);
			Assert.Single(machine.Store.ElementDirectory.FindElements<StateMachineHasOneInitialState>());
		}

		[Theory]
		[InlineData("<state Id=\"11111111-2222-4333-8444-000000000003\" name=\"Broken\" kind=\"Final\" />", "<state Id=\"11111111-2222-4333-8444-000000000003\" name=\"Broken\" kind=\"Final\">")]
		[InlineData("Id=\"11111111-2222-4333-8444-000000000003\"", "Id=\"not-a-guid\"")]
		[InlineData("<stateMachine dslVersion", "<machine dslVersion")]
		public void AFileThatCannotBeReadFailsWithAnErrorAndLeavesTheStoreEmpty(string oldText, string newText)
		{
			Store store;
			SerializationResult result;
			StateMachine machine = Load(SampleWith(oldText, newText), out store, out result);

			Assert.Null(machine);
			Assert.True(result.Failed);
			Assert.Contains(result, m => m.Kind == SerializationMessageKind.Error && m.Line > 0);
			// A failed load adds nothing to the store, so no part of the model is left behind.
			Assert.Empty(store.ElementDirectory.AllElements);
		}
	}
}
