using System.Collections.Generic;

/// <summary>Keeps the scene's localization elements, which register themselves when they wake.</summary>
public class UILocalizationManager : DRAVATROSingleManager<UILocalizationManager>
{
	private readonly List<UILocalizationElement> mElements = new List<UILocalizationElement>();

	public void Add(UILocalizationElement aElement)
	{
		mElements.Add(aElement);
	}
}
