using System;

/// <summary>
/// What the career list's scroll selector offers: the item selected, and selecting one by name.
/// </summary>
public interface IItemSelectInterface
{
	event Action<string> OnItemSelected;

	void SelectItem(string name, bool setEventCall);
}
