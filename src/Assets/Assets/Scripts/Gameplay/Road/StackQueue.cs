using System.Collections.Generic;

/// <summary>A double-ended queue: items pushed and popped at either end, read by index from the front.</summary>
public class StackQueue<T>
{
	private List<T> mItems = new List<T>();

	public int Count { get { return mItems.Count; } }

	public T At(int index) { return mItems[index]; }

	public T Peek_front() { return mItems[0]; }

	public T Peek_back() { return mItems[mItems.Count - 1]; }

	public void Push_front(T item) { mItems.Insert(0, item); }

	public void Push_back(T item) { mItems.Add(item); }

	public T Pop_front()
	{
		T item = mItems[0];
		mItems.RemoveAt(0);
		return item;
	}

	public T Pop_back()
	{
		T item = mItems[mItems.Count - 1];
		mItems.RemoveAt(mItems.Count - 1);
		return item;
	}
}
