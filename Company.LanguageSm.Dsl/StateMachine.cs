using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using EventHandler = System.EventHandler;
using Convert = System.Convert;
using Guid = System.Guid;
using Int16 = System.Int16;
using Int32 = System.Int32;
using Int64 = System.Int64;
using Single = System.Single;
using String = System.String;
using TimeSpan = System.TimeSpan;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Company.LanguageSm
{
	#region StateMachine domain class

	/// <summary>
	/// StateMachine domain class.
	/// </summary>
	[DomainObjectId("3c103bdc-8dcd-4722-8de6-e7d6cee50329")]
	[ValidationState(ValidationState.Enabled)]
	[DisplayNameResource("Company.LanguageSm.StateMachine.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Company.LanguageSm.StateMachine.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class StateMachine : ModelElement
	{
		#region Constructor, domain class Id
				
		/// <summary>
		/// StateMachine domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x3c103bdc, 0x8dcd, 0x4722, 0x8d, 0xe6, 0xe7, 0xd6, 0xce, 0xe5, 0x03, 0x29);
		#endregion

		#region Validation method for ambiguity check at save time
		/// <summary>
		/// Runs on save and on menu validation. It logs one error for each element whose moniker
		/// clashes with another element's moniker in the resolver for its domain model.
		/// </summary>
		[ValidationMethod(ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateMonikerAmbiguity(ValidationContext context)
		{
            // Ambiguities are handled during load.
			// So, we don't need to run this validation while the root element is being deserialized.
			if ( ! Store.TransactionActive || ! Store.TransactionManager.CurrentTransaction.TopLevelTransaction.IsSerializing )
			{
				// The resolver map is keyed by domain model Id, not by class Id. Every element of
				// one model therefore goes through that model's single resolver.
				IDictionary<Guid, IMonikerResolver> typedIdToResolverMap = ((LanguageSmSerializationHelper)LanguageSmSerializationHelper.Instance).GetMonikerResolvers(this.Store);
			
				using (IEnumerator<ModelElement> elementsEnumerator = this.Store.ElementDirectory.AllElements.GetEnumerator())
				{
					while (elementsEnumerator.MoveNext())
					{
						ModelElement elementToValidate = elementsEnumerator.Current;
						DomainClassInfo elementClassInfo = elementToValidate.GetDomainClass();
						Guid type = elementClassInfo.DomainModel.Id;

						// By now AnyResolver and all the resolvers for the dsl explicitly defined monikers must
						// be populated with the values in the store - by the OnDeserializationComplete code.
						// The following codepath validates Ambiguity by verifying the entries in the Resolver tables.
						IMonikerResolver resolver = null;
						// Elements are skipped when their model has no resolver, when the resolver
						// is null, or when it is not a SimpleMonikerResolver.
						if (typedIdToResolverMap.TryGetValue(type, out resolver) && resolver != null)
						{
							SimpleMonikerResolver stringResolver = resolver as SimpleMonikerResolver;
							if (stringResolver != null)
							{
								try
								{
									// Adding an element whose moniker is already held by another
									// element throws AmbiguousMonikerException. The exception
									// carries the clashing moniker and the element already holding
									// it.
									stringResolver.ProcessAddedElement(elementToValidate);
								}
								catch (AmbiguousMonikerException ambiguousElementMonikerException)
								{
									
// The message names both elements. The error is attached to this state machine and to the element
// already holding the moniker.
context.LogError(
	String.Format(CultureInfo.CurrentCulture, LanguageSmDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"), 
		ambiguousElementMonikerException.Moniker, 
		SerializationUtilities.GetElementName(elementToValidate), 
		SerializationUtilities.GetElementName(ambiguousElementMonikerException.Element)
	),
	"AmbiguousMoniker",
	new ModelElement[]{this , ambiguousElementMonikerException.Element});
								}
							}
						}
					}
				}
				// Resolvers are disposed only after the whole walk, because all elements of one
				// model share a resolver. The map is then cleared.
				foreach (IMonikerResolver resolver in typedIdToResolverMap.Values)
				{
					SimpleMonikerResolver stringResolver = resolver as SimpleMonikerResolver;
					if (stringResolver != null)
						stringResolver.Dispose();
				}
				typedIdToResolverMap.Clear();
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// StateMachine domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public StateMachine(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}		
		/// <summary>
		/// StateMachine domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public StateMachine(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Associations

		#region StateMachineHasStates association
			
		/// <summary>
		/// Gets the States embedded in this StateMachine.
		/// </summary>
		public virtual LinkedElementCollection<State> States
		{
			[DebuggerStepThrough]
			get
			{
				// A new collection view is built on each read. It reflects the
				// StateMachineHasStates links in the store, so adding or removing through it
				// creates or deletes those links.
				return new LinkedElementCollection<State>(this, StateMachineHasStates.StateMachineDomainRoleId);
			}
		}
		#endregion			
		
		#endregion // Associations

		#region Merge

		#region CanMerge method
		/// <summary>
		/// Tests whether this domain class is a suitable target for merging a source element of the specified 
		/// type into, based on the type of the source element and the optional RootPrototype and
		/// ElementGroupPrototype.
		/// </summary>
		/// <param name="rootElement">The root prototype for the merge operation.</param>
		/// <param name="elementGroupPrototype">The element group prototype associated with this merge operation.</param>
		/// <returns>True, if the source element can merge into this instance.</returns>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null)
				throw new System.ArgumentNullException("elementGroupPrototype");

			// With no root prototype, the decision is left entirely to the base class.
			if (rootElement != null)
			{
				// If we're merging an instance of proto type State, allow the merge so that the 
				// elements within the StateMachineHasStates relationship are merged.
				DomainClassInfo childPrototypeInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// Any class derived from State is accepted as well as State itself. Without this,
				// the base class could reject states dropped or pasted onto the machine.
				if (childPrototypeInfo.IsDerivedFrom(State.DomainClassId))
				{
					return true;
				}
			}

			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		#endregion

		#region MergeRelate method
		/// <summary>
		/// Merge state machine states.
		/// </summary>
		/// <param name="sourceElement">Source element</param>
		/// <param name="elementGroup">ElementGroup of source element</param>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");

			State childSource = sourceElement as State;
			if (childSource != null)
			{
				// Adding to States creates the StateMachineHasStates embedding link, which makes
				// this machine the parent of the merged state.
				this.States.Add(childSource);
			}
			else
				base.MergeRelate(sourceElement, elementGroup);
		}
		#endregion

		#region MergeDisconnect method
		/// <summary>
		/// We handle deletion of the relationship to state.
		/// </summary>
		/// <param name="sourceElement">Source element</param>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");

			State State = sourceElement as State;
			if (State != null)
			{
				// Every embedding link between this machine and the state is removed. Passing both
				// role Ids keeps the delete from spreading to either role player, so only the link
				// goes.
				foreach (ElementLink link in StateMachineHasStates.GetLinks(this, State))
				{
					link.Delete(StateMachineHasStates.StateMachineDomainRoleId, StateMachineHasStates.StateDomainRoleId);
				}
			}
			else
				base.MergeDisconnect(sourceElement);
		}
		#endregion
		#endregion // Merge
	}
	#endregion
}
