using System.Collections.Generic;

/// <summary>
/// Keeps the items made for each slot, so that a free one is used again.
/// </summary>
public class ItemPool<T> {

	public interface IsItemAvailable
	{
		bool IsItemAvailable(T item);
	}

	private List<T>[] slots;
	private IsItemAvailable availability;

	public ItemPool(int slotCount, int capacity, IsItemAvailable availability)
	{
		slots = new List<T>[slotCount];
		for (var i = 0; i < slotCount; ++i)
			slots[i] = new List<T>(capacity);
		this.availability = availability;
	}

	/// <summary>
	/// A free item of the slot, or the default (null) when there is none.
	/// </summary>
	public T GetAvailableItem(int slot)
	{
		foreach (var item in slots[slot])
			if (availability.IsItemAvailable(item))
				return item;
		return default(T);
	}

	public void PushNewItemInstance(int slot, T item)
	{
		slots[slot].Add(item);
	}
}
