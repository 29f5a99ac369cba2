using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;

namespace Company.LanguageSM
{
	/// <summary>
	/// Keeps decorator text in synch with model TextDecorator
	/// </summary>
	[RuleOn(typeof(Transition), InitiallyDisabled=true)]
	internal sealed class DecoratorPropertyChanged : ChangeRule
	{
		/// <summary>
		/// Called by the rules engine to invoke the action of the change rule on Transition
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e == null) throw new ArgumentNullException("e");

			// Only the Label property changes the decorator text. Changes to any other Transition
			// property are ignored.
			if (e.DomainProperty.Id == Transition.LabelDomainPropertyId)
			{
				// get the label decorator of the transition connector
				Decorator decorator = TransitionConnector.FindTransitionConnectorDecorator("LabelTextDecorator");

				// The decorator list may not have been initialized yet.
				if (decorator != null)
				{
					// tell each decorator to update its decorator hosts
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Transition.DomainClassId);
				}
			}
		}
	}
}
