using UnityEngine;
using System.Collections.Generic;

namespace TCar
{
	/// <summary>
	/// A pool of items under one parent: free items wait, used items are out in the world.
	/// node is the owner's cleanup cursor over used.
	/// </summary>
	public class PoolItems<T> where T : class
	{
		public Transform			transform;
		public LinkedList<T>		free = new LinkedList<T>();
		public LinkedList<T>		used = new LinkedList<T>();
		public LinkedListNode<T>	node;
		
		
		public void
		init(Transform parent)
		{
			transform = parent;
		}
		
		
		public void
		addOne(T item)
		{
			free.AddLast(item);
		}
		
		
		// Gives null when no item is free.
		public T
		pickOne()
		{
			LinkedListNode<T> n = free.First;
			if(n == null)
				return null;
			
			free.Remove(n);
			used.AddLast(n);
			return n.Value;
		}
		
		
		public void
		freeOne(T item)
		{
			// The cursor steps past the item, so it stays on a used one.
			if(node != null && node.Value == item)
				node = node.Next;
			
			used.Remove(item);
			free.AddLast(item);
		}
	}
}
