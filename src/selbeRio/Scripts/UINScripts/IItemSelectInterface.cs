using System;

public interface IItemSelectInterface
{
	event Action<string> OnItemSelected;

	void SelectItem(string name, bool setEventCall);
}
