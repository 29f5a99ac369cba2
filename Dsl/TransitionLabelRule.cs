using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{	
    /// <summary>
    /// Rule: Changing the Transition property Event, Condition or Action.
    /// </summary>
    [RuleOn(typeof(Transition))]
	public sealed class TransitionLabelRule : ChangeRule
	{
		public TransitionLabelRule()
		{
		}
		
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e.DomainProperty.Id == Transition.EventDomainPropertyId
				|| e.DomainProperty.Id == Transition.ConditionDomainPropertyId
				|| e.DomainProperty.Id == Transition.ActionDomainPropertyId)
			{
				Transition transition = e.ModelElement as Transition; // earlier filter.
				// The label reads "event [condition] / action"; an empty part is left out with its
				// brackets or slash.
				List<string> parts = new List<string>();
				if (!string.IsNullOrEmpty(transition.Event))
				{
					parts.Add(transition.Event);
				}
				if (!string.IsNullOrEmpty(transition.Condition))
				{
					parts.Add("[" + transition.Condition + "]");
				}
				if (!string.IsNullOrEmpty(transition.Action))
				{
					parts.Add("/ " + transition.Action);
				}
				transition.Label = string.Join(" ", parts);
			}
		}
	}
}
